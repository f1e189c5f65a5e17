/*
 * Wraps the native event class with read-only access to an event's kind and its point in window
 * coordinates, each fetched by message when read.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSEvent

    /// <summary>
    /// class NSEvent. An input event: a key, a mouse action or another event.
    /// </summary>
    [ObjectiveCClass("NSEvent", IsNative = true)]
    public class NSEvent : NSObject
    {
        #region Constructors

        public NSEvent()
            : base()
        {
        }

        public NSEvent(IntPtr value)
            : base(value)
        {
        }

        protected NSEvent(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// Cast to NSEventType, whose only named member is left mouse up (2); other kinds come back
        /// as unnamed values of the enum.
        /// </summary>
        public NSEventType Type
        {
            get
            {
                return this.SendMessage<NSEventType>("type");
            }
        }

        /// <summary>
        /// Returned by value as an NSPoint in the coordinates of the event's window, not of any
        /// view.
        /// </summary>
        public NSPoint LocationInWindow
        {
            get
            {
                return this.SendMessage<NSPoint>("locationInWindow");
            }
        }

        #endregion

        #region Class fields

        public static readonly Class NSEventClass = Class.Get(typeof(NSEvent));

        #endregion
    }

    #endregion
}
