/*
 * Gives handlers a tree node and a sender object, both set once by the constructor and exposed
 * read-only.
 */
using System;

namespace Cysaren.Shell
{
	public class UpdateFolderEventArgs : EventArgs
	{
		private ShellTreeNode m_Node;
		private object m_Sender;
		public ShellTreeNode Node {get { return m_Node;}}
		public object Sender {get {return m_Sender;} }

		public UpdateFolderEventArgs(object p_Sender, ShellTreeNode p_Node)
		{
			m_Sender = p_Sender;
			m_Node = p_Node;
		}
	}
}
