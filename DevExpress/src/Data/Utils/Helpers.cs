using System.Reflection;

namespace DevExpress.Data.Utils {
	public static class Helpers {
		/// <summary>
		/// Returns null when no assembly answers to the name, which the print helpers read as
		/// "printing is not available".
		/// </summary>
		public static Assembly LoadWithPartialName(string partialName) {
#pragma warning disable 618
			return Assembly.LoadWithPartialName(partialName);
#pragma warning restore 618
		}
	}
}
