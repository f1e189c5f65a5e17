using System;
using System.ComponentModel;
using System.Resources;

namespace DevExpress.Utils {
	/// <summary>
	/// A display name read from a resource file that sits beside resourceFinder, in its namespace
	/// and assembly.
	/// </summary>
	public class DXDisplayNameAttribute : DisplayNameAttribute {
		readonly Type resourceFinder;
		readonly string resourceFileName;
		readonly string resourceName;
		public DXDisplayNameAttribute(Type resourceFinder, string resourceFileName, string resourceName) {
			this.resourceFinder = resourceFinder;
			this.resourceFileName = resourceFileName;
			this.resourceName = resourceName;
		}
		public override string DisplayName {
			get {
				ResourceManager manager = new ResourceManager(resourceFinder.Namespace + "." + resourceFileName, resourceFinder.Assembly);
				return manager.GetString(resourceName);
			}
		}
	}
}
