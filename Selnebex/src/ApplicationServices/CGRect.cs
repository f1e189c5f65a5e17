namespace Selnebex.ApplicationServices
{
	/// <summary>
	/// Defines the CGRect type: origin and size, laid out as NSRect is.
	/// </summary>
	public struct CGRect
	{
		public CGFloat x;
		public CGFloat y;
		public CGFloat width;
		public CGFloat height;

		public CGRect(CGFloat x, CGFloat y, CGFloat width, CGFloat height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
