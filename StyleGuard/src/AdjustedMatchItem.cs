namespace StyleGuard
{
	/// <summary>
	/// Wrapper class for an actual Match Item.
	/// It contains values to help translate from the match location to the corresponding loaction
	/// in the paragraph list which is passed to the swift UI.
	/// </summary>
	public class AdjustedMatchItem
	{
		/// <summary>
		/// The match start is copied at construction, so later changes to the match's start do not
		/// affect UnadjustedStart.
		/// </summary>
		public AdjustedMatchItem (PrivoLix.StyleGuard.Core.MatchedItem mi, int startLocationOfText, int paraIndex)
		{
			Match = mi;
			UnadjustedStart = mi.start;
			ParagraphIndex = paraIndex;
			StartOfParagraph = startLocationOfText;
		}

		public PrivoLix.StyleGuard.Core.MatchedItem Match { get; set;}
		public int UnadjustedStart { get; set;}			// The match location in terms of the paragraph text itself
		public int ParagraphIndex { get; set;}			// The corresponding paragraph's index in the paragraph list
		public int StartOfParagraph { get; set;}			// The starting Location of the paragraph.

		public int Length {
			get {
				return Match.length;
			}
		}

		public int AdjustedStart {
			get {
				// Converts a paragraph-relative match start to a document position, e.g. paragraph
				// starting at 120 with match at 7 gives 127.
				return StartOfParagraph+UnadjustedStart;
			}
		}
	}
}
