/*
 * Binds the native NSTableColumn with two read-only properties. Each sends one getter selector to
 * the column and converts the reply: Identifier to NSString, DataCell to NSCell. No setters are
 * bound, so both values can only be read through this type.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSTableColumn

    /// <summary>
    /// class NSTableColumn. A column of a table view.
    /// </summary>
    [ObjectiveCClass("NSTableColumn", IsNative = true)]
    public class NSTableColumn : NSObject
    {
        #region Constructors

        public NSTableColumn()
            : base()
        {
        }

        public NSTableColumn(IntPtr value)
            : base(value)
        {
        }

        protected NSTableColumn(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Instance properties

        /// <summary>
        /// The string that identifies the column.
        /// </summary>
        public NSString Identifier
        {
            get
            {
                return this.SendMessage<NSString>("identifier");
            }
        }

        public NSCell DataCell
        {
            get
            {
                // Fetched from the native column on every access; the managed side keeps no copy
                // of the cell.
                return this.SendMessage<NSCell>("dataCell");
            }
        }

        #endregion

        #region Class fields

        /// <summary>
        /// Computed once, when the type is initialized.
        /// </summary>
        public static readonly Class NSTableColumnClass = Class.Get(typeof(NSTableColumn));

        #endregion
    }

    #endregion
}
