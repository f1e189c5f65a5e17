/*
 * Hands event handlers an item together with the check state it had before a change; the new state
 * is not stored here. The generic base accepts any reference type, and the node subclass fixes
 * that type to ShellTreeNode.
 */
using System;
using System.Windows.Forms;

namespace Cysaren.Shell
{
	public class ItemCheckStateChangedEventArgs<T> : EventArgs where T : class
	{
		private readonly T m_Item;
		private CheckState m_OldCheckState;

		public ItemCheckStateChangedEventArgs(T item, CheckState oldCheckState)
		{
			this.m_OldCheckState = oldCheckState;
			this.m_Item = item;
		}

		public T Item { get { return this.m_Item; } }

		public CheckState OldCheckState
		{
			get
			{
				return this.m_OldCheckState;
			}
		}
	}

	public class NodeCheckStateChangedEventArgs : ItemCheckStateChangedEventArgs<ShellTreeNode>
	{
		public NodeCheckStateChangedEventArgs(ShellTreeNode node, CheckState oldCheckState) : base(node, oldCheckState) { }
	}
}
