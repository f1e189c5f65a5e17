/*
 * Wraps the native pasteboard for putting text on the shared general one. A copy declares its
 * types with DeclareTypesOwner, passing an array holding NSStringPboardType, then writes the text
 * with SetStringForType under that same type; the types must be declared before data is set.
 */
namespace Selnebex.AppKit
{
    #region Using directives

    using System;
    using Selnebex;
    using Selnebex.ApplicationServices;
    using Selnebex.Foundation;

    #endregion

    #region NSPasteboard

    /// <summary>
    /// class NSPasteboard. An object that transfers data to and from the pasteboard server.
    /// </summary>
    [ObjectiveCClass("NSPasteboard", IsNative = true)]
    public class NSPasteboard : NSObject
    {
        #region Constructors

        public NSPasteboard()
            : base()
        {
        }

        public NSPasteboard(IntPtr value)
            : base(value)
        {
        }

        protected NSPasteboard(string selector, object firstParameter, params object[] otherParameters)
            : base(selector, firstParameter, otherParameters)
        {
        }

        #endregion

        #region Class properties

        /// <summary>
        /// Asked from the class on every read; it is the system-wide pasteboard that copy and paste
        /// use.
        /// </summary>
        public static NSPasteboard GeneralPasteboard
        {
            get
            {
                return NSPasteboardClass.SendMessage<NSPasteboard>("generalPasteboard");
            }
        }

        /// <summary>
        /// The type name of plain strings, exported by AppKit.
        /// </summary>
        public static NSString NSStringPboardType
        {
            // Read from the symbol AppKit exports on each access, never built from a C# string.
            get
            {
                return ObjectiveCRuntime.GetExtern<NSString>("AppKit", "NSStringPboardType");
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Declaring types clears what the pasteboard held and makes the given object its owner.
        /// </summary>
        public void DeclareTypesOwner(NSArray newTypes, Id newOwner)
        {
            this.SendMessage("declareTypes:owner:", newTypes, newOwner);
        }

        /// <summary>
        /// True when the pasteboard took the string; false otherwise, as when that type was not
        /// declared first.
        /// </summary>
        public bool SetStringForType(NSString aString, NSString dataType)
        {
            return this.SendMessage<bool>("setString:forType:", aString, dataType);
        }

        #endregion

        #region Class fields

        public static readonly Class NSPasteboardClass = Class.Get(typeof(NSPasteboard));

        #endregion
    }

    #endregion
}
