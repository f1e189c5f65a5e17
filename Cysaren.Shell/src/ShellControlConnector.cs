using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Cysaren.Shell
{
  /// <summary>
  /// This component is able to synchronize several of the visual shell components ShellTreeView, ShellListView and ThumbnailImage. Just drop a ShellControlConnector component to 
  /// this form and assign the ShellControlConnector property of all shell components to the ShellControlConnector component. You can refresh all connected shell controls by using 
  /// the FullRefresh() method. If you want to use CheckBoxes in a ShellTreeView or ShellListView, that must be connected to a ShellControlConnector. The ShellControlConnector will
  /// synchronize the selected files and folder in the different shell controls.
  /// </summary>
  [Description("This component is able to synchronize several of the visual shell components ShellTreeView, ShellListView and ThumbnailImage. Just drop a ShellControlConnector component to this form and assign the ShellControlConnector property of all shell components to the ShellControlConnector component. You can refresh all connected shell controls by using the FullRefresh() method. If you want to use CheckBoxes in a ShellTreeView or ShellListView, that must be connected to a ShellControlConnector. The ShellControlConnector will synchronize the selected files and folder in the different shell controls.")]
  [ToolboxBitmap(typeof(Resfinder), "Cysaren.Shell.Resources.CysarenShellControlConnector16.gif")]
  public class ShellControlConnector : Component
  {
    #region attributes

    // The EventHandlers for the controls
    private EventHandler d_FolderChanged;
    /// <summary>
    /// Explicit delegate fields back the custom event accessors below.
    /// </summary>
    private EventHandler d_FileChanged;

    private List<IShellControl> m_ShellControlList = new List<IShellControl>();

    private bool m_Enabled = true;

    private bool m_ShowParentfolderItem = true;

    private PathSelectionList m_SelectionList = new PathSelectionList();

    private readonly List<ShellItem> m_HistoryItems = new List<ShellItem>();
    /// <summary>
    /// -1 means empty history; otherwise it indexes the current entry in m_HistoryItems.
    /// </summary>
    private int m_HistoryCursor = -1;

    #endregion
    #region constructors and destructor
    /// <summary>
    /// Create a new instance of <see cref="ShellControlConnector"/>.
    /// </summary>
    public ShellControlConnector()
    {
      // Any change of the shared selection makes every connected control refresh, including the
      // one that changed it.
      SelectionList.SelectionChanged += SelectionList_Change;
    }

    private void SelectionList_Change(object sender, EventArgs e)
    {
      SmartRefreshControls(null);
    }

    #endregion
    #region public methods

    /// <summary>
    /// Protected method to pass on the FolderChanged event to all listeners.
    /// </summary>
    protected void OnFolderChanged()
    {
      if (d_FolderChanged != null)
        d_FolderChanged(this, new EventArgs());
    }

    /// <summary>
    /// Protected method to pass on the FileChanged event to all listeners.
    /// </summary>
    protected void OnFileChanged()
    {
      if (d_FileChanged != null)
        d_FileChanged(this, new EventArgs());
    }

    /// <summary>
    /// Public method to register a <see cref="IShellControl"/> at the connector.
    /// </summary>
    /// <param name="aControl"></param>
    public void RegisterShellControl(IShellControl aControl)
    {
      // Duplicates are ignored so a control is never notified twice per change.
      if (!m_ShellControlList.Contains(aControl))
        m_ShellControlList.Add(aControl);
    }

    /// <summary>
    /// Moves a control from one connector to another and returns the connector it is registered
    /// with now. At design time without a development licence the control keeps its connector.
    /// </summary>
    internal static ShellControlConnector Reconnect(IShellControl p_Control, ShellControlConnector p_From, ShellControlConnector p_To, bool p_DesignMode)
    {
      if (p_DesignMode && new ShellBrowser().DesignTimeUsageDenied(p_DesignMode))
        return p_From;
      if (p_From != null)
        p_From.DeregisterShellControl(p_Control);
      if (p_To != null)
        p_To.RegisterShellControl(p_Control);
      return p_To;
    }

    /// <summary>
    /// Public method to deregister a <see cref="IShellControl"/> from the connector.
    /// </summary>
    /// <param name="aControl"></param>
    public void DeregisterShellControl(IShellControl aControl)
    {
      m_ShellControlList.Remove(aControl);
    }

    /// <summary>
    /// Public method to update the contents of the connected controls if necessary (Refresh). This method must never be called from the event of a connected control (e.g.
    /// FolderChanged event, StatusChanged event) as this can cause endless loops.
    /// </summary>
    /// <param name="p_CallingControl"></param>
    public void SmartRefreshControls(IShellControl p_CallingControl)
    {
      // Controls refreshed here must not register or deregister, since that would modify the list
      // during enumeration and throw.
      foreach (IShellControl control in m_ShellControlList)
        if (control != p_CallingControl)
          control.SmartRefresh();
    }

    /// <summary>
    /// Public method to update the contents of the connected controls (Refresh). This method must not called from the event of a connected control (e.g.
    /// FolderChanged event, StatusChanged event) as this can cause endless loops.
    /// </summary>
    /// <param name="p_CallingControl"></param>
    public void FullRefreshControls(IShellControl p_CallingControl)
    {
      foreach (IShellControl control in m_ShellControlList)
        if (control != p_CallingControl)
          control.FullRefresh();
    }

    /// <summary>
    /// This public method is used by the connected controls for synchronization. Usually this method should not be called by the user directly.
    /// </summary>
    /// <param name="p_Sender"></param>
    /// <param name="p_ItemIdList"></param>
    [Description("This public method is used by the connected controls for synchronization. Usually this method should not be called by the user directly.")]
    public void PathChanged(IShellControl p_Sender, ItemIdList p_ItemIdList)
    {
      // Calls made while the connector itself is notifying controls return here, which breaks the
      // feedback loop.
      if (!Enabled)
        return;

      InformConnectedControls(p_Sender, p_ItemIdList);

      ShellItem newitem = new ShellItem(p_ItemIdList);
      ShellItem previousItem = null;

      if (m_HistoryCursor >= 0)
        previousItem = m_HistoryItems[m_HistoryCursor];

      // A folder equal to the current history entry is not recorded again, so reselecting a folder
      // adds no step.
      if (newitem.CompareTo(previousItem) != 0)
      {
        // write this item to history

        // First delete all items after the history cursor
        if (m_HistoryItems.Count > 0)
          m_HistoryItems.RemoveRange(m_HistoryCursor + 1, m_HistoryItems.Count - m_HistoryCursor - 1);

        // Now append this item and increment the cursor
        m_HistoryItems.Add(newitem);
        m_HistoryCursor++;
      }

      OnFolderChanged();
    }

    private void InformConnectedControls(IShellControl p_Sender, ItemIdList p_ItemIdList)
    {
      // Disabling during the loop makes the controls' own PathChanged calls return early; finally
      // re-enables even if a control throws.
      Enabled = false;
      try
      {
        foreach (IShellControl control in m_ShellControlList)
          if (!control.Equals(p_Sender))
            control.FolderChanged(p_ItemIdList);
      }
      finally
      {
        Enabled = true;
      }
    }

    /// <summary>
    /// This property contains the index of the current item in the history list
    /// </summary>
    [Description("This property contains the index of the current item in the history list")]
    public int HistoryCursor
    {
      get { return m_HistoryCursor; }
    }

    /// <summary>
    /// Move forward or backward in the history, check <see cref="IsMovePossible"/> whether moving is possible or not
    /// </summary>
    /// <param name="delta">Positive value: forward, negative: backward</param>
    public void MoveInHistory(int delta)
    {
      if (m_HistoryCursor == -1 || delta == 0)
        return;

      // Now check the index bounds
      if (m_HistoryCursor + delta >= m_HistoryItems.Count)
        m_HistoryCursor = m_HistoryItems.Count - 1;
      else if (m_HistoryCursor + delta < 0)
        m_HistoryCursor = 0;
      else
        m_HistoryCursor += delta;

      // Inform all connected controls of this change, without the need to refresh his folder
      InformConnectedControls(null, m_HistoryItems[m_HistoryCursor].PIDL);
    }

    /// <summary>
    /// Check whether <see cref="MoveInHistory"/> is possible
    /// </summary>
    /// <param name="delta">The count of elements to go through, negative for backward and postive for forward</param>
    /// <returns>True, if moving is possible</returns>
    public bool IsMovePossible(int delta)
    {
      if (m_HistoryCursor == -1)
        return false;

      if (delta == 0)
        return true;

      // Unlike MoveInHistory, an out-of-range delta is reported as not possible instead of being
      // clamped.
      return !(m_HistoryCursor + delta >= m_HistoryItems.Count || (m_HistoryCursor + delta) < 0);
    }

    /// <summary>
    /// Get the element from the history by its index
    /// </summary>
    /// <param name="p_Index">Index of the element, must be less than the value of <see cref="HistoryCount"/></param>
    /// <returns>The ShellItem or null, if either the index is out of range or there is no ShellItem</returns>
    public ShellItem GetHistoryElement(int p_Index)
    {
      if (p_Index >= m_HistoryItems.Count || p_Index < 0)
        return null;
      return m_HistoryItems[p_Index];
    }

    /// <summary>
    /// The count of the items available in the history. This property is useful to call e.g. <see cref="MoveInHistory"/>
    /// </summary>
    [Description("The count of the items available in the history. This property is useful to call e.g. MoveInHistory")]
    public int HistoryCount
    {
      get
      { return m_HistoryItems.Count; }
    }

    /// <summary>
    /// Get an enumerator with all items IN the history
    /// </summary>
    /// <returns>IEnumerable with the items</returns>
    public IEnumerable<ShellItem> GetHistoryEnumerable()
    {
      // The live list is returned, so enumeration fails if history changes during it.
      return m_HistoryItems;
    }

    /// <summary>
    /// Get the caption of the history item
    /// </summary>
    /// <param name="p_Index">The index of the history item</param>
    /// <returns>The caption of the history item or null if the index is out of range</returns>
    public string GetCaptionForHistoryElement(int p_Index)
    {
      ShellItem aux = GetHistoryElement(p_Index);
      if (aux == null) return null;
      return aux.Caption;
    }

    /// <summary>
    /// This public method is used by the connected controls for synchronization. Usually this method should not be called by the user directly.
    /// </summary>
    /// <param name="p_Sender"></param>
    /// <param name="p_ItemIdList"></param>
    [Description("This public method is used by the connected controls for synchronization. Usually this method should not be called by the user directly.")]
    public void SelectedFileChanged(IShellControl p_Sender, ItemIdList p_ItemIdList)
    {
      if (!Enabled)
        return;

      // Same re-entrancy guard as for paths: controls reacting to the change cannot bounce it
      // back.
      Enabled = false;
      try
      {
        foreach (IShellControl control in m_ShellControlList)
          if (!control.Equals(p_Sender))
            control.SelectedFileChange(p_ItemIdList);
      }
      finally
      {
        Enabled = true;
      }
      // Raised after re-enabling, so listeners may call back into the connector.
      OnFileChanged();
    }

    #endregion
    #region public properties

    /// <summary>
    /// Get or set the enabled state of the ShellControlConnector.
    /// </summary>
    [Category("ShellBrowser")]
    public bool Enabled
    {
      get { return m_Enabled; }
      set { m_Enabled = value; }
    }

    /// <summary>
    /// Is the parent folder item shown, like it is in the windows explorer? Set to false if not. Default is true.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowParentfolderItem { get { return m_ShowParentfolderItem; } set { m_ShowParentfolderItem = value; } }

    /// <summary>
    /// For internal use only, the <see cref="PathSelectionList"/> for the selected paths in the list.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PathSelectionList SelectionList
    {
      get
      {
        return m_SelectionList;
      }
    }

    #endregion
    #region events

    /// <summary>
    /// Add an <see cref="EventHandler"/> for the <see cref="FolderChanged"/> event.
    /// </summary>
    [Description("EventHandler for the FolderChanged event, which is triggered when the path has changed in one of the connected controls.")]
    [Category("ShellBrowser")]
    public event EventHandler FolderChanged
    {
      add { d_FolderChanged += value; }
      remove { d_FolderChanged -= value; }
    }

    /// <summary>
    /// Add an <see cref="EventHandler"/> for the <see cref="FileChanged"/> event.
    /// </summary>
    [Description("EventHandler for the FolderChanged event, which is triggered when the selected files has changed in one of the connected controls.")]
    [Category("ShellBrowser")]
    public event EventHandler FileChanged
    {
      add { d_FileChanged += value; }
      remove { d_FileChanged -= value; }
    }

    #endregion

  }
}
