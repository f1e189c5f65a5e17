using System;
using System.Runtime.InteropServices;
using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines an Objective-C class binding for NSAppleScript, a script compiled from its source and run.
	/// </summary>
	[ObjectiveCClass("NSAppleScript", IsNative = true)]
	public class NSAppleScript : NSObject
	{
		public static readonly Class NSAppleScriptClass = Class.Get(typeof(NSAppleScript));

		#region Constructors

		public NSAppleScript() : base()
		{
		}

		public NSAppleScript(IntPtr value) : base(value)
		{
		}

		protected NSAppleScript(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		public NSAppleScript(NSString source) : base("initWithSource:", source)
		{
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Runs the script. The error dictionary is null when it succeeded.
		/// </summary>
		public NSAppleEventDescriptor ExecuteAndReturnError(out NSDictionary errorInfo)
		{
			IntPtr errorPointer = Marshal.AllocHGlobal(IntPtr.Size);
			try
			{
				Marshal.WriteIntPtr(errorPointer, IntPtr.Zero);
				var result = this.SendMessage<NSAppleEventDescriptor>("executeAndReturnError:", errorPointer);
				var error = Marshal.ReadIntPtr(errorPointer);
				errorInfo = error == IntPtr.Zero ? null : new Id(error).CastTo<NSDictionary>();
				return result;
			}
			finally
			{
				Marshal.FreeHGlobal(errorPointer);
			}
		}

		#endregion
	}
}
