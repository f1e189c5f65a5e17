using System;
using System.ComponentModel;

namespace DevExpress.XtraPrinting.Native {
	public static class DisplayTypeNameHelper {
		/// <summary>
		/// The type's display name attribute when it has one, such as a DXDisplayName read from
		/// resources, else the type's own name.
		/// </summary>
		public static string GetDisplayTypeName(Type type) {
			DisplayNameAttribute attribute = (DisplayNameAttribute)Attribute.GetCustomAttribute(type, typeof(DisplayNameAttribute));
			return attribute != null ? attribute.DisplayName : type.Name;
		}
	}
}
