using System;

namespace Cysaren.Shell
{
    /// <summary>
    /// A control that a ShellControlConnector keeps in step with the others.
    /// </summary>
    public interface IShellControl
    {
        void SmartRefresh();
        void FullRefresh();
        void FolderChanged(ItemIdList p_ItemIdList);
        void SelectedFileChange(ItemIdList p_ItemIdList);
    }

    /// <summary>
    /// What the list controls set on any of their items.
    /// </summary>
    public interface IListBaseItem
    {
        bool Cut { get; set; }
        int OverlayImage { get; set; }
    }

    /// <summary>
    /// Decides for the FileSearcher whether a found file belongs to the result.
    /// </summary>
    public interface IFileMatcher
    {
        bool FileMatches(SearchOptions p_SearchOptions, string p_FileName);
    }

    /// <summary>
    /// An item that can be highlighted while data is dragged over it.
    /// </summary>
    public interface IDropTarget
    {
        bool IsDropTarget { set; }
    }

    /// <summary>
    /// The check state of a path, an item or a node. The values are indexes into the state image
    /// list of the shell controls, whose images come in this order.
    /// </summary>
    public enum CheckState
    {
        None = 0,
        UnChecked = 1,
        Checked = 2,
        Grayed = 3,
    }

    /// <summary>
    /// What the edit field of a folder combo box completes.
    /// </summary>
    [Flags]
    public enum ShellAutoComplete
    {
        Disabled = 0,
        FileSystem = 1,
        Url = 2,
    }

    public class ShowOptionEventArgs : EventArgs
    {
        private readonly bool m_NeedFullRefresh;

        public ShowOptionEventArgs(bool p_NeedFullRefresh)
        {
            m_NeedFullRefresh = p_NeedFullRefresh;
        }

        /// <summary>
        /// True when the option changes which items exist, false when it changes only how they
        /// are drawn.
        /// </summary>
        public bool NeedFullRefresh
        {
            get { return m_NeedFullRefresh; }
        }
    }

    /// <summary>
    /// A folder of the history of a ShellControlConnector.
    /// </summary>
    public class ShellItem : IComparable<ShellItem>
    {
        private readonly ItemIdList m_PIDL;

        public ShellItem(ItemIdList p_PIDL)
        {
            m_PIDL = p_PIDL;
        }

        public ItemIdList PIDL
        {
            get { return m_PIDL; }
        }

        public string Caption
        {
            get { return m_PIDL.Caption; }
        }

        /// <summary>
        /// 0 for the same folder; every item follows null.
        /// </summary>
        public int CompareTo(ShellItem p_Other)
        {
            return p_Other == null ? 1 : m_PIDL.CompareTo(p_Other.m_PIDL);
        }
    }

    /// <summary>
    /// A row of a folder combo box, drawn with its caption indented by its level.
    /// </summary>
    public class ShellComboItem : IComparable
    {
        private readonly ItemIdList m_PIDL;
        private readonly string m_Caption;
        private readonly int m_Indent;
        private readonly bool m_IsPersistent;

        public ShellComboItem(ItemIdList p_PIDL, string p_Caption, int p_Indent, bool p_IsPersistent)
        {
            m_PIDL = p_PIDL;
            m_Caption = p_Caption;
            m_Indent = p_Indent;
            m_IsPersistent = p_IsPersistent;
        }

        public ItemIdList PIDL { get { return m_PIDL; } }
        public string Caption { get { return m_Caption; } }
        public int Indent { get { return m_Indent; } }
        /// <summary>
        /// Persistent rows stay when the combo box drops the rows of the previous folder.
        /// </summary>
        public bool IsPersistent { get { return m_IsPersistent; } }

        public override string ToString()
        {
            return m_Caption;
        }

        /// <summary>
        /// Rows sort by caption.
        /// </summary>
        public int CompareTo(object obj)
        {
            ShellComboItem other = obj as ShellComboItem;
            return other == null ? 1 : string.Compare(m_Caption, other.m_Caption, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

namespace Cysaren.Shell.Context
{
    using System.ComponentModel;

    /// <summary>
    /// Data of the event raised before the default command runs on the selected items; a handler
    /// sets Cancel to keep it from running.
    /// </summary>
    public class InvokeCommandEventArgs : CancelEventArgs
    {
    }
}
