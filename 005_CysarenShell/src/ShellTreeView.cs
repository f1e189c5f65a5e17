namespace Cysaren.Shell
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the folders of the shell namespace as a tree below the desktop; a node's subfolders
    /// are read when it is expanded. With a ShellControlConnector it follows and reports the
    /// current folder, and its checkboxes show and change the connector's selection list.
    /// </summary>
    public class ShellTreeView : TreeView, IShellControl
    {
        private ShellControlConnector m_ShellControlConnector;
        private bool m_CheckBoxes;

        public event EventHandler<NodeCheckStateChangedEventArgs> NodeCheckStateChanged;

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
