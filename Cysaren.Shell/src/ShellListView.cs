namespace Cysaren.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Cysaren.Shell.Context;

    /// <summary>
    /// Shows the content of one shell folder, with the columns the folder defines. A double click
    /// opens a folder and runs the default command of a file. Items are dragged and dropped on
    /// folders through the shell. With a ShellControlConnector it follows and reports the current
    /// folder and file, and its checkboxes show and change the connector's selection list.
    /// </summary>
    public class ShellListView : SystemListView, IShellControl
    {
        internal ImageList m_ThumbnailImages = new ImageList { ImageSize = new Size(96, 96), ColorDepth = ColorDepth.Depth32Bit };
        internal SystemImageListHelper m_LargeImages = new SystemImageListHelper(SystemImageListSize.LargeIcons);
        /// <summary>
        /// The shell column shown in each column of the list.
        /// </summary>
        internal int[] m_ShellColumnNumber = new int[0];
        /// <summary>
        /// Raised while an item of this list changes the selection list, so the refresh it causes
        /// leaves this list alone.
        /// </summary>
        internal bool IgnoreChanges;

        private ItemIdList m_FolderIdList;
        private ShellControlConnector m_ShellControlConnector;
        private bool m_CheckBoxes;
        private bool m_Thumbnails;
        private readonly ShellDropHelper<ShellListItem> m_DropHelper;

        public event EventHandler<ItemCheckStateChangedEventArgs<ShellListItem>> ItemCheckStateChanged;

        /// <summary>
        /// Raised after items were dragged out of this list or dropped on one of its folders.
        /// </summary>
        public event EventHandler<OperationEventArgs> Operation;

        public ShellListView()
        {
            Details = true;
            ThumbnailBorderColor = Color.LightGray;
            ShowColorCompressed = Color.Blue;
            ShowColorEncrypted = Color.Green;
            ShowOverlayIcons = true;
            m_DropHelper = new ShellDropHelper<ShellListItem>(this, FolderItemAt, item => item.GetAbsoluteItemIdList(), (item, isDropTarget) => ((IDropTarget)item).IsDropTarget = isDropTarget, OnOperation);
        }

        #region Properties

        /// <summary>
        /// The folder shown; setting it lists that folder's content.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemIdList FolderIdList
        {
            get { return m_FolderIdList; }
            set
            {
                m_FolderIdList = value;
                FillFolder();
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

        /// <summary>
        /// Shows a checkbox with the check state of the connector's selection list before each item.
        /// </summary>
        [DefaultValue(false), Category("ShellBrowser")]
        public new bool CheckBoxes
        {
            get { return m_CheckBoxes; }
            set
            {
                m_CheckBoxes = value;
                StateImageList = value ? CreateCheckStateImages() : null;
            }
        }

        [DefaultValue(true), Category("ShellBrowser"), Description("If set to true, the columns of the shell folder are filled in the Details and Tile views.")]
        public bool Details { get; set; }

        [DefaultValue(false), Category("ShellBrowser"), Description("If set to true, the large icons are shown as thumbnails.")]
        public bool Thumbnails
        {
            get { return m_Thumbnails; }
            set
            {
                m_Thumbnails = value;
                LargeImageList = value ? m_ThumbnailImages : null;
                if (!value && IsHandleCreated) m_LargeImages.AttachTo(this);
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

        /// <summary>
        /// The state images in the order of CheckState: none, unchecked, checked, grayed.
        /// </summary>
        internal static ImageList CreateCheckStateImages()
        {
            ImageList images = new ImageList { ImageSize = new Size(16, 16) };
            images.Images.Add(new Bitmap(16, 16));
            foreach (ButtonState state in new[] { ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive })
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(bitmap)) ControlPaint.DrawCheckBox(graphics, 1, 1, 13, 13, state | ButtonState.Flat);
                images.Images.Add(bitmap);
            }
            return images;
        }

        /// <summary>
        /// Lists the folder: the shell's columns first, then one item per object, whose columns and
        /// details are completed as they are added.
        /// </summary>
        private void FillFolder()
        {
            BeginUpdate();
            try
            {
                Items.Clear();
                if (m_FolderIdList == null || m_FolderIdList.IsInvalid) return;
                using (ShellBrowser shellBrowser = new ShellBrowser())
                {
                    shellBrowser.FolderIdList = m_FolderIdList;
                    InitializeColumns(shellBrowser);
                    while (shellBrowser.Next())
                    {
                        ShellListItem item = new ShellListItem(new ItemIdList(shellBrowser.ItemIdList), shellBrowser.GetShellObjectName(), shellBrowser.IsFolder);
                        Items.Add(item);
                        item.CompleteColumns();
                        item.CompleteDetails(this, null, true);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private void InitializeColumns(ShellBrowser p_ShellBrowser)
        {
            Columns.Clear();
            string header;
            for (int column = 0; (header = p_ShellBrowser.GetColumnText(column, true)).Length > 0; column++)
            {
                int width;
                HorizontalAlignment alignment = p_ShellBrowser.GetColumnInfo(column, out width);
                if (width > 0) Columns.Add(header, width, alignment).Tag = column;
            }
            m_ShellColumnNumber = new int[Columns.Count];
            for (int i = 0; i < Columns.Count; i++) m_ShellColumnNumber[i] = (int)Columns[i].Tag;
            NumColumns = Columns.Count;
            m_Initialized = true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            new SystemImageListHelper(SystemImageListSize.SmallIcons).AttachTo(this);
            if (!Thumbnails) m_LargeImages.AttachTo(this);
        }

        /// <summary>
        /// Tells the connector which file is selected now.
        /// </summary>
        internal void SelectedFilesReset()
        {
            if (ShellControlConnector == null) return;
            ShellListItem item = SelectedItems.Count > 0 ? SelectedItems[0] as ShellListItem : null;
            ShellControlConnector.SelectedFileChanged(this, item == null ? null : item.GetAbsoluteItemIdList());
        }

        internal void OnCheckStateChanged(ShellListItem p_Item, CheckState p_OldCheckState)
        {
            if (ItemCheckStateChanged != null) ItemCheckStateChanged(this, new ItemCheckStateChangedEventArgs<ShellListItem>(p_Item, p_OldCheckState));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectedFilesReset();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            ShellListItem item = hit.Item as ShellListItem;
            if (item != null && hit.Location == ListViewHitTestLocations.StateImage) item.InvertCheckState();
        }

        /// <summary>
        /// Opens the folder that was activated and tells the connector. For a file, the default
        /// command runs unless a handler of BeforeInvokeCommandOnSelected cancels it.
        /// </summary>
        protected override void OnItemActivate(EventArgs e)
        {
            base.OnItemActivate(e);
            ShellListItem item = SelectedItems.Count > 0 ? SelectedItems[0] as ShellListItem : null;
            if (item == null) return;
            if (!item.IsFolder)
            {
                InvokeCommandEventArgs args = new InvokeCommandEventArgs();
                OnBeforeInvokeCommandOnSelected(args);
                if (!args.Cancel) using (ShellBrowser shellBrowser = new ShellBrowser(item.GetAbsoluteItemIdList())) shellBrowser.InvokeContextMenuCommand(ShellCommand.Default);
                return;
            }
            FolderIdList = item.GetAbsoluteItemIdList();
            if (ShellControlConnector != null) ShellControlConnector.PathChanged(this, FolderIdList);
        }

        /// <summary>
        /// Drags the selected items with their shell data object and the effects all of them allow.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            List<ItemIdList> items = new List<ItemIdList>();
            DragDropEffects effects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link;
            DataObject data;
            using (ShellBrowser shellBrowser = new ShellBrowser())
            {
                shellBrowser.FolderIdList = m_FolderIdList;
                foreach (ShellListItem item in SelectedItems)
                {
                    shellBrowser.ItemIdList = item.m_RelativeItemIdList;
                    effects &= shellBrowser.GetDragEffects();
                    items.Add(item.m_RelativeItemIdList);
                }
                data = shellBrowser.GetDataObject(items.ToArray());
            }
            m_DropHelper.DoDragDrop(data, effects);
        }

        /// <summary>
        /// Only folder items take a drop.
        /// </summary>
        private ShellListItem FolderItemAt(Point p_Point)
        {
            ShellListItem item = GetItemAt(p_Point.X, p_Point.Y) as ShellListItem;
            return item != null && item.IsFolder ? item : null;
        }

        private void OnOperation(OperationEventArgs p_EventArgs)
        {
            if (Operation != null) Operation(this, p_EventArgs);
        }

        #region IShellControl

        public void SmartRefresh()
        {
            if (IgnoreChanges) return;
            foreach (ShellListItem item in Items) item.RefreshCheckState();
        }

        public void FullRefresh()
        {
            FillFolder();
        }

        public void FolderChanged(ItemIdList p_ItemIdList)
        {
            FolderIdList = p_ItemIdList;
        }

        public void SelectedFileChange(ItemIdList p_ItemIdList)
        {
            foreach (ShellListItem item in Items)
            {
                item.Selected = p_ItemIdList != null && p_ItemIdList.Equals(item.GetAbsoluteItemIdList());
            }
        }

        #endregion
    }
}
