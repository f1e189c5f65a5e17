using Selnebex;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSRange type: a location and a length in a string or array.
	/// </summary>
	public struct NSRange
	{
		public NSUInteger location;
		public NSUInteger length;

		public NSRange(NSUInteger location, NSUInteger length)
		{
			this.location = location;
			this.length = length;
		}

		public static NSRange NSMakeRange(NSUInteger location, NSUInteger length) => new NSRange(location, length);
	}
}
