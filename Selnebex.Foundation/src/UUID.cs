using System;
using System.Runtime.InteropServices;

using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the uuid_t type: sixteen bytes in native memory, handed to Objective-C by address.
	/// </summary>
	public class UUID : Id
	{
		public UUID() : base(Marshal.AllocHGlobal(16))
		{
		}

		public UUID(IntPtr value) : base(value)
		{
		}
	}
}
