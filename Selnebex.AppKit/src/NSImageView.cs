/*
 * Wraps the native image view, adding only the image it shows. The image lives on the native view;
 * the getter and setter each send one message, and an NSImage from ImageFromFile can be set
 * directly.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSImageView

    /// <summary>
    /// class NSImageView. A view that shows an image.
    /// </summary>
    [ObjectiveCClass("NSImageView", IsNative = true)]
    public class NSImageView : NSControl
    {
        #region Constructors

        public NSImageView()
            : base()
        {
        }

        public NSImageView(IntPtr value)
            : base(value)
        {
        }

        protected NSImageView(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Setting replaces the shown image on the native view; reading asks for the current one,
        /// so nothing stays cached on this wrapper.
        /// </summary>
        public NSImage Image
        {
            get
            {
                return this.SendMessage<NSImage>("image");
            }
            set
            {
                this.SendMessage("setImage:", value);
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSImageViewClass = Class.Get(typeof(NSImageView));

        #endregion
    }

    #endregion
}
