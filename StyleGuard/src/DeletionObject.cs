/*
 * Holds a pair of integer positions, start s and end e.
 */
namespace StyleGuard
{
	public class DeletionObject
	{
		public DeletionObject ()
		{
		}
		public DeletionObject (int start, int end)
		{
			s = start;
			e = end;
		}
		public int s {get;set;}
		public int e {get;set;}
	}
}
