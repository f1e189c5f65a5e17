using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cysaren.Shell
{
    /// <summary>
    /// Base of the folder combo boxes. Its rows are ShellComboItems, drawn with their system icon
    /// and indented by their level. The combo box itself is a drop-down list; a text box laid over
    /// its text shows the path of the selected row and, while shell autocompletion is on, takes a
    /// path, which Enter activates.
    /// </summary>
    public abstract class CustomFolderComboBox : ComboBox, ISupportInitializeNotification
    {
        private const int c_IndentWidth = 10;

        private readonly TextBox m_OverlayTextBox = new TextBox();
        private readonly SystemImageListHelper m_SmallImages = new SystemImageListHelper(SystemImageListSize.SmallIcons);
        private ShellAutoComplete m_ShellAutoCompletionMode = ShellAutoComplete.FileSystem | ShellAutoComplete.Url;
        private bool m_IsInitialized = true;

        public event EventHandler<ShowOptionEventArgs> ShowOptionChangedEvent;

        public event EventHandler Initialized;

        protected CustomFolderComboBox()
        {
            m_OverlayTextBox.BorderStyle = BorderStyle.None;
            m_OverlayTextBox.KeyDown += OverlayTextBoxKeyDown;
            m_OverlayTextBox.HandleCreated += delegate { ApplyShellAutoComplete(); };
            Controls.Add(m_OverlayTextBox);
        }

        /// <summary>
        /// Opens the path typed into the text box.
        /// </summary>
        internal abstract void ActivateSelectedItem(string path);

        protected void OnShowOptionChanged(object sender, bool needFullRefresh)
        {
            if (ShowOptionChangedEvent != null) ShowOptionChangedEvent(sender, new ShowOptionEventArgs(needFullRefresh));
        }

        /// <summary>
        /// What the text box completes while the user types; Disabled hides the text box.
        /// </summary>
        [Category("ShellBrowser")]
        [DefaultValue(ShellAutoComplete.FileSystem | ShellAutoComplete.Url)]
        public ShellAutoComplete ShellAutoCompletionMode
        {
            get { return m_ShellAutoCompletionMode; }
            set
            {
                m_ShellAutoCompletionMode = value;
                m_OverlayTextBox.Visible = value != ShellAutoComplete.Disabled;
                if (m_OverlayTextBox.IsHandleCreated) ApplyShellAutoComplete();
            }
        }

        private void ApplyShellAutoComplete()
        {
            SHACF flags = SHACF.SHACF_AUTOSUGGEST_FORCE_ON | SHACF.SHACF_AUTOAPPEND_FORCE_ON;
            if ((m_ShellAutoCompletionMode & ShellAutoComplete.FileSystem) != 0) flags |= SHACF.SHACF_FILESYSTEM;
            if ((m_ShellAutoCompletionMode & ShellAutoComplete.Url) != 0) flags |= SHACF.SHACF_URLALL;
            if (m_ShellAutoCompletionMode == ShellAutoComplete.Disabled) flags = SHACF.SHACF_AUTOSUGGEST_FORCE_OFF | SHACF.SHACF_AUTOAPPEND_FORCE_OFF;
            ShellApi.SHAutoComplete(m_OverlayTextBox.Handle, flags);
        }

        /// <summary>
        /// Shows the path of the selected row, or its caption when it has no path.
        /// </summary>
        protected void UpdateOverlayTextBox()
        {
            ShellComboItem item = SelectedItem as ShellComboItem;
            if (item == null)
            {
                m_OverlayTextBox.Text = "";
                return;
            }
            string path = item.PIDL.Path;
            m_OverlayTextBox.Text = path.Length > 0 ? path : item.Caption;
        }

        private void OverlayTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            e.Handled = true;
            ActivateSelectedItem(m_OverlayTextBox.Text);
        }

        /// <summary>
        /// The text box covers the text area, left of the drop-down button and right of the icon.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int left = 4 + ItemHeight;
            int buttonWidth = SystemInformation.VerticalScrollBarWidth;
            m_OverlayTextBox.SetBounds(left, 3, Math.Max(0, ClientSize.Width - left - buttonWidth - 4), ItemHeight);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            ShellComboItem item = e.Index >= 0 ? Items[e.Index] as ShellComboItem : null;
            if (item != null)
            {
                // The edit area of the closed box draws the row without its indent.
                int x = e.Bounds.Left + ((e.State & DrawItemState.ComboBoxEdit) != 0 ? 0 : item.Indent * c_IndentWidth);
                m_SmallImages.Draw(e.Graphics, SystemImageListHelper.GetIndexFromItemIdList(item.PIDL, false, SystemImageListSize.SmallIcons), x, e.Bounds.Top);
                TextRenderer.DrawText(e.Graphics, item.Caption, e.Font, new Point(x + ItemHeight + 2, e.Bounds.Top), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        #region ISupportInitializeNotification

        public void BeginInit()
        {
            m_IsInitialized = false;
        }

        public void EndInit()
        {
            m_IsInitialized = true;
            if (Initialized != null) Initialized(this, EventArgs.Empty);
        }

        [Browsable(false)]
        public bool IsInitialized
        {
            get { return m_IsInitialized; }
        }

        #endregion
    }
}
