// Stand-in for the library's creator of skins stored as resources, which no registry serves.
// It records where the skin's data lies (resource prefix and assembly) and reads nothing.
using System.Reflection;

namespace DevExpress.Skins.Info {
	public class SkinBlobXmlCreator : SkinCreator {
		readonly string resourcePrefix;
		readonly Assembly resourceAssembly;
		/// <summary>
		/// The last argument is taken as given; its callers pass null.
		/// </summary>
		public SkinBlobXmlCreator(string skinName, string resourcePrefix, Assembly resourceAssembly, object reserved) : base(skinName) {
			this.resourcePrefix = resourcePrefix;
			this.resourceAssembly = resourceAssembly;
		}
		public string ResourcePrefix { get { return resourcePrefix; } }
		public Assembly ResourceAssembly { get { return resourceAssembly; } }
	}
}
