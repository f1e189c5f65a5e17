/*
 * Wraps the native combo box, adding its delegate, the selected index and calls to reload the
 * items or select one, on top of the text field members it inherits. Items come from a data source
 * on the native side, so after they change ReloadData has to be sent before the list shows them.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSComboBox

    /// <summary>
    /// class NSComboBox. A text field with a list of items to choose from, given by its data source.
    /// </summary>
    [ObjectiveCClass("NSComboBox", IsNative = true)]
    public class NSComboBox : NSTextField
    {
        #region Constructors

        public NSComboBox()
            : base()
        {
        }

        public NSComboBox(IntPtr value)
            : base(value)
        {
        }

        protected NSComboBox(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        public Id Delegate
        {
            get
            {
                return this.SendMessage<Id>("delegate");
            }
            set
            {
                this.SendMessage("setDelegate:", value);
            }
        }

        /// <summary>
        /// Index of the chosen item as a signed NSInteger; AppKit reports -1 when no item is
        /// selected.
        /// </summary>
        public NSInteger IndexOfSelectedItem
        {
            get
            {
                return this.SendMessage<NSInteger>("indexOfSelectedItem");
            }
        }

        #endregion

        #region Instance methods

        public void ReloadData()
        {
            this.SendMessage("reloadData");
        }

        /// <summary>
        /// Takes the same kind of NSInteger index that IndexOfSelectedItem reports.
        /// </summary>
        public void SelectItemAtIndex(NSInteger index)
        {
            this.SendMessage("selectItemAtIndex:", index);
        }

        #endregion

        #region Class fields

        public static readonly Class NSComboBoxClass = Class.Get(typeof(NSComboBox));

        #endregion
    }

    #endregion
}
