/*
 * Holds a single integer start position s, set by the two-argument constructor.
 */
namespace StyleGuard
{
	public class CommentObject
	{
		public CommentObject ()
		{
		}
		public CommentObject (int start, int end)
		{
			s = start;
		}
		public int s {get;set;}
	}
}
