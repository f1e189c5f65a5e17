namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSImage

    /// <summary>
    /// class NSImage. A high-level interface to images.
    /// </summary>
    [ObjectiveCClass("NSImage", IsNative = true)]
    public class NSImage : NSObject
    {
        #region Constructors

        public NSImage()
            : base()
        {
        }

        public NSImage(IntPtr value)
            : base(value)
        {
        }

        protected NSImage(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        /// <summary>
        /// An image around a CGImage, sized as given (a zero size takes the image's own).
        /// </summary>
        public NSImage(IntPtr cgImage, NSSize size)
            : base("initWithCGImage:size:", cgImage, size)
        {
        }

        #endregion

        #region Class methods

        /// <summary>
        /// The image read from the file, or null when it cannot be read.
        /// </summary>
        public static NSImage ImageFromFile(NSString fileName)
        {
            var image = new NSImage("initWithContentsOfFile:", fileName);
            return image.NativePointer == IntPtr.Zero ? null : image.Autorelease<NSImage>();
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// A zero fromRect draws the whole image.
        /// </summary>
        public void DrawInRectFromRectOperationFraction(NSRect rect, NSRect fromRect, NSCompositingOperation op, CGFloat delta)
        {
            this.SendMessage("drawInRect:fromRect:operation:fraction:", rect, fromRect, op, delta);
        }

        #endregion

        #region Class fields

        public static readonly Class NSImageClass = Class.Get(typeof(NSImage));

        #endregion
    }

    #endregion
}
