using Selnebex;
using Selnebex.ApplicationServices;

namespace Selnebex.Foundation
{
	/// <summary>
	/// Defines the NSPoint type.
	/// </summary>
	public struct NSPoint
	{
		public CGFloat x;
		public CGFloat y;

		public static readonly NSPoint NSZeroPoint = new NSPoint(0, 0);

		public NSPoint(CGFloat x, CGFloat y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// Defines the NSSize type.
	/// </summary>
	public struct NSSize
	{
		public CGFloat width;
		public CGFloat height;

		public static readonly NSSize NSZeroSize = new NSSize(0, 0);

		public NSSize(CGFloat width, CGFloat height)
		{
			this.width = width;
			this.height = height;
		}

		public static NSSize NSMakeSize(CGFloat width, CGFloat height) => new NSSize(width, height);
	}

	/// <summary>
	/// Defines the NSRect type.
	/// </summary>
	public struct NSRect
	{
		public NSPoint origin;
		public NSSize size;

		public static readonly NSRect NSZeroRect = NSMakeRect(0, 0, 0, 0);

		public NSRect(NSPoint origin, NSSize size)
		{
			this.origin = origin;
			this.size = size;
		}

		public static NSRect NSMakeRect(CGFloat x, CGFloat y, CGFloat width, CGFloat height) => new NSRect(new NSPoint(x, y), new NSSize(width, height));

		/// <summary>
		/// The rectangle shrunk by dX on the left and right and by dY at the top and bottom (grown when negative).
		/// </summary>
		public static NSRect NSInsetRect(NSRect aRect, CGFloat dX, CGFloat dY) => NSMakeRect(aRect.origin.x + dX, aRect.origin.y + dY, aRect.size.width - dX - dX, aRect.size.height - dY - dY);

		public CGFloat MinX => origin.x;

		public CGFloat MinY => origin.y;

		public CGFloat MaxX => origin.x + size.width;

		public CGFloat MaxY => origin.y + size.height;

		/// <summary>
		/// The same rectangle as a CGRect, which has the same layout.
		/// </summary>
		public CGRect ToCGRect() => new CGRect(origin.x, origin.y, size.width, size.height);
	}
}
