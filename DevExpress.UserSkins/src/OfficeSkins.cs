#pragma warning disable 1591

namespace DevExpress.UserSkins
{
#if !SL
#endif
	using DevExpress.Skins;
	using DevExpress.Skins.Info;
#if SL || DXPORTABLE
	using DevExpress.Compatibility.System.Drawing;
#endif
	
	public class OfficeSkins {
		public static void Register() {
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2007 Blue", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2007 Black", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2007 Silver", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2007 Green", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2007 Pink", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2010 Blue", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2010 Black", "SkinData.", typeof(OfficeSkins).Assembly, null));
			SkinManager.Default.RegisterSkin(new SkinBlobXmlCreator("Office 2010 Silver", "SkinData.", typeof(OfficeSkins).Assembly, null));
		}
	}
}

#pragma warning restore 1591
