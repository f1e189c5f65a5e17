namespace Cysaren.Shell
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a file or folder in a FileList control
	/// </summary>
	[DebuggerDisplay("Path={Path} FileSize={FileSize} FileCount={FileCount}")]
	public class FileListItem : ShellListBaseItem
	{
		#region Private members
		private ItemIdList m_AbsoluteItemIdList;
		private string m_Path;
		#endregion

		#region Item Id List 
		internal void FetchItemIdLists()
		{
			// Both PIDLs are built together from m_Path. The relative one is the last part of the
			// absolute one.
			m_AbsoluteItemIdList = new ItemIdList(m_Path);
			m_RelativeItemIdList = m_AbsoluteItemIdList.LastPart();
		}
		#endregion

		#region Complete Details
		/// <summary>
		/// This method completes the ListViewItem with the columns&apos;
		/// text, the icon and, if enabled, the overlay icon.
		/// </summary>
		public void CompleteColumns()
		{
			// SubItems are appended and never replaced, so without this guard repeated calls would
			// add duplicate columns.
			if (ColumnInfoAvailable) return; // already completed
			using (ShellBrowser shellBrowser = new ShellBrowser(AbsoluteItemIdList))
			{
				FileList fileList = ListView as FileList;
				// fill the subitems, the item's already been added to the list!!!
				for (int c = fileList != null ? fileList.Columns.Count : 4, i = 1; i < c && i < 4; i++)
				{
					// Column 0 is the item text, so the loop starts at 1 and adds at most three
					// subitems. Without a FileList, four columns are assumed. For example, a list
					// with 6 columns still gets only columns 1 to 3.
					SubItems.Add(shellBrowser.GetColumnText(i, false));
				}

				// ImageIndex isn't part of SubItems
				ImageIndex = shellBrowser.IsFolder ? SystemImageListHelper.GetFolderIconNumber(false, (fileList != null && (fileList.View == View.Details || fileList.View == View.List)) ? SystemImageListSize.SmallIcons : SystemImageListSize.LargeIcons) : SystemImageListHelper.GetFileDefaultIconNumber();
				if (fileList != null && fileList.ShowOverlayIcons) OverlayImage = shellBrowser.GetOverlayIndex();
			}
			ColumnInfoAvailable = true;
		}

		/// <summary>
		/// This method completes the details of this item, i.e. gets the optimal
		/// image and, depending on the control this item is associated with, sets color information
		/// etc.
		/// </summary>
		public void AcquireImageIndecesViaThreadPool()
		{
			if (!DetailsCompleted)
			{
				// The work runs on a pool thread. Every UI change it makes goes through the Invoke
				// helpers.
				ThreadPool.QueueUserWorkItem(new WaitCallback(CompleteDetailsCallBack));
			}
		}

		/// <summary>
		/// This Method completes the details about this item via a callback
		/// </summary>
		private void CompleteDetailsCallBack(object state)
		{
			ListView listView = ListView;
			if (listView != null) CompleteDetails(listView);
		}

		/// <summary>
		/// Completes the detail attributes of this ListViewItem
		/// </summary>
		public override void CompleteDetails(ListView listView)
		{
			if (listView == null) throw new ArgumentNullException("listView");

			// Locking on the item makes concurrent pool callbacks for the same item do the work
			// once. The second caller finds DetailsCompleted set.
			lock (this) // we don't want to update the list twice
			{
				if (DetailsCompleted) return; // we already did this

				// An invalid PIDL gets an icon from its path string and is marked completed, so it
				// is not retried on every request.
				if (AbsoluteItemIdList.IsInvalid) // Path doesnt exist any longer, or perhaps is wrongly specified
				{
					InvokeSetImageIndex(SystemImageListHelper.GetIndexFromPath(Path));
					DetailsCompleted = true;
					return;
				}

				using (ShellBrowser shellBrowser = new ShellBrowser(AbsoluteItemIdList))
				{
					// we need the ShowOverlayIcons and other information
					FileList fileList = listView as FileList;

					ImageList thumbnailImages = fileList != null ? fileList.m_ThumbnailImages : null;
					ImageList smallImages = fileList != null ? fileList.m_SmallImages : null;
					SystemImageListHelper largeImages = fileList != null ? fileList.m_LargeImages : null;

					int iconNumber = shellBrowser.IconNumber;

					if (fileList != null && fileList.Thumbnails)
					{
						Bitmap bitmap = largeImages.GetIconAsBitmap(iconNumber, thumbnailImages.ImageSize, fileList.ThumbnailBorderColor, fileList.ShowExtraLargeIcons);
						// This call uses Invoke, not BeginInvoke, because shellBrowser is disposed
						// at the end of the using block. The thumbnail request must start before
						// that happens.
						InvokeSetThumbnailImage(thumbnailImages, bitmap, shellBrowser);
					}
					else InvokeSetImageIndex(iconNumber);

					if (fileList != null)
					{
						if (fileList.ShowColorCompressed != Color.Empty && shellBrowser.IsCompressed()) InvokeSetForeColor(fileList.ShowColorCompressed);
						// Encrypted is checked after compressed, so its colour wins when both
						// apply.
						if (fileList.ShowColorEncrypted != Color.Empty && shellBrowser.IsEncrypted()) InvokeSetForeColor(fileList.ShowColorEncrypted);
						// Ghosted or hidden items get the same greyed style as cut items.
						if (fileList.ShowOverlayIcons && shellBrowser.HasAttributes(SFGAOF.SFGAO_GHOSTED | SFGAOF.SFGAO_HIDDEN)) InvokeSetCut(true);
					}
				}
				DetailsCompleted = true;
			}
		}
		#endregion

		#region Thumbnails
		/// <summary>
		/// This callback is invoked asynchronously once the thumbnail of the item
		/// has been retrieved.
		/// </summary>
		/// <param name="b">The retrieved image</param>
		/// <param name="State">The image list that holds the image of the item</param>
		private void GetThumbnailCallback(Image b, object State)
		{
			// A null image leaves the temporary bitmap in place.
			if (b == null) return; // we recieved no valid image

			ImageList imageList = (ImageList) State;
			ListView listView = ListView;
			if (listView == null) return;

			// replace the old, temporarily image, by the new image
			imageList.Images[ImageIndex] = b;

			// set the new image, by setting it to a non-icon image and resetting it to an image for invalidation
			// this is important for the ListView control to invalidate correctly
			listView.Invoke(new MethodInvoker(this.Invalidate));
		}

		/// <summary>
		/// Adds the bitmap as a temporary image to the image list and requests the thumbnail of the item asynchronously
		/// </summary>
		private void SetThumbnailBitmap(ImageList imageList, Bitmap bitmap, ShellBrowser shellBrowser)
		{
			// The temporary bitmap is added first, so ImageIndex points at the slot that
			// GetThumbnailCallback later overwrites.
			ImageIndex = imageList.Images.Add(bitmap, Color.Transparent);
			shellBrowser.GetThumbnailBitmap(imageList.ImageSize, new ShellBrowser.GetThumbnailCallback(GetThumbnailCallback), imageList);
		}

		/// <summary>
		/// Invokes the SetThumbnailBitmap method on the parent ListView via a delegate
		/// </summary>
		private void InvokeSetThumbnailImage(ImageList imageList, Bitmap bitmap, ShellBrowser shellBrowser)
		{
			ListView control = ListView;
			if (control == null) return;
			if (!control.IsHandleCreated) return;
			// Invoke is synchronous, so the caller waits until the bitmap is added and the
			// thumbnail request has started.
			control.Invoke(new SetBitmapDelegate(SetThumbnailBitmap), new object[] { imageList, bitmap, shellBrowser });
		}

		private delegate void SetBitmapDelegate(ImageList imageList, Bitmap bitmap, ShellBrowser shellBrowser);

		/// <summary>
		/// Invalidation method that is called as a delegate of a ListView control. It needs to be called to reset and refresh the image in the image list once it has changed
		/// even if it has only changed at the same position but without adding any bitmap
		/// </summary>
		internal void Invalidate()
		{
			int iconIndex = ImageIndex;
			// Assigning the same index again would not repaint. Switching to -1 and back forces
			// the ListView to redraw the changed image.
			ImageIndex = -1;
			ImageIndex = iconIndex;
		}
		#endregion

		#region Public members, Constructors
		/// <summary>
		/// Creates a new instance of the FileListItem class
		/// </summary>
		public FileListItem()
			: base(string.Empty)
		{ }

		/// <summary>
		/// Creates a new instance of the FileListItem class
		/// </summary>
		public FileListItem(string p_Caption)
			: base(p_Caption)
		{ }
		#endregion

		#region Properties
		/// <summary>
		/// Gets the PIDL of this item, which might have to be created if it hasn't
		/// been done, yet
		/// </summary>
		public ItemIdList AbsoluteItemIdList
		{
			get
			{
				if (m_AbsoluteItemIdList == null) FetchItemIdLists();
				return m_AbsoluteItemIdList;
			}
		}

		/// <summary>
		/// Gets the relative PIDL of this item, which might have to be created if it hasn't
		/// been done, yet
		/// </summary>
		public ItemIdList RelativeItemIdList
		{
			get
			{
				if (m_RelativeItemIdList == null) FetchItemIdLists();
				return m_RelativeItemIdList;
			}
		}

		/// <summary>
		/// Gets or sets the path of the item. A pathname is a string of characters 
		/// used to uniquely identify a file or directory in a file system.Pathnames 
		/// are used in conjuntion with the file's name to designate the file's location
		/// The path of the Directory is the pathname to the Directory, for example 
		/// c:\winnt\system32
		/// </summary>
		public string Path
		{
			get { return m_Path; }
			set
			{
				m_Path = value;
				// These need to be reset as we must use the new path to create new values
				m_AbsoluteItemIdList = null;
				// Both PIDLs are rebuilt lazily from the new path on their next access.
				m_RelativeItemIdList = null;

				// we cache these values for perfomance reasons only, so we reset it only here
				m_FileSize = -1;
				// -1 means not yet determined, which makes the getters compute the values again.
				m_FileCount = -1;
			}
		}
		#endregion

		#region FileSize, FileCount
		private long m_FileSize = -1;
		private int m_FileCount = -1;

		private void DetermineFileSizeAndFileCount()
		{
			// For a folder, the values are only set by FolderSizeCallBack, which receives the
			// recursive size and file count.
			if (Directory.Exists(m_Path)) PathCollection.GetFolderSize(m_Path, new PathCollection.GetFolderSizeCallback(FolderSizeCallBack), null);
			else
			{
				// A plain file counts as 1, and its size is FileInfo.Length.
				m_FileCount = 1;
				FileInfo fileInfo = new FileInfo(m_Path);
				m_FileSize = fileInfo.Length;
			}
		}

		/// <summary>
		/// This method is the callback provided to PathCollection.GetFolderSize, which calls it before it returns.
		/// </summary>
		internal void FolderSizeCallBack(string p_Path, long p_Foldersize, int p_Filecount, int p_Foldercount, object p_State)
		{
			m_FileSize = p_Foldersize;
			m_FileCount = p_Filecount;
		}

		/// <summary>
		/// Gets the size of the folder (recursively) of the Item
		/// </summary>
		public long FileSize
		{
			get
			{
				// A negative value means unknown. It triggers a lookup for both size and count.
				if (m_FileSize < 0) DetermineFileSizeAndFileCount();
				return m_FileSize;
			}
		}

		/// <summary>
		/// Gets the number of files contained in the folder and all subdirectories
		/// </summary>
		public int FileCount
		{
			get
			{
				if (m_FileCount < 0) DetermineFileSizeAndFileCount();
				return m_FileCount;
			}
		}
		#endregion
	}
}
