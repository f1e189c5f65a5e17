/*
 * Wraps the Win32 shell namespace as a WinForms component that tracks a current folder (an
 * ItemIdList bound to an IShellFolder) and a current item inside it. Setting Folder,
 * SpecialFolder, ObjectName or AbsoluteItemIdList ends in the FolderIdList setter, which binds the
 * folder through the desktop and restarts enumeration. Next then walks the folder and sets
 * ItemIdList to each item that passes the file-system and filter checks. Attribute, name, column,
 * overlay and thumbnail queries act on that current item, and GetUIObject obtains shell UI objects
 * for it or for the paths in MultiObjects. Context menus merge a caller's menu with the shell's,
 * track it, and then either fire the caller's item or invoke the chosen shell verb once the events
 * allow it.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Security;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices.ComTypes;

namespace Cysaren.Shell {
	[ToolboxBitmap( typeof(Resfinder), "Cysaren.Shell.Resources.ShellBrowserIcon16.gif" )]
	[DefaultEvent( "ContextMenuItemSelected" )]
	[Description( "This class is used as a wrapper around the Win32 shell API." )]	
	public class ShellBrowser : Component {

		/// <summary>
		/// Values returned by GetOverlayIndex. NoOverlay is -1; ShareOverlay and LinkOverlay are
		/// used only by the attribute fallback, when the folder supplies no overlay index of its
		/// own.
		/// </summary>
		const int NoOverlay = -1;
		const int ShareOverlay = 0;
		const int LinkOverlay = 1;



		/// <summary><para>Provides a ContextMenu ShellBrowserpart that can provide method access to the underlying
		/// windows unmanaged MENU object</para></summary>
		private class ShellPartContextMenu : ContextMenu {
			/// <summary>Constructor</summary>
			/// <param name="aMenu">the parent Menu</param>
			public ShellPartContextMenu(Menu aMenu) { if (aMenu != null) { this.CloneMenu(aMenu); }	}

			/// <summary><para>Finds and triggers the user menu item</para></summary>	
			/// <param name="aMenu">the associated Menu</param>
			/// <param name="id">the ID of the item to click</param>
			/// <returns>True if triggered, otherwise false</returns>
			/// <remarks>This needs to be done as this item is a default windows item and associated with their handler
			/// however the items could have been modified, and so we need to update the OnClick information for the item
			/// and this is the point where that occurs</remarks>
			public bool TriggerUserMenuItem(Menu aMenu, int id) {
				// Walks the menu depth-first, reading the native command ID at each position and
				// comparing it with the id TrackPopupMenu returned. On a match it raises that
				// item's managed Click handlers. A false result tells ShowContextMenu the id
				// belongs to the shell's part of the menu.
				if (aMenu == null) { return false; }

				for (int i = 0; i < aMenu.MenuItems.Count; i++) {
					int newID = ShellApi.GetMenuItemID(aMenu.Handle, i);
					if (newID == id) {
						Type MenuType = aMenu.MenuItems[i].GetType();
						// MenuItem.OnClick is protected, so reflection with NonPublic and Instance
						// is the only way to raise Click from outside the item.
						MenuType.InvokeMember("OnClick", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
							null, aMenu.MenuItems[i], new object[] {EventArgs.Empty}, CultureInfo.CurrentCulture);
						return true;
					}

					// Only parent items are searched recursively; a leaf that did not match has
					// nothing further to check.
					if (aMenu.MenuItems[i].IsParent) {
						if (this.TriggerUserMenuItem(aMenu.MenuItems[i], id)) { return true; }
					}

				} //end for

				return false;
			} //end method

		} //end class




		///<summary>
		///<para>Converts a ToolStrip checked item into a Windows Form MenuItem ShellBrowserpart</para>
		///<para>Also builds the tag methods for the OnClick event</para>
		///</summary>
		internal class ToolStripMenuItemWrapper : MenuItem {
			///<summary>Holder of the ToolStripMenuItem</summary>
			private readonly ToolStripMenuItem mToolStripMenuItem;

			/// <summary>Initial equipping constructor</summary>
			/// <param name="pToolStripItem">the underlying ToolStripItem to wrap</param>
			public ToolStripMenuItemWrapper(ToolStripItem pToolStripItem) {
				// A separator becomes a "-" item, which WinForms draws as a separator line. Any
				// other item that is not a ToolStripMenuItem produces an empty MenuItem whose
				// Click is not wired, so OnEvent is never reached with a null mToolStripMenuItem.
				if (pToolStripItem == null) { throw new ArgumentNullException("pToolStripMenuItem"); }

				if (pToolStripItem is ToolStripSeparator) {
					this.Text = "-";
					return;
				}

				if (!(pToolStripItem is ToolStripMenuItem)) {
					return;
				}

				this.mToolStripMenuItem = (ToolStripMenuItem)pToolStripItem;
				this.Click += this.OnClick;
				this.Name = pToolStripItem.Name;
				this.Checked = this.mToolStripMenuItem.Checked;
				this.Enabled = this.mToolStripMenuItem.Enabled;
				// MergeIndex is carried over as MergeOrder so that menu merging keeps the strip
				// item's relative position.
				this.MergeOrder = this.mToolStripMenuItem.MergeIndex;

				//Merge status
				switch (this.mToolStripMenuItem.MergeAction) {
					// MenuMerge has no insert-at-index mode, so Append and Insert both map to Add.
					// MatchOnly maps to MergeItems, Remove maps to Remove, and every other action,
					// Replace included, maps to Replace.
					case MergeAction.Append:
					case MergeAction.Insert:
						this.MergeType = MenuMerge.Add;
						break;
					case MergeAction.MatchOnly:
						this.MergeType = MenuMerge.MergeItems;
						break;
					case MergeAction.Remove:
						this.MergeType = MenuMerge.Remove;
						break;
					default:
						this.MergeType = MenuMerge.Replace;
						break;
				}

				//More item details
				this.ShowShortcut = this.mToolStripMenuItem.ShowShortcutKeys;
				this.Site = this.mToolStripMenuItem.Site;
				this.Tag = this.mToolStripMenuItem.Tag;
				this.Text = this.mToolStripMenuItem.Text;

				//Get the subitems
				foreach (ToolStripItem tsmi in this.mToolStripMenuItem.DropDownItems) {
					// Each drop-down child is wrapped by this same constructor, so the whole
					// submenu tree is converted and every nested menu item gets its own click
					// forwarding.
					this.MenuItems.Add(new ToolStripMenuItemWrapper(tsmi));
				} //end for
			} //end constructor



			/// <summary>Invokes the event handlers for the event trigger</summary>
			/// <typeparam name="TEventArgs">type of the arguments for the event</typeparam>
			/// <param name="eventTrigger">the name of the event trigger</param>
			/// <param name="e">the event arguments to send to the handlers</param>
			internal void OnEvent<TEventArgs>(string eventTrigger, TEventArgs e) where TEventArgs : EventArgs {
				// Looks up a non-public instance method with the given name on the wrapped item's
				// runtime type and invokes it with e. The strip item then raises its own event to
				// its own handlers. If no method of that name exists, nothing happens.
				var m = this.mToolStripMenuItem.GetType();
				var evHandler = m.GetMethod(eventTrigger, BindingFlags.NonPublic | BindingFlags.Instance);

				if (evHandler != null) {
					evHandler.Invoke(this.mToolStripMenuItem, new object[] { e });
				}
			}

			/// <summary>Event handler for the ToolStrip menu ShellBrowserpart</summary>
			/// <param name="source">the event sender object</param>
			/// <param name="e">event arguments</param>
			private void OnClick(object source, EventArgs e) {
				// Forwards the MenuItem's Click to the ToolStripMenuItem's OnClick, so handlers
				// attached to the strip item run when the wrapped item is chosen.
				this.OnEvent("OnClick", e);
			}
		} //end ClassDefinition



		/// <summary>Provides a wrapping ContextMenu object which wraps a ContextMenuStrip</summary>
		internal class ContextMenuStripWrapper : ContextMenu {

			/// <summary>
			/// Kept so that OnEvent can raise the strip's own Opening and Closing events when this
			/// ContextMenu pops up or collapses.
			/// </summary>
			internal readonly ContextMenuStrip mContextMenuStrip;

			/// <summary>Initialisation constructor</summary>
			/// <param name="pContextMenuStrip">The created ContextMenu object</param>
			public ContextMenuStripWrapper(ContextMenuStrip pContextMenuStrip) {
				this.mContextMenuStrip = pContextMenuStrip;

				//Need to copy the items from the submenu to the menu
				ToolStripMenuItemWrapper item;
				// Only the top-level items are wrapped here; each wrapper converts its own
				// drop-down items. A null strip ends in a NullReferenceException at this point.
				foreach (ToolStripItem tsi in pContextMenuStrip.Items) {
					item = new ToolStripMenuItemWrapper(tsi);
					this.MenuItems.Add(item);
				}

				//Set values
				this.RightToLeft = this.mContextMenuStrip.RightToLeft;
				this.Tag = this.mContextMenuStrip.Tag;

				//Wire up handlers
				this.Popup += this.OnPopup;
				// Popup and Collapse are mapped to the strip's OnOpening and OnClosing, so code
				// written against the ContextMenuStrip events still runs when the converted menu
				// is shown.
				this.Collapse += this.OnCollapse;
			} //end constructor



			/// <summary>Invokes the event handlers for the event trigger</summary>
			/// <typeparam name="TEventArgs">type of the arguments for the event</typeparam>
			/// <param name="eventTrigger">the name of the event trigger</param>
			/// <param name="e">the event arguments to send to the handlers</param>
			internal void OnEvent<TEventArgs>(string eventTrigger, TEventArgs e) where TEventArgs : EventArgs {
				var m = this.mContextMenuStrip.GetType();
				var evHandler = m.GetMethod(eventTrigger, BindingFlags.NonPublic | BindingFlags.Instance);

				if (evHandler != null) {
					evHandler.Invoke(this.mContextMenuStrip, new object[] { e });
				}
			} //end method



			/// <summary>Event handler for the menu open event</summary>
			/// <param name="source">the event sender</param>
			/// <param name="pEventArgs">event arguments</param>
			private void OnPopup(object source, EventArgs pEventArgs) {
				// Handlers get a fresh CancelEventArgs. Its Cancel value is not read afterwards,
				// so it does not affect whether the menu opens.
				CancelEventArgs e = new CancelEventArgs();
				this.OnEvent("OnOpening", e);
			}

			/// <summary>Event handler for the menu close object</summary>
			/// <param name="source">the event sender</param>
			/// <param name="pEventArgs">event arguments</param>
			private void OnCollapse(object source, EventArgs pEventArgs) {
				// The close reason passed to handlers is always CloseCalled, whatever actually
				// closed the menu.
				ToolStripDropDownClosingEventArgs e = new ToolStripDropDownClosingEventArgs(ToolStripDropDownCloseReason.CloseCalled);
				this.OnEvent("OnClosing", e);
			}
		}




		// Private Member Variables
		ErrorModes m_ErrorMode = ErrorModes.FailCriticalErrors;

		/// <summary>
		/// The folder bound for FolderIdList. It is replaced only through the ShellFolder1 setter,
		/// which releases the previous COM object first.
		/// </summary>
		IShellFolder m_ShellFolder;
		/// <summary>
		/// The active enumerator of the current folder. Null means the next call to Next starts a
		/// fresh enumeration; Reset sets it to null for that reason.
		/// </summary>
		IEnumIDList m_EnumObjects;
		/// <summary>
		/// These flags are static, so the development check runs at most once per process and its
		/// result is shared by every instance.
		/// </summary>
		static bool m_DesignTimeUsageDenied;
		static bool m_DesignTimeUsageChecked;

		string m_Folder 					= "";
		ItemIdList m_FolderIdList = new ItemIdList();
		ItemIdList m_ItemIdList 	= new ItemIdList();
		private static ItemIdList m_DesktopItemIdList = new ItemIdList (ShellFolder.Desktop);
		/// <summary>
		/// Cache for HasSubFolders: -1 means not yet computed, 0 means no and 1 means yes. Every
		/// assignment through the ItemIdList setter puts it back to -1.
		/// </summary>
		int m_HasSubFolders				= -1;
		string m_Filter						= "";
		/// <summary>
		/// When non-empty, GetUIObject, InvokeContextMenuCommand, ShowContextMenu and
		/// OnBeforeShellCommand act on these paths instead of the single current item. GetUIObject
		/// and InvokeContextMenuCommand clear the collection when they finish.
		/// </summary>
		StringCollection m_MultiObjects = new StringCollection();
		/// <summary>
		/// While true, ShowContextMenu inserts the shell's entries at the index after the caller's
		/// menu items.
		/// </summary>
		bool m_ShowContextMenuOnTop = true;

		/// <summary>
		/// A single ImageList shared by all callers of FromHbitmap. Each use clears and resizes it
		/// under a lock.
		/// </summary>
		private static readonly ImageList m_ImageList = new ImageList();

		/// <summary>
		/// Indexed by the shell column format value in GetColumnInfo: 0 is left, 1 is right and 2
		/// is center, following the list-view column format codes.
		/// </summary>
		readonly HorizontalAlignment[] _justify = {
			HorizontalAlignment.Left,
			HorizontalAlignment.Right,
			HorizontalAlignment.Center
		};


		/// <summary>
		/// An empty Folder makes the setter browse the Drives special folder.
		/// </summary>
		public ShellBrowser() {
			this.Folder = "";
		}
		/// <summary>
		/// A full path selects its parent as the folder and its last part as the item. A bare name
		/// is looked up in the current folder.
		/// </summary>
		public ShellBrowser( string ObjectPath ) {
			this.ObjectName = ObjectPath;
		}

		public ShellBrowser( ItemIdList ActiveShellObject ) {
			this.AbsoluteItemIdList = ActiveShellObject;
		}
		
		/// <summary>
		/// Assigning null to ShellFolder1 releases the COM folder. ShellFolder2 is the same runtime
		/// wrapper obtained by a cast, so clearing it releases nothing more.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			try {
				this.ShellFolder1 	= null;
				m_EnumObjects 			= null;
				this.ShellFolder2 	= null;
				m_FolderIdList 			= null;
				m_ItemIdList 				= null;
			} finally {
				base.Dispose (disposing);
			}
		}

		#region Properties

		//These property are for diagnostic and advanced users purposes only
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ItemIdList FolderIdList {
			get { return m_FolderIdList; }
			set {
				// Reassigning an equal list does not rebind; it only restarts enumeration and
				// clears the current item.
				if (m_FolderIdList.Equals( value )) {
					this.Reset();
					this.ItemIdList = null;
					return;
				}

				// Both cached folder interfaces are dropped before the new list is stored.
				// ShellFolder2 is cast again from the new folder on its next use.
				ShellFolder1 = null;
				ShellFolder2 = null;

				m_FolderIdList = value;

				// A null or invalid list leaves no folder bound. Later calls that validate with
				// CheckIfValid then throw or return their empty value.
				if (m_FolderIdList == null || m_FolderIdList.IsInvalid) { return; }

				// The shared desktop instance and the shell's desktop folder are used directly,
				// because the desktop is the root and cannot be bound from itself.
				if (m_FolderIdList.Equals( m_DesktopItemIdList )) {
					m_FolderIdList = m_DesktopItemIdList;
					ShellFolder1 = ShellApi.Desktop;
				} else {
					// Every other folder is bound relative to the desktop. BindToObject writes
					// straight into m_ShellFolder, and the check below reads it back through
					// ShellFolder1.
					int ReturnValue = ShellApi.Desktop.BindToObject(m_FolderIdList.Win32Ptr, IntPtr.Zero, ShellApi.IID_IShellFolder, out m_ShellFolder);
					if ( ShellFolder1 == null ) throw new DirectoryNotFoundException( "ShellBrowser.SetFolderIDList: Desktop.BindToObject: Could not get Folder. " + ShellApi.GetErrorMessageText( ReturnValue ) );
				}

				m_ItemIdList = null;

				// m_Folder is rebuilt from the id list's path with a trailing delimiter, so later
				// code can append an object name directly. A virtual folder may have an empty path
				// here.
				m_Folder = PathCollection.IncludeTrailingPathDelimiter(m_FolderIdList.Path);

				this.Reset();
 			}
		}

		//These property are for diagnostic and advanced users purposes only
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ItemIdList ItemIdList {
			get { return m_ItemIdList; }
			// Assigning an item invalidates the cached HasSubFolders answer, because that answer
			// belongs to the previous item.
			set { m_ItemIdList = value; m_HasSubFolders = -1; }
		}

		/// <summary>
		/// Requires a valid folder in every case. A missing item is accepted only when MultiObjects
		/// has entries or the folder is the Desktop. For example, with the Desktop as folder and no
		/// item it returns true; with C:\ as folder, no item and no MultiObjects it throws, or
		/// returns false when p_ThrowExpetion is false.
		/// </summary>
		protected bool CheckIfValid( bool p_ThrowExpetion ) {
			if (m_FolderIdList == null || m_FolderIdList.IsInvalid) {
				if (p_ThrowExpetion) {
					throw new InvalidOperationException( "An operation was performed when no folder was active" );
				} else {
					return false;
				}
			} // end if

			if (this.ItemIdList == null || this.ItemIdList.IsInvalid) {
				if (m_MultiObjects.Count==0 && this.SpecialFolder!=ShellFolder.Desktop) {
					if (p_ThrowExpetion) {
						throw new InvalidOperationException( "An operation was performed when no object was active" );
					} else {
						return false;
					}
				} // end if
			} // end if

			return true;
		}

		//By default an object is selected in the file system; use this property to select an object by using its shellbrowser.folder folder as a parent
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ItemIdList AbsoluteItemIdList {
			// Builds the absolute list by appending the item's ids to the folder's ids, and
			// returns null when CheckIfValid fails.
			get { return CheckIfValid(false) ? m_FolderIdList.Concat( this.ItemIdList ): null; }
			set {
				if (value == null) { throw new ArgumentNullException("value"); }
				if (value.IsInvalid) {
					throw new ArgumentNullException("value","The ItemIdList that should be assigned to ShellBrowser.AboluteItemIdList was empty.");
				}

				// The last id becomes the item and the ids before it become the folder. For a list
				// of 3 ids the folder is GetPart(0, 2) and the item is GetPart(2, 1). A count of 0
				// is the desktop itself, which has no parent, so it becomes the folder with no
				// item.
				int lItemIdCount = value.Count;
				if (lItemIdCount == 0) {
					this.SpecialFolder = ShellFolder.Desktop;
					return;
				}

				// This order is required: the FolderIdList setter clears the item, so the item has
				// to be assigned after it.
				this.FolderIdList = value.GetPart( 0, lItemIdCount - 1 );
				this.ItemIdList = value.GetPart( lItemIdCount - 1, 1 );
				return;
			} // end set
		} // end property


		internal IShellFolder ShellFolder1 {
			get {
				return m_ShellFolder; 
			}
			private set {
				// The previous folder's COM reference is released before the field is overwritten,
				// so an assignment here ends this instance's use of the old folder.
				if (m_ShellFolder != null) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ShellFolder);
				}
				m_ShellFolder = value;
			}
		}

		internal IShellFolder2 ShellFolder2 {
			get	{
				// Cast lazily from the bound folder. It stays null when the folder does not
				// implement IShellFolder2, and GetColumnText and GetColumnInfo test for that case.
				if (m_ShellFolder2 == null) {
					m_ShellFolder2 = m_ShellFolder as IShellFolder2;
				}
				return m_ShellFolder2;
			}
			private set {
				m_ShellFolder2 = value;
			}
		}


		//Filter the ShellBrowser items for view
		#region Shell browser properties

		private IShellFolder2 m_ShellFolder2;
		/// <summary>
		/// Read by Next, IsFolder and HasSubFolders to limit results to file-system objects and
		/// their ancestors.
		/// </summary>
		bool m_FileSystemOnly;

		[ Description( "If set to 'true', only file system objects with a valid file system path will be returned by the Next() method." ) ]
		[ Category( "ShellBrowser" ) ]
		[DefaultValue( false )]
		public bool FileSystemOnly {
			get { return m_FileSystemOnly; }
			set { m_FileSystemOnly = value; }
		}

		/// <summary>
		/// Built from Filter by Filter2Regex. A null value means every item passes FilterMatch.
		/// </summary>
		private Regex m_FilterRegEx;

		[ Description( "Define a filter like *.txt so that only certain files will be enumerated" ) ]
		[DefaultValue( "" )]
		[ Category( "ShellBrowser" ) ]
		public string Filter {
			get { return m_Filter; }
			set { 
				// A null filter is stored as "". Filter2Regex turns "", "*" and "*.*" into a null
				// regex, which disables filtering.
				m_Filter = value == null ? "" : value;
				m_FilterRegEx = Filter2Regex(value);
			}
		}

		#endregion


		//Folder and object path
		#region Folder and object

		[ Category( "ShellBrowser" ) ]
		[ Description( "The file system path of the currently active folder. Use Folder to specify the path of the folder, which should be browsed or to get the path that is currently active." ) ]
		public string Folder {
			// When the folder list is exactly two ids deep and has a path, that path is tried as a
			// link. A non-empty target is returned with a trailing delimiter; otherwise the stored
			// path is returned.
			get {
				if ((m_FolderIdList.Count == 2) && (m_Folder.Length > 0)) {
					string lTarget = ShellApi.GetLinkTarget(m_Folder);
					if (lTarget.Length > 0) {
						return PathCollection.IncludeTrailingPathDelimiter(lTarget);
					}
				}

				return m_Folder;
			} // end get

			// A null value throws. The same path while a folder is bound is ignored. An empty
			// string selects the Drives folder.
			set {
				if (value == null) { throw new ArgumentNullException("value"); }

				if (PathCollection.SamePath( m_Folder, value ) && this.ShellFolder1!=null) { return; }

				ItemIdList lFolderIdList;
				if (value.Length == 0) {
					lFolderIdList = new ItemIdList( ShellFolder.Drives );
				} else {
					lFolderIdList = new ItemIdList( value );
				}

				// A path that cannot be parsed is tried as a network location through
				// ConnectToServer and then parsed once more. If it is still invalid,
				// DirectoryNotFoundException is thrown.
				if (lFolderIdList.IsInvalid) {
					this.ConnectToServer( value );

					lFolderIdList = new ItemIdList( value );
				} // end if

				if (lFolderIdList.IsInvalid) { throw new DirectoryNotFoundException( value ); }
				
				// The FolderIdList setter replaces m_Folder with the path derived from the id
				// list. This value therefore remains only when the new list equals the current
				// one, since that branch returns early.
				m_Folder = PathCollection.IncludeTrailingPathDelimiter(value);

				this.FolderIdList = lFolderIdList;
			} // end set

		} // end property

		[ Category( "ShellBrowser" ) ]
		[ Description( "Get or set a special folder as the currently active folder" ) ]
		public ShellFolder SpecialFolder {
			get	{ return FolderIdList.SpecialFolder; }
			set	{
				// Unknown is ignored. The Desktop uses the shared desktop list so that equality
				// and SpecialFolder checks recognise it.
				if (value == ShellFolder.Unknown) { return; }

				if (value == ShellFolder.Desktop) {
					this.FolderIdList = m_DesktopItemIdList;
				} else {
					this.FolderIdList = new ItemIdList( value );
				} // end if
			} // end set
		} // end property

		[ Category( "ShellBrowser" ) ]
		[ Description( "Get or set a special object as the currently active object" ) ]
		public ShellFolder SpecialObject {
			get {
				return CheckIfValid(false) ? this.AbsoluteItemIdList.SpecialFolder : ShellFolder.Unknown;
			}
			set {
				// The desktop is rejected because AbsoluteItemIdList needs a parent to split off.
				// Any other special folder becomes the current item inside its own parent folder.
				if (value == ShellFolder.Desktop) { throw new InvalidOperationException( "The Desktop cannot be the active object as it is the root of the shell namespace and so has no parent." ); }
				if (value == ShellFolder.Unknown) { return; }

				this.AbsoluteItemIdList = new ItemIdList( value );
			} // end set
		} // end property

		[ Category( "ShellBrowser" ) ]
		[ Description( "Full path of one or more file system objects to show the context menu or invoke context menu commands for multiple files or folders." ) ]
		public StringCollection MultiObjects {
			get { return m_MultiObjects; }
		}

		[ Category( "ShellBrowser" ) ]
		[ Description( "Name of the currently active object in the file system" ) ]
		public string ObjectName {
			[System.Security.SuppressUnmanagedCodeSecurity]
			get {
				// Tries in this order: the file name from the shell's find data; for lists under
				// two ids, that empty result; the full path for drive roots; the last path
				// segment; and finally GetDomain for network items with no path. For example,
				// "C:\" is returned whole, because Path.GetFileName would give "".
				if (!CheckIfValid(false) || this.ItemIdList == null) { return ""; }

				string FileName = "";

				WIN32_FIND_DATA fd;
				int ReturnValue = ShellApi.SHGetDataFromIDList( ShellFolder1, this.ItemIdList.Win32Ptr, SHGDFIL.SHGDFIL_FINDDATA, out fd, Marshal.SizeOf( typeof( WIN32_FIND_DATA ) ) );
				if (ShellApi.Succeeded( ReturnValue )) { FileName = fd.cFileName; }

				if (FileName != null && FileName.Length > 0) { return FileName; }

				if (this.AbsoluteItemIdList.Count < 2) { return FileName; }

				FileName = this.AbsoluteItemIdList.Path;
				
				if (FileName.Length > 0 && PathCollection.IsDrive( FileName )) { return FileName; }

				FileName = Path.GetFileName( FileName );

				if (FileName.Length == 0 ) { return GetDomain(); }
					
				return FileName;

			} // end get
			// An empty value clears the item. Values longer than 3 characters lose a trailing
			// delimiter, so "C:\Temp\" becomes "C:\Temp" while "C:\" stays a drive root.
			set {
				if (value == null) { throw new ArgumentNullException("value"); }

				if (value.Length == 0) {
					this.ItemIdList = null;
					return;
				}

				if (value.Length > 3) {
					value = PathCollection.ExcludeTrailingPathDelimiter(value);
				}

				if (value.Contains(System.IO.Path.DirectorySeparatorChar.ToString())) {

					// A full path that is not a drive sets the folder to its directory and then
					// recurses with the bare name. For a drive, the drive is first browsed and
					// SelectParent then makes it the item inside its parent.
					if (!PathCollection.IsDrive(value)) {

						this.Folder = Path.GetDirectoryName(value);
						this.ObjectName = Path.GetFileName(value);
				
					} else {
						this.Folder = value;
						this.SelectParent();
					}
				}
				else
				{
					// A bare name is parsed relative to the current folder. If that fails, the
					// folder is enumerated and each display name is compared with the value. Next
					// leaves the match as the item, and Reset then drops the enumerator. If there
					// is no match, FileNotFoundException is thrown.
					this.ItemIdList = new ItemIdList(this.ShellFolder1, value);
				
					if (this.ItemIdList.IsInvalid) {
						while (this.Next()) {
							if ( PathCollection.SamePath( value, this.ObjectName ) ) {
								this.Reset();
								return;
							}
						}
						throw new FileNotFoundException("Cannot find object " + value + " in folder: " + this.Folder);
					}
				} // end else
				
			} // end set
		} // end property

		bool m_ReadOnly;

		[ Category( "ShellBrowser" ) ]
		[ Description( "If set to 'true', context menu operations that make changes to the file system will not be executed." ) ]
		[DefaultValue( false )]
		public bool ReadOnly {
			get { return m_ReadOnly; }
			set { m_ReadOnly = value; }
		}

		[ Category( "ShellBrowser" ) ]
		[ Description( "If set to to 'true', error messages will be shown to the user. If set to 'false', error messages will be suppressed." ) ]
		public bool ShowErrorMessages {
			// Messages are shown when the FailCriticalErrors bit is clear. Setting true stores
			// mode 0, and setting false stores that bit alone.
			get { return (m_ErrorMode & ErrorModes.FailCriticalErrors) == 0; }
			set { m_ErrorMode = value ? 0 : ErrorModes.FailCriticalErrors; }
		}

		protected IntPtr WindowHandle {
			get {
				// The owner window handed to shell calls. It is the process's main window when
				// errors are shown, or while a network folder's enumerator is being created. In
				// every other case it is IntPtr.Zero, which tells the shell that no owner window
				// is available for UI.
				if (
					this.ShowErrorMessages
					|| (m_EnumObjects == null && this.FolderIdList != null && this.FolderIdList.IsInNetwork)
				) {
					return System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
				} else {
					return IntPtr.Zero;
				}
			}
		}

		#endregion
		#endregion

		#region General Methods

		// Called by various methods to log errors
		internal static void LogError( string message, bool showErrorMessages, Exception exception ) {
			// Always writes to the debug output. An exception's text is prefixed with the first
			// open form's title. The message box appears only when showErrorMessages is set, with
			// that title or "" as its caption.
			System.Diagnostics.Debug.WriteLine( message );
			if (exception != null) {
				if (Application.OpenForms.Count > 0) {
					System.Diagnostics.Debug.Write( Application.OpenForms[0].Text + ":" );
				}
				System.Diagnostics.Debug.WriteLine( exception.Message );
			}

			if (showErrorMessages) {
				string Caption = Application.OpenForms.Count > 0 ? Application.OpenForms[0].Text : "";

				if (exception == null) {
					MessageBox.Show( message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}
				MessageBox.Show( message + "\r\n" + exception.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error );
			} // end if
		} // end function


		// Detects Windows XP or Windows Vista
		public static bool IsXpOrLater {
			get { return Environment.OSVersion.Version.Major == 5 && Environment.OSVersion.Version.Minor >= 1; }
		}
		/// <summary>
		/// Compares only the major version number, so any version from 6 upward counts.
		/// </summary>
		public static bool IsVistaOrLater {
			get { return Environment.OSVersion.Version.Major >= 6; }
		}

		/// <summary>
		/// Runs the license check only in design mode and only once per process. A denial shows a
		/// Yes/No prompt, and Yes opens a web page. Outside design mode, before any check has run,
		/// it returns false.
		/// </summary>
		internal bool DesignTimeUsageDenied(bool p_DesignMode) {
			if (p_DesignMode && !m_DesignTimeUsageChecked) {
				m_DesignTimeUsageDenied = !LicenseChecking.VerifyDevelopmentLicense();
				m_DesignTimeUsageChecked = true;

				if (m_DesignTimeUsageDenied) {
					DialogResult msgBoxResult = MessageBox.Show("You may not use the ShellBrowser .Net Edition components in an IDE.\r\n" +
						"Would you like to get further information on the components features and how to purchase it?",
						"ShellBrowser .Net Edition: No Development License found",
						 MessageBoxButtons.YesNo,
						 MessageBoxIcon.Information);

					if (msgBoxResult == DialogResult.Yes) {
						System.Diagnostics.Process.Start("http://www.vendor.example/developer/index.shtml");
					}
				}
			}

			return m_DesignTimeUsageDenied;
		}


		//Event callers
		#region events

		private EventHandler<ContextMenuItemSelectedEventArgs> ContextMenuItemSelectedEvent;

		[Category("ShellBrowser")]
		public event EventHandler<ContextMenuItemSelectedEventArgs> ContextMenuItemSelected {
			// Explicit accessors keep the handlers in a private field, which
			// OnContextMenuItemSelected tests for null and invokes directly. Delegate.Combine lets
			// several handlers subscribe.
			add { ContextMenuItemSelectedEvent = (EventHandler<ContextMenuItemSelectedEventArgs>)Delegate.Combine(ContextMenuItemSelectedEvent, value); }
			remove { ContextMenuItemSelectedEvent = (EventHandler<ContextMenuItemSelectedEventArgs>)Delegate.Remove(ContextMenuItemSelectedEvent, value); }
		}

		protected void OnRenameItemSelected() {
			if (null != RenameItemSelected) { RenameItemSelected(this, new EventArgs()); }
		}

		// Returns the decision of the event handler.
		// The method will return true, if no eventhandler is registered.
		protected bool OnContextMenuItemSelected( string command ) {
			// All handlers share one args object, so the value of ExecuteCommand left by the last
			// handler decides the result.
			if (null == ContextMenuItemSelectedEvent) { return true; }

			ContextMenuItemSelectedEventArgs MenuArgs = new ContextMenuItemSelectedEventArgs( command );
			ContextMenuItemSelectedEvent(this, MenuArgs);

			return MenuArgs.ExecuteCommand;
		}
		
		private EventHandler<BeforeShellCommandEventArgs> BeforeShellCommandEvent;

		[Category("ShellBrowser")]
		public event EventHandler<BeforeShellCommandEventArgs> BeforeShellCommand {
			add { BeforeShellCommandEvent = (EventHandler<BeforeShellCommandEventArgs>)Delegate.Combine(BeforeShellCommandEvent, value); }
			remove { BeforeShellCommandEvent = (EventHandler<BeforeShellCommandEventArgs>)Delegate.Remove(BeforeShellCommandEvent, value); }
		}

		// Returns the decision of the event handler.
		// The method will return true, if no eventhandler is registered.
		protected bool OnBeforeShellCommand( string verb ) {
			// Handlers receive the MultiObjects paths when there are any; otherwise they get the
			// Folder and ObjectName joined by Path.Combine. Without a handler the command always
			// proceeds.
			bool ExecuteCommand = true;

			if (BeforeShellCommandEvent != null) {
				PathCollection lFileNames;

				if (this.MultiObjects.Count > 0) {
					lFileNames = new PathCollection( this.MultiObjects );
				} else {
					lFileNames = new PathCollection(Path.Combine(this.Folder, this.ObjectName));
				} // end if
	
				BeforeShellCommandEventArgs MenuArgs = new BeforeShellCommandEventArgs( verb, lFileNames );
				BeforeShellCommandEvent(this, MenuArgs);

				ExecuteCommand = MenuArgs.ExecuteShellCommand;
			} // end if

			return ExecuteCommand;
		}

		[Category("ShellBrowser")]
		[Description("This event is fired when the context menu option \"Rename\" is selected.")]
		public event EventHandler RenameItemSelected;

		#endregion

		/// <summary>
		/// A non-folder leaves the state unchanged. Otherwise the item's absolute list becomes the
		/// new folder, and the setter clears the item.
		/// </summary>
		public bool BrowseObject() {
			if ( !this.IsFolder ) { return false; }

			this.FolderIdList = this.AbsoluteItemIdList;

			return this.ShellFolder1 != null;
		} // end function



		// Working with Folder objects
		#region Folder Object Methods

		// Internal routines use Next(), to enumerate single objects
		// The following routine can be used to enumerate all object of the current folder
		public System.Collections.IEnumerator GetEnumerator() {
			// This is an iterator, so Reset runs on the first MoveNext rather than when
			// GetEnumerator is called. Each step changes the browser's ItemIdList, which is the
			// same state that Next and the item queries use.
			this.Reset();
			while (this.Next()) {
				yield return this.ObjectName;
			} // end while
		} // end function

		public bool ConnectToServer( string aUNCPath ) {
			// Reduces the path to its server or domain part and builds a "\\" id list for it. It
			// binds that list, opens an enumeration and fetches one item. True means all of these
			// succeeded; a null domain or any failure returns false.
			if ((aUNCPath = PathCollection.GetDomainFromUNCPath( aUNCPath )) == null) { return false; }
			using ( ItemIdList lItemID = new ItemIdList( PathCollection.DOUBLE_SLASH + aUNCPath ) ) {
				if (lItemID.IsInvalid) { return false; }

				IShellFolder lShellFolder = null;
				if (!ShellApi.Succeeded(ShellApi.Desktop.BindToObject( lItemID.Win32Ptr, IntPtr.Zero, ShellApi.IID_IShellFolder, out lShellFolder ))) { 
					return false;
				}

				IEnumIDList EnumObjects = null;
				if (!ShellApi.Succeeded(lShellFolder.EnumObjects( this.WindowHandle, SHCONTF.SHCONTF_FOLDERS | SHCONTF.SHCONTF_NONFOLDERS | SHCONTF.SHCONTF_INCLUDEHIDDEN, out EnumObjects ))) {
					return false;
				}

				IntPtr lPointer;
				ulong Fetched;
				return ShellApi.Succeeded(EnumObjects.Next( 1, out lPointer, out Fetched ));
			}
		} // end method

		#endregion
		#endregion

		#region Shell Object Methods

		public DateTime GetLastChangeDate() {
			// Throws when no item is active. Returns DateTime.MinValue for a folder without a
			// path. Otherwise it returns File.GetLastAccessTime for the joined path.
			CheckIfValid(true);

			if (String.IsNullOrEmpty(this.Folder)) { return DateTime.MinValue; }

			return File.GetLastAccessTime(Path.Combine(this.Folder, this.ObjectName));
		} // end function


		protected internal static Regex Filter2Regex(String value) {
			return Filter2Regex(value, RegexOptions.IgnoreCase);
		} // end function

		/// <summary>
		/// Escapes dots first, then turns "*" into ".*" and "?" into ".", so the dots that "*"
		/// introduces are not escaped. A list separated by ";" becomes alternatives. For example,
		/// "*.txt;*.doc" becomes "^(?:.*\.txt|.*\.doc)$". The patterns "", "*" and "*.*" return
		/// null, meaning no filter.
		/// </summary>
		protected internal static Regex Filter2Regex(String value, RegexOptions regexOptions) {
			if ( String.IsNullOrEmpty(value)) { return null; }

			if ("*".Equals(value) || "*.*".Equals(value)) { return null; }

			Regex lRegexFilter;

			String lFilter = value.Replace(".", "\\.");
			lFilter = lFilter.Replace("*", ".*");
			lFilter = lFilter.Replace('?', '.');

			if (lFilter.Contains(";")) {
				lRegexFilter = new Regex("^(?:" + lFilter.Replace(';', '|') + ")$", regexOptions);
			} else {
				lRegexFilter = new System.Text.RegularExpressions.Regex('^' + lFilter + '$', regexOptions);
			} // end if

			return lRegexFilter;
		} // end method

		protected bool FilterMatch() {
			// Folders always pass, so the filter narrows files only. The match is tested against
			// ObjectName.
			if (m_FilterRegEx == null || this.IsFolder) return true;

			return m_FilterRegEx.Match(this.ObjectName).Success;
		} // end function


		// The GetAttributes member can get some information about the object
		// Flags may be combined with the binary-OR operator
		private SFGAOF GetAttributes( SFGAOF Attributes ) {
			// Throws when no folder or item is valid. The requested flags go into GetAttributesOf
			// as an in/out mask for the single current item. The answer is masked again so that
			// only requested bits come back, and a failed call yields 0.
			CheckIfValid(true);

			IntPtr element = this.ItemIdList.Win32Ptr;
			SFGAOF returnedAttributes = Attributes;

			if (ShellApi.Succeeded(this.ShellFolder1.GetAttributesOf(1, ref element, ref returnedAttributes))) {
				return returnedAttributes & Attributes;
			} else {
				return (SFGAOF)0;
			}
		} // end function

		public DragDropEffects GetDragEffects() {
			// Each of the copy, move and link attributes that the item reports adds the matching
			// drag-drop effect; with none of them the result is None.
			SFGAOF myAttributes = SFGAOF.SFGAO_CANCOPY | SFGAOF.SFGAO_CANMOVE | SFGAOF.SFGAO_CANLINK;

			myAttributes = GetAttributes(myAttributes);

			DragDropEffects returnValue = DragDropEffects.None;

			if (((int)myAttributes & (int)SFGAOF.SFGAO_CANCOPY) > 0) returnValue |= DragDropEffects.Copy;
			if (((int)myAttributes & (int)SFGAOF.SFGAO_CANMOVE) > 0) returnValue |= DragDropEffects.Move;
			if (((int)myAttributes & (int)SFGAOF.SFGAO_CANLINK) > 0) returnValue |= DragDropEffects.Link;

			return returnValue;
		} // end function


		[Description( "Returns the name of the root of the Windows shell namespace, which is \"Desktop\" in English Windows versions." )]
		public static string GetDesktopName() {
			SHFILEINFO shfi = new SHFILEINFO();

			// With SHGFI_PIDL, the first argument is read as an id list rather than a path, so the
			// desktop's display name is returned.
			ShellApi.SHGetFileInfo( m_DesktopItemIdList.Win32Ptr, 0, ref shfi, Marshal.SizeOf(shfi.GetType()), SHGFI.SHGFI_DISPLAYNAME | SHGFI.SHGFI_PIDL );

			return shfi.szDisplayName;
		} // end function


		[Description( "Checks if the given attributes apply to the current objects." )]
		public bool HasAttributes(SFGAOF Attributes) {
			// True only when every requested bit is present. For example, FILESYSANCESTOR together
			// with FOLDER needs both bits set.
			return (this.GetAttributes(Attributes) & Attributes) == Attributes;
		} // end function


		// Returns the domain name of the previously selected server
		[Description( "Returns the domain name of the currently active object." )]
		public string GetDomain() {
			// Returns "" when the shell provides no network resource data. Otherwise RemoteName is
			// returned only for domain and server display types.
			NETRESOURCE NR;
			// The strings of the NETRESOURCE follow it in the buffer, so the buffer leaves room for them.
			int Size = 4096;
			IntPtr Buffer = Marshal.AllocHGlobal(Size);

			try {
				// the NETRESOURCE structure will only be returned for network servers and domains
				int ReturnValue = ShellApi.SHGetDataFromIDList(this.ShellFolder1, this.ItemIdList.Win32Ptr, SHGDFIL.SHGDFIL_NETRESOURCE, Buffer, Size);
				if (!ShellApi.Succeeded(ReturnValue)) { return ""; }
				NR = (NETRESOURCE)Marshal.PtrToStructure(Buffer, typeof(NETRESOURCE));
			} finally {
				Marshal.FreeHGlobal(Buffer);
			}

			if (NR.dwDisplayType == RESOURCEDISPLAYTYPE.RESOURCEDISPLAYTYPE_DOMAIN || NR.dwDisplayType == RESOURCEDISPLAYTYPE.RESOURCEDISPLAYTYPE_SERVER) {
				return NR.RemoteName;
			} else {
				return "";
			} // end if

		} // end function

		[System.Security.SuppressUnmanagedCodeSecurity]
		[Description( "Returns the Windows shell display name of the currently active object." )]
		public string GetShellObjectName() {
			// Throws when no item is valid. Asks the folder for the normal display name and falls
			// back to ObjectName when the call fails.
			CheckIfValid(true);

			STRRET objectName;
			int ReturnValue = this.ShellFolder1.GetDisplayNameOf(this.ItemIdList.Win32Ptr, SHGNO.SHGDN_NORMAL, out objectName);

			if (ShellApi.Succeeded(ReturnValue)) {
				return ShellApi.GetStringFromStrRet( this.ItemIdList, objectName );
			} // end if
			
			return this.ObjectName;
		} // end function

		[System.Security.SuppressUnmanagedCodeSecurity]
		[Description( "Compares two ItemIdLists in the currently active shell folder." )]
		internal int CompareIDs( ItemIdList pidl1, ItemIdList pidl2, int Column ) {
			// Both lists must be relative to the current folder. The column number tells the
			// folder which column to compare by.
			if (pidl1 == null) { throw new ArgumentNullException("pidl1"); }
			if (pidl2 == null) { throw new ArgumentNullException("pidl2"); }

			// The result is the code of the HRESULT, its low 16 bits, signed.
			return (short)ShellFolder1.CompareIDs(Column, pidl1.Win32Ptr, pidl2.Win32Ptr);
		} // end method


		[Description( "Returns the text to show for the currently active item in a certain column." )]
		public string GetColumnText(int Column, bool Header) {
			// Column 0 for an item goes through GetShellObjectName. For a header, a null id list
			// asks the folder for the column title. The error mode is switched for the call, and
			// "" is returned when the folder has no IShellFolder2 or the call fails.
			if (Column == 0 && !Header) { return GetShellObjectName(); } // this is just a little faster
			IntPtr ptr = Header ? IntPtr.Zero : m_ItemIdList.Win32Ptr;

			using (ChangeErrorMode errorMode = new ChangeErrorMode(ErrorModes.FailCriticalErrors) ) {
				if (ShellFolder2 == null) return "";
				ShellDetails details;
				int result = ShellFolder2.GetDetailsOf( ptr, Column, out details );
				if (!ShellApi.Succeeded( result )) return "";
				return ShellApi.GetStringFromStrRet( m_ItemIdList, details.str );
			} // end using
		} // end method


		[Description( "Returns information about alignment and width of a column." )]
		public HorizontalAlignment GetColumnInfo( int col, out int Width ) {
			// Defaults to a width of 120 and left alignment when no details are available.
			// Otherwise the width is the character count times 7 for column 0 and times 6 for the
			// others; for example, 20 characters gives 140 or 120. Columns that are hidden or not
			// on by default get width 0.
			Width = 120;
			ShellDetails details;
			if (ShellFolder2 != null && ShellApi.Succeeded(ShellFolder2.GetDetailsOf( IntPtr.Zero, col, out details ))) {
				if (col == 0) {
					Width = details.cxChar * 7;
				} else {
					Width = details.cxChar * 6;
				}

				ShellApi.GetStringFromStrRet( details.str );
				SHCOLSTATE state = 0;
				if (ShellApi.Succeeded(ShellFolder2.GetDefaultColumnState( col, out state )))
					if ((state & SHCOLSTATE.SHCOLSTATE_ONBYDEFAULT) == 0 || (state & SHCOLSTATE.SHCOLSTATE_HIDDEN) != 0)
						Width = 0;

				return _justify[details.fmt];
			}

			return HorizontalAlignment.Left;
		} // end function

		[Description( "Invokes the given shell command to the active object or, if not empty, to the obejct in the MultiObjects property." )]
		public bool InvokeContextMenuCommand(string Command) {
			bool Result = false;
			if (!this.OnContextMenuItemSelected(Command)) { return false; }

			this.CheckIfValid(true);

			if ( this.ShellFolder1 == null ) { throw new InvalidOperationException("ShellBrowser.InvokeContextMenuCommand: There is no active shell folder for which the command could be executed"); }
	
			if (String.IsNullOrEmpty(Command)) { Command = "default"; }

			if (ShellCommand.IsDelete(Command) && this.MultiObjects.Count == 0) {
				if ((this.GetAttributes(SFGAOF.SFGAO_CANDELETE) & SFGAOF.SFGAO_CANDELETE) == 0) { return false; }
			}

			String lDeleteFileName;

			//Get the name of the file that should be deleted later due to a bug in the Recycle Bin
			if (this.MultiObjects.Count > 0) {
				if (String.IsNullOrEmpty(Path.GetPathRoot(this.MultiObjects[0]))) {
					lDeleteFileName = this.Folder + this.MultiObjects[0];
				} else {
					lDeleteFileName = this.MultiObjects[0];
				} // end if
				
			} else {
				lDeleteFileName = this.Folder + this.ObjectName;
			} // end if
			
			using (SetCursor sc = new SetCursor()) { // Don't want dumb cursor

				try {

					IContextMenu IContMenu = GetUIObject( ShellApi.IID_IContextMenu ) as IContextMenu;
					if ( IContMenu == null ) { return false; }
			
					if (!this.OnBeforeShellCommand(Command)) { return false; }

					IntPtr hMenu = ShellApi.CreatePopupMenu();
	
					try {
				
						if ( ShellCommand.IsDefault( Command ) ) {
							// Shell command IDs start at 1, so the default item's ID minus 1 is
							// the verb offset passed in lpVerb. A value of -1 from
							// GetMenuDefaultItem means there is no default, and the result stays
							// false.
							if (ShellApi.Succeeded(IContMenu.QueryContextMenu(hMenu, 0, 1, 0x00007FFF, CMF.CMF_DEFAULTONLY))) {

								int defaultCommand = ShellApi.GetMenuDefaultItem( hMenu, 0, 0 );
								if ( defaultCommand != -1 ) {
						
									CMINVOKECOMMANDINFO CMD = new CMINVOKECOMMANDINFO();
									CMD.cbSize = Marshal.SizeOf(CMD);
									CMD.fMask = 0;
									CMD.hwnd = this.WindowHandle;
									CMD.lpVerb = defaultCommand - 1;
									CMD.dwHotKey = 0;
									CMD.hIcon = 0;
									CMD.nShow = 1;
									CMD.lpParameters = null;
									CMD.lpDirectory = this.Folder;

									Result = ShellApi.Succeeded(IContMenu.InvokeCommand(ref CMD));
								} // end if

							} // end if
						} else if ( ShellCommand.IsRename( Command ) ) {
							// Rename is not sent to the shell. The caller's RenameItemSelected
							// handlers are expected to carry it out.
							this.OnContextMenuItemSelected(Command);  // be coherent to the other notification (triggers in InvokeCommand)
							this.OnRenameItemSelected();
						} else {
							// A named verb is passed as a pointer to an ANSI copy of the string in
							// lpVerb. The copy is freed once InvokeCommand returns.
							IContMenu.QueryContextMenu(hMenu, 0, 1, 0x00007FFF, CMF.CMF_EXPLORE);
							CMINVOKECOMMANDINFO ici = new CMINVOKECOMMANDINFO();
							ici.cbSize = Marshal.SizeOf(ici);
							ici.fMask = 0;
							ici.hwnd = this.WindowHandle;
							ici.dwHotKey = 0;
							ici.hIcon = 0;
							ici.nShow = 1;
							ici.lpParameters = null;
							ici.lpDirectory = null;
							IntPtr ptr = Marshal.StringToHGlobalAnsi(Command);
							ici.lpVerb = (int)ptr;
							try {
								Result = ShellApi.Succeeded(IContMenu.InvokeCommand( ref ici ));
							} finally {
								Marshal.FreeHGlobal( ptr );
							} // end try-finally
						} // end if

					} finally {
						// The popup menu handle is destroyed on every path, including early exits
						// and exceptions.
						ShellApi.DestroyMenu( hMenu );
					}
				 
					//Bug in shell version 5.0.2195.6668 and possibly related systems:
					//Invoking recycle bin does not remove the file from the co-responding physical directory on deletion
					if (ShellCommand.IsDelete(Command) && PathCollection.FileOrFolderExists( lDeleteFileName )) { Result = false; }

				} finally {
					this.MultiObjects.Clear();
				}
			}

			return Result;
		} // end function

		[Description( "Can be used to query if the currently active object is a folder or not." )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsFolder {
			get {
				// With FileSystemOnly set, an item counts as a folder only when it has both the
				// FOLDER and FILESYSANCESTOR attributes.
				this.CheckIfValid(true);
				
				return this.FileSystemOnly ? this.HasAttributes(SFGAOF.SFGAO_FILESYSANCESTOR | SFGAOF.SFGAO_FOLDER) : this.HasAttributes(SFGAOF.SFGAO_FOLDER);
			} // end get
		} // end property

		[Description( "Checks if the currently active object has subfolders." )]
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSubFolders {
			get {
				// Throws when there is no item. The answer is cached until the next ItemIdList
				// assignment. With FileSystemOnly set, a .zip name counts as having no subfolders;
				// otherwise it counts as having them.
				if (ItemIdList == null) { throw new InvalidOperationException( "No active Element in ShellBrowser. Cannot return a value for HasSubFolders()" ); }

				if (m_HasSubFolders < 0) {
					// This two liner has been inserted because the standard COM interfaces cannot say the
					// ZIP folders have subfolders so the Sub folders will not be enumerated
					if ( ObjectName.EndsWith( ".zip", StringComparison.CurrentCultureIgnoreCase ) ) {
						if ( this.FileSystemOnly ) { m_HasSubFolders = 0; } else { m_HasSubFolders = 1; }
					} else {
						if (this.FileSystemOnly) {
							if (HasAttributes(SFGAOF.SFGAO_FILESYSANCESTOR | SFGAOF.SFGAO_HASSUBFOLDER)
							 || HasAttributes(SFGAOF.SFGAO_FILESYSANCESTOR | SFGAOF.SFGAO_HASSUBFOLDER)) {
								m_HasSubFolders = 1;
							} else {
								m_HasSubFolders = 0;
							}
						} else {
							if (HasAttributes(SFGAOF.SFGAO_HASSUBFOLDER)) {
								m_HasSubFolders = 1;
							} else {
								m_HasSubFolders = 0;
							} // end if
						} // end if
					} // end if
				} // end if

				return m_HasSubFolders > 0;
			} // end get
		} // end property

		[Description( "Checks if the currently active object is hidden." )]
		public bool IsHidden() {
			return this.HasAttributes(SFGAOF.SFGAO_HIDDEN);
		} // end function

		[Description( "Checks if the currently active object is compressed." )]
		public bool IsCompressed() {
			return this.HasAttributes(SFGAOF.SFGAO_COMPRESSED);
		} // end function

		public bool CanRename() {
			return this.HasAttributes(SFGAOF.SFGAO_CANRENAME);
		}

		[Description( "Checks if the currently active object is encrypted." )]
		public bool IsEncrypted() {
			return this.HasAttributes(SFGAOF.SFGAO_ENCRYPTED);
		} // end function

		[Description( "Checks if the currently active object is a file system object that can be accesses through a path." )]
		public bool IsFileSystemFolder() {
			// The Desktop and any folder without a path return false. So does a path whose last
			// segment has a .zip extension; for example, "C:\a.zip\" is trimmed to "C:\a.zip" and
			// has the extension ".zip".
			if (FolderIdList.IsSpecialFolder( ShellFolder.Desktop )) { return false; }
			return Folder.Length > 0 && !Path.GetExtension(PathCollection.ExcludeTrailingPathDelimiter(Folder)).Equals(".ZIP", StringComparison.CurrentCultureIgnoreCase);
		}
				
		[Description( "Checks if the currently active object is a link or shortcut." )]
		public bool IsLink() {
			return this.HasAttributes(SFGAOF.SFGAO_LINK);
		} // end function

		[Description( "Checks if the currently active object is a link to another folder and returns the path to it." )]
		public string IsLinkToFolder() {
			// Returns the target only when the item is a link whose target is an existing
			// directory; otherwise it returns "". The path relies on Folder ending in a delimiter.
			if (!this.IsLink()) { return ""; }

			string target = ShellApi.GetLinkTarget(this.Folder + this.ObjectName);

			if (!System.IO.Directory.Exists(target)) { return ""; }

			return target;
		} // end function


		[Description( "Use IconNumber to get the number of the icon for the current object." )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public int IconNumber {
			// An index into the system small-icon list for the item's absolute id list.
			// SelectedIconNumber asks for the open-state icon instead.
			get {
				//Get the SmallIcon of the ImageList
				return SystemImageListHelper.GetIndexFromItemIdList( this.AbsoluteItemIdList, false, SystemImageListSize.SmallIcons );
			} // end get
		} // end property


		[Description( "Use SelectedIconNumber to get the number of the 'opened' icon for the current object." )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public int SelectedIconNumber {
			get {
				//Get the SelectedSmallIcon of the ImageList
				return SystemImageListHelper.GetIndexFromItemIdList( this.AbsoluteItemIdList, true, SystemImageListSize.SmallIcons );
			} // end get
		} // end property



		[Description( "This method returns the hint text of the current object, which is provided by the shell." )]
		public string GetInfoTip() {
			string info = "";

			// Gets the IQueryInfo UI object for the item and returns "" when it is unavailable or
			// the call fails. The error mode is switched while the tip is read.
			IQueryInfo IInfoTip = GetUIObject( ShellApi.IID_IQueryInfo ) as IQueryInfo;
			if (IInfoTip == null) { return ""; }

			using (ChangeErrorMode errorMode = new ChangeErrorMode(ErrorModes.FailCriticalErrors)) {
				if (IInfoTip == null || !ShellApi.Succeeded( IInfoTip.GetInfoTip( 0, ref info ) )) { return ""; }
				return info;
			} // end using

		} // end function


		[Description( "Renames the currently active object and returns its new shell display name." )]
		public string RenameObject( string newName ) {
			bool lSuccess;
			return this.RenameObject( newName, out lSuccess );
		} // end function

		internal string RenameObject( string newName, out bool success ) {
			// On success the item is replaced by the id list the shell returns for the renamed
			// object. On failure the old item stays. Either way the current display name is
			// returned, so a failed rename returns the old name.
			if (newName == null) { throw new ArgumentNullException("newName"); }

			using (SetCursor sc = new SetCursor()) {
				IntPtr lNewPidl;
				int ReturnValue = this.ShellFolder1.SetNameOf( this.WindowHandle, this.ItemIdList.Win32Ptr, newName, SHGNO.SHGDN_NORMAL, out lNewPidl );

				if (ShellApi.Failed( ReturnValue )) {
					success = false;
				} else {
					this.ItemIdList = new ItemIdList( lNewPidl );
					success = true;
				} // end if
			} // end using

			return this.GetShellObjectName();
		} // end function


		#endregion

		#region User Interface Object Methods


		public Object GetUIObject(Guid riid) {
			CheckIfValid(true);

			// With MultiObjects, each path is parsed relative to the current folder, because
			// GetUIObjectOf takes child ids of the bound folder. A path with ":" after its first
			// character that is not a drive switches the folder to its root drive first; for
			// example, "C:\Temp\a.txt" sets Folder to "C:\" and parses "Temp\a.txt".
			int Count = this.MultiObjects.Count>0 ? this.MultiObjects.Count : 1;

			ItemIdList[] pidls = new ItemIdList[Count];

			ItemIdList previousItemIdList;
			if (this.MultiObjects.Count > 0) {
				previousItemIdList = this.m_ItemIdList;
				try {

					for (int lIndex = 0; lIndex<=this.MultiObjects.Count-1; lIndex++) {
						if ( this.MultiObjects[lIndex].IndexOf(":")>0 && !PathCollection.IsDrive(this.MultiObjects[lIndex]))  {
							this.Folder = PathCollection.IncludeTrailingPathDelimiter(Path.GetPathRoot(this.MultiObjects[lIndex]));
							pidls[lIndex] = new ItemIdList(ShellFolder1, this.MultiObjects[lIndex].Substring(this.Folder.Length));
						} else {
							pidls[lIndex] = new ItemIdList(ShellFolder1, this.MultiObjects[lIndex]);
						}
			
						// When parsing fails, the ObjectName setter searches for the entry, and a
						// copy of the resulting item is used.
						if (pidls[lIndex].IsInvalid) {
							this.ObjectName = this.MultiObjects[lIndex];
							pidls[lIndex] = new ItemIdList(this.ItemIdList);
						} // end if
					} // end for
		
					return GetUIObject(riid, pidls);
				} finally {
					// The previous item is restored, MultiObjects is cleared, and the lists built
					// above are disposed once the UI object has been obtained.
					this.m_ItemIdList = previousItemIdList;
					this.MultiObjects.Clear();
					foreach (ItemIdList lIdList in pidls) {
						lIdList.Dispose();
					} //end foreach
				}
			} else {
				pidls[0] = this.ItemIdList;
 
				return GetUIObject(riid, pidls);
			}
		}

		public Object GetUIObject(Guid riid, ItemIdList[] pidls) {
			IntPtr[] pidlPointers = new IntPtr[pidls.Length];

			{
				int i = 0;
				foreach (ItemIdList pidl in pidls) {
					// A null entry is passed as a null pointer.
					pidlPointers[i++] = (pidl != null) ? pidl.Win32Ptr : IntPtr.Zero;
				}
			}

			Object ppvOut = null;
			// The HRESULT is not checked, so a failed request returns null and callers test the
			// result with "as".
			this.ShellFolder1.GetUIObjectOf(this.WindowHandle, pidlPointers.Length, pidlPointers, ref riid, 0, out ppvOut);
			return ppvOut;
		} // end function

		internal IOleDropTarget GetDropTarget() {
			return this.GetUIObject( ShellApi.IID_IDropTarget ) as IOleDropTarget;
		} // end function

		internal IOleDropTarget GetDropTarget( ShellFolder p_ShellFolder ) {
			IntPtr[] lItemIdLists = new IntPtr[1];
			// The special folder's absolute list works as a child of the desktop, so the desktop
			// folder can supply its drop target.
			lItemIdLists[0] = new ItemIdList( p_ShellFolder ).Win32Ptr;

			object lUIObject = null;
			Guid lGuid = ShellApi.IID_IDropTarget;
			
			ShellApi.Desktop.GetUIObjectOf(this.WindowHandle, 1, lItemIdLists, ref lGuid, 0, out lUIObject);

			return lUIObject as IOleDropTarget;
		} // end function

		#region Data Object Support

		public DataObject GetDataObject() {
			return new DataObject(this.GetUIObject(ShellApi.IID_IDataObject) as System.Runtime.InteropServices.ComTypes.IDataObject);
		} 

		public DataObject GetDataObject(ItemIdList [] pidls) {
			return new DataObject(this.GetUIObject(ShellApi.IID_IDataObject, pidls) as System.Runtime.InteropServices.ComTypes.IDataObject);
		} // end function

		public static ItemIdList GetFirstItemIDListFromDataObject( System.Windows.Forms.IDataObject pDataObject ) {
			ItemIdList lItemId;
			// A maximum of 1 stops the parse after the first item. It returns null when the data
			// object has no id list array.
			List<ItemIdList> ItemIdLists = GetItemIDListsFromDataObject( pDataObject, 1, out lItemId, null );
			if (ItemIdLists == null || ItemIdLists.Count <= 0) { return null; }

			return ItemIdLists[0];
		} // end function

		public static List<ItemIdList> GetItemIDListsFromDataObject( System.Windows.Forms.IDataObject pDataObject ) {
			ItemIdList lFolderIdList;
			return ShellBrowser.GetItemIDListsFromDataObject( pDataObject, 0, out lFolderIdList, null );
		} // end function

		public static List<ItemIdList> GetRelativeItemIDListsFromDataObject( System.Windows.Forms.IDataObject pDataObject, out ItemIdList folderIdList ) {
			List<ItemIdList> ItemIdLists = new List<ItemIdList>();
			GetItemIDListsFromDataObject(pDataObject, 0, out folderIdList, ItemIdLists);

			return ItemIdLists;

		} // end fucntion


		private static List<ItemIdList> GetItemIDListsFromDataObject( System.Windows.Forms.IDataObject pDataObject, int max, out ItemIdList folderIdList, List<ItemIdList> relativeItemIdList ) {
			if (pDataObject == null) { throw new ArgumentNullException("pDataObject"); }
			
			// Parses the shell's id list array: an item count, then count + 1 offsets from the
			// start of the block. The first offset points at the parent folder, and each further
			// offset points at an item relative to that parent.
			System.IO.MemoryStream	lStream = (System.IO.MemoryStream)pDataObject.GetData("Shell IDList Array");
			if (lStream == null)  {	folderIdList = null; return null; }

			byte[] lBytes = lStream.ToArray();

			const int offsetCount = 4;

			// At least the count and the folder offset, 8 bytes, must be present. The count must
			// satisfy count <= length / 4 - 2, so a 32-byte block allows up to 6 items. A negative
			// count becomes a large uint and fails this test.
			if (lBytes.Length < 2 * offsetCount) { folderIdList = null; return null; }

			uint pidlCount = (uint)BitConverter.ToInt32(lBytes, 0);
			if ((long)pidlCount > (long)(lBytes.Length / offsetCount) - 2) { folderIdList = null; return null; }

			if (!IsIdListWithinBuffer(lBytes, BitConverter.ToInt32(lBytes, offsetCount))) { folderIdList = null; return null; }

			// The bytes are copied into unmanaged memory so that each offset can become a pointer
			// for the id list routines.
			IntPtr pidlLocation = Marshal.AllocHGlobal(lBytes.Length);
			Marshal.Copy(lBytes, 0, pidlLocation, lBytes.Length);

			IntPtr pidlOfFolder = IntPtr.Add(pidlLocation, Marshal.ReadInt32( pidlLocation, offsetCount ));
			ItemIdList folderidl = new ItemIdList(Cysaren.Shell.ItemIdList.CopyItemIdList(pidlOfFolder));
			folderIdList = folderidl;

			List<ItemIdList> ItemIdLists = new List<ItemIdList>();

			if (relativeItemIdList != null) { relativeItemIdList.Clear(); }

			for (int i = 1; i <= pidlCount; i++) {
				//IDLs are allocated consecutively so we can slice the global memory
				int offset = offsetCount * (i + 1);

				int lPidlOffset = Marshal.ReadInt32( pidlLocation, offset );
				// The first offset that does not lead to a complete id list stops the loop, and
				// the lists gathered so far are returned.
				if (!IsIdListWithinBuffer(lBytes, lPidlOffset)) { break; }

				IntPtr lPidl = IntPtr.Add(pidlLocation, lPidlOffset);

				// Each item is joined to the folder's list, so the result holds absolute lists.
				// With relativeItemIdList given, a copy of each relative list is also added to it.
				ItemIdList ItemIdList = folderidl.ConcatRelativeIdList( lPidl );
				ItemIdLists.Add(ItemIdList);

				if (relativeItemIdList != null) {
					relativeItemIdList.Add( new ItemIdList( Cysaren.Shell.ItemIdList.CopyItemIdList( lPidl ) ) );
				}

				if ( max > 0 && i >= max ) { break; }
			} // end for

			// Every entry returned is a copy, so the copied block is freed.
			Marshal.FreeHGlobal(pidlLocation);
			return ItemIdLists;
		} // end function

		/// <summary>
		/// Walks the item ids from offset, using each one's 2-byte size to step to the next, until
		/// it reaches the zero-size terminator. A size of 1 cannot hold its own size field and is
		/// rejected. Running past the end of the buffer also returns false. For example, a 6-byte
		/// id followed by two zero bytes steps once and then returns true.
		/// </summary>
		private static bool IsIdListWithinBuffer( byte[] bytes, int offset ) {
			if (offset < 0) { return false; }
			int pos = offset;
			while (pos <= bytes.Length - 2) {
				int cb = BitConverter.ToUInt16(bytes, pos);
				if (cb == 0) { return true; }
				if (cb < 2) { return false; }
				pos += cb;
			}
			return false;
		} // end function
		#endregion

		public static string GetLinkTarget( string pPath ) {
			if (pPath == null) { throw new ArgumentNullException("pPath"); }
			// Only these two exception types are turned into a null result. Any other exception
			// reaches the caller.
			try {
				return ShellApi.GetLinkTarget( pPath );
			} catch (NotImplementedException lNotImplementedException) {
				Debug.WriteLine(lNotImplementedException.Message);
			} catch (InvalidComObjectException lObjectException) {
				Debug.WriteLine(lObjectException.Message);
			}

			return null;
		}

		#endregion
		#region Navigation

		protected void Reset() {
			// Drops the enumerator, so the next call to Next starts again from the folder's first
			// item.
			m_EnumObjects = null;
		}

		public bool Next() {
			IntPtr lPidl;
			ulong Fetched;

			// The enumerator is created lazily with folders, non-folders and hidden items, under
			// the component's error mode. A failed call or a null enumerator returns false.
			if ( m_EnumObjects == null ) {
				using (ChangeErrorMode errorMode = new ChangeErrorMode(this.m_ErrorMode) ) {
					int ReturnValue = ShellFolder1.EnumObjects(this.WindowHandle, SHCONTF.SHCONTF_FOLDERS | SHCONTF.SHCONTF_NONFOLDERS | SHCONTF.SHCONTF_INCLUDEHIDDEN, out m_EnumObjects);
					if (!ShellApi.Succeeded(ReturnValue)) { return false; }
					if (m_EnumObjects == null) { return false; }
				}
			} // end if


			try {
				// Every fetched id becomes the current item before the tests run, so rejected
				// items also pass through ItemIdList.
				while ( m_EnumObjects.Next( 1, out lPidl, out Fetched ) == 0 ) {
					this.ItemIdList = new ItemIdList(lPidl);
					// An item is accepted when FileSystemOnly is off, or it has a file-system
					// attribute, or its name starts with "RECYCLE", or it is a network item.
					// Network items count when the item is Nethood or the folder is Network, and
					// inside Network the name must be non-empty. Every accepted item must also
					// pass FilterMatch.
					if ((!this.FileSystemOnly
						 || this.HasAttributes(SFGAOF.SFGAO_FILESYSTEM) | this.HasAttributes(SFGAOF.SFGAO_FILESYSANCESTOR)
						 || ObjectName.StartsWith( "RECYCLE", StringComparison.CurrentCultureIgnoreCase )
						 || ((this.SpecialObject == ShellFolder.Nethood || this.SpecialFolder == ShellFolder.Network) 
						     && (this.SpecialFolder!=ShellFolder.Network || !String.IsNullOrEmpty(this.ObjectName))) ) 
						&& this.FilterMatch()) {

						return true;
					} // end if
				} // end while
			} catch ( AccessViolationException lAccessViolationException ) {
				Debug.WriteLine( lAccessViolationException );
				// After an access violation, one more item is fetched and returned without the
				// acceptance tests.
				if ((ShellApi.Succeeded( m_EnumObjects.Next( 1, out lPidl, out Fetched ) ))) {
					this.ItemIdList = new ItemIdList(lPidl);
					return true;
				} // end if				
			}

			// Reaching the end releases the enumerator, so the call after a false result starts a
			// new pass.
			if (m_EnumObjects != null) {
				Marshal.ReleaseComObject(m_EnumObjects);
				m_EnumObjects = null;
			}

			return false;
		} // end function


		#region Folder Navigation
		public bool SelectParent() {
			// The folder's list becomes the absolute item list. For a folder 3 ids deep, its first
			// 2 ids become the folder and the third becomes the item. At the root,
			// InvalidOperationException is thrown.
			if (this.FolderIdList.Count == 0) { throw new InvalidOperationException("ShellBrowser.SelectParent() has been called for the root of the shell namespace."); }
			this.AbsoluteItemIdList = this.FolderIdList;
			return true;
		} // end function

			#endregion
		#endregion

		#region Context Menu
		protected static void CopySubMenu( Menu source, Menu destination ) {
			// Menu items are copied recursively. A null source copies nothing, while a null
			// destination throws.
			if (source == null ) { return; }

			if (destination == null) { throw new ArgumentNullException("destination"); }

			foreach ( MenuItem menuItem in source.MenuItems ) {
				destination.MenuItems.Add( CopyMenuItem( menuItem ) );
				if ( menuItem.IsParent ) { CopySubMenu( menuItem, destination.MenuItems[destination.MenuItems.Count-1] ); }
			} // end for
		} // end method

		protected static MenuItem CopyMenuItem( MenuItem source ) {
			// Only display state and Tag are copied; Click handlers and other events are not
			// carried over to the new item.
			if (source == null) { throw new ArgumentNullException("source"); }

			//Preliminary Deep copy routine
			MenuItem theNewMenu = new MenuItem(source.Text);

			//General item setting
			theNewMenu.Checked = source.Checked;
			theNewMenu.DefaultItem = source.DefaultItem;
			theNewMenu.Enabled = source.Enabled;
			theNewMenu.RadioCheck = source.RadioCheck;
			theNewMenu.Visible = source.Visible;
			theNewMenu.Tag = source.Tag;

			//Shortcut keys
			theNewMenu.Shortcut = source.Shortcut;
			theNewMenu.ShowShortcut = source.ShowShortcut;

			return theNewMenu;
		} //end method




		/// <summary>Converts a ContextMenuStrip to a ContextMenu</summary>
		/// <param name="pContextMenuStrip">the ContextMenuStrip object</param>
		/// <returns>A converted ContextMenu</returns>
		internal static ContextMenu ConvertContextMenuStripToContextMenu(ContextMenuStrip pContextMenuStrip) {
			return new ContextMenuStripWrapper(pContextMenuStrip);
		} //end convert


		internal string ShowContextMenu( System.Drawing.Point pPosition, ContextMenuStrip pContextMenuStrip, IContextMenu icm ) {
			// The converted menu is disposed once the menu has closed and the command has been
			// handled.
			using (ContextMenu lContextMenu = ConvertContextMenuStripToContextMenu(pContextMenuStrip))
				return this.ShowContextMenu(pPosition, lContextMenu, icm);

		} // end function

		public string ShowContextMenu( System.Drawing.Point pPosition, ContextMenuStrip pContextMenuStrip ) {
			using (ContextMenu lContextMenu = ConvertContextMenuStripToContextMenu(pContextMenuStrip))
				return this.ShowContextMenu(pPosition, lContextMenu);

		} // end function



		public string ShowContextMenu( System.Drawing.Point p, System.Windows.Forms.Menu M ) {
			// Returns "" when the current item or items supply no IContextMenu.
			IContextMenu icm = GetUIObject( ShellApi.IID_IContextMenu ) as IContextMenu;
			if ( icm == null ) return "";

			return this.ShowContextMenu( p, M, icm );
		}

		internal string ShowContextMenu( System.Drawing.Point p, System.Windows.Forms.Menu M, IContextMenu icm ) {
			if (icm == null) { throw new ArgumentNullException("icm"); }
			string command = String.Empty;
			bool Success = true;

			string lFileName;
			// The path built here is checked after a delete to see whether the object still
			// exists.
			if (this.MultiObjects.Count > 0) {
				if (String.IsNullOrEmpty(Path.GetPathRoot(this.MultiObjects[0]))) {
					lFileName = this.Folder + this.MultiObjects[0];
				} else {
					lFileName = this.MultiObjects[0];
				}
			}  else {
				lFileName = this.Folder + this.ObjectName;
			}

			if (M != null) {
				Type menuType = M.GetType();
				// The caller's OnPopup is protected, so it is raised through reflection. This lets
				// the menu update its items before they are cloned.
				menuType.InvokeMember("OnPopup", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance,
					null, M, new object[] {System.EventArgs.Empty}, CultureInfo.CurrentCulture);
			}

			int id;
			using (	ShellPartContextMenu cm = new ShellPartContextMenu(M)) {

				// Rename is offered only when a RenameItemSelected handler exists. Holding Shift
				// adds the extended verbs.
				CMF CmdFlags = CMF.CMF_EXPLORE;

				if (RenameItemSelected != null) { CmdFlags |= CMF.CMF_CANRENAME; }

				if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) { CmdFlags |= CMF.CMF_EXTENDEDVERBS; } // Show extended verbs

				int ItemOrdering = m_ShowContextMenuOnTop ? cm.MenuItems.Count : 0;

				// build win32 shell menu
				int res = icm.QueryContextMenu(cm.Handle, ItemOrdering, 1, 0xFF, CmdFlags);
				Marshal.ThrowExceptionForHR(res);

				// Receives the popup menu's window messages for the shell menu it is given.
				ContextMenuCallBackForm MessageReceiver = new ContextMenuCallBackForm( icm );
				id = ShellApi.TrackPopupMenu( cm.Handle, 0x0102 /* TPM_RETURNCMD | TPM_RIGHTBUTTON */, p.X, p.Y, 0, MessageReceiver.Handle, IntPtr.Zero);

				// report back to ICM
				if (id == 0) {
					// An id of 0 means the menu was dismissed without a choice.
					return String.Empty;
				}

				// check if the user selected one of his menu items
				if ( cm.TriggerUserMenuItem( cm, id ) ) { return String.Empty; }

			} // end using

			// what was the latest command ?
			StringBuilder verb = new StringBuilder( 260 );
			// Shell IDs start at 1, so the verb offset is id - 1; for example, an id of 5 reads
			// offset 4. The verb text is read into a 260-character buffer.
			icm.GetCommandString( id-1, GCS.GCS_VERBW, 0, verb, 260 );
			command = verb.ToString();

			if (!this.OnBeforeShellCommand(command)) { // wants to overwrite default method
				return String.Empty;
			} // end if
			// ReadOnly blocks delete, cut and paste. Any other command still goes through the
			// ContextMenuItemSelected veto.
			Success = !ReadOnly || (!ShellCommand.IsDelete(command) && !ShellCommand.IsCut(command) && !ShellCommand.IsPaste(command));

			if (Success) {
				Success = this.OnContextMenuItemSelected(command);
			} // end if

			if (Success)
			{
				if ( ShellCommand.IsRename( command ) ) {
					this.OnRenameItemSelected();
				} else {
					CMINVOKECOMMANDINFO commandinfo = new CMINVOKECOMMANDINFO();
					commandinfo.cbSize = Marshal.SizeOf(commandinfo);
					commandinfo.fMask = 0;
					commandinfo.hwnd = this.WindowHandle;
					commandinfo.dwHotKey = 0;
					commandinfo.hIcon = 0;
					commandinfo.nShow = 1;
					commandinfo.lpParameters = null;
					commandinfo.lpDirectory = null;
					// The command is invoked by its offset. Failure, or an object that still
					// exists after a delete, turns the returned command into "", so callers
					// receive the verb only when it ran.
					commandinfo.lpVerb = id-1;
					if (!ShellApi.Succeeded (icm.InvokeCommand( ref commandinfo ))) { 
						command = String.Empty; 
				} // end if

					//Bug in shell version 5.0.2195.6668 and possibly related systems:
					//Invoking recycle bin does not remove the file from the co-responding physical directory on deletion
					if (ShellCommand.IsDelete(command) && PathCollection.FileOrFolderExists( lFileName )) { command = String.Empty; }
				} // end
			} else {
				command = String.Empty;
			}

			return command;
		}

		#endregion

		#region Thumbnail Extraction

		public delegate void GetThumbnailCallback( Image b, Object State );
		private delegate Image GetThumbnailDelegate( Size p_Size, IExtractImage p_IExtract, IThumbnailProvider p_IThumbnailProvider  );

		/// <summary>
		/// On Vista and later the IThumbnailProvider is preferred when one is available. The result
		/// is copied into a new Bitmap, and null is returned when no image could be produced.
		/// </summary>
		public Bitmap GetThumbnailBitmap( Size p_Size ) {
			IExtractImage lIExtractImage = this.GetUIObject( ShellApi.IID_IExtractImage ) as IExtractImage;
			Image lImage = this.GetThumbnailBitmap( p_Size, lIExtractImage, this.GetIThumbnailProvider() );

			return lImage == null ? null : new Bitmap(lImage);
		}

		/// <summary>
		/// Creates a shell item from the absolute path and binds its thumbnail handler. Every
		/// exception is written to the debug output and yields null, including for items that have
		/// no path.
		/// </summary>
		private IThumbnailProvider GetIThumbnailProvider() {
			IThumbnailProvider lIThumbnailProvider = null;

			// Use this only in Windows Vista or greater
			if (Environment.OSVersion.Version.Major >= 6) {

				try {
					IShellItemNative ppsi = null;
					VistaControl.SHCreateItemFromParsingName( this.AbsoluteItemIdList.Path, IntPtr.Zero, ShellApi.IID_IShellItem, out ppsi );
					int lResult;

					Debug.WriteLine("Successfully obtained an ishellItem interface...");

					object lUIObject=null;
					try {
						Guid lHandlerGuid = ShellApi.IID_IThumbnailHandler;
						Guid lProviderGuid = ShellApi.IID_IThumbnailProvider;
						lResult = ppsi.BindToHandler(IntPtr.Zero, ref lHandlerGuid, ref lProviderGuid, out lUIObject);
						Marshal.ThrowExceptionForHR(lResult);

						Debug.WriteLine("Bound to IThumbnailProvider");
					} catch (Exception e) {
						Debug.WriteLine("BindToHandler:" + e.ToString());
					} // end try-catch
					lIThumbnailProvider = (IThumbnailProvider)lUIObject;

					Debug.WriteLine( "IThumbnailprovider: " + (lIThumbnailProvider==null ? "null" : lIThumbnailProvider.ToString() ) );
				} catch (Exception e) {
					Debug.WriteLine(e.ToString());
				} // end try-catch

			} // end if

			return lIThumbnailProvider;
		}

		/// <summary>
		/// Both interfaces are obtained on the calling thread, and only the extraction runs through
		/// the delegate's BeginInvoke. The user callback is then invoked from
		/// GetThumbnailCallbackHelper after EndInvoke.
		/// </summary>
		public IAsyncResult GetThumbnailBitmap( Size p_Size, GetThumbnailCallback p_CallBack, Object State ) {
			IExtractImage lIExtractImage = this.GetUIObject( ShellApi.IID_IExtractImage ) as IExtractImage;
			IThumbnailProvider lIThumbnailProvider = this.GetIThumbnailProvider();

			GetThumbnailDelegate lThumbnailDelegate = new GetThumbnailDelegate( this.GetThumbnailBitmap );
			return lThumbnailDelegate.BeginInvoke( p_Size, lIExtractImage, lIThumbnailProvider, new AsyncCallback( GetThumbnailCallbackHelper ), new GetThumbnailStateClass( p_CallBack, State, lThumbnailDelegate ) );
		}

		private static void GetThumbnailCallbackHelper( IAsyncResult ar ) {
			GetThumbnailStateClass st = (GetThumbnailStateClass)ar.AsyncState;
			Image lBitmap = st.Dlgt.EndInvoke( ar );

			st.CB( lBitmap, st.State );
		}

		/// <summary>
		/// Carries the user callback and state, along with the delegate needed to call EndInvoke on
		/// it.
		/// </summary>
		private class GetThumbnailStateClass {
			public GetThumbnailCallback CB;
			public Object State;
			public GetThumbnailDelegate Dlgt;

			public GetThumbnailStateClass( GetThumbnailCallback aCB, Object aStateObject, GetThumbnailDelegate aDlgt ) {
				CB = aCB;
				Dlgt = aDlgt;
				State = aStateObject;
			}
		}

		internal System.Drawing.Image GetThumbnailBitmap( Size p_Size, IExtractImage p_IExtractImage, IThumbnailProvider p_IThumbnailProvider ) {
			// IExtractImage is required even when a thumbnail provider exists. A non-positive size
			// becomes 64 by 64.
			if (p_IExtractImage == null ) { return null; }
			EIEIPRIORITY lEIEIPRIORITY = EIEIPRIORITY.IEI_PRIORITY_MAX;
			int Priority = (int)lEIEIPRIORITY;

			EIEIFLAG lEIEIFLAG = EIEIFLAG.IEIFLAG_SCREEN | EIEIFLAG.IEIFLAG_QUALITY;
			int EvalFlag = (int)lEIEIFLAG;

			SIZE rgSize = new SIZE();
			if (p_Size.Width > 0 && p_Size.Height > 0) { rgSize.cx = p_Size.Width; rgSize.cy = p_Size.Height; } else { rgSize.cx = 64; rgSize.cy = 64; p_Size = new Size(64, 64); }

			StringBuilder PathBuffer = new StringBuilder(260);

			int ReturnValue = 0;
			// Asks for 24-bit color with screen and quality flags. E_PENDING is accepted as
			// success, since it means extraction may continue asynchronously.
			ReturnValue = p_IExtractImage.GetLocation(PathBuffer, 260, ref Priority, ref rgSize, 24, ref EvalFlag);

			if (ShellApi.Succeeded(ReturnValue) || ReturnValue == unchecked((int)0x8000000A) /* E_PENDING */) {

				using (ChangeErrorMode errorMode = new ChangeErrorMode(ErrorModes.FailCriticalErrors) ) {
					IntPtr lBitmapIntPtr = IntPtr.Zero;

					if (p_IThumbnailProvider != null ) {
						WTS_ALPHATYPE alphatype;

						// The provider takes only the width as its size. The returned HBITMAP is
						// converted and then deleted, because FromHbitmap does not take ownership
						// of it.
						ReturnValue = p_IThumbnailProvider.GetThumbnail( (uint)rgSize.cx, out lBitmapIntPtr, out alphatype);
						if (lBitmapIntPtr == IntPtr.Zero || !ShellApi.Succeeded(ReturnValue)) { return null; }

						Image image = FromHbitmap(lBitmapIntPtr, p_Size);
						ShellApi.DeleteObject(lBitmapIntPtr);
						return image;
					}
					
					ReturnValue = p_IExtractImage.Extract(out lBitmapIntPtr);
					if (lBitmapIntPtr == IntPtr.Zero || !ShellApi.Succeeded(ReturnValue)) { return null; }

					Image lImage = FromHbitmap(lBitmapIntPtr, p_Size);

					ShellApi.DeleteObject(lBitmapIntPtr);

					Debug.WriteLine( "PixelFormat: " + lImage.PixelFormat );

					return lImage;

				} // end using

			} else { // using GetLocation() failed

				return null;
			} // end if
		}

		public static Image FromHbitmap(IntPtr hBitmap, Size p_Size) {
			Image lImage = null;
			// When both sides are below 256, the bitmap goes through the shared 32-bit ImageList
			// under its lock. Clearing the list first makes index 0 the new image. Errors fall
			// back to Bitmap.FromHbitmap with MakeTransparent.
			if (p_Size.Width < 256 && p_Size.Height < 256) {
				lock (m_ImageList) {
					m_ImageList.Images.Clear();
					m_ImageList.ImageSize = p_Size;
					m_ImageList.ColorDepth = ColorDepth.Depth32Bit;

					try {
						ShellApi.ImageList_Add( m_ImageList.Handle, hBitmap, IntPtr.Zero );
						lImage = m_ImageList.Images[0];
 					} catch (Exception) {
						// nothing to catch or ignore 
					}
				} // end lock
			} // end if

			if ( lImage == null ) {
				//Has to be recreated
				Bitmap lBitmap = Bitmap.FromHbitmap( hBitmap );
				lBitmap.MakeTransparent();
				lImage = lBitmap;
			} // end if

			return lImage;
		} // end handler
		#endregion

		#region Overlay Icons 

		public int GetOverlayIndex() {
			// Returns NoOverlay when there is no item. The folder's own overlay index is used when
			// the folder provides one; a failed call returns NoOverlay.
			if (m_ItemIdList == null) { return NoOverlay; }

			//Shell folder overlay index
			IShellIconOverlay IShellIO = ShellFolder1 as IShellIconOverlay;
			if (IShellIO != null) {
				using (ChangeErrorMode errorMode = new ChangeErrorMode(ErrorModes.FailCriticalErrors)) {
					try {

                        int IconIndex;
                        if (ShellApi.Failed(IShellIO.GetOverlayIndex(m_ItemIdList.Win32Ptr, out IconIndex))) {
                            return NoOverlay;
                        }
                        return IconIndex -= 1; // #0 is no overlay icon; reduce all for use with ImageList.DefaultOverlayIndex
					} catch (Exception) { // fallback to ShareOverlay/LinkOverlay
						// nothing to catch or ignore 
					}
				}
			}

			// Used when the folder has no overlay interface or its call threw. A link takes
			// precedence over a share, so an item with both attributes returns LinkOverlay.
			SFGAOF attributes = this.GetAttributes( SFGAOF.SFGAO_LINK | SFGAOF.SFGAO_SHARE );
			if ( ( attributes & SFGAOF.SFGAO_LINK ) != 0 ) { return LinkOverlay; }
			if ( ( attributes & SFGAOF.SFGAO_SHARE ) != 0 ) { return ShareOverlay; }

			return NoOverlay;
		}

		#endregion
	} //end definition

} //end namespace
