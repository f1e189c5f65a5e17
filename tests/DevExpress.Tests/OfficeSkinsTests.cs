/*
 * Checks that registering the Office skins adds exactly the eight named skins to the default skin
 * manager. Each skin is created from XML resources with the "SkinData." prefix in the assembly
 * that holds the skins type.
 */
using System.Linq;
using DevExpress.Skins;
using DevExpress.Skins.Info;
using DevExpress.UserSkins;
using Xunit;

namespace DevExpress.Tests {
	public class OfficeSkinsTests {
		[Fact]
		public void RegisterAddsEachOfficeSkinByNameWithItsDataInThisAssembly() {
			OfficeSkins.Register();
			string[] expected = { "Office 2007 Blue", "Office 2007 Black", "Office 2007 Silver", "Office 2007 Green", "Office 2007 Pink",
				"Office 2010 Blue", "Office 2010 Black", "Office 2010 Silver" };
			// Both sides are sorted, so only the set of names matters and not the order of
			// registration.
			Assert.Equal(expected.OrderBy(n => n), SkinManager.Default.Skins.Select(s => s.SkinName).OrderBy(n => n));
			foreach(SkinBlobXmlCreator creator in SkinManager.Default.Skins) {
				Assert.Equal("SkinData.", creator.ResourcePrefix);
				Assert.Same(typeof(OfficeSkins).Assembly, creator.ResourceAssembly);
			}
		}
	}
}
