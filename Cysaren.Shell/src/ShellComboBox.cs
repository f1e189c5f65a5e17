using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

namespace Cysaren.Shell
{
    /// <summary>
    /// The <see cref="ShellComboBox"/> displays the folders of the user in a combo box. It also displays file paths if <see cref="CustomEditComboBox.ShellAutoCompletionMode"/> is set.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [ToolboxBitmap(typeof(Resfinder), "Cysaren.Shell.Resources.CysarenShellCustomCombo16.gif")]
    [Description("The ShellComboBox is a simple component that allows to display folders and drives in a combo box with its associated icons. It is perfectly analogous to the windows explorer file selection dropdown list and provides an editable field as well.")]
    public class ShellComboBox : CustomFolderComboBox, IShellControl, ISupportInitializeNotification, ISupportInitialize
    {

        /// <summary>
        /// Categories of shell folders to list in the combo box. Should only be used internally.
        /// </summary>
        [Flags]
        protected enum ListKind
        {
            /// <summary>
            /// Support: class ItemIdList.
            /// </summary>
            FolderItems = 0x1,   // files & folders that have some special value in ItemIdList
            /// <summary>
            /// Support: class ItemIdList.
            /// </summary>
            SpecialItems = 0x2,  // special folders (Desktop, Nethood, MyComputer, etc.)
            /// <summary>
            /// Support: class ItemIdList.
            /// </summary>
            FileItems = 0x4,      // regular files that have no special value in ItemIdList
            /// <summary>
            /// Support: class ItemIdList.
            /// </summary>
            AllItems = 0x7
        }

        private ItemIdList m_CurrentFolderIdList;

        private ShellControlConnector m_ShellControlConnector = null;

        private bool m_ShowDrives = true;
        private bool m_ShowDesktopContent = true;

        private bool m_ShowMyDocuments = true;
        private bool m_ShowNetwork = true;
        private bool m_ShowNethood = false;
        private bool m_ShowRecycleBin = true;
        private bool m_FileSystemOnly = false;

        private ShellBrowser m_ShellBrowser = new ShellBrowser();
        private bool m_NoFillOnStartup = false;

        private ComboBoxStyle m_DropDownStyle;
        internal bool m_InSelectedIndexEvent;

        /// <summary>
        /// Creates a new <see cref="ShellComboBox"/>.
        /// </summary>
        public ShellComboBox()
        {
            // The browser starts with the same file-system filter as the field's default;
            // FileSystemOnly later updates both together so they never drift apart.
            m_ShellBrowser.FileSystemOnly = m_FileSystemOnly;
            // Items are drawn by the control itself with icons and indents, so the mode is forced
            // here and the DrawMode setter ignores every value.
            base.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;

            // The public DropDownStyle reports DropDown while the underlying combo is always
            // DropDownList; editing is supplied by the shell autocompletion rather than the native
            // edit box.
            m_DropDownStyle = ComboBoxStyle.DropDown;
            base.DropDownStyle = ComboBoxStyle.DropDownList;

            // One row per 16-pixel icon; changing this without larger icons leaves gaps or
            // clipping in the owner-drawn rows.
            ItemHeight = 16;

            m_ShellBrowser.SpecialFolder = ShellFolder.Desktop;

            // Handlers are attached before FullRefresh so the initial selection already runs
            // through the same path as a user selection.
            this.SelectedIndexChanged += new EventHandler(CustomFolderComboSelectedIndexChanged);
            ShowOptionChangedEvent += new EventHandler<ShowOptionEventArgs>(ShellComboBoxOptionChanged);

            // Filling here means the list exists before InitializeComponent sets the Show options;
            // each option change then rebuilds it again.
            FullRefresh();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        new public System.Windows.Forms.ComboBox.ObjectCollection Items
        {
            get { return base.Items; }
        }

        /// <summary>
        /// Get or set whether the drives are shown in the combo box.
        /// </summary>
        [Description("If set to true, the ShellComboBox includes the Drives installed in the System.")]
        [Category("ShellBrowser")]
        [DefaultValue(true)]
        public bool ShowDrives
        {
            get { return m_ShowDrives; }
            set
            {
                if (value == m_ShowDrives)
                    return;

                m_ShowDrives = value;
                // Every visibility option changes which items exist, so a full rebuild is
                // requested rather than a repaint.
                OnShowOptionChanged(this, true);
            }
        }

        /// <summary>
        /// Get or set whether the desktop content is shown in the combo box (one level only).
        /// </summary>
        [Description("If set to true, the ShellComboBox includes the first level of content of the Desktop folder.")]
        [Category("ShellBrowser")]
        [DefaultValue(true)]
        public bool ShowDesktopContent
        {
            get { return m_ShowDesktopContent; }
            set
            {
                if (value == m_ShowDesktopContent)
                    return;

                m_ShowDesktopContent = value;
                OnShowOptionChanged(this, true);
            }
        }

        /// <summary>
        /// Get or set whether the subfolders of the user's personal document folder are shown in the combo box.
        /// </summary>
        [Description("If set to true, the ShellComboBox includes the files in the first level of the \"My Documents\" folder.")]
        [Category("ShellBrowser")]
        [DefaultValue(true)]
        public bool ShowMyDocuments
        {
            get { return m_ShowMyDocuments; }
            set
            {
                if (m_ShowMyDocuments == value)
                    return;
                m_ShowMyDocuments = value;
                OnShowOptionChanged(this, true);
            }
        }

        /// <summary>
        /// Get or set whether the nethood is shown in the combo box (network neighborhood).
        /// </summary>
        [Description("If set to true, the Nethood is shown in the ShellCombo.")]
        [Category("ShellBrowser")]
        [DefaultValue(false)]
        public bool ShowNethood
        {
            get { return m_ShowNethood; }
            set
            {
                if (value == m_ShowNethood)
                    return;

                m_ShowNethood = value;
                OnShowOptionChanged(this, true);
            }
        }

        /// <summary>
        /// Get or set whether the network hood is shown in the combo box.
        /// </summary>
        [Description("If set to true, the Network Neighbourhood is shown in the ShellCombo.")]
        [Category("ShellBrowser")]
        [DefaultValue(true)]
        public bool ShowNetwork
        {
            get { return m_ShowNetwork; }
            set
            {
                if (value == m_ShowNetwork)
                    return;

                m_ShowNetwork = value;
                OnShowOptionChanged(this, true);
            }
        }

        /// <summary>
        /// Get or set whether the recycle bin icon is shown in the combo box.
        /// </summary>
        [Description("If set to true, the ShellCombo will show the Recycle Bin icon.")]
        [Category("ShellBrowser")]
        [DefaultValue(true)]
        public bool ShowRecycleBin
        {
            get { return m_ShowRecycleBin; }
            set
            {
                if (value == m_ShowRecycleBin)
                    return;
                m_ShowRecycleBin = value;
                OnShowOptionChanged(this, true);
            }
        }

        /// <summary>
        /// Get or set whether only the file system should be shown.
        /// </summary>
        [Description("If this option is set to true, the ShellCombo will only show items of the filesystem and exclude virtual file items")]
        [Category("ShellBrowser")]
        [DefaultValue(false)]
        public bool FileSystemOnly
        {
            get { return m_FileSystemOnly; }
            set
            {
                if (value == m_FileSystemOnly)
                    return;
                // Both the field and the browser are set in one statement so later enumeration
                // uses the new filter before FullRefresh runs.
                m_ShellBrowser.FileSystemOnly = m_FileSystemOnly = value;
                FullRefresh();
            }
        }

        /// <summary>
        /// Get or set whether the <see cref="ShellComboBox"/> does not list any item when initialized.
        /// This can be done when setting the <see cref="ShellComboBox.CurrentFolderIdList"/> or any other presentation item that is related to it.
        /// </summary>
        [Description("If set to true the ShellCombo will not scan the filesystem and fill on startup, this is useful if the path to show is known only on runtime.")]
        [Category("ShellBrowser")]
        [DefaultValue(false)]
        public bool NoFillOnStartup
        {
            get { return m_NoFillOnStartup; }
            // No refresh here: the flag is only read by RefreshPersistent, so it only matters if
            // set before the first fill.
            set { m_NoFillOnStartup = value; }
        }

        /// <summary>
        /// Get or set the item height.<para/>
        /// </summary>
        [Description("The height, in pixels, of items in an owner-draw combo box.")]
        [Category("Behavior")]
        [DefaultValue(16)]
        public new int ItemHeight
        {
            get { return base.ItemHeight; }
            set { base.ItemHeight = value; }
        }

        /// <summary>
        /// Get the <see cref="ShellBrowser"/> for this control.
        /// </summary>
        protected internal ShellBrowser ShellBrowser { get { return m_ShellBrowser; } }

        /// <summary>
        /// Get whether the <see cref="ShellComboBox.DrawMode"/> is <see cref="System.Windows.Forms.DrawMode.OwnerDrawFixed"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The value of DrawMode must always be OwnerDrawFixed for the ShellCombo to work.")]
        new public DrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }
            set
            {
                // do not allow to set the property
            }
        }

        /// <summary>
        /// Get or set the drop down style. DropDownList disables the shell autocompletion, all other styles are treated as DropDown.
        /// </summary>
        [DefaultValue(ComboBoxStyle.DropDown)]
        [Description("If DropDownStyle is DropDown, the shell autocompletion mode is enabled. If it is DropDownList, the shell autocompletion is disabled, ie. no edit field is provided. The default value is ComboBoxStyle.Dropdown; ComboBoxStyle.Simple is not supported and ignored.")]
        new public ComboBoxStyle DropDownStyle
        {
            get { return m_DropDownStyle; }
            set
            {
                switch (value)
                {
                    case ComboBoxStyle.DropDownList:
                        m_DropDownStyle = value;
                        // A list without an edit field has nothing to complete into, so completion
                        // is turned off together with the style.
                        ShellAutoCompletionMode = ShellAutoComplete.Disabled;
                        break;
                    default:
                        // Simple and any other value fall back to DropDown, so the getter never
                        // returns Simple.
                        m_DropDownStyle = ComboBoxStyle.DropDown;
                        ShellAutoCompletionMode = ShellAutoComplete.FileSystem | ShellAutoComplete.Url;
                        break;
                }
            }
        }

        /// <summary>
        /// Remove all non non-persistent items from the combo box.
        /// </summary>
        protected void RemoveNonPersistentItems()
        {
            int index = 0;
            // The index only advances past kept items; after RemoveAt the next item slides into
            // the same index, so it must not be incremented there.
            while (index < Items.Count)
            {
                ShellComboItem item = Items[index] as ShellComboItem;

                // String values are not removed
                if (item == null)
                {
                    index++;
                    continue;
                }

                // Only nonpersistent items are removed
                if (item.IsPersistent)
                {
                    index++;
                    continue;
                }

                Items.RemoveAt(index);
            }
        }

        /// <summary>
        /// Rebuilt the persistent items.
        /// </summary>
        virtual protected void RefreshPersistent()
        {
            // Clear all items
            Items.Clear();

            // add the Desktop
            AddPersistentRootItemDesktop();

            // With NoFillOnStartup set, only the Desktop root is added until initialization
            // finishes; after that the flag no longer suppresses filling.
            if (IsInitialized || !NoFillOnStartup)
                using (ShellBrowser shellBrowser = new ShellBrowser())
                {
                    shellBrowser.FileSystemOnly = m_FileSystemOnly;
                    List<ItemIdList> pidlList = new List<ItemIdList>();
                    GetPersistentItems(ref pidlList);
                    // Sorting uses ItemIdList's own comparison, so the order of the special
                    // folders follows that type, not the order they were collected.
                    pidlList.Sort();

                    // add all elements
                    foreach (ItemIdList pidl in pidlList)
                    {
                        shellBrowser.AbsoluteItemIdList = pidl;
                        // Indent 1 places each special folder one level under the Desktop root at
                        // indent 0; all are persistent so RemoveNonPersistentItems keeps them.
                        ShellComboItem newItem = new ShellComboItem(pidl, shellBrowser.GetShellObjectName(), 1, true);
                        Items.Add(newItem);
                    }

                    // Drive children are added as persistent items; AddIdListToCombo inserts them
                    // right after the Drives entry it finds as a prefix.
                    if (ShowDrives)
                        AddShellFolder(shellBrowser, ShellFolder.Drives, ListKind.FolderItems | ListKind.SpecialItems, true);

                    // AddDesktopContent is called here and again by FullRefresh, which first removes
                    // the non-persistent rows added here so each desktop folder is listed once.
                    AddDesktopContent();
                }
        }

        /// <summary>
        /// Get all ItemIdList instances for the persistent items.
        /// </summary>
        /// <param name="p_PIDLList"></param>
        virtual protected void GetPersistentItems(ref List<ItemIdList> p_PIDLList)
        {
            // Each special folder is resolved separately; one that does not exist on this machine
            // is skipped without stopping the others.
            if (ShowMyDocuments)
            {
                try
                {
                    p_PIDLList.Add(new ItemIdList(ShellFolder.Personal));
                }
                catch (DirectoryNotFoundException)
                { }
            }

            if (ShowDrives)
            {
                try
                {
                    p_PIDLList.Add(new ItemIdList(ShellFolder.Drives));
                }
                catch (DirectoryNotFoundException)
                { }
            }

            if (ShowNethood)
            {
                try
                {
                    p_PIDLList.Add(new ItemIdList(ShellFolder.Nethood));
                }
                catch (DirectoryNotFoundException)
                { }
            }

            if (ShowNetwork)
            {
                try
                {
                    p_PIDLList.Add(new ItemIdList(ShellFolder.Network));
                }
                catch (DirectoryNotFoundException)
                { }
            }

            if (ShowRecycleBin)
            {
                try
                {
                    p_PIDLList.Add(new ItemIdList(ShellFolder.BitBucket));
                }
                catch (DirectoryNotFoundException)
                { }
            }
        }

        /// <summary>
        /// Add the root of the tree to the combo box.
        /// </summary>
        public void AddPersistentRootItemDesktop()
        {
            ShellComboItem newItem;

            // The Desktop is always added first, so it stays at index 0 and is the fallback
            // selection when no current folder is set.
            ItemIdList idList = new ItemIdList(ShellFolder.Desktop);
            newItem = new ShellComboItem(idList, idList.Caption, 0, true);
            Items.Add(newItem);
        }

        /// <summary>
        /// Add all items from the ShellFolder to the combo box.
        /// </summary>
        /// <param name="p_ShellBrowser">The <see cref="ShellBrowser"/> to use to query the items.</param>
        /// <param name="p_ShellFolder">The ShellFolder</param>
        /// <param name="p_Filter"></param>
        /// <param name="p_Persistent"></param>
        protected void AddShellFolder(ShellBrowser p_ShellBrowser, ShellFolder p_ShellFolder, ListKind p_Filter, bool p_Persistent)
        {
            p_ShellBrowser.SpecialFolder = p_ShellFolder;
            List<ItemIdList> allPidls = new List<ItemIdList>();
            // Next() walks the children of the folder just set on the browser; the three filter
            // checks are independent, so combined flags admit the union.
            while (p_ShellBrowser.Next())
            {
                if (((p_Filter & ListKind.FileItems) != 0 && !p_ShellBrowser.IsFolder && p_ShellBrowser.SpecialObject == ShellFolder.Unknown)
                    || ((p_Filter & ListKind.FolderItems) != 0 && p_ShellBrowser.IsFolder && p_ShellBrowser.SpecialObject == ShellFolder.Unknown)
                    || ((p_Filter & ListKind.SpecialItems) != 0 && p_ShellBrowser.SpecialObject != ShellFolder.Unknown))
                {
                    allPidls.Add(p_ShellBrowser.AbsoluteItemIdList);
                }
            }

            // Items are inserted in reverse: each insertion goes directly after the parent match,
            // so the last inserted ends up first and the sorted order is kept.
            allPidls.Sort();

            // add them in reverse order to look better
            for (int i = allPidls.Count - 1; i >= 0; i--)
            {
                AddIdListToCombo(allPidls[i], p_Persistent);
            }
        }

        /// <summary>
        ///Handles the change in the visibility of <see cref="Items"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="p_Args"></param>
        private void ShellComboBoxOptionChanged(object sender, ShowOptionEventArgs p_Args)
        {
            // The event carries whether the item set changed; options that only affect drawing
            // just repaint.
            if (p_Args.NeedFullRefresh)
            {
                FullRefresh();
                return;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Handles the DropDown event and updates the items before showing them.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDropDown(EventArgs e)
        {
            // Non-persistent items are rebuilt before the list opens so it reflects the current
            // folder path.
            SmartRefresh();
            base.OnDropDown(e);
        }

        /// <summary>
        /// Rebuild all items in the combo box, including the persistent an non-persistent items.
        /// </summary>
        public virtual void FullRefresh()
        {
            // BeginUpdate/EndUpdate bracket the rebuild so the list is drawn once; an exception in
            // between leaves updates suspended.
            BeginUpdate();
            RefreshPersistent();
            RemoveNonPersistentItems();
            AddDesktopContent();
            // Only set the value if something was found, e.g. the last folder might be moved
            if (m_CurrentFolderIdList != null)
                SelectedIndex = AddIdListToCombo(m_CurrentFolderIdList);
            else if (Items.Count > 0)
                SelectedIndex = 0;
            EndUpdate();
        }

        /// <summary>
        /// Refresh the non-persistent items shown in the combo box if necessary.<para/>
        /// </summary>
        public virtual void SmartRefresh()
        {
            // Setting SelectedIndex below is shielded by m_InSelectedIndexEvent so restoring the
            // index does not navigate or notify the connector.
            BeginUpdate();

            // Save off the last index
            int lastindex = SelectedIndex;

            // Only remove the non-persistent items
            RemoveNonPersistentItems();

            // Add the non-persistent items
            AddDesktopContent();
            // This throws ArgumentNullException when no folder has been set yet, because
            // AddIdListToCombo rejects null.
            AddIdListToCombo(CurrentFolderIdList);

            // Make sure the SelectedIndex value doesn't change
            m_InSelectedIndexEvent = true;
            // The old index is restored only if still in range; rows may have shifted, so it can
            // point at a different item than before.
            if (lastindex >= 0 && lastindex < Items.Count)
                SelectedIndex = lastindex;
            m_InSelectedIndexEvent = false;

            EndUpdate();
        }

        /// <summary>
        /// Add the desktop content items to the combo box.
        /// </summary>
        public virtual void AddDesktopContent()
        {
            if (ShowDesktopContent)
                using (ShellBrowser shellBrowser = new ShellBrowser())
                {
                    shellBrowser.FileSystemOnly = m_FileSystemOnly;
                    shellBrowser.SpecialFolder = ShellFolder.Desktop;
                    List<ShellComboItem> items = new List<ShellComboItem>();
                    while (shellBrowser.Next())
                    {
                        // Only folders that are no special objects
                        if (!shellBrowser.IsFolder || shellBrowser.SpecialObject != ShellFolder.Unknown)
                            continue;
                        // These are non-persistent so the next SmartRefresh or folder change
                        // removes and re-reads them.
                        ShellComboItem newItem = new ShellComboItem(shellBrowser.AbsoluteItemIdList, shellBrowser.GetShellObjectName(), 1, false);
                        items.Add(newItem);
                    }

                    // Sort them
                    items.Sort();

                    // Add them all to the items
                    Items.AddRange(items.ToArray());
                }
        }

        /// <summary>
        /// Handle the event when the user navigated to a new folder.
        /// </summary>
        /// <param name="p_ItemIdList"></param>
        public void FolderChanged(ItemIdList p_ItemIdList)
        {
            if (p_ItemIdList == null)
                throw new ArgumentNullException("p_ItemIdList");

            // Setting the property rebuilds the path rows and selects the folder, but does not
            // raise the connector's PathChanged.
            CurrentFolderIdList = p_ItemIdList;
        }

        /// <summary>
        /// Internal, adds a folder to the end of the folder combo if it has a different path than all other folders.
        /// </summary>
        /// <param name="p_ItemIdList"></param>
        /// <returns></returns>
        protected int AddIdListToCombo(ItemIdList p_ItemIdList)
        {
            return AddIdListToCombo(p_ItemIdList, false);
        }

        /// <summary>
        /// Internal, adds a folder to the end of the folder combo if it has a different path than all other folders.
        /// </summary>
        /// <param name="p_ItemIdList"></param>
        /// <param name="p_Persistent"></param>
        /// <returns></returns>
        protected int AddIdListToCombo(ItemIdList p_ItemIdList, bool p_Persistent)
        {
            // find the existing case with the longest matching path
            ItemIdList partialIdList;
            int total;
            int bestMatch = 0;  // index of the best match
            int firstNewOne = 0;
            ShellComboItem bestMatchItem = null;
            if (p_ItemIdList == null)
                throw new ArgumentNullException("p_ItemIdList");
            total = p_ItemIdList.Count;
            // Seperate the path and find the item which fits the most (it should be one which is persistent in fact)
            for (int level = 0; level <= total; level++)
            {
                partialIdList = p_ItemIdList.GetPart(0, level);
                // Try to find the item in our items
                int i = 0;
                // Every entry is cast to ShellComboItem, so a plain string in Items makes this
                // loop throw.
                foreach (ShellComboItem item in Items)
                {
                    if (partialIdList.Equals(item.PIDL))
                    {
                        bestMatchItem = item;
                        bestMatch = i;
                        firstNewOne = level + 1;
                        break;
                    }
                    i++;
                }
            }

            // Without any matching prefix nothing is added and 0 is returned, selecting the
            // Desktop row.
            if (bestMatchItem == null)
                return bestMatch; // no match at all

            // found something that matches a prefix of the new item; add the rest
            m_ShellBrowser.FolderIdList = bestMatchItem.PIDL;
            // construct the new items
            int currentIndent = bestMatchItem.Indent;
            // Each missing level is inserted directly below the previous one, indented one step
            // deeper than its parent row.
            for (; firstNewOne <= total; firstNewOne++)
            {
                partialIdList = p_ItemIdList.GetPart(0, firstNewOne);

                m_ShellBrowser.AbsoluteItemIdList = partialIdList;

                // add this item
                ShellComboItem newItem = new ShellComboItem(partialIdList,
                m_ShellBrowser.GetShellObjectName(), ++currentIndent, p_Persistent);
                bestMatch++;
                // bestMatch ends at the row of the full list, which callers use as the index to
                // select.
                Items.Insert(bestMatch, newItem);
            }
            return bestMatch;
        }

        /// <summary>
        /// Handle the event when the user changed the file selection.
        /// </summary>
        /// <param name="p_ItemIdList"></param>
        public void SelectedFileChange(ItemIdList p_ItemIdList)
        {
        }

        /// <summary>
        /// Move to the parent folder and get whether this was possible.
        /// </summary>
        /// <returns></returns>
        public bool GoUp()
        {
            // Only folders of the file system have a parent path to move to
            if (!m_ShellBrowser.IsFileSystemFolder())
                return false;

            CurrentFolderIdList = new ItemIdList(PathCollection.GetParentPathFromPath(m_ShellBrowser.Folder));
            return true;
        }

        /// <summary>
        /// Handles the item selected event and updates the display, send folder and file info events.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        protected void CustomFolderComboSelectedIndexChanged(Object sender, EventArgs eventArgs)
        {
            // Guard against reentrance
            if (m_InSelectedIndexEvent)
                return;
            // Setting CurrentFolderIdList changes SelectedIndex and would re-enter this handler;
            // the flag stops that.
            m_InSelectedIndexEvent = true;

            ShellComboItem item = SelectedItem as ShellComboItem;
            if (item != null)
                CurrentFolderIdList = item.PIDL;

            if (this.ShellControlConnector != null)
            {
                // A non-item selection, such as a plain string, is passed on as a cleared file
                // selection rather than a path change.
                if (item == null)
                    ShellControlConnector.SelectedFileChanged(this, null);
                else
                    ShellControlConnector.PathChanged(this, item.PIDL);
            }
            // The flag is not reset in a finally block, so an exception above leaves the handler
            // disabled.
            m_InSelectedIndexEvent = false;
        }

        /// <summary>
        /// Get or set the current folder the combo box displays.
        /// If null is set as the value an ArgumentNullException is raised.
        /// </summary>
        [Description("Get or set the ItemIdList of the currently selected folder, returns null if nothing is selected, may not be explicitly set to null.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public ItemIdList CurrentFolderIdList
        {
            get { return m_CurrentFolderIdList; }
            set
            {
                // Cleanup runs before the null check, so setting null still removes and re-adds
                // the desktop rows before throwing.
                RemoveNonPersistentItems();
                AddDesktopContent();

                if (value == null)
                    throw new ArgumentNullException("value");

                m_CurrentFolderIdList = value;
                // The internal browser follows the current folder; GoUp depends on it.
                m_ShellBrowser.FolderIdList = m_CurrentFolderIdList;

                // Only Set the value if something was found, eg. the last folder might be moved
                SelectedIndex = AddIdListToCombo(m_CurrentFolderIdList);

                UpdateOverlayTextBox();
            }
        }

        /// <summary>
        /// Get or set the <see cref="ShellControlConnector"/> which is connected to this control.
        /// </summary>
        [Description("Connects this control to a ShellControlConnector component, which allows to synchronize several shell controls.")]
        [DefaultValue(null)]
        [Category("ShellBrowser")]
        public ShellControlConnector ShellControlConnector
        {
            get { return m_ShellControlConnector; }
            set
            {
                // When design-time use is denied the assignment is ignored and the old connector
                // stays registered.
                if (m_ShellBrowser.DesignTimeUsageDenied(DesignMode))
                    return;

                // Deregistering first keeps the control registered with at most one connector.
                if (m_ShellControlConnector != null)
                    m_ShellControlConnector.DeregisterShellControl(this);

                m_ShellControlConnector = value;

                if (m_ShellControlConnector != null)
                    m_ShellControlConnector.RegisterShellControl(this);
            }
        }

        /// <summary>
        /// Get or set the path the combo box displays.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Description("Use this property to get or set the currently selected path the ShellCombo is displaying. The path may be empty if the user selected an object that does not belong to the filesystem (i.e. Network). If you'd like to also handle these virtual file items, consider using the CurrentFolderIdList property instead.")]
        [DefaultValue(null)]
        [Browsable(false)]
        [Category("ShellBrowser")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedPath
        {
            get
            {
                // Throws NullReferenceException while no folder is set, since CurrentFolderIdList
                // is then null.
                return CurrentFolderIdList.Path;
            }
            set
            {
                ItemIdList idList = new ItemIdList(value);
                CurrentFolderIdList = idList;
            }
        }

        /// <summary>
        /// Updates the combo box and browsed shell view to a certain path
        /// </summary>
        /// <param name="path"></param>
        internal override void ActivateSelectedItem(string path)
        {
            Debug.WriteLine("activate: " + path);
            // A path that is an existing file runs its default context-menu command; any other
            // non-folder text only resets the shown text.
            if (!Directory.Exists(path))
            {
                if (File.Exists(path))
                {
                    m_ShellBrowser.ObjectName = path;
                    m_ShellBrowser.InvokeContextMenuCommand("");
                }
                UpdateOverlayTextBox();
                return;
            }
            try
            {
                // A folder that disappears between the check and this call is ignored rather than
                // reported.
                m_ShellBrowser.Folder = path;
                ItemIdList idList = m_ShellBrowser.FolderIdList;
                FolderChanged(idList);
            }
            catch (DirectoryNotFoundException)
            {
            }
        }
    }
}
