namespace Cysaren.Shell
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ComTypes = System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Drag and drop of a shell control, as Explorer does it: items are dragged out with their
    /// shell data object, and a drag over the control goes to the shell's drop target of the
    /// folder item under the cursor, which is marked as the drop target while the cursor is on it.
    /// The shell carries out a drop. What a drag or drop did is reported as an operation.
    /// </summary>
    internal class ShellDropHelper<ITEM> where ITEM : class
    {
        private readonly Control m_Control;
        private readonly Func<Point, ITEM> m_FolderItemAt;
        private readonly Func<ITEM, ItemIdList> m_ItemIdListOf;
        private readonly Action<ITEM, bool> m_Mark;
        private readonly Action<OperationEventArgs> m_Operation;
        private ITEM m_Item;
        private ItemIdList m_ItemIdList;
        private IOleDropTarget m_DropTarget;

        /// <summary>
        /// p_FolderItemAt gives the folder item at a point of the control, or null; p_Mark marks an
        /// item as the drop target, or unmarks it.
        /// </summary>
        public ShellDropHelper(Control p_Control, Func<Point, ITEM> p_FolderItemAt, Func<ITEM, ItemIdList> p_ItemIdListOf, Action<ITEM, bool> p_Mark, Action<OperationEventArgs> p_Operation)
        {
            m_Control = p_Control;
            m_FolderItemAt = p_FolderItemAt;
            m_ItemIdListOf = p_ItemIdListOf;
            m_Mark = p_Mark;
            m_Operation = p_Operation;
            p_Control.AllowDrop = true;
            p_Control.DragEnter += DragOver;
            p_Control.DragOver += DragOver;
            p_Control.DragLeave += delegate { DragLeave(); };
            p_Control.DragDrop += Drop;
        }

        /// <summary>
        /// Drags the data object of items out of the control.
        /// </summary>
        public void DoDragDrop(DataObject p_Data, DragDropEffects p_Effects)
        {
            PathCollection paths = GetPaths(ShellBrowser.GetItemIDListsFromDataObject(p_Data));
            DragDropEffects effect = m_Control.DoDragDrop(p_Data, p_Effects);
            m_Operation(new OperationEventArgs((IShellControl)m_Control, GetOperation(ShellOperation.Drag, effect), paths, null));
        }

        /// <summary>
        /// Enters the drop target of the folder item under the cursor when it is another than
        /// before, and sets the effect the drop target allows.
        /// </summary>
        private void DragOver(object sender, DragEventArgs e)
        {
            ITEM item = m_FolderItemAt(m_Control.PointToClient(new Point(e.X, e.Y)));
            int effect = (int)e.AllowedEffect;
            if (item != m_Item)
            {
                DragLeave();
                m_Item = item;
                if (m_Item != null)
                {
                    m_ItemIdList = m_ItemIdListOf(m_Item);
                    // The desktop, root of the namespace, has no parent to ask for its drop target.
                    using (ShellBrowser shellBrowser = new ShellBrowser(m_ItemIdList))
                        m_DropTarget = m_ItemIdList.IsRootOfNamespace ? shellBrowser.GetDropTarget(ShellFolder.Desktop) : shellBrowser.GetDropTarget();
                }
                if (m_DropTarget != null)
                {
                    m_Mark(m_Item, true);
                    m_DropTarget.DragEnter(e.Data as ComTypes.IDataObject, e.KeyState, new POINTL(e.X, e.Y), ref effect);
                }
            }
            else if (m_DropTarget != null)
            {
                m_DropTarget.DragOver(e.KeyState, new POINTL(e.X, e.Y), ref effect);
            }
            e.Effect = m_DropTarget == null ? DragDropEffects.None : (DragDropEffects)effect;
        }

        private void DragLeave()
        {
            if (m_DropTarget != null)
            {
                m_DropTarget.DragLeave();
                m_Mark(m_Item, false);
            }
            m_Item = null;
            m_DropTarget = null;
        }

        /// <summary>
        /// Drops the data on the folder item entered last, if there is one that takes it.
        /// </summary>
        private void Drop(object sender, DragEventArgs e)
        {
            IOleDropTarget dropTarget = m_DropTarget;
            if (dropTarget == null)
            {
                DragLeave();
                return;
            }
            PathCollection paths = GetPaths(ShellBrowser.GetItemIDListsFromDataObject(e.Data));
            int effect = (int)e.AllowedEffect;
            dropTarget.Drop(e.Data as ComTypes.IDataObject, e.KeyState, new POINTL(e.X, e.Y), ref effect);
            m_Mark(m_Item, false);
            m_Item = null;
            m_DropTarget = null;
            e.Effect = (DragDropEffects)effect;
            m_Operation(new OperationEventArgs((IShellControl)m_Control, GetOperation(ShellOperation.Drop, e.Effect), paths, m_ItemIdList.Path));
        }

        /// <summary>
        /// A drag or drop joined with the copy or move that the shell carried out.
        /// </summary>
        private static ShellOperation GetOperation(ShellOperation p_Operation, DragDropEffects p_Effect)
        {
            if ((p_Effect & DragDropEffects.Move) != 0) return p_Operation | ShellOperation.Move;
            if ((p_Effect & DragDropEffects.Copy) != 0) return p_Operation | ShellOperation.Copy;
            return p_Operation;
        }

        private static PathCollection GetPaths(IEnumerable<ItemIdList> p_ItemIdLists)
        {
            PathCollection paths = new PathCollection();
            if (p_ItemIdLists != null) foreach (ItemIdList itemIdList in p_ItemIdLists) paths.Add(itemIdList.Path);
            return paths;
        }
    }
}
