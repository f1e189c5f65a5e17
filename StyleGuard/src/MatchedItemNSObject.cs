/*
 * Wraps a core MatchedItem in an NSObject subclass, so the item can be held by code that works
 * with native NSObject instances. The IntPtr constructor binds to an existing native object and
 * leaves item unset.
 */
using Selnebex;
using Selnebex.Foundation;
using Selnebex.AppKit;

using PrivoLix.StyleGuard.Core;

namespace StyleGuard
{
	/// <summary>
	/// This is a NSObject version of our MatchedItem.
	/// </summary>
	[ObjectiveCClass]
	public class MatchedItemNSObject : NSObject
	{
		public MatchedItemNSObject ()
		{
		}

		public MatchedItemNSObject(System.IntPtr nativePointer) : base(nativePointer)
		{
		}


		public MatchedItemNSObject ( PrivoLix.StyleGuard.Core.MatchedItem newItem ) : base()
		{
			item = newItem;
		}

		public PrivoLix.StyleGuard.Core.MatchedItem item { get; set;}

	}


}
