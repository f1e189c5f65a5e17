namespace Cysaren.Shell
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base of the lists that hold files and folders from any folder, one item per path. A
    /// subclass lays out the columns, fills an item's own columns and completes its shell details.
    /// Columns, icons and shell details come from the Windows shell and are only fetched where it
    /// exists; the items and their checked state need no shell. With a ShellControlConnector the
    /// checkboxes follow its selection list and change it.
    /// </summary>
    public abstract class CustomFileList<LIST_ITEM> : SystemListView, IComparer, IShellControl
        where LIST_ITEM : FileListItem, new()
    {
        internal ImageList m_ThumbnailImages = new ImageList { ImageSize = new Size(96, 96), ColorDepth = ColorDepth.Depth32Bit };
        /// <summary>Read by the items beside the thumbnail list.</summary>
        internal ImageList m_SmallImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        internal SystemImageListHelper m_LargeImages = new SystemImageListHelper(SystemImageListSize.LargeIcons);

        private ShellBrowser m_ShellBrowser;
        private ShellChangeNotifier m_ShellChangeNotifier;
        private ShellControlConnector m_ShellControlConnector;
        private bool m_RefreshingCheckStates;
        private bool m_Thumbnails;

        public event EventHandler<AddItemEventArgsBase<LIST_ITEM>> AddItem;
        public event EventHandler<ItemEventArgs<LIST_ITEM>> RemoveItem;
        public event EventHandler<EventArgs> ClearItems;

        protected CustomFileList()
        {
            ThumbnailBorderColor = Color.LightGray;
            ShowColorCompressed = Color.Blue;
            ShowColorEncrypted = Color.Green;
            ShowOverlayIcons = true;
            ListViewItemSorter = this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_ShellChangeNotifier != null) m_ShellChangeNotifier.Dispose();
                if (m_ShellBrowser != null) m_ShellBrowser.Dispose();
                m_ThumbnailImages.Dispose();
                m_SmallImages.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Windows shell, which columns, icons and details come from, exists on Windows only.
        /// </summary>
        private static bool ShellAvailable
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public abstract int Compare(object x, object y);

        protected abstract void InitializeColumns();

        protected abstract void FillColumns(LIST_ITEM p_Item);

        protected abstract void CompleteDetails(LIST_ITEM p_Item);

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShellBrowser ShellBrowser
        {
            get
            {
                if (m_ShellBrowser == null) m_ShellBrowser = new ShellBrowser();
                return m_ShellBrowser;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShellChangeNotifier ShellChangeNotifier
        {
            get
            {
                if (m_ShellChangeNotifier == null) m_ShellChangeNotifier = new ShellChangeNotifier();
                return m_ShellChangeNotifier;
            }
        }

        [Description("Connects this control to a ShellControlConnector component, which allows to synchronize several shell controls.")]
        [DefaultValue(null)]
        [Category("ShellBrowser")]
        public ShellControlConnector ShellControlConnector
        {
            get { return m_ShellControlConnector; }
            set { m_ShellControlConnector = ShellControlConnector.Reconnect(this, m_ShellControlConnector, value, DesignMode); }
        }

        [DefaultValue(false), Category("ShellBrowser"), Description("If set to true, a path may be listed more than once.")]
        public bool AllowDuplicates { get; set; }

        [DefaultValue(false), Category("ShellBrowser"), Description("If set to true, the large icons are shown as thumbnails.")]
        public bool Thumbnails
        {
            get { return m_Thumbnails; }
            set
            {
                m_Thumbnails = value;
                LargeImageList = value ? m_ThumbnailImages : null;
                if (!value && IsHandleCreated && ShellAvailable) m_LargeImages.AttachTo(this);
            }
        }

        [Category("ShellBrowser"), Description("The colour of the frame drawn around thumbnails.")]
        public Color ThumbnailBorderColor { get; set; }

        [DefaultValue(false), Category("ShellBrowser"), Description("If set to true, thumbnails are made from the extra large icons.")]
        public bool ShowExtraLargeIcons { get; set; }

        [Category("ShellBrowser"), Description("The text colour of compressed items; Color.Empty keeps the normal colour.")]
        public Color ShowColorCompressed { get; set; }

        [Category("ShellBrowser"), Description("The text colour of encrypted items; Color.Empty keeps the normal colour.")]
        public Color ShowColorEncrypted { get; set; }

        [DefaultValue(true), Category("ShellBrowser"), Description("If set to true, overlay icons such as the link arrow are shown.")]
        public bool ShowOverlayIcons { get; set; }

        #endregion

        #region Items

        public LIST_ITEM Add(string p_Path)
        {
            return Add(p_Path, false, AllowDuplicates);
        }

        /// <summary>
        /// Adds an item for the path, or returns the item that already has it unless duplicates
        /// are asked for. A handler of AddItem may refuse the item; null is returned then.
        /// </summary>
        public LIST_ITEM Add(string p_Path, bool p_Checked, bool p_AllowDuplicate)
        {
            if (!p_AllowDuplicate)
            {
                LIST_ITEM existing = ReturnItemInList(p_Path);
                if (existing != null) return existing;
            }

            LIST_ITEM item = new LIST_ITEM();
            item.Path = p_Path;
            item.Checked = p_Checked;
            AddItemEventArgsBase<LIST_ITEM> args = new AddItemEventArgsBase<LIST_ITEM>(item);
            if (AddItem != null) AddItem(this, args);
            if (!args.CanAdd) return null;

            FillColumns(item);
            Items.Add(item);
            if (IsHandleCreated && ShellAvailable) CompleteDetails(item);
            return item;
        }

        public void Remove(string p_Path)
        {
            LIST_ITEM item = ReturnItemInList(p_Path);
            if (item == null) return;
            if (RemoveItem != null) RemoveItem(this, new ItemEventArgs<LIST_ITEM>(item));
            Items.Remove(item);
        }

        /// <summary>
        /// Removes every item; the columns stay.
        /// </summary>
        public new void Clear()
        {
            if (ClearItems != null) ClearItems(this, EventArgs.Empty);
            Items.Clear();
        }

        public LIST_ITEM ReturnItemInList(string p_Path)
        {
            foreach (LIST_ITEM item in Items)
            {
                if (PathCollection.SamePath(item.Path, p_Path)) return item;
            }
            return null;
        }

        /// <summary>
        /// Passes the checked state of the item with that path on to the selection list of the
        /// connector.
        /// </summary>
        protected void CheckBoxHit(string p_Path)
        {
            LIST_ITEM item = ReturnItemInList(p_Path);
            if (item == null || ShellControlConnector == null) return;
            if (item.Checked) ShellControlConnector.SelectionList.AddPathToSelection(item.Path);
            else ShellControlConnector.SelectionList.RemovePathFromSelection(item.Path);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            LIST_ITEM item = e.Item as LIST_ITEM;
            if (!m_RefreshingCheckStates && item != null) CheckBoxHit(item.Path);
        }

        /// <summary>
        /// Where the shell exists, the system image lists are attached, the columns laid out and
        /// the details of the items completed.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!ShellAvailable) return;

            new SystemImageListHelper(SystemImageListSize.SmallIcons).AttachTo(this);
            if (!Thumbnails) m_LargeImages.AttachTo(this);
            if (!m_Initialized)
            {
                InitializeColumns();
                m_Initialized = true;
            }
            foreach (LIST_ITEM item in Items) CompleteDetails(item);
        }

        #endregion

        #region IShellControl

        /// <summary>
        /// Checks exactly the items whose paths the connector's selection list holds, itself or
        /// through a selected folder.
        /// </summary>
        public void SmartRefresh()
        {
            if (ShellControlConnector == null) return;
            m_RefreshingCheckStates = true;
            try
            {
                foreach (LIST_ITEM item in Items)
                {
                    item.Checked = ShellControlConnector.SelectionList.IsPathSelected(item.Path) == CheckState.Checked;
                }
            }
            finally
            {
                m_RefreshingCheckStates = false;
            }
        }

        public void FullRefresh()
        {
            SmartRefresh();
        }

        /// <summary>
        /// The list spans folders, so the folder of the other controls does not change it.
        /// </summary>
        public void FolderChanged(ItemIdList p_ItemIdList)
        {
        }

        public void SelectedFileChange(ItemIdList p_ItemIdList)
        {
        }

        #endregion
    }
}
