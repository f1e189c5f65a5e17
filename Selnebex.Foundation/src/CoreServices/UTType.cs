using System;
using System.Runtime.InteropServices;
using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.CoreServices
{
	/// <summary>
	/// Uniform type identifiers and the four-character codes of the older type system, from CoreServices
	/// (on Linux, from the trampoline library next to the bridge, stubs/gsshim).
	/// </summary>
	public static class UTType
	{
		private delegate IntPtr UTCreateStringForOSTypeFunction(uint inOSType);

		private static readonly Lazy<UTCreateStringForOSTypeFunction> UTCreateStringForOSTypePointer = new(() => Marshal.GetDelegateForFunctionPointer<UTCreateStringForOSTypeFunction>(NativeLibrary.GetExport(OperatingSystem.IsMacOS()
			? NativeLibrary.Load("/System/Library/Frameworks/CoreServices.framework/CoreServices")
			: NativeLibrary.Load("libgsshim.so", typeof(ObjectiveCRuntime).Assembly, DllImportSearchPath.AssemblyDirectory), "UTCreateStringForOSType")));

		/// <summary>
		/// The four-character code as a string, e.g. "utxt" for 0x75747874.
		/// </summary>
		public static NSString UTCreateStringForOSType(uint inOSType)
		{
			var pointer = UTCreateStringForOSTypePointer.Value(inOSType);
			return pointer == IntPtr.Zero ? null : new NSString(pointer);
		}
	}
}
