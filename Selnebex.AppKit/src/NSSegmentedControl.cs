/*
 * Binds the native NSSegmentedControl, a subclass of NSControl. SelectedSegment reads and writes
 * the selection through a getter and setter selector pair. Each per-segment method sends one
 * two-argument selector whose last argument is the segment index, so enabling, imaging and
 * selecting reach the native control in the order they are called.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSSegmentedControl

    /// <summary>
    /// class NSSegmentedControl. A row of segments that work as buttons.
    /// </summary>
    [ObjectiveCClass("NSSegmentedControl", IsNative = true)]
    public class NSSegmentedControl : NSControl
    {
        #region Constructors

        public NSSegmentedControl()
            : base()
        {
        }

        public NSSegmentedControl(IntPtr value)
            : base(value)
        {
        }

        protected NSSegmentedControl(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        public NSInteger SelectedSegment
        {
            get
            {
                return this.SendMessage<NSInteger>("selectedSegment");
            }
            set
            {
                // The value goes to the native control unchanged, with no range check on the
                // managed side.
                this.SendMessage("setSelectedSegment:", value);
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Arguments follow the order of the selector's labels: the flag first, the segment index
        /// second. Swapping them would send the index as the flag.
        /// </summary>
        public void SetEnabledForSegment(bool enabled, NSInteger segment)
        {
            this.SendMessage("setEnabled:forSegment:", enabled, segment);
        }

        /// <summary>
        /// The image is the first argument and the segment index the second, matching
        /// setImage:forSegment:.
        /// </summary>
        public void SetImageForSegment(NSImage image, NSInteger segment)
        {
            this.SendMessage("setImage:forSegment:", image, segment);
        }

        public void SetSelectedForSegment(bool selected, NSInteger segment)
        {
            this.SendMessage("setSelected:forSegment:", selected, segment);
        }

        #endregion

        #region Class fields

        public static readonly Class NSSegmentedControlClass = Class.Get(typeof(NSSegmentedControl));

        #endregion
    }

    #endregion
}
