namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// One place in a paragraph where a rule matched (ProcessDocument.AnalyzeText).
	/// </summary>
	public class MatchedItem
	{
		/// <summary>Offset of the match in the paragraph text.</summary>
		public int start { get; set; }
		public int length { get; set; }
		/// <summary>The paragraph text at the match.</summary>
		public string text { get; set; }
		/// <summary>The rule's replacement text; empty when the rule has none.</summary>
		public string suggestion { get; set; }
		public StyleRule styleRule { get; set; }
		/// <summary>Text before and after the match, without hidden characters.</summary>
		public string leftContext { get; set; }
		public string rightContext { get; set; }
		/// <summary>True when the context reaches the start (left) or the end (right) of the paragraph.</summary>
		public bool leftContextEndText { get; set; }
		public bool rightContextEndText { get; set; }
	}
}
