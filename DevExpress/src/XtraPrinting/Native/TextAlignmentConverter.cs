/*
 * Maps a pair of GDI+ string alignments, or a pair of DevExpress horizontal and vertical
 * alignments, onto one of nine TextAlignment values.
 */
#region Using directives

using DevExpress.XtraPrinting.Native;
using System.Drawing;
using DevExpress.Utils;
#endregion
namespace DevExpress.XtraPrinting.Native {
	public class TextAlignmentConverter {
		/// <summary>
		/// lineAlignment picks the row (Near top, Center middle, Far bottom) and alignment picks
		/// the column (Near left, Center centre, Far right); e.g. lineAlignment Far with alignment
		/// Center gives BottomCenter.
		/// </summary>
		public static TextAlignment ToTextAlignment(StringAlignment alignment, StringAlignment lineAlignment) {
			if(lineAlignment == StringAlignment.Near && alignment == StringAlignment.Near)
				return TextAlignment.TopLeft;
			if(lineAlignment == StringAlignment.Near && alignment == StringAlignment.Center)
				return TextAlignment.TopCenter;
			if(lineAlignment == StringAlignment.Near && alignment == StringAlignment.Far)
				return TextAlignment.TopRight;
			if(lineAlignment == StringAlignment.Center && alignment == StringAlignment.Near)
				return TextAlignment.MiddleLeft;
			if(lineAlignment == StringAlignment.Center && alignment == StringAlignment.Center)
				return TextAlignment.MiddleCenter;
			if(lineAlignment == StringAlignment.Center && alignment == StringAlignment.Far)
				return TextAlignment.MiddleRight;
			if(lineAlignment == StringAlignment.Far && alignment == StringAlignment.Near)
				return TextAlignment.BottomLeft;
			if(lineAlignment == StringAlignment.Far && alignment == StringAlignment.Center)
				return TextAlignment.BottomCenter;
			if(lineAlignment == StringAlignment.Far && alignment == StringAlignment.Far)
				return TextAlignment.BottomRight;
			// Reached only for values outside the three named members, such as an integer cast to
			// StringAlignment; these fall back to TopLeft.
			return TextAlignment.TopLeft;
		}
		public static TextAlignment ToTextAlignment(HorzAlignment alignment, VertAlignment lineAlignment) {
			// Converts both DevExpress enums to StringAlignment through TextOptions and reuses the
			// mapping above.
			return ToTextAlignment(TextOptions.HorzAlignmentToStringAlignment(alignment), TextOptions.VertAlignmentToStringAlignment(lineAlignment));
		}
	}
}
