using System.Collections.Generic;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// One entry of a collection's style guide with the rules that find it in a text
	/// (a Style element of dictionary.xml).
	/// </summary>
	public class Style
	{
		internal readonly List<StyleRule> Rules = new List<StyleRule>();

		public string Name { get; internal set; }

		/// <summary>Plain text, used in Word comments.</summary>
		public string Description { get; internal set; }

		/// <summary>HTML shown in the panel: the FormattedDescription of the package, else the encoded Description.</summary>
		public string FormattedDescription { get; internal set; }

		/// <summary>The style's number in the publisher's guide.</summary>
		public string SourceID { get; internal set; }

		/// <summary>Priority; styles below UserSettings.Importance are inactive.</summary>
		public int Importance { get; internal set; }

		public RuleCategory Category { get; internal set; }

		public StyleCollection ParentCollection { get; internal set; }
	}
}
