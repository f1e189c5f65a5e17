using System.ComponentModel;

namespace DevExpress.Utils.Design {
	/// <summary>
	/// Converter of the boolean options shown in a property grid.
	/// </summary>
	public class BooleanTypeConverter : BooleanConverter {
	}
}
