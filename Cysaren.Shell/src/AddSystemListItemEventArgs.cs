/*
 * Event data that carries the ShellSystemListItem being added to its generic base.
 */
namespace Cysaren.Shell
{
	public class AddSystemListItemEventArgs :
		AddItemEventArgsBase<ShellSystemListItem>
	{
		public AddSystemListItemEventArgs( ShellSystemListItem aItem ) : base( aItem )
		{
		}
	}
}
