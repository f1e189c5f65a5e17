using System;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines a type for an Action based on a NSString.
	/// </summary>
	public delegate void Action_NSString_ptr(NSString line, IntPtr stop);

	/// <summary>
	/// Defines the NSByteCountFormatterCountStyle type.
	/// </summary>
	public enum NSByteCountFormatterCountStyle : long
	{
		NSByteCountFormatterCountStyleFile = 0L,
		NSByteCountFormatterCountStyleMemory = 1L,
		NSByteCountFormatterCountStyleDecimal = 2L,
		NSByteCountFormatterCountStyleBinary = 3L,
	}

	/// <summary>
	/// Defines the NSByteCountFormatterUnits type.
	/// </summary>
	public enum NSByteCountFormatterUnits : ulong
	{
		NSByteCountFormatterUseDefault = 0UL,
		NSByteCountFormatterUseBytes = 1UL,
		NSByteCountFormatterUseKB = 2UL,
		NSByteCountFormatterUseMB = 4UL,
		NSByteCountFormatterUseGB = 8UL,
		NSByteCountFormatterUseTB = 16UL,
		NSByteCountFormatterUsePB = 32UL,
		NSByteCountFormatterUseEB = 64UL,
		NSByteCountFormatterUseZB = 128UL,
		NSByteCountFormatterUseYBOrHigher = 65280UL,
		NSByteCountFormatterUseAll = 65535UL,
	}

	/// <summary>
	/// Defines the NSQualityOfService type.
	/// </summary>
	[ObjectiveCUnderlyingType(typeof(int), Is64Bits=false)]
	[ObjectiveCUnderlyingType(typeof(long), Is64Bits=true)]
	public enum NSQualityOfService : int
	{
		NSQualityOfServiceUserInteractive = 33,
		NSQualityOfServiceUserInitiated = 25,
		NSQualityOfServiceUtility = 17,
		NSQualityOfServiceBackground = 9,
		NSQualityOfServiceDefault = -1,
	}
}
