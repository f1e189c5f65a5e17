/*
 * A read-only binding for a find result that exposes only whether a match was found.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKFindResult : NSObject
	{
		public static readonly Class WKFindResultClass = Class.Get(typeof(WKFindResult));

		#region - Managed section -

		public WKFindResult()
		{
		}

		public WKFindResult(IntPtr nativePointer) : base(nativePointer)
		{
		}

		public bool MatchFound
		{
			get
			{
				
				return base.SendMessage<bool>("matchFound");
			}
		}

		#endregion
	}
}
