/*
 * Wraps the native colour class: ClearColor fetches the fully transparent colour from the class,
 * and Set makes an instance the current drawing colour. Set must come before the fill or stroke it
 * should colour, since it only changes what later drawing uses.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSColor

    /// <summary>
    /// class NSColor. An object that stores color data.
    /// </summary>
    [ObjectiveCClass("NSColor", IsNative = true)]
    public class NSColor : NSObject
    {
        #region Constructors

        public NSColor()
            : base()
        {
        }

        public NSColor(IntPtr value)
            : base(value)
        {
        }

        protected NSColor(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class properties

        /// <summary>
        /// Sent to the class object, not an instance, and asked anew on every read rather than
        /// cached here.
        /// </summary>
        public static NSColor ClearColor
        {
            get
            {
                return NSColorClass.SendMessage<NSColor>("clearColor");
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Makes the colour the one the next drawing fills and strokes with.
        /// </summary>
        public void Set()
        {
            this.SendMessage("set");
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Looked up once during static field setup; ClearColor sends its message to it.
        /// </summary>
        public static readonly Class NSColorClass = Class.Get(typeof(NSColor));

        #endregion
    }

    #endregion
}
