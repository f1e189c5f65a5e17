/*
 * A binding for find-in-page options in which each boolean property pairs a native getter with its
 * "set…:" counterpart.
 */
using System;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	[ObjectiveCClass(IsNative = false)]
	public class WKFindConfiguration : NSObject
	{
		public static readonly Class WKFindConfigurationClass = Class.Get(typeof(WKFindConfiguration));

		#region - Managed section -

		public WKFindConfiguration()
		{
		}

		public WKFindConfiguration(IntPtr nativePointer) : base(nativePointer)
		{
		}

		/// <summary>
		/// Every setter sends its value straight to the native object, and nothing is cached on the
		/// managed side.
		/// </summary>
		public bool Backwards
		{
			get
			{
				
				return base.SendMessage<bool>("backwards");
			}
			set
			{
				
				base.SendMessage("setBackwards:", value);
			}
		}

		public bool CaseSensitive
		{
			get
			{
				
				return base.SendMessage<bool>("caseSensitive");
			}
			set
			{
				
				base.SendMessage("setCaseSensitive:", value);
			}
		}

		public bool Wraps
		{
			get
			{
				
				return base.SendMessage<bool>("wraps");
			}
			set
			{
				
				base.SendMessage("setWraps:", value);
			}
		}

		#endregion
	}
}
