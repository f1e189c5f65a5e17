/*
 * Binds the native NSTableView as an NSControl subclass. Row data is never held on the managed
 * side: NumberOfRows and SelectedRow ask the native view each time, and ReloadData makes it query
 * its data source again. The selection and scrolling methods forward the row or index set
 * unchanged, and RowHeight is the only writable property.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTableView

    /// <summary>
    /// class NSTableView. A view that shows rows of data given by its data source.
    /// </summary>
    [ObjectiveCClass("NSTableView", IsNative = true)]
    public class NSTableView : NSControl
    {
        #region Constructors

        public NSTableView()
            : base()
        {
        }

        public NSTableView(IntPtr value)
            : base(value)
        {
        }

        protected NSTableView(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        public CGFloat RowHeight
        {
            get
            {
                return this.SendMessage<CGFloat>("rowHeight");
            }
            set
            {
                this.SendMessage("setRowHeight:", value);
            }
        }

        public NSInteger NumberOfRows
        {
            get
            {
                return this.SendMessage<NSInteger>("numberOfRows");
            }
        }

        public NSInteger SelectedRow
        {
            get
            {
                // AppKit returns -1 when no row is selected, so check the value before using it as
                // an index.
                return this.SendMessage<NSInteger>("selectedRow");
            }
        }

        #endregion

        #region Instance methods

        public void DeselectAll(Id sender)
        {
            this.SendMessage("deselectAll:", sender);
        }

        public void ReloadData()
        {
            // Call after the data source's rows change, so that NumberOfRows and the drawn rows
            // match the new data.
            this.SendMessage("reloadData");
        }

        public void ScrollRowToVisible(NSInteger row)
        {
            this.SendMessage("scrollRowToVisible:", row);
        }

        /// <summary>
        /// With extend false, the given rows replace the selection; with true, they are added to
        /// it. For example, if rows 0 and 1 are selected, indexes {3} with extend true leaves rows
        /// 0, 1 and 3 selected.
        /// </summary>
        public void SelectRowIndexesByExtendingSelection(NSIndexSet indexes, bool extend)
        {
            this.SendMessage("selectRowIndexes:byExtendingSelection:", indexes, extend);
        }

        #endregion

        #region Class fields

        public static readonly Class NSTableViewClass = Class.Get(typeof(NSTableView));

        #endregion
    }

    #endregion
}
