/*
 * Wraps the native progress indicator: DoubleValue sets how far a bar has filled, and
 * StartAnimation and StopAnimation run or halt its animation, as for a spinner whose progress is
 * unknown. Each is a single message to the native view, so the indicator keeps the state.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSProgressIndicator

    /// <summary>
    /// class NSProgressIndicator. A bar or spinner that shows progress.
    /// </summary>
    [ObjectiveCClass("NSProgressIndicator", IsNative = true)]
    public class NSProgressIndicator : NSView
    {
        #region Constructors

        public NSProgressIndicator()
            : base()
        {
        }

        public NSProgressIndicator(IntPtr value)
            : base(value)
        {
        }

        protected NSProgressIndicator(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// A plain double rather than CGFloat; the native side measures it against the indicator's
        /// minimum and maximum, by default 0 and 100.
        /// </summary>
        public double DoubleValue
        {
            get
            {
                return this.SendMessage<double>("doubleValue");
            }
            set
            {
                this.SendMessage("setDoubleValue:", value);
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Sender is passed through to startAnimation: as given; pair it with StopAnimation to end
        /// the animation.
        /// </summary>
        public void StartAnimation(Id sender)
        {
            this.SendMessage("startAnimation:", sender);
        }

        public void StopAnimation(Id sender)
        {
            this.SendMessage("stopAnimation:", sender);
        }

        #endregion

        #region Class fields

        public static readonly Class NSProgressIndicatorClass = Class.Get(typeof(NSProgressIndicator));

        #endregion
    }

    #endregion
}
