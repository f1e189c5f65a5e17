/*
 * Declares an empty internal class with a Cysaren.Shell attribute and no state.
 */
using Cysaren.Shell;

[DoNotObfuscate]
internal class Resfinder
{
	public Resfinder()
	{
	}
}
