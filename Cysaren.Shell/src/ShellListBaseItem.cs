namespace Cysaren.Shell
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Provides a base class for FileListItem and DriveListItem which are used in Windows Explorer
	/// like 2-column ListViews.
	/// </summary>
	public abstract class ShellListBaseItem : ListViewItem, IListBaseItem, IDropTarget
	{
		#region Protected members and nested classes
		/// <summary>Relative (simple) identifier of the item</summary>
		protected internal ItemIdList m_RelativeItemIdList;

		/// <summary>Description of the current state of the shell list view item</summary>
		protected ItemState m_ItemState;

		/// <summary>Image index of the overlay image</summary>
		protected int m_OverlayImage;

		/// <summary>Description of the possible aspects of the state of the item</summary>
		[Flags]
		protected enum ItemState
		{
			/// <summary>This item has been updated with the optimal icon info</summary>
			DetailsCompleted = 1,
			/// <summary>Details about this item have been set</summary>
			ColumnInfoAvailable = 2,
			/// <summary>This item is marked for being cut and pasted</summary>
			Cut = 4
		}

		/// <summary>Creates a new instance of the ShellListBaseItem class</summary>
		public ShellListBaseItem(string p_Text)
			: base(p_Text)
		{ }
		#endregion

		#region IListBaseItem implementation
		/// <summary>Gets a value indicating whether we have got the complete details of the item, i.e. complete and valid ImageIndex and ColumnInfo</summary>
		public bool DetailsCompleted
		{
			// DetailsCompleted shares m_ItemState with the Cut and ColumnInfoAvailable flags, so
			// only its own bit is tested and changed here.
			get { return ((m_ItemState & ItemState.DetailsCompleted) == ItemState.DetailsCompleted); }
			protected set
			{
				if (value) m_ItemState |= ItemState.DetailsCompleted;
				else m_ItemState &= ~ItemState.DetailsCompleted;
			}
		}
		/// <summary>
		/// Clearing the flag lets the next CompleteDetails call fetch the icon, colours and cut
		/// style again, instead of returning early.
		/// </summary>
		internal void DetailsCompletedReset()
		{
			this.DetailsCompleted = false;
		}

		/// <summary>
		/// Gets a value indicating whether the column information of this item is available, i.e. SubItems.Count is equal (or one less) to the Columns.Count
		/// of the listview control. For FileListViews, this means that Type, Attributes, LastModified and optionally FileSize don't have to be fetched, 
		/// for DriveListViews this means the label, capacity, freespace and optionalylabel,capacity and freespace are available.
		/// </summary>
		public bool ColumnInfoAvailable
		{
			get { return ((m_ItemState & ItemState.ColumnInfoAvailable) == ItemState.ColumnInfoAvailable); }
			protected set
			{
				if (value) m_ItemState |= ItemState.ColumnInfoAvailable;
				else m_ItemState &= ~ItemState.ColumnInfoAvailable;
			}
		}

		/// <summary>
		/// Marks the item as if it would have been cut in the Windows Explorer,
		/// which means it will be grayed unless selected, and the overlay&apos;s opacity
		/// will be reduced
		/// </summary>
		public bool Cut
		{
			get { return ((m_ItemState & ItemState.Cut) == ItemState.Cut); }
			set
			{
				// Returning on no change avoids sending a native state message that would not
				// change anything.
				if (Cut == value) return; // no change
				// The flag is updated before the native state is set, so the getter and the drawn
				// item agree. The LVIS_CUT mask limits the change to the cut bit.
				if (value) m_ItemState |= ItemState.Cut;
				else m_ItemState &= ~ItemState.Cut;

				// Set the overlay state of the listview's windows item object synchronously
				ListViewEx.SetListViewItemState(ListView.Handle, Index, LVIS.LVIS_CUT, (ushort) (value ? LVIS.LVIS_CUT : 0x0));
			}
		}

		/// <summary>
		/// Sets whether the item should be highlighted as if the mouse was over it while dragging droppable data
		/// across the listview
		/// </summary>
		bool IDropTarget.IsDropTarget
		{
			set
			{
				// The mask limits the change to the drop-highlight bit. The value is not stored,
				// so this property has no getter.
				ListViewEx.SetListViewItemState(ListView.Handle, Index, LVIS.LVIS_DROPHILITED, (ushort) (value ? LVIS.LVIS_DROPHILITED : 0x0));
			}
		}

		/// <summary>
		/// <para>Gets or sets the image index of the overlay icon of the item, which will be displayed over the associated icon of the ListViewItem.</para>
		/// <para>The overlay index is treated as a zero based index in the informational interface, but is internaly converted into a 1-based index according to the documentation.</para>
		/// <para>The alignment of the overlay image is not specifically set, it is therefore assumed to stay at the default predefined position, the bottom right corner of the icon.</para>
		/// </summary>
		public int OverlayImage
		{
			get { return m_OverlayImage; }
			set
			{
				// The value is kept even when the item is not in a list, but the native overlay is
				// only set while it is. Win32 overlay indices are one-based and 0 means no
				// overlay, so a value of 0 sends 1, and -1 sends 0, which clears the overlay.
				m_OverlayImage = value;
				ListView control = ListView;
				if (control != null) ListViewEx.SetListViewItemState(control.Handle, Index, LVIS.LVIS_OVERLAYMASK, ShellApi.INDEXTOOVERLAYMASK(m_OverlayImage + 1));
			}
		}
		#endregion

		#region Private helper methods
		/// <summary>Sets the image index of the icon, requested for example via a delegate and an invoked call to the ListView</summary>
		private void SetImageIndex(int imageIndex) { ImageIndex = imageIndex; }

		/// <summary>Sets the image index of the overlay icon, requested for example via a delegate and an invoked call to the ListView</summary>
		private void SetOverlayIndex(int imageIndex) { OverlayImage = imageIndex; }

		/// <summary>
		/// Sets the cut style of the item, requested for example via a delegate and an invoked call to the ListView
		/// </summary>
		private void SetCut(bool cut) { Cut = cut; }

		/// <summary>Sets the text colour of the item, requested for example via a delegate and an invoked call to the ListView</summary>
		private void SetForeColor(Color color) { ForeColor = color; }

		/// <summary>
		/// Invokes the SetImageIndex method on the parent ListView via a delegate
		/// </summary>
		protected void InvokeSetImageIndex(int imageIndex)
		{
			ListView control = ListView;
			if (control == null) return;
			// BeginInvoke needs a window handle. Without one the request is dropped, not queued.
			if (!control.IsHandleCreated) return; // we dont request it 
			// BeginInvoke posts the call to the UI thread and does not wait, so a worker thread
			// never blocks on the UI thread.
			control.BeginInvoke(new SetImageIndexDelegate(SetImageIndex), new object[] { imageIndex });
		}

		/// <summary>
		/// Invokes the SetOverlayIndex method on the parent ListView via a delegate
		/// </summary>
		protected void InvokeSetOverlayIndex(int imageIndex)
		{
			ListView control = ListView;
			if (control == null) return;
			if (!control.IsHandleCreated) return; // we dont request it 
			control.BeginInvoke(new SetImageIndexDelegate(SetOverlayIndex), new object[] { imageIndex });
		}

		/// <summary>
		/// Invokes the SetCut method on the parent ListView if the sheel item is marked
		/// to be cut, via ALT-X for example.
		/// </summary>
		protected void InvokeSetCut(bool cut)
		{
			ListView control = ListView;
			if (control == null) return;
			if (!control.IsHandleCreated) return; // we dont request it 
			control.BeginInvoke(new SetCutDelegate(SetCut), new object[] { cut });
		}

		/// <summary>
		/// Invokes the SetForeColor method on the parent ListView via a delegate
		/// </summary>
		protected void InvokeSetForeColor(Color color)
		{
			ListView control = ListView;
			// On the list's own thread, or before it has a handle, the colour is set directly.
			if (control == null || !control.InvokeRequired) SetForeColor(color);
			else control.BeginInvoke(new SetForeColorDelegate(SetForeColor), new object[] { color });
		}
		#endregion

		#region Delegates
		/// <summary>
		/// This delegate serves both SetImageIndex and SetOverlayIndex, since both take one int.
		/// </summary>
		private delegate void SetImageIndexDelegate(int imageIndex);
		private delegate void SetCutDelegate(bool cut);
		private delegate void SetForeColorDelegate(Color color);
		#endregion

		/// <summary>
		/// Completes the details for a ListViewItem according to the type of list
		/// </summary>
		public void CompleteDetails()
		{
			ListView control = ListView;
			// An item that is not yet in a list has no ListView, so this overload throws.
			if (control != null) CompleteDetails(control);
			else throw new System.ArgumentNullException("Cannot complete the details for a ListViewItem that has not been added to the ListView yet. Consider using the method CompleteDetails(ListView) instead.");
		}

		/// <summary>
		/// Completes the details for a ListViewItem according to the type of list
		/// </summary>
		public abstract void CompleteDetails(ListView listView);
	}
}
