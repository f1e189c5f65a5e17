namespace Cysaren.Shell
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Cysaren.Shell;
	using Cysaren.Shell.Context;

	/// <summary>
	/// This is the base class for all controls that wish to hold the ListView style of the shell
	/// explorer.
	/// </summary>
	public class SystemListView : ListView
	{
		#region Private data members
		private bool m_UseSystemStyles;
		private bool m_UseSystemFont;

		private ContextMenuStrip m_BackgroundContextMenu;

		private int m_NumColumns;
		#endregion

		#region Super Class Interfaces
		/// <summary>
		/// Performs the main task of helping to get the sort order icons to show on the column heads.
		/// </summary>
		protected void UpdateColumnBitmaps()
		{
			if (Columns == null) return;
			for (int i = 0; i < Columns.Count; i++)
			{
				// Only the sort column gets an arrow. All other column heads are reset to no
				// arrow.
				SetColumnBitmap(i, i == SortColumn ? Sorting : SortOrder.None);
			}
		}

		/// <summary>
		/// Sets the bitmap of the column head using an interop service.
		/// </summary>
		/// <param name="ColIndex">Specifies which column head needs the icon.</param>
		/// <param name="SortOrder">
		/// Specifies the type of icon to display one of: SortOrder.[Ascending, None, Descending]
		/// Windows API Equivalent: [HDF_SORTDOWN, HD_SORTNONE, HDF_SORTUP]
		/// </param>
		protected void SetColumnBitmap(int ColIndex, SortOrder SortOrder)
		{
			ListViewEx.SetColumnBitmap(this, ColIndex, SortOrder);
		}
		#endregion
		#region Constructor

		/// <summary>
		/// Constructs the SystemListView object with default system properties.
		/// Note: HideSelections is set to false, UseSystemStyles is set to true, UseSystemFont is set to true.
		/// </summary>
		public SystemListView()
		{
			// display all the items with system colors when losing focus
			HideSelection = false;

			// Setting UseSystemStyles to true also forces UseSystemFont to true.
			UseSystemStyles = true;
			UseSystemFont = true;
		}
		#endregion

		#region Miscellaneous Overrides

		/// <summary>
		/// Enables system supported double buffering and Explorer theme support, and
		/// full row selection on Windows Vista and later.
		/// </summary>
		public void EnableSystemStyles()
		{
			PreserveSystemStyle();
			// Version major 6 and later is Vista or newer. The |= only turns FullRowSelect on and
			// never turns it off.
			FullRowSelect |= System.Environment.OSVersion.Version.Major >= 6;
			UseSystemFont = true;
		}

		/// <summary>
		/// Performs the task of turning on system supported double buffering and enabling
		/// Explorer theme support if UseSystemStyles is set.
		/// </summary>
		protected void PreserveSystemStyle()
		{
			if (UseSystemStyles)
			{
				// Use the Explorer theme and double buffering
				VistaControl.SetWindowThemeChecked(this.Handle, "explorer", null);
				// Passing the flag as both mask and value changes only the double-buffer extended
				// style.
				VistaControl.SendMessage(this.Handle, VistaConstsListView.LVM_SETEXTENDEDLISTVIEWSTYLE, VistaConstsListView.LVS_EX_DOUBLEBUFFER, VistaConstsListView.LVS_EX_DOUBLEBUFFER);
			}
		}

		/// <summary>
		/// Displays the context menu for the listview, specified in the BackgroundContextMenu property at
		/// the location specified as parameter, which is usually the mouse location.
		/// </summary>
		public void DisplayBackgroundContextMenu(Point pLocation)
		{
			if (BackgroundContextMenu != null) BackgroundContextMenu.Show(this, pLocation);
		}

		/// <summary>
		/// Overridden to help in preserving system settings.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// The theme and double buffering belong to the native window. They are lost when the
			// handle is recreated, so they are reapplied each time a handle is created.
			PreserveSystemStyle();
		}

		/// <summary>
		/// Overridden to sort the list by the clicked column.
		/// </summary>
		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			// SortColumn is set before the base call, so ColumnClick handlers see the new column
			// and an already sorted list. Clicking the current column again reverses the order.
			SortColumn = e.Column;

			base.OnColumnClick(e);
		}
		#endregion

		#region Public Properties
		#region Hide selection highlight with the focus

		/// <summary>
		/// Indicates whether to hide selections when control loses focus or not. 
		/// </summary>
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the selected item in the control remains highlighted when the control loses focus.")]
		public new bool HideSelection
		{
			get { return base.HideSelection; }
			set { base.HideSelection = value; }
		}
		#endregion

		#region Number of Columns

		/// <summary>
		/// Gets or sets the number of Columns that are set
		/// to display
		/// </summary>
		[Browsable(false)]
		protected internal int NumColumns
		{
			get { return m_NumColumns; }
			set { m_NumColumns = value; }
		}
		#endregion

		#region Sort Column
		private int m_SortColumn = -1;

		/// <summary>
		/// Use this method to sort the list programatically, i.e. after adding
		/// a large number of items with sorting dsabled, which significantly
		/// improves performance compared to a re-sort after every insertion.
		/// 
		/// To disable sorting, set SortColumn to a negative value.
		/// </summary>
		public new void Sort()
		{
			// Do not sort if the sort column has not been set (< 0)
			if (SortColumn < 0) return;
			// A negative SortColumn means sorting is off, so nothing is sorted.
			base.Sort();
		}

		/// <summary>
		/// Gets or sets the column according to which the listed objects are sorted.
		/// Setting the current sort column again inverts the sort order.
		/// </summary>
		[Description("The column according to which the listed objects are sorted." +
			"If this is set to a negative value, sorting is disabled, this is useful to" +
			"insert large amounts of items, e.g. during a search.")]
		[DefaultValue(-1)]
		[Category("ShellBrowser")]
		public virtual int SortColumn
		{
			get { return m_SortColumn; }
			set
			{
				// Allow columns beyond the range only if Columns have not been initialized
				if (value >= Columns.Count && m_Initialized) throw new ArgumentOutOfRangeException("value");

				// If the param value is the same as SortValue,
				// invert the SortOrder
				if (m_SortColumn == value)
				{
					// Any state other than Ascending, including None, becomes Ascending.
					if (Sorting == SortOrder.Ascending)
						Sorting = SortOrder.Descending;
					else
						Sorting = SortOrder.Ascending;
				}

				// Assign the value and sort the list
				m_SortColumn = value;

				// Only if sortcolumn is a positive value are we to sort the list,
				// otherwise the items are in the order as they have been added,
				// which is useful for example for inserting many items at once without
				// resorting after each insertion
				if (m_SortColumn >= 0)
				{
					// Sorting uses the column assigned above. A negative value skips sorting and
					// sets Sorting to None, which clears the arrows.
					if (Sorting == SortOrder.None) Sorting = SortOrder.Ascending;
					Sort();
					UpdateColumnBitmaps();

					// Make it a point to be able to see the selected order
					if (SelectedItems.Count > 0) SelectedItems[0].EnsureVisible();
				}
				else Sorting = SortOrder.None;
			}
		}

		#endregion

		#region Sorting

		/// <summary>
		/// Gets or sets the Sorting of items in the SystemListView.
		/// Note: This is different from SortColumn, which depicts the
		/// Columns on how to sort. This set/get specifies the current
		/// sorting state.
		/// </summary>
		public new SortOrder Sorting
		{
			get { return base.Sorting; }
			set
			{
				// No change
				if (base.Sorting == value) return;

				// The base value is set first, so UpdateColumnBitmaps reads the new order.
				base.Sorting = value;
				UpdateColumnBitmaps();
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the ContextMenuStrip that is displayed when no item of the
		/// listview is under the mouse cursor during a right click on the listview
		/// </summary>
		[Category("ShellBrowser"), Description("Gets or sets the ContextMenuStrip that is displayed if no item of the listview is under the cursor if the user clicks the right mouse button"), DefaultValue(null)]
		public ContextMenuStrip BackgroundContextMenu
		{
			get { return m_BackgroundContextMenu; }
			set { m_BackgroundContextMenu = value; }
		}

		#region Use System Styles property

		/// <summary>
		/// Ideally set by the constructor, this is used to turn on and off 
		/// specific settings to mimic that of Windows Explorer
		/// </summary>
		[DefaultValue(true)]
		[Category("ShellBrowser")]
		[Description("Use this property to turn on or off the usage of the system specific design, i.e. enable Vista visual styles of the explorer components.")]
		public bool UseSystemStyles
		{
			get { return m_UseSystemStyles; }
			set
			{
				m_UseSystemStyles = value;

				// Turning styles off leaves UseSystemFont as it was.
				if (m_UseSystemStyles) UseSystemFont = true;
			}
		}
		#endregion

		#region Use System Font

		/// <summary>
		/// Indicates whether to use the default system font or not 
		/// </summary>
		[DefaultValue(true)]
		[Description("Set this property to true if you want the component to utilize the default system font. It is also set to true if the UseSystemStyles property is set.")]
		[Category("ShellBrowser")]
		public bool UseSystemFont
		{
			get { return m_UseSystemFont; }
			set
			{
				m_UseSystemFont = value;
				// The font is only changed at design time. Assigning null resets Font to its
				// ambient value.
				if (DesignMode) Font = m_UseSystemFont ? SystemFonts.IconTitleFont : null;
			}
		}
		#endregion
		#endregion

		#region Protected Members
		/// <summary>
		/// Indicates whether initialization has been made or not.
		/// If initialization has already been made, SortColumn may not
		/// be set beyond the range of the columns.
		/// </summary>
		protected bool m_Initialized;
		#endregion

		#region Event BeforeInvokeCommandOnSelected
		/// <summary>
		/// Assign this event to be able to control the behaviour of the control when the user
		/// double-clicks on an item to start the default action
		/// </summary>
		[Category("ShellBrowser"), Description("Assign this event to be able to control the behaviour of the control when the user double-clicks on an item to start the default action")]
		public event EventHandler<InvokeCommandEventArgs> BeforeInvokeCommandOnSelected;

		/// <summary>
		/// Raises the event before an item with a specific verb is executed when the user
		/// double-clicks on an item 
		/// </summary>
		/// <param name="p_EventArgs">Additional InvokeCommandEventArgs that can be specified by users of the control</param>
		protected void OnBeforeInvokeCommandOnSelected(InvokeCommandEventArgs p_EventArgs)
		{
			// Handlers run synchronously, before the command on the selected item is invoked.
			if (BeforeInvokeCommandOnSelected != null) BeforeInvokeCommandOnSelected(this, p_EventArgs);
		}
		#endregion
	}
}
