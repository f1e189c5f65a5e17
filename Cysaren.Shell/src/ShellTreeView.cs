namespace Cysaren.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the folders of the shell namespace as a tree below the desktop, with their shell
    /// icons; a node's subfolders are read when it is expanded. Folders are dragged and dropped on
    /// through the shell. With a ShellControlConnector it follows and reports the current folder,
    /// and its checkboxes show and change the connector's selection list.
    /// </summary>
    public class ShellTreeView : TreeView, IShellControl
    {
        private ShellControlConnector m_ShellControlConnector;
        private bool m_CheckBoxes;
        private readonly ShellDropHelper<ShellTreeNode> m_DropHelper;

        public event EventHandler<NodeCheckStateChangedEventArgs> NodeCheckStateChanged;

        /// <summary>
        /// Raised after a folder was dragged out of this tree or data was dropped on one of its
        /// folders.
        /// </summary>
        public event EventHandler<OperationEventArgs> Operation;

        public ShellTreeView()
        {
            m_DropHelper = new ShellDropHelper<ShellTreeNode>(this, point => GetNodeAt(point) as ShellTreeNode, node => node.AbsoluteItemIdList, (node, isDropTarget) => node.IsDropTarget = isDropTarget, OnOperation);
        }

        /// <summary>
        /// The node that was selected before a drag highlighted another one.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeNode PreviouslySelectedItem { get; set; }

        [Description("Connects this control to a ShellControlConnector component, which allows to synchronize several shell controls.")]
        [DefaultValue(null)]
        [Category("ShellBrowser")]
        public ShellControlConnector ShellControlConnector
        {
            get { return m_ShellControlConnector; }
            set { m_ShellControlConnector = ShellControlConnector.Reconnect(this, m_ShellControlConnector, value, DesignMode); }
        }

        /// <summary>
        /// Shows a checkbox with the check state of the connector's selection list before each node.
        /// </summary>
        [DefaultValue(false), Category("ShellBrowser")]
        public new bool CheckBoxes
        {
            get { return m_CheckBoxes; }
            set
            {
                m_CheckBoxes = value;
                StateImageList = value ? ShellListView.CreateCheckStateImages() : null;
            }
        }

        /// <summary>
        /// Reads the subfolders of a node again. Recursively, the nodes that were expanded are read
        /// again and expanded too.
        /// </summary>
        public void RefreshNode(ShellTreeNode p_Node, bool p_Recursive)
        {
            List<ItemIdList> expanded = new List<ItemIdList>();
            foreach (TreeNode child in p_Node.Nodes)
            {
                ShellTreeNode shellNode = child as ShellTreeNode;
                if (p_Recursive && shellNode != null && shellNode.IsExpanded) expanded.Add(shellNode.AbsoluteItemIdList);
            }

            BeginUpdate();
            try
            {
                p_Node.Nodes.Clear();
                using (ShellBrowser shellBrowser = new ShellBrowser())
                {
                    shellBrowser.FolderIdList = p_Node.AbsoluteItemIdList;
                    while (shellBrowser.Next())
                    {
                        if (!shellBrowser.IsFolder) continue;
                        ShellTreeNode node = new ShellTreeNode(shellBrowser.AbsoluteItemIdList, shellBrowser.GetShellObjectName(), p_Node, true);
                        node.HasChildren = shellBrowser.HasSubFolders;
                        node.RefreshCheckState();
                        node.ImageIndex = shellBrowser.IconNumber;
                        node.SelectedImageIndex = shellBrowser.SelectedIconNumber;
                        node.OverlayImage = shellBrowser.GetOverlayIndex();
                        node.Cut = shellBrowser.HasAttributes(SFGAOF.SFGAO_GHOSTED | SFGAOF.SFGAO_HIDDEN);
                        if (expanded.Contains(node.AbsoluteItemIdList))
                        {
                            RefreshNode(node, true);
                            node.Expand();
                        }
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        internal void OnCheckStateChanged(ShellTreeNode p_Node, CheckState p_OldCheckState)
        {
            if (NodeCheckStateChanged != null) NodeCheckStateChanged(this, new NodeCheckStateChangedEventArgs(p_Node, p_OldCheckState));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            new SystemImageListHelper(SystemImageListSize.SmallIcons).AttachTo(this);
            if (Nodes.Count == 0 && !DesignMode) FullRefresh();
        }

        /// <summary>
        /// A node holding only the placeholder child reads its subfolders before it opens.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            ShellTreeNode node = e.Node as ShellTreeNode;
            if (node != null && node.Nodes.Count == 1 && node.Nodes[0] is DummyHasChildrenTreeNode) RefreshNode(node, false);
            base.OnBeforeExpand(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            ShellTreeNode node = e.Node as ShellTreeNode;
            if (node != null && (HitTest(e.Location).Location & TreeViewHitTestLocations.StateImage) != 0) node.InvertCheckState();
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            ShellTreeNode node = e.Node as ShellTreeNode;
            if (node != null && ShellControlConnector != null) ShellControlConnector.PathChanged(this, node.AbsoluteItemIdList);
        }

        /// <summary>
        /// Drags the folder with its shell data object and the effects it allows; the desktop has
        /// none.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            ShellTreeNode node = e.Item as ShellTreeNode;
            DataObject data = node == null ? null : node.GetDataObject();
            if (data == null) return;
            DragDropEffects effects;
            using (ShellBrowser shellBrowser = new ShellBrowser(node.AbsoluteItemIdList)) effects = shellBrowser.GetDragEffects();
            m_DropHelper.DoDragDrop(data, effects);
        }

        private void OnOperation(OperationEventArgs p_EventArgs)
        {
            if (Operation != null) Operation(this, p_EventArgs);
        }

        #region IShellControl

        public void SmartRefresh()
        {
            foreach (TreeNode node in Nodes)
            {
                ShellTreeNode shellNode = node as ShellTreeNode;
                if (shellNode != null) shellNode.RefreshCheckState(ShellTreeNode.RefreshDirection.DESCEND);
            }
        }

        /// <summary>
        /// Builds the tree again from the desktop, with the desktop's folders read.
        /// </summary>
        public void FullRefresh()
        {
            Nodes.Clear();
            ItemIdList desktop = new ItemIdList(ShellFolder.Desktop);
            ShellTreeNode root = new ShellTreeNode(desktop, desktop.Caption, null, true);
            Nodes.Add(root);
            root.ImageIndex = SystemImageListHelper.GetIndexFromItemIdList(desktop, false, SystemImageListSize.SmallIcons);
            root.SelectedImageIndex = SystemImageListHelper.GetIndexFromItemIdList(desktop, true, SystemImageListSize.SmallIcons);
            root.RefreshCheckState();
            RefreshNode(root, false);
            root.Expand();
        }

        /// <summary>
        /// Opens the tree down to the folder and selects its node.
        /// </summary>
        public void FolderChanged(ItemIdList p_ItemIdList)
        {
            if (p_ItemIdList == null || Nodes.Count == 0) return;
            ShellTreeNode node = (ShellTreeNode)Nodes[0];
            for (int level = 1; level <= p_ItemIdList.Count && node != null; level++)
            {
                if (!node.IsExpanded) node.Expand();
                ItemIdList part = p_ItemIdList.GetPart(0, level);
                ShellTreeNode next = null;
                foreach (TreeNode child in node.Nodes)
                {
                    ShellTreeNode shellChild = child as ShellTreeNode;
                    if (shellChild != null && part.Equals(shellChild.AbsoluteItemIdList)) next = shellChild;
                }
                if (next == null) break;
                node = next;
            }
            SelectedNode = node;
        }

        public void SelectedFileChange(ItemIdList p_ItemIdList)
        {
        }

        #endregion
    }
}
