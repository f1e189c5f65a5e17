// Stand-in for the skin manager of the library's look-and-feel assembly, which no registry serves.
// It keeps the skins registered by name; it loads no skin data and paints nothing.
using System.Collections.Generic;

namespace DevExpress.Skins {
	public class SkinManager {
		static readonly SkinManager defaultManager = new SkinManager();
		readonly Dictionary<string, SkinCreator> skins = new Dictionary<string, SkinCreator>();
		public static SkinManager Default { get { return defaultManager; } }
		public ICollection<SkinCreator> Skins { get { return skins.Values; } }
		/// <summary>
		/// A skin registered again under the same name replaces the earlier one.
		/// </summary>
		public void RegisterSkin(SkinCreator creator) {
			skins[creator.SkinName] = creator;
		}
	}
	public abstract class SkinCreator {
		readonly string skinName;
		protected SkinCreator(string skinName) { this.skinName = skinName; }
		public string SkinName { get { return skinName; } }
	}
}
