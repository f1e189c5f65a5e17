/*
 * Empty placeholder child that lets a ShellTreeNode show an expand button.
 */
using System.Windows.Forms;

namespace Cysaren.Shell
{
	internal class DummyHasChildrenTreeNode :
		TreeNode
	{
		public DummyHasChildrenTreeNode()
			: base()
		{
		}
	}
}
