using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

namespace Cysaren.Shell
{
	/// <summary>
	/// Represents an item in the ShellListView control.
	/// </summary>
	[DebuggerDisplay("FullPath={FullPath} IsFolder={IsFolder} Checked={CheckState}")]
	public class ShellListItem : ShellListBaseItem, IShellItem
	{
		internal bool StillExists
		{
			get { return m_StillExists; }
			set { m_StillExists = value; }
		}
		private bool m_StillExists = true;


		bool m_IsParentFolderItem;
		/// <summary>
		/// True, if this is the ParentFolderItem of the ShellListView.
		/// </summary>
		public bool IsParentFolderItem
		{
			get { return m_IsParentFolderItem; }
			internal set { m_IsParentFolderItem = value; }
		}


		/// <summary>
		/// Writes the state index directly, unlike the CheckState setter, so the selection list is
		/// not updated. RefreshCheckState relies on this to mirror the list without writing back.
		/// </summary>
		private void SetCheckState(CheckState value)
		{
			base.StateImageIndex = (int)value;
		}


		/// <summary>
		/// Retrieves or set the checked state of this item, using true or false.
		/// </summary>
		public bool Checked
		{
			get { return (CheckState == CheckState.Checked); }
			set { CheckState = (value ? CheckState.Checked : CheckState.UnChecked); }
		}


		/// <summary>
		/// Retrieves or set the checked state of this item.
		/// </summary>
		public CheckState CheckState
		{
			// The check state is stored as the StateImageIndex, so enum values double as state
			// image indices.
			get { return (CheckState)base.StateImageIndex; }
			set
			{
				// The early return avoids touching the selection list when nothing changed.
				if(base.StateImageIndex == (int)value) {
					return;
				}
				base.StateImageIndex = (int)value;

				ShellListView listView = ListView;
				if(listView != null && listView.ShellControlConnector != null) {
					switch(value) {
						case CheckState.Checked:
							// IgnoreChanges is raised while the selection list changes, and
							// lowered right after. An exception from the selection list leaves it
							// true.
							listView.IgnoreChanges = true;
							listView.ShellControlConnector.SelectionList.AddPathToSelection(this.FullPath);
							listView.IgnoreChanges = false;
							break;
						case CheckState.UnChecked:
							listView.IgnoreChanges = true;
							listView.ShellControlConnector.SelectionList.RemovePathFromSelection(this.FullPath);
							listView.IgnoreChanges = false;
							break;
					}
				}
			}
		}


		/// <summary>
		/// Check, if this item is a folder.
		/// </summary>
		public bool IsFolder
		{
			get { return m_IsFolder; }
		}
		private bool m_IsFolder;


		/// <summary>
		/// Returns FullPath of the item.
		/// </summary>
		public string FullPath
		{
			// This can build the absolute list from ListView.FolderIdList, so an item not yet in a
			// ShellListView can fail here unless it was created with an absolute list.
			get { return GetAbsoluteItemIdList().Path; }
		}


		ItemIdList m_AbsoluteItemIdList;

		/// <summary>
		/// Create a file item.
		/// </summary>
		public ShellListItem(ItemIdList p_ItemIdList, string p_Text, bool p_IsFolder)
			: this(null, p_ItemIdList, p_Text, p_IsFolder)
		{
		}

		/// <summary>
		/// Create a file item.
		/// </summary>
		public ShellListItem(ItemIdList p_AbsoluteItemIdList, ItemIdList p_ItemIdList, string p_Text, bool p_IsFolder)
			: base(p_Text)
		{
			m_AbsoluteItemIdList = p_AbsoluteItemIdList;
			m_RelativeItemIdList = p_ItemIdList;
			m_IsFolder = p_IsFolder;
		}


		/// <summary>
		/// Returns an ItemIdList of the item relative to the desktop.
		/// </summary>
		public ItemIdList GetAbsoluteItemIdList()
		{
			if(m_AbsoluteItemIdList == null) {
				// The result is cached; Rename clears the cache so it is rebuilt from the new
				// relative list.
				m_AbsoluteItemIdList = ListView.FolderIdList.Concat(m_RelativeItemIdList);
			}

			return m_AbsoluteItemIdList;
		}


		/// <summary>
		/// Get the parent ShellListView.
		/// </summary>
		public ShellListView ListView
		{
			get { return base.ListView as ShellListView; }
		}


		/// <summary>
		/// Renames an existing file.
		/// </summary>
		public bool Rename(string p_NewName)
		{
			using(ShellBrowser sb = new ShellBrowser(GetAbsoluteItemIdList())) {
				bool success;
				// Text is assigned even when the rename fails.
				this.Text = sb.RenameObject(p_NewName, out success);
				if(!success) {
					return false;
				}
				m_RelativeItemIdList = sb.ItemIdList;
				m_AbsoluteItemIdList = null;

				// The details are reset before being completed again, otherwise the
				// DetailsCompleted guard would skip the refresh.
				this.DetailsCompletedReset();
				this.CompleteDetails();
				this.ListView.SelectedFilesReset();
				return true;
			}
		}


		/// <summary>
		/// Creates a subfolder.
		/// </summary>
		public bool CreateFolder(string p_FolderName)
		{
			if(!IsFolder) {
				return false;
			}
			// Returns true even when the directory already exists, since CreateDirectory does not
			// fail then.
			System.IO.Directory.CreateDirectory(System.IO.Path.Combine(this.FullPath, p_FolderName));
			return true;
		}


		delegate void RefreshCheckStateDelegate();
		/// <summary>
		/// Updates the checked state of the ListView item
		/// </summary>
		public void RefreshCheckState()
		{
			ShellListView listView = ListView;
			if(listView == null) {
				return;
			}

			if(listView.CheckBoxes && listView.ShellControlConnector != null) {
				{
					string fullPath = FullPath;
					// Paths shorter than three characters, such as "C:\" being exactly three, get
					// no checkbox; this covers empty and virtual items.
					if(fullPath.Length < 3) {
						this.CheckState = CheckState.None;
						return;
					}

					// Uses SetCheckState so that mirroring the selection list does not add or
					// remove paths again.
					SetCheckState(listView.ShellControlConnector.SelectionList.IsPathSelected(fullPath));
				}
			}
		}


		/// <summary>
		/// Inverts the checked state of an item
		/// </summary>
		public void InvertCheckState()
		{
			ShellListView listView = ListView;
			if(listView == null) {
				return;
			}

			if(listView.CheckBoxes && listView.ShellControlConnector != null) {
				CheckState previousCheckState = this.CheckState;
				switch(this.CheckState) {
					case CheckState.UnChecked:
					// A grayed item becomes checked when inverted; CheckState.None has no case and
					// stays unchanged.
					case CheckState.Grayed:
						this.CheckState = CheckState.Checked;
						break;
					case CheckState.Checked:
						this.CheckState = CheckState.UnChecked;
						break;
				}

				// Raised only on a real change, so None items raise no event.
				if(previousCheckState != this.CheckState) {
					listView.OnCheckStateChanged(this, previousCheckState);
				}
			}
		}



		// Occurs also in listView.Redraw() to update the item
		internal void Invalidate()
		{
			// Setting -1 and then the old index again forces the item to repaint even though the
			// index value is unchanged.
			int previousImageIndex = ImageIndex;
			ImageIndex = -1;
			ImageIndex = previousImageIndex;
		}


		/// <summary>
		/// Returns an item data object.
		/// The data object can be used as a parameter for DoDragDrop, for example.
		/// </summary>
		/// <returns>A data object containing the item.</returns>
		/// <remarks>See the SDK for details about data objects and drag and drop.</remarks>
		public DataObject GetDataObject()
		{
			using(ShellBrowser sb = new ShellBrowser(GetAbsoluteItemIdList())) {
				return sb.GetDataObject();
			}
		}


		delegate void SetBitmapDelegate(ImageList imageList, Bitmap bitmap, ShellBrowser shellBrowser);
		private void SetThumbnailBitmap(ImageList imageList, Bitmap bitmap, ShellBrowser shellBrowser)
		{
			// The icon bitmap is shown at once; the thumbnail replaces that image slot later
			// through the callback.
			ImageIndex = imageList.Images.Add(bitmap, Color.Transparent);
			shellBrowser.GetThumbnailBitmap(imageList.ImageSize, GetThumbnailCallback, imageList);
		}

		private void GetThumbnailCallback(Image b, object State)
		{
			if(b == null) {
				return;
			}

			ImageList imageList = (ImageList)State;
			ShellListView shellListView = this.ListView;
			if(shellListView == null) {
				return;
			}

			// Writes into the slot reserved in SetThumbnailBitmap, and only while the item is
			// still in a ShellListView.
			imageList.Images[ImageIndex] = b;
			shellListView.Invoke(new MethodInvoker(this.Invalidate));
		}


		private void InvokeSetThumbnailImage(ImageList imageList, Bitmap bitmap, ShellBrowser shellBrowser)
		{
			ListView listView = ListView;
			// Without a window handle Invoke would throw, so no thumbnail is set.
			if(listView != null && listView.IsHandleCreated) {
				listView.Invoke(new SetBitmapDelegate(this.SetThumbnailBitmap), imageList, bitmap, shellBrowser);
			}
		}



		/// <summary>
		/// Gets column infos of this item.
		/// </summary>
		public void CompleteColumns()
		{
			if(ColumnInfoAvailable) {
				return;
			}

			if(IsParentFolderItem) {
				ColumnInfoAvailable = true;
				return;
			}

			ShellListView shellListView = ListView;

			using(ShellBrowser sb = new ShellBrowser(shellListView.FolderIdList.Concat(m_RelativeItemIdList))) {
				if(shellListView.View == View.Details || shellListView.View == View.Tile) {
					if(shellListView.Details) {
						// Subitems are added only once (while only the main text exists). Tile
						// view stops after column 2.
						if(this.SubItems.Count == 1) {
							for(int i = 1; i < shellListView.NumColumns; i++) {
								this.SubItems.Add(sb.GetColumnText(shellListView.m_ShellColumnNumber[i], false));
								if((i == 2) && (ListView.View == View.Tile)) {
									break;
								}
							}
						}
					}
				}

				int aIconNumber;
				// Only placeholder icons here: the default file icon or a generic folder icon.
				// CompleteDetails sets the real icon.
				if(!sb.IsFolder) {
					aIconNumber = SystemImageListHelper.GetFileDefaultIconNumber();
				} else {
					SystemImageListSize aSizeEnum;
					if(shellListView.View == View.Details || shellListView.View == View.List) {
						aSizeEnum = SystemImageListSize.SmallIcons;
					} else {
						aSizeEnum = SystemImageListSize.LargeIcons;
					}
					aIconNumber = SystemImageListHelper.GetFolderIconNumber(false, aSizeEnum);
				}
				ImageIndex = aIconNumber;

				if(shellListView.ShowOverlayIcons) {
					OverlayImage = sb.GetOverlayIndex();
				}
			}

			ColumnInfoAvailable = true;
		}


		/// <summary>
		/// Gets more detailed infos (thumbnails and file attributes, for example).
		/// </summary>
		public override void CompleteDetails(ListView listView)
		{
			CompleteDetails(listView, GetAbsoluteItemIdList(), false);
		}


		private delegate void InvokeCompleteDetailsDelegate(ListView listView, ItemIdList absoluteItemIdList, bool guiThread);
		private void InvokeCompleteDetails(ListView listView, ItemIdList absoluteItemIdList)
		{
			listView.BeginInvoke(new InvokeCompleteDetailsDelegate(CompleteDetails), listView, absoluteItemIdList, true);
		}


		internal void CompleteDetails(ListView listView, ItemIdList absoluteItemIdList, bool guiThread)
		{
			if(listView == null) {
				throw new ArgumentNullException("listView");
			}

			// The lock and the DetailsCompleted flag stop concurrent or repeated completion from
			// doing the work twice.
			lock(this) {
				if(DetailsCompleted) {
					return;
				}

				ShellListView aShellListView = listView as ShellListView;
				if(aShellListView == null) {
					return;
				}

				using(ShellBrowser shellBrowser = new ShellBrowser()) {
					if(absoluteItemIdList == null) {
						shellBrowser.FolderIdList = aShellListView.FolderIdList;
						shellBrowser.ItemIdList = m_RelativeItemIdList;
					} else {
						shellBrowser.AbsoluteItemIdList = absoluteItemIdList;
					}

					int iconNumber = shellBrowser.IconNumber;
					// An icon number of 0 off the GUI thread is retried on the GUI thread through
					// BeginInvoke. With guiThread true it is accepted as it is.
					if(iconNumber == 0 && !guiThread) {
						// No icon number off the GUI thread: let the GUI thread complete the details.
						InvokeCompleteDetails(listView, absoluteItemIdList);
						return;
					}

					// which list we want to use?
					ImageList imageList = aShellListView.m_ThumbnailImages;
					SystemImageListHelper largeImageList = aShellListView.m_LargeImages;

					if(aShellListView.Thumbnails && !this.IsParentFolderItem) {
						Bitmap aItemBitmap = largeImageList.GetIconAsBitmap(iconNumber, imageList.ImageSize, aShellListView.ThumbnailBorderColor, aShellListView.ShowExtraLargeIcons);
						InvokeSetThumbnailImage(imageList, aItemBitmap, shellBrowser);
					} else if(!this.IsParentFolderItem) {
						InvokeSetImageIndex(iconNumber);
					}

					if(this.IsParentFolderItem) {					// Folder with dots '..'
						if(aShellListView.Thumbnails) {
							Bitmap aItemBitmap = largeImageList.GetIconAsBitmap(
								SystemImageListHelper.GetFolderIconNumber(false, SystemImageListSize.LargeIcons),
								imageList.ImageSize,
								Color.LightGray, aShellListView.ShowExtraLargeIcons);

							InvokeSetImageIndex(imageList.Images.Add(aItemBitmap, Color.Transparent));
						} else {
							InvokeSetImageIndex(SystemImageListHelper.GetFolderIconNumber(false, SystemImageListSize.SmallIcons));
						}
					} else {
						aShellListView.BeginInvoke(new RefreshCheckStateDelegate(RefreshCheckState));

						// When an item is both compressed and encrypted, the encrypted colour wins
						// because it is set last.
						if(shellBrowser.IsCompressed() && aShellListView.ShowColorCompressed != Color.Empty) {
							InvokeSetForeColor(aShellListView.ShowColorCompressed);
						}

						if(shellBrowser.IsEncrypted() && aShellListView.ShowColorEncrypted != Color.Empty) {
							InvokeSetForeColor(aShellListView.ShowColorEncrypted);
						}

						if(aShellListView.ShowOverlayIcons && shellBrowser.HasAttributes(SFGAOF.SFGAO_GHOSTED | SFGAOF.SFGAO_HIDDEN)) {
							InvokeSetCut(true);
						}
					}
				}

				// Not reached on the early return above, so the GUI-thread retry still runs the
				// full completion.
				DetailsCompleted = true;
			} // lock(this) 
		}
	}
}
