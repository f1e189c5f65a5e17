using System;

namespace DevExpress.Utils.Serializing {
	/// <summary>
	/// Marks a property that the options' serializer saves and restores.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class XtraSerializablePropertyAttribute : Attribute {
	}
}
