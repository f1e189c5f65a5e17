/*
 * Wraps the native cell class, exposing only its font; the font is read and written by message
 * each time, so the native cell is the one place it is stored.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSCell

    /// <summary>
    /// class NSCell. The look and value of an item a control or table column draws.
    /// </summary>
    [ObjectiveCClass("NSCell", IsNative = true)]
    public class NSCell : NSObject
    {
        #region Constructors

        public NSCell()
            : base()
        {
        }

        public NSCell(IntPtr value)
            : base(value)
        {
        }

        protected NSCell(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Setting sends the wrapper as the setFont: argument; a font from NSFont.SystemFontOfSize
        /// is one value to pass.
        /// </summary>
        public NSFont Font
        {
            get
            {
                return this.SendMessage<NSFont>("font");
            }
            set
            {
                this.SendMessage("setFont:", value);
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Class object fetched once, when the static fields are set up, and shared by all
        /// instances.
        /// </summary>
        public static readonly Class NSCellClass = Class.Get(typeof(NSCell));

        #endregion
    }

    #endregion
}
