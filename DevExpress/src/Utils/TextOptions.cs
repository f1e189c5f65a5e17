/*
 * Maps the near, centre and far alignments of text onto System.Drawing StringAlignment values,
 * with vertical Top and Bottom taking the Near and Far places.
 */
using System.Drawing;

namespace DevExpress.Utils {
	public enum HorzAlignment { Near, Center, Far }
	public enum VertAlignment { Top, Center, Bottom }
	public class TextOptions {
		public static StringAlignment HorzAlignmentToStringAlignment(HorzAlignment alignment) {
			switch(alignment) {
				case HorzAlignment.Center: return StringAlignment.Center;
				case HorzAlignment.Far: return StringAlignment.Far;
			}
			// Near, and any value outside the enum such as a cast integer, falls through to here.
			return StringAlignment.Near;
		}
		public static StringAlignment VertAlignmentToStringAlignment(VertAlignment alignment) {
			switch(alignment) {
				case VertAlignment.Center: return StringAlignment.Center;
				// StringAlignment has no vertical names, so Bottom becomes Far; Top ends at Near.
				case VertAlignment.Bottom: return StringAlignment.Far;
			}
			return StringAlignment.Near;
		}
	}
}
