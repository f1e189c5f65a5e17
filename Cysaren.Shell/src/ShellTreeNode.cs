/*
 * Tree node for one shell item, keyed by its absolute ItemIdList, that lives in a ShellTreeView.
 * It mirrors the tree's check boxes onto the ShellControlConnector selection list: setting
 * CheckState adds or removes the node's path, while RefreshCheckState reads the selection back
 * without writing it. Cut, OverlayImage and IsDropTarget send messages to the owning tree's
 * handle, and Rename and GetDataObject work through a short-lived ShellBrowser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Cysaren.Shell
{
	/// <summary>
	/// Overridden TreeView Node with Icon's
	/// </summary>
	[System.Diagnostics.DebuggerDisplay( "FullPath={FullPath} IsFolder={IsFolder}" )]
	public class ShellTreeNode :
		TreeNode,
		IShellItem
	{
		#region RefreshDirection Enum

		/// <summary>
		/// Chooses which way RefreshCheckState walks from a node: up the parents, down expanded
		/// children, or both.
		/// </summary>
		public enum RefreshDirection
		{
			ASCEND,
			DESCEND,
			BOTH
		}

		#endregion

		private bool m_Cut;
		private int m_OverlayImage;

		private ItemIdList m_AbsoluteItemIdList;
		private ItemIdList m_RelativeItemIdList;

		private bool m_IsFolder = true;

		internal bool Flag = true;

		/// <summary>
		/// ShellTreeNode
		/// </summary>
		/// <param name="p_AbsoluteItemIdList">Absolute Pidl of node</param>
		/// <param name="p_Text">node text</param>
		/// <param name="Parent">parent node</param>
		/// <param name="p_IsFolder">is node a folder?</param>
		public ShellTreeNode( ItemIdList p_AbsoluteItemIdList, string p_Text, ShellTreeNode Parent, bool p_IsFolder )
			: base( p_Text )
		{
			AbsoluteItemIdList = p_AbsoluteItemIdList;
			m_IsFolder = p_IsFolder;

			// A non-null parent gets this node appended to its Nodes, so callers need not add it
			// themselves.
			if( Parent != null )
			{
				Parent.Nodes.Add( this );
			}
		}

		public void Refresh( bool p_Recursive )
		{
			TreeView.RefreshNode( this, p_Recursive );
		}

		public bool Rename( string p_NewName )
		{
			using( ShellBrowser sb = new ShellBrowser( AbsoluteItemIdList ) )
			{
				bool retVal;

				// Text takes RenameObject's return value whether or not retVal reports success;
				// the ItemIdList is replaced only on success.
				Text = sb.RenameObject( p_NewName, out retVal );

				if( retVal == false )
					return false;

				AbsoluteItemIdList = sb.AbsoluteItemIdList;
				return true;
			}
		}

		public bool CreateFolder( string p_FolderName )
		{
			if( !IsFolder )
				return false;

			// CreateDirectory also creates missing parents; its exceptions reach the caller.
			Directory.CreateDirectory( Path.Combine( FullPath, p_FolderName ) );
			return true;
		}

		public void InvertCheckState()
		{
			if( TreeView == null )
				return;

			// Toggling needs visible check boxes and a selection list to sync with.
			if( ( !TreeView.CheckBoxes )
				|| ( TreeView.ShellControlConnector == null ) )
				return;

			CheckState oldState = CheckState;

			// Grayed goes to Checked, as UnChecked does.
			switch( CheckState )
			{
				case CheckState.UnChecked:
				case CheckState.Grayed:
					CheckState = CheckState.Checked;
					break;
				case CheckState.Checked:
					CheckState = CheckState.UnChecked;
					break;
			}

			// The event fires only on a real change; the CheckState setter has already updated the
			// selection list.
			if( oldState != CheckState )
				TreeView.OnCheckStateChanged( this, oldState );
		}

		public void RefreshCheckState()
		{
			if( TreeView.CheckBoxes && ( TreeView.ShellControlConnector != null ) )
				SetCheckState( TreeView.ShellControlConnector.SelectionList.IsItemIDListSelected( AbsoluteItemIdList ) );
		}

		public void RefreshCheckState( RefreshDirection refreshDirection )
		{
			RefreshCheckState();

			// BOTH sends ASCEND to the parent and DESCEND to expanded children, so no node is
			// visited from both sides.
			switch( refreshDirection )
			{
				case RefreshDirection.ASCEND:
					if( Parent != null )
						Parent.RefreshCheckState( refreshDirection );
					break;
				case RefreshDirection.DESCEND:
					if( IsExpanded )
						foreach( ShellTreeNode node in Nodes )
							node.RefreshCheckState( refreshDirection );
					break;
				case RefreshDirection.BOTH:
					if( Parent != null )
						Parent.RefreshCheckState( RefreshDirection.ASCEND );
					if( IsExpanded )
						foreach( ShellTreeNode node in Nodes )
							node.RefreshCheckState( RefreshDirection.DESCEND );
					break;
			}
		}

		public DataObject GetDataObject()
		{
			// The namespace root yields no data object, so callers get null.
			if( AbsoluteItemIdList.IsRootOfNamespace )
				return null;

			using( ShellBrowser sb = new ShellBrowser( AbsoluteItemIdList ) )
			{
				return sb.GetDataObject();
			}
		}

		public ShellTreeNode GetChildNode( string p_ChildNodeCaption )
		{
			foreach( ShellTreeNode stn in Nodes )
			{
				// The first match, ignoring case under the current culture, wins; the result is
				// null if no direct child matches.
				if( string.Equals( stn.Text, p_ChildNodeCaption, System.StringComparison.CurrentCultureIgnoreCase ) )
					return stn;
			}

			return null;
		}

		public string FullPath
		{
			get
			{
				return AbsoluteItemIdList.Path;
			}
		}

		public new ShellTreeNode Parent
		{
			get
			{
				return (ShellTreeNode)base.Parent;
			}
		}

		public bool IsFolder
		{
			get
			{
				return m_IsFolder;
			}
		}

		/// <summary>
		/// True whenever any child exists, the dummy placeholder included, so it does not mean
		/// children were loaded.
		/// </summary>
		public bool HasChildren
		{
			get
			{
				return Nodes.Count > 0;
			}
			set
			{
				if( value )
				{
					if( Nodes.Count == 0 )
					{
						Nodes.Add( new DummyHasChildrenTreeNode() );
						// Collapsing keeps the placeholder behind the expand button instead of
						// showing it as a child.
						if( IsExpanded )
							Collapse();
					}
				}
				else
				{
					Nodes.Clear();
				}
			}
		}

		internal ItemIdList AbsoluteItemIdList
		{
			get
			{
				return m_AbsoluteItemIdList;
			}
			private set
			{
				m_AbsoluteItemIdList = value;

				if( m_AbsoluteItemIdList != null )
					m_RelativeItemIdList = m_AbsoluteItemIdList.LastPart();
			}
		}

		internal ItemIdList RelativeItemIdList
		{
			get
			{
				return m_RelativeItemIdList;
			}
		}

		public new ShellTreeView TreeView
		{
			get
			{
				return (ShellTreeView)base.TreeView;
			}
		}

		public bool Cut
		{
			get
			{
				return m_Cut;
			}
			set
			{
				if( m_Cut == value )
					return;

				m_Cut = value;

				// TVIF_STATE with this stateMask makes TVM_SETITEM change only the cut bit and
				// leave the other state bits intact.
				TVITEM tvItem = new TVITEM();
				tvItem.hItem = Handle;
				tvItem.mask = TVIF.TVIF_STATE;
				tvItem.stateMask = TVIS.TVIS_CUT;
				tvItem.state = m_Cut ? (int)TVIS.TVIS_CUT : 0;

				ShellApi.SendMessage( TreeView.Handle, TVM.TVM_SETITEM, Index, ref tvItem );
			}
		}

		public int OverlayImage
		{
			get
			{
				return m_OverlayImage;
			}
			set
			{
				m_OverlayImage = value;

				TVITEM tvItem = new TVITEM();
				tvItem.hItem = Handle;
				tvItem.mask = TVIF.TVIF_STATE;
				tvItem.stateMask = TVIS.TVIS_OVERLAYMASK;
				// Adding one gives the overlay slot in the state bits; OverlayImage -1 gives 0,
				// which clears the overlay.
				tvItem.state = ShellApi.INDEXTOOVERLAYMASK( m_OverlayImage + 1 );

				ShellApi.SendMessage( TreeView.Handle, TVM.TVM_SETITEM, Index, ref tvItem );
			}
		}

		private void SetCheckState( CheckState value )
		{
			StateImageIndex = (int)value;
		}

		public bool Checked
		{
			get
			{
				return CheckState == CheckState.Checked;
			}
			set
			{
				CheckState = value ? CheckState.Checked : CheckState.UnChecked;
			}
		}

		public CheckState CheckState
		{
			get
			{
				return (CheckState)StateImageIndex;
			}
			set
			{
				if( StateImageIndex == (int)value )
					return;

				StateImageIndex = (int)value;

				// Grayed changes only the image; the path is added for Checked and removed for
				// UnChecked.
				if( ( TreeView != null ) && ( TreeView.ShellControlConnector != null ) )
				{
					switch( value )
					{
						case CheckState.Checked:
							TreeView.ShellControlConnector.SelectionList.AddPathToSelection( FullPath );
							break;
						case CheckState.UnChecked:
							TreeView.ShellControlConnector.SelectionList.RemovePathFromSelection( FullPath );
							break;
					}
				}
			}
		}

		internal bool IsDropTarget
		{
			set
			{
				// On the first hover the current selection is saved and the drop highlight
				// cleared; later hovers only move the highlight to this node.
				if( value )
				{
					if( TreeView.PreviouslySelectedItem == null )
					{
						TreeView.PreviouslySelectedItem = TreeView.SelectedNode;

						ShellApi.SendMessage( TreeView.Handle, TVM.TVM_SELECTITEM, TVGN.TVGN_DROPHILITE, IntPtr.Zero );
					}

					ShellApi.SendMessage( TreeView.Handle, TVM.TVM_SELECTITEM, TVGN.TVGN_DROPHILITE, Handle );
				}
				else
				{
					// Leaving clears the highlight and restores the saved selection once, then
					// forgets it.
					ShellApi.SendMessage( TreeView.Handle, TVM.TVM_SELECTITEM, TVGN.TVGN_DROPHILITE, IntPtr.Zero );

					if( TreeView.PreviouslySelectedItem != null )
					{
						TreeView.SelectedNode = TreeView.PreviouslySelectedItem;
						TreeView.PreviouslySelectedItem = null;
					}
				}
			}
		}
	}
}
