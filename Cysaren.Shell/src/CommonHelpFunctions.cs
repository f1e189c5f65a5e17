/*
 * Measures how wide a string renders in a given font, using a shared Graphics from a 1x1 bitmap
 * with typographic formatting, and adds 20 pixels of padding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Shell
{
    static class CommonHelpFunctions
    {
        #region Public Methods
        public static int GetTextWidth(string aText, Font aFont)
        {
            // Convert.ToInt32 rounds the float width to the nearest integer, with ties going to
            // the even one, before padding: a measured 57.5 becomes 58 and returns 78.
            return Convert.ToInt32(g.MeasureString(
              aText, aFont, new PointF(0, 0),
              stringFormat).Width) + 20;
        }
        #endregion Public Methods

        #region Private Fields
        /// <summary>
        /// The bitmap only supplies a drawing surface for measuring; its 1x1 size does not limit
        /// the measured width.
        /// </summary>
        private static Bitmap bmp = new Bitmap(1, 1);
        private static Graphics g = Graphics.FromImage(bmp);
        private static StringFormat stringFormat =
            new StringFormat(StringFormat.GenericTypographic);
        #endregion Private Fields
    }
}
