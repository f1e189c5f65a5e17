/*
 * Wraps one shell item shown at a fixed row index of a ShellSystemList's list view, and exposes
 * its ID list, path and caption. Setting Cut or OverlayImage stores the value and, when the owning
 * list has a non-zero list-view handle, pushes the matching item state to that row at once.
 * Without a handle the value is only stored.
 */
using System;

namespace Cysaren.Shell
{
	public class ShellSystemListItem :
		IListBaseItem
	{
		private readonly ShellSystemList m_ShellSystemList;
		private readonly ItemIdList m_ItemIdList;
		private readonly int m_Index;
		private bool m_Cut;
		/// <summary>
		/// -1 means no overlay: the setter adds one, so -1 becomes overlay index 0, which clears
		/// the overlay bits.
		/// </summary>
		private int m_OverlayImage = -1;

		public ShellSystemListItem(
			ShellSystemList p_ShellSystemList,
			ItemIdList p_ItemIdList,
			int p_Index
			)
		{
			if( p_ShellSystemList == null )
				throw new ArgumentNullException( "p_ShellSystemList" );

			if( p_ItemIdList == null )
				throw new ArgumentNullException( "p_ItemIdList" );

			m_ShellSystemList = p_ShellSystemList;
			m_ItemIdList = p_ItemIdList;
			m_Index = p_Index;
		}

		public ShellSystemList ShellSystemList
		{
			get
			{
				return m_ShellSystemList;
			}
		}

		public ItemIdList ItemIdList
		{
			get
			{
				return m_ItemIdList;
			}
		}

		public int Index
		{
			get
			{
				return m_Index;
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
				// Unchanged values return early, so no repeated state message is sent to the list
				// view.
				if( m_Cut == value )
					return;

				m_Cut = value;

				if( ShellSystemList.ListViewHandle != IntPtr.Zero )
				{
					ListViewEx.SetListViewItemState(
						ShellSystemList.ListViewHandle,
						Index,
						LVIS.LVIS_CUT,
						m_Cut ? (int)LVIS.LVIS_CUT : 0
						);
				}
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

				if( ShellSystemList.ListViewHandle != IntPtr.Zero )
				{
					ListViewEx.SetListViewItemState(
						ShellSystemList.ListViewHandle,
						Index,
						LVIS.LVIS_OVERLAYMASK,
						ShellApi.INDEXTOOVERLAYMASK( m_OverlayImage + 1 )
						);
				}
			}
		}

		public string FullPath
		{
			get
			{
				return m_ItemIdList.Path;
			}
		}

		public string Caption
		{
			get
			{
				return ItemIdList.Caption;
			}
		}
	}
}
