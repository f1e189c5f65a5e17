namespace Selnebex.Foundation
{
	/// <summary>
	/// Marks a class that adopts the NSCoding protocol.
	/// </summary>
	public interface INSCoding
	{
	}

	/// <summary>
	/// Marks a class that adopts the NSCopying protocol.
	/// </summary>
	public interface INSCopying
	{
	}
}
