using System;
using System.ComponentModel;

namespace Cysaren.Shell
{
	public class AddTreeNodeEventArgs : EventArgs
	{
		private ShellTreeNode m_Node;
		public ShellTreeNode Node {get {return m_Node;} }

		/// <summary>
		/// Starts true, so a node is added unless some handler vetoes it by setting CanAdd to
		/// false.
		/// </summary>
		private bool m_CanAdd = true;
		
		public AddTreeNodeEventArgs(ShellTreeNode aNode)
		{
			m_Node = aNode;
		}

		/// <summary>
		/// Tells the pipeline whether to add the node being added
		/// in the AddTreeNodePipeline.
		/// 
		/// Set this to false to short circuit the pipeline and avoid
		/// having the node be added.
		/// </summary>
		[DefaultValue(true)]
		public bool CanAdd
		{
			get
			{
				return m_CanAdd;
			}
			set
			{
				m_CanAdd = value;
			}
		}

		/// <summary>
		/// Returns the full path to the node being considered
		/// for addition.
		/// </summary>
		public string FullPath
		{
			// Reads the node's path on every access; a null node passed to the constructor
			// surfaces here as an exception.
			get
			{
				return m_Node.FullPath;
			}
		}
	}
}
