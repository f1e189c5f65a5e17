#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using DragEventArgs = System.Windows.Forms.DragEventArgs;
using Message = System.Windows.Forms.Message;
using DWORD = System.IntPtr;
using LPCTSTR = System.String;
using LPTSTR = System.String;
using LPWSTR = System.String;
using LPUNKNOWN = System.IntPtr;
using LPVOID = System.UIntPtr;
using Cysaren.Shell.Com;

#endregion

namespace Cysaren.Shell
{
    /// <summary>
    /// Message ids are offsets from LVM_FIRST. For example, LVM_SETITEMSTATE is 0x1000 + 43 =
    /// 0x102B.
    /// </summary>
    enum LVM : int
    {
        LVM_FIRST = 0x1000,
        LVM_SETIMAGELIST = LVM_FIRST + 3,
        LVM_GETHEADER = LVM_FIRST + 31,
        LVM_SETITEMSTATE = LVM_FIRST + 43,
        LVM_EDITLABEL = LVM_FIRST + 23,
        LVM_EDITLABELW = LVM_FIRST + 118,
    }

    /// <summary>
    /// Sequential layout must match the native LVITEM field for field. Adding or moving a field
    /// changes the size the control reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct LVITEM
    {
        /// <summary>
        /// Only the members flagged here are read or written by the control. For example, setting
        /// only LVIF_STATE means just state and stateMask matter.
        /// </summary>
        public LVIF mask;
        public int iItem;
        public int iSubItem;
        public int state;
        /// <summary>
        /// Only the bits set here are applied from state. LVIS_SELECTED alone changes selection
        /// without touching focus.
        /// </summary>
        public LVIS stateMask;
        public string pszText;
        public int cchTextMax;
        public int iImage;
        public IntPtr lParam;
        public int iIndent;
        public int iGroupId;
        public int cColumns;
        public UIntPtr puColumns;
    }
    
    [Flags]
    enum LVIS : int
    {
        LVIS_FOCUSED = 0x0001,
        LVIS_SELECTED = 0x0002,
        LVIS_CUT = 0x0004,
        LVIS_DROPHILITED = 0x0008,
        LVIS_ACTIVATING = 0x0020,
        /// <summary>
        /// Overlay and state-image indexes are packed into these nibbles. For example, overlay
        /// index 2 is stored as 2 &lt;&lt; 8 = 0x0200.
        /// </summary>
        LVIS_OVERLAYMASK = 0x0F00,
        LVIS_STATEIMAGEMASK = 0xF000,
    }
    [Flags]
    enum LVIF : int
    {
        LVIF_TEXT = 0x0001,
        LVIF_IMAGE = 0x0002,
        LVIF_PARAM = 0x0004,
        LVIF_STATE = 0x0008,
        LVIF_INDENT = 0x0010,
        LVIF_NORECOMPUTE = 0x0800,
    }

    enum VistaConstsListView : int
    {
        LVM_FIRST = 0x1000,
        LVM_SETEXTENDEDLISTVIEWSTYLE  = LVM_FIRST + 54,
        LVS_EX_FULLROWSELECT = 0x00000020, // applies to report mode only
        LVS_EX_DOUBLEBUFFER = 0x00010000,
    }

    enum VistaConstsTreeView : int
    {
        TV_FIRST = 0x1100,
        TVM_SETEXTENDEDSTYLE = TV_FIRST + 44,
        TVM_GETEXTENDEDSTYLE = TV_FIRST + 45,
        TVM_SETAUTOSCROLLINFO = TV_FIRST + 59,
        TVS_NOHSCROLL          = 0x8000, // TVS_NOSCROLL overrides this
        TVS_EX_AUTOHSCROLL = 0x0020,
        TVS_EX_FADEINOUTEXPANDOS = 0x0040,
        /// <summary>
        /// A GetWindowLong index rather than a message. It is grouped here because the negative
        /// value reads the window style bits.
        /// </summary>
        GWL_STYLE = (-16),
    }
    
    enum VistaConstsProgressBar : int
    {
        PBS_SMOOTHREVERSE = 0x10,
        PBST_NORMAL = 0x0001,
        PBST_ERROR = 0x0002,
        PBST_PAUSED = 0x0003,
        /// <summary>
        /// WM_USER is 0x0400, so this evaluates to 0x0410.
        /// </summary>
        PBM_SETSTATE = (VistaControl.WM_USER + 16),
    }

    enum VistaConstsButtonStyle : int
    {
        BS_COMMANDLINK = 0x0000000E,
        BS_SPLITBUTTON = 0x0000000C,
        /// <summary>
        /// Button control messages start at 0x1600, so BCM_SETNOTE is 0x1609 and BCM_SETSHIELD is
        /// 0x160C.
        /// </summary>
        BCM_SETNOTE = 0x1600 + 9,
        BCM_SETSHIELD = 0x1600 + 0xC,
        BM_SETIMAGE = 0x00F7,
        ECM_FIRST = 0x1500,      // Edit control messages
        EM_SETCUEBANNER = (ECM_FIRST + 1)
    }

    [Flags]
    enum TVIF : int
    {
        TVIF_STATE = 0x0008,
        TVIF_HANDLE = 0x0010,
    }
    
    [Flags]
    enum TVIS : int
    {
        TVIS_CUT = 0x0004,
        /// <summary>
        /// Same packing as the list view: a state-image index of 1 is 1 &lt;&lt; 12 = 0x1000, and
        /// an overlay index of 1 is 1 &lt;&lt; 8 = 0x0100.
        /// </summary>
        TVIS_STATEIMAGEMASK = 0xF000,
        TVIS_OVERLAYMASK = 0x0F00,
    }

    /// <summary>
    /// Pack = 8 aligns hItem and lParam the way the native header does. pszText is an IntPtr, so
    /// any text buffer is allocated and freed by the caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack = 8)]
    struct TVITEM
    {
        public TVIF mask;
        public IntPtr hItem;
        public int state;
        public TVIS stateMask;
        public IntPtr pszText;
        public int cchTextMax;
        public int iImage;
        public int iSelectedImage;
        public int cChildren;
        public IntPtr lParam;
    }

    /// <summary>
    /// Offsets from TV_FIRST, so TVM_SETITEM is 0x1100 + 13 = 0x110D.
    /// </summary>
    enum TVM : int
    {
        TV_FIRST = 0x1100,
        TVM_SETIMAGELIST = TV_FIRST + 9,
        TVM_SELECTITEM = TV_FIRST + 11,
        TVM_SETITEM = TV_FIRST + 13,
    }

    enum TVGN : int
    {
        TVGN_DROPHILITE = 0x0008,
    }
    
    /// <summary>
    /// Values are image-list indexes for the system image list, so they are passed as-is rather
    /// than combined as flags.
    /// </summary>
    enum SHIL : int
    {
        SHIL_LARGE = 0,
        SHIL_SMALL = 1,
        SHIL_EXTRALARGE = 2,
        SHIL_SYSSMALL = 3,
        SHIL_JUMBO = 4, //SDK says unsupported
    }

    enum LVSIL : int
    {
        LVSIL_NORMAL = 0,
        LVSIL_SMALL = 1,
    }

    /// <summary>
    /// Flags combine. For example, SHGDN_INFOLDER | SHGDN_FORPARSING = 0x8001 asks for the parsing
    /// name relative to the parent folder.
    /// </summary>
    [Flags]
    enum SHGNO : int
    {
        SHGDN_NORMAL        = 0,
        SHGDN_INFOLDER      = 0x1,
        SHGDN_FOREDITING    = 0x1000,
        SHGDN_FORADDRESSBAR = 0x4000,
        SHGDN_FORPARSING    = 0x8000
    }

    /// <summary>
    /// The native STRRET begins with a type tag followed by a union. The 260-byte array covers the
    /// largest union member, so the managed size matches what the shell writes into it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct STRRET
    {
        public int uType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
        public byte[] cStr;
    }

    /// <summary>
    /// SHCNRF_NewDelivery changes how notifications are delivered to the registered window, so the
    /// message handler must match whichever mode is chosen.
    /// </summary>
    [Flags]
    enum SHCNRF : int
    {
        SHCNRF_InterruptLevel = 0x0001,
        SHCNRF_ShellLevel = 0x0002,
        SHCNRF_RecursiveInterrupt = 0x1000,
        SHCNRF_NewDelivery = 0x8000,
    }

    /// <summary>
    /// The underlying type is uint so that the 0x80000000 flag fits without an unchecked cast.
    /// </summary>
    [Flags]
    enum SHACF : uint
    {
        SHACF_DEFAULT = 0x00000000,
        SHACF_FILESYSTEM = 0x00000001,
        /// <summary>
        /// Enum members may refer to members declared after them, so this evaluates to 0x2 | 0x4 =
        /// 0x6.
        /// </summary>
        SHACF_URLALL = (SHACF_URLHISTORY | SHACF_URLMRU),
        SHACF_URLHISTORY = 0x00000002,
        SHACF_URLMRU = 0x00000004,
        SHACF_USETAB = 0x00000008,
        SHACF_FILESYS_ONLY = 0x00000010,
        SHACF_FILESYS_DIRS = 0x00000020,
        SHACF_AUTOSUGGEST_FORCE_ON = 0x10000000,
        SHACF_AUTOSUGGEST_FORCE_OFF = 0x20000000,
        SHACF_AUTOAPPEND_FORCE_ON = 0x40000000,
        SHACF_AUTOAPPEND_FORCE_OFF = 0x80000000,
    }

    /// <summary>
    /// The flags form masks. For example, SFGAO_CAPABILITYMASK 0x177 is the OR of the seven
    /// capability bits above it, so testing against it asks whether any of them is set.
    /// </summary>
    [Flags]
    public enum SFGAOF : int
    {
        SFGAO_CANCOPY = 0x00000001, // can be copied
        SFGAO_CANMOVE = 0x00000002,
        SFGAO_CANLINK = 0x00000004,
        SFGAO_STORAGE = 0x00000008,
        SFGAO_CANRENAME = 0x00000010,
        SFGAO_CANDELETE = 0x00000020,
        SFGAO_HASPROPSHEET = 0x00000040,
        SFGAO_DROPTARGET = 0x00000100, // can take a drop
        SFGAO_CAPABILITYMASK = 0x00000177,

        SFGAO_ENCRYPTED = 0x00002000,   
        SFGAO_ISSLOW = 0x00004000,
        SFGAO_GHOSTED = 0x00008000, // appears dimmed
        SFGAO_LINK = 0x00010000, // is a shortcut
        SFGAO_SHARE = 0x00020000, // shared
        SFGAO_READONLY = 0x00040000,
        SFGAO_HIDDEN = 0x00080000,
        SFGAO_DISPLAYATTRMASK = 0x000FC000,

        SFGAO_FILESYSANCESTOR = 0x10000000, // is a folder/ a parent of something in FileSystem
        SFGAO_FOLDER = 0x20000000,
        SFGAO_FILESYSTEM = 0x40000000,
        /// <summary>
        /// The top bit makes this value negative as an int, which is why it needs the unchecked
        /// cast.
        /// </summary>
        SFGAO_HASSUBFOLDER = unchecked((int)0x80000000),

        SFGAO_VALIDATE = 0x01000000,
        SFGAO_REMOVABLE = 0x02000000,
        SFGAO_COMPRESSED = 0x04000000,

        SFGAO_BROWSABLE = 0x8000000,
        SFGAO_NONENUMERATED = 0x00100000,
        SFGAO_NEWCONTENT = 0x00200000,

        SFGAO_CANMONIKER = 0x400000,
        SFGAO_HASSTORAGE = 0x400000,
        SFGAO_STREAM = 0x400000,
        SFGAO_STORAGEANCESTOR = 0x800000,
        SFGAO_STORAGECAPMASK = 0x70C50008,
    }

    [Flags]
    enum RESOURCEDISPLAYTYPE : int
    {
        RESOURCEDISPLAYTYPE_GENERIC = 0,
        RESOURCEDISPLAYTYPE_DOMAIN = 1,
        RESOURCEDISPLAYTYPE_SERVER = 2,
    }

    /// <summary>
    /// String fields marshal as pointers to strings. The layout must stay in native order, with the
    /// four DWORDs first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct NETRESOURCE
    {
        // https://msdn.microsoft.com/en-us/library/aa385353(v=vs.85).aspx
        public int dwScope; // DWORD
        public int dwType; // DWORD
        public RESOURCEDISPLAYTYPE dwDisplayType; // DWORD
        public int dwUsage; // DWORD
        public LPTSTR LocalName;
        public LPTSTR RemoteName;
        public LPTSTR Comment;
        public LPTSTR Provider;
    }

    /// <summary>
    /// ERROR_MORE_DATA means the supplied buffer was too small. The call can be retried with a
    /// larger one.
    /// </summary>
    public enum WNetGetConnectionResultCodes : int
    {
        NO_ERROR = 0,

        // https://msdn.microsoft.com/en-us/library/windows/desktop/aa385511(v=vs.85).aspx
        ERROR_BAD_DEVICE = 1200,
        ERROR_CONNECTION_UNAVAIL = 1201,
        ERROR_EXTENDED_ERROR = 1208,
        ERROR_MORE_DATA = 234,
        ERROR_NOT_SUPPORTED = 0x32,
        ERROR_NO_NET_OR_BAD_PATH = 1203,
        ERROR_NO_NETWORK = 1222,
        ERROR_NOT_CONNECTED = 2250,
    }

    /// <summary>
    /// These ids index string resources inside shell32.dll. They are only meaningful when loaded
    /// from that module.
    /// </summary>
    enum RES_ID_SHELL32 : uint
    {
        UNAVAILABLE_ACCESS = 6156,
        IN_FOLDER = 8977,
    }

    /// <summary>
    /// Managed abstraction implemented by this component; it is not a COM interface and has no
    /// vtable constraints.
    /// </summary>
    public interface IShellItem
    {
        string FullPath { get; }

		bool Rename(string p_NewName);
		bool CreateFolder(string p_NewFolder);

        bool Cut { get; set; }

        int OverlayImage { get; set; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7D688A70-C613-11D0-999B-00C04FD655E1")]
    interface IShellIconOverlay
    {
        /// <summary>
        /// Both methods return the raw HRESULT. A failure code leaves the out index unusable, so
        /// check it first.
        /// </summary>
        [PreserveSig()]
        int GetOverlayIndex(IntPtr pidlItem, out int pIndex);

        [PreserveSig()]
        int GetOverlayIconIndex(IntPtr pidlItem, out int pIconIndex);
    }

    /// <summary>
    /// Unlike the other interfaces here, the void methods marked PreserveSig discard their HRESULT
    /// entirely, so a failure is only visible through the out values.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe")]
    interface IShellItemNative
    {
        [PreserveSig()]
        int BindToHandler(
            IntPtr pbc,
            ref Guid bhid,
            ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out object ppv);

        [PreserveSig()]
        void GetParent(out IShellItemNative ppsi);

        [PreserveSig()]
        void GetDisplayName(uint sigdnName, out IntPtr ppszName);

        [PreserveSig()]
        void GetAttributes(uint sfgaoMask, out uint psfgaoAttribs);

        [PreserveSig()]
        void Compare(IShellItemNative psi, uint hint, out int piOrder);
    }

    /// <summary>
    /// The order QueryInterface, AddRef, Release matches the first three vtable slots that every
    /// COM interface shares.
    /// </summary>
    [ComImport]
    [Guid("00000000-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IUnknown
    {
        [PreserveSig()]
        IntPtr QueryInterface(ref Guid riid, ref IntPtr pVoid);

        [PreserveSig()]
        IntPtr AddRef();

        [PreserveSig()]
        IntPtr Release();
    }
}

namespace Cysaren.Shell.Com
{
    /// <summary>
    /// Passed to the shell as two consecutive 32-bit values. ViewMode takes a FolderViewMode value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FolderSettings
    {
        public uint ViewMode; // View mode (FOLDERVIEWMODE values)
        public uint FolderFlags; // View options (FOLDERFLAGS bits)
    }

    public enum FolderViewMode : uint
    {
        Icon = 1, // Forces FVM_ICON view for the folder
        SmallIcon = 2, // FVM_SMALLICON
        List = 3, // FVM_LIST
        Details = 4, // FVM_DETAILS
        Thumbnail = 5, // FVM_THUMBNAIL
        Tile = 6
    }

    enum CDB2GVF : int
    {
        SHOWALLFILES = 0x00000001, 
    }

    enum CDB2N_CONTEXTMENU : int
    {
        DONE = 0x00000001,
        START = 0x00000002,
    }
}

namespace Cysaren.Shell
{
    [ComImport,
    // XP SP2+        
    Guid("e35b4b2e-00da-4bc1-9f13-38bc11f5d417"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    ]
    interface IThumbnailHandlerFactory
    {
        /// <summary>
        /// With PreserveSig the HRESULT comes back as the return value instead of being thrown, so
        /// callers must check it before using ppv.
        /// </summary>
        [PreserveSig]
        int GetThumbnailHandler(
            IntPtr pidlChild,
            IntPtr iBindCtx,
            ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)]
            out object ppv);
    }

    /// <summary>
    /// COM calls through this interface by vtable slot, so members must stay in exactly this
    /// declaration order. Inserting, removing or reordering any of them, including F3, shifts every
    /// later call onto the wrong native method.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("93F2F68C-1D1B-11D3-A30E-00C04F79ABD1")]
    interface IShellFolder2 : IShellFolder
    {

        // Translates a file object's or folder's display name into an item 
        // identifier list.
        // Return value: error code, if any
        [PreserveSig()]
        int ParseDisplayName(
            IntPtr hwnd,
            IntPtr pbc,
            [MarshalAs(UnmanagedType.LPWStr), In]
            string pszDisplayName,
            out UInt32 pchEaten,
            out IntPtr ppidl,
            ref uint pdwAttributes);

        // Allows a client to determine the contents of a folder by creating an item 
        // identifier enumeration object and returning its IEnumIDList interface.
        // Return value: error code, if any
        [PreserveSig()]
        int EnumObjects(
            uint hwnd,
            SHCONTF grfFlags,
            out IEnumIDList ppenumIDList);

        // Retrieves an IShellFolder object for a subfolder.
        // Return value: error code, if any
        [PreserveSig()]
        int BindToObject(
            IntPtr pidl,
            IntPtr pbc,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            out IShellFolder ppv);

        [PreserveSig()]
        UInt32 BindToStorage(
            IntPtr pidl, IntPtr pbc,
            [In] ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out object ppv);

        // Determines the relative order of two file objects or folders, given their 
        // item identifier lists. Return value: If this method is successful, the 
        // CODE field of the HRESULT contains one of the following values (the code 
        // can be retrived using the helper function GetHResultCode): 
        //      Negative A negative return value indicates that the first item should precede 
        //      the second (pidl1 < pidl2). 
        //      Positive A positive return value indicates that the first item should follow 
        //      the second (pidl1 > pidl2). 
        //      Zero A return value of zero indicates that the two items are the same 
        //      (pidl1 = pidl2). 
        [PreserveSig()]
        int CompareIDs(
            Int32 lParam,
            IntPtr pidl1,
            IntPtr pidl2);

        // Requests a view object of type IShellView.
        // Return value: error code, if any
        [PreserveSig()]
        UInt32 CreateViewObject(
            IntPtr hwndOwner,
            [In] ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out object ppv);

        // Retrieves the attributes of one or more file objects or subfolders. 
        // Return value: error code, if any
        [PreserveSig()]
        int GetAttributesOf(
            int cidl,
            ref IntPtr apidl,
            ref SFGAOF rgfInOut);

        // Retrieves an OLE interface that can be used to carry out actions on the 
        // specified file objects or folders.
        // Return value: error code, if any
        [PreserveSig()]
        int GetUIObjectOf(
            uint hwndOwner,
            int cidl,
            [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] 
            IntPtr[] apidl,
            [In] ref Guid riid,
            uint rgfReserved,
            [MarshalAs(UnmanagedType.Interface)] out object ppv);

        // Retrieves the display name for the specified file object or subfolder.
        // Return value: error code, if any
        [PreserveSig()]
        int GetDisplayNameOf(
            IntPtr pidl,
            SHGNO uFlags,
            out STRRET pName);

        // Sets the display name of a file object or subfolder, changing the item 
        // identifier in the process.
        // Return value: error code, if any
        [PreserveSig()]
        UInt32 SetNameOf(
            IntPtr hwnd,
            IntPtr pidl,
            [In, MarshalAs(UnmanagedType.LPWStr)] string pszName,
            SHGNO uFlags,
            out IntPtr ppidlOut);

        // Gets an identifier that can be used to invoke the Windows Search engine 
        // (WSE) with the specified folder. 
        // Return value: if the method succeeds, S_OK. Otherwise, an error code
        [PreserveSig()]
        int GetDefaultSearchGUID(ref System.Guid lpGUID);

        // Retrieves an enumerator object that can be used to search the Shell 
        // namespace. This method is not currently implemented.
        // Return value: error code. always E_NOTIMPL.
        [PreserveSig()]
        int EnumSearches(IntPtr pEnum);

        //    *****************************************************************************************
        // The following methods are part of the Explorer/Desktop interface  
        //    hardcoded implementations of the desktop know nothing of these methods and return E_NOTIMPL
        //    xp explorer assumes that the folder columns are defined by older default implementation
        //    and enumerates them manually, vista explorer however works otherwise and queries the list  
        //    from the folder and is confused when this method is not implemented.
        //    *****************************************************************************************

        // Gets the default display column for the folder. 
        // Return value: error code
        [PreserveSig()]
        int GetDefaultColumn(
            int dwReserved, // must be 0
            ref uint pSort,
            ref uint pDisplay);

        [PreserveSig()]
        int GetDefaultColumnState(
            [In] int iColumn,
            out SHCOLSTATE pcsFlags);

        /// <summary>
        /// Holds the vtable slot of GetDetailsEx so GetDetailsOf lands on the right slot.
        /// </summary>
        [PreserveSig()]
        void F3();


        // Gets detailed information about the specified item's column heading or about a 
        // particular field in the item itself
        [PreserveSig()]
        int GetDetailsOf(IntPtr pidl, int iColumn, out ShellDetails sd);

    }

    enum SHGDFIL : int
    {
        SHGDFIL_FINDDATA = 1,
        SHGDFIL_NETRESOURCE = 2,
    }

    /// <summary>Notification event codes.</summary>
    [Flags]
    public enum NotificationEvents : int
    {
        AssociationChange = 0x08000000,
        AttributesChange = 0x00000800,
        FileChange = 0x00002000,
        FileCreate = 0x00000002,
        FileDelete = 0x00000004,
        FileRename = 0x00000001,
        DriveAdd = 0x00000100,
        DriveRemove = 0x00000080,
        ShellDriveAdd = 0x00010000,// SHCNE_DRIVEADDGUI
        DriveSpaceChange = 0x00040000,// SHCNE_FREESPACE
        MediaInsert = 0x00000020,
        MediaRemove = 0x00000040,
        FolderCreate = 0x00000008// It's also FolderCreated
        ,
        FolderDelete = 0x00000010,// It's also FolderRemoved

        FolderRename = 0x00020000,

        FolderUpdate = 0x00001000,
        NetShare = 0x00000200,
        NetUnshare = 0x00000400,
        ServerDisconnect = 0x00004000,
        ImageListChange = 0x00008000,
        Unknown = int.MaxValue
    }
}

namespace Cysaren.Shell
{
    [StructLayout(LayoutKind.Sequential)]
    struct SIZE
    {
        public int cx;
        public int cy;
    }

    /// <summary>
    /// STRRET is embedded by value, so this layout depends on STRRET keeping its fixed 260-byte
    /// tail.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct ShellDetails
    {
        public int fmt;
        public int cxChar;
        public STRRET str;
    }

    /// <summary>
    /// The numeric values line up with SHIL_LARGE and SHIL_SMALL, so those two can be cast across.
    /// </summary>
    public enum SystemImageListSize : int
    {
        LargeIcons = 0x0,
        SmallIcons = 0x1,
        OverlayIcons = 0x2,
    }

    /// <summary>
    /// Single-bit values so that several operations can be combined in one value.
    /// </summary>
    [Flags]
    public enum ShellOperation
    {
		Copy = 0x1,
		Move = 0x2,
        Drag = 0x4,
        Drop = 0x8,
		Cut = 0x10,
		Paste = 0x20,
        Delete = 0x40,
        Remove = 0x80,
        Add = 0x100,
        Rename = 0x200,
    }

    enum WTS_ALPHATYPE : uint
    {
        WTSAT_UNKNOWN = 0,
        WTSAT_RGB = 1,
        WTSAT_ARGB = 2,
    }

    /// <summary>
    /// These are CSIDL numbers passed straight to the shell. Renumbering any of them selects a
    /// different folder. Unknown is 0xFFFF, so that value cannot collide with one of the listed
    /// ids.
    /// </summary>
    public enum ShellFolder : int
    {
        AdminTools = 0x00030,
        AltStartup = 0x0001D,
        AppData = 0x0001A,
        BitBucket = 0x0000A,
        CDBurnArea = 0x0003B,
        CommonAdminTools = 0x0002F,
        CommonAltStartup = 0x0001E,
        CommonAppData = 0x00023,
        CommonDesktopDirectory = 0x00019,
        CommonDocuments = 0x0002E,
        CommonFavorites = 0x0001F,
        CommonMusic = 0x00035,
        CommonOEMLinks    = 0x0003A,
        CommonPictures = 0x00036,
        CommonPrograms = 0x00017,
        CommonStartmenu = 0x00016,
        CommonStartup = 0x00018,
        CommonTemplates = 0x0002D,
        CommonVideo = 0x00037,
        ComputersNearMe = 0x0003D,
        Connections = 0x00031,
        Controls = 0x00003,
        Cookies = 0x00021,
        Desktop = 0x00000,
        DesktopDirectory = 0x00010,
        Drives = 0x00011,
        Favorites = 0x00006,
        Fonts = 0x00014,
        History = 0x00022,
        Internet = 0x00001,
        InternetCache = 0x00020,
        LocalAppData = 0x0001C,
        MyMusic = 0x0000D,
        MyPictures = 0x00027,
        MyVideo = 0x0000E,
        Nethood = 0x00013,
        Network = 0x00012,
        Personal = 0x00005,
        Printers = 0x00004,
        Printhood = 0x0001B,
        Profile = 0x00028,
        ProgramFiles = 0x00026,
        ProgramFilesCommon = 0x0002B,
        ProgramFilesCommonX86 = 0x0002C,
        ProgramFilesX86 = 0x0002A,
        Programs = 0x00002,
        Recent = 0x00008,
        Resources = 0x00038,
        ResourcesLocalized = 0x00039,
        SendTo = 0x00009,
        Startmenu = 0x0000B,
        Startup = 0x00007,
        System = 0x00025,
        SystemX86 = 0x00029,
        Templates = 0x00015,
        Windows = 0x00024,
        Unknown = 0xFFFF,
    }
}

namespace Cysaren.Shell
{
    [Flags]
    enum SHCONTF : int
    {
        SHCONTF_FOLDERS = 0x0020,
        SHCONTF_NONFOLDERS = 0x0040,
        SHCONTF_INCLUDEHIDDEN = 0x0080,
    }

    [Flags]
    enum SHCOLSTATE : int
    {
        SHCOLSTATE_ONBYDEFAULT = 0x0010,
        SHCOLSTATE_HIDDEN = 0x0100,
    }

    [Flags]
    enum SHGFI : int
    {
        SHGFI_LARGEICON = 0x0000,
        SHGFI_SMALLICON = 0x0001,
        SHGFI_OPENICON = 0x0002,
        SHGFI_PIDL = 0x0008,
        SHGFI_USEFILEATTRIBUTES = 0x0010,
        SHGFI_DISPLAYNAME = 0x0200,
        SHGFI_SYSICONINDEX = 0x4000,
    }

    /// <summary>
    /// szDisplayName and szTypeName are fixed Unicode buffers, so the struct is passed to
    /// SHGetFileInfoW.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct WIN32_FIND_DATA
    {
        public uint dwFileAttributes;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string cFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string cAlternateFileName;
    }

    [Flags]
    enum CMF : int
    {
        CMF_DEFAULTONLY = 0x0001,
        CMF_EXPLORE = 0x0004,
        CMF_CANRENAME = 0x0010,
        CMF_EXTENDEDVERBS = 0x0100,
    }

    /// <summary>
    /// The callers assign ints to lpVerb and hIcon. In a 64-bit process the padding before the
    /// next pointer keeps every later field at its native offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct CMINVOKECOMMANDINFO
    {
        public int cbSize;
        public int fMask;
        public IntPtr hwnd;
        public int lpVerb;
        public string lpParameters;
        public string lpDirectory;
        public int nShow;
        public int dwHotKey;
        public int hIcon;
    }

    enum GCS : int
    {
        GCS_VERBW = 0x0004,
    }

    enum EIEIPRIORITY : int
    {
        IEI_PRIORITY_MIN = 0,
        IEI_PRIORITY_MAX = 0x7FFFFFFF,
    }

    [Flags]
    enum EIEIFLAG : int
    {
        IEIFLAG_SCREEN = 0x0020,
        IEIFLAG_QUALITY = 0x0200,
    }

    /// <summary>
    /// The event bits are those of NotificationEvents, which is cast to this type.
    /// </summary>
    [Flags]
    enum SHCNE : int
    {
        SHCNE_ALLEVENTS = 0x7FFFFFFF,
    }

    enum SHCNF : int
    {
        SHCNF_PATHW = 0x0005,
    }

    [StructLayout(LayoutKind.Sequential)]
    struct SHChangeNotifyEntry
    {
        public IntPtr pIdl;
        [MarshalAs(UnmanagedType.Bool)]
        public bool Recursively;
    }

    /// <summary>
    /// HDI_* values go into mask and HDF_* values into fmt.
    /// </summary>
    [Flags]
    enum HDIFLAGS : int
    {
        HDI_FORMAT = 0x0004,
        HDF_SORTDOWN = 0x0200,
        HDF_SORTUP = 0x0400,
        HDF_BITMAP_ON_RIGHT = 0x1000,
    }

    [StructLayout(LayoutKind.Sequential)]
    struct HDITEM
    {
        public HDIFLAGS mask;
        public int cxy;
        public IntPtr pszText;
        public IntPtr hbm;
        public int cchTextMax;
        public HDIFLAGS fmt;
        public IntPtr lParam;
        public int iImage;
        public int iOrder;
        public uint type;
        public IntPtr pvFilter;
        public uint state;
    }

    enum HDM : int
    {
        HDM_FIRST = 0x1200,
        HDM_GETITEM = HDM_FIRST + 11,
        HDM_SETITEM = HDM_FIRST + 12,
    }

    [Flags]
    enum ErrorModes : int
    {
        FailCriticalErrors = 0x0001,
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E6-0000-0000-C000-000000000046")]
    interface IShellFolder
    {
        [PreserveSig()]
        int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName,
            out uint pchEaten, out IntPtr ppidl, ref SFGAOF pdwAttributes);

        [PreserveSig()]
        int EnumObjects(IntPtr hwnd, SHCONTF grfFlags, out IEnumIDList ppenumIDList);

        [PreserveSig()]
        int BindToObject(IntPtr pidl, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IShellFolder ppv);

        [PreserveSig()]
        int BindToStorage(IntPtr pidl, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);

        [PreserveSig()]
        int CompareIDs(int lParam, IntPtr pidl1, IntPtr pidl2);

        [PreserveSig()]
        int CreateViewObject(IntPtr hwndOwner, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);

        [PreserveSig()]
        int GetAttributesOf(int cidl, ref IntPtr apidl, ref SFGAOF rgfInOut);

        [PreserveSig()]
        int GetUIObjectOf(IntPtr hwndOwner, int cidl, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] IntPtr[] apidl,
            ref Guid riid, int rgfReserved, [MarshalAs(UnmanagedType.Interface)] out object ppv);

        [PreserveSig()]
        int GetDisplayNameOf(IntPtr pidl, SHGNO uFlags, out STRRET pName);

        [PreserveSig()]
        int SetNameOf(IntPtr hwnd, IntPtr pidl, [MarshalAs(UnmanagedType.LPWStr)] string pszName, SHGNO uFlags, out IntPtr ppidlOut);
    }

    /// <summary>
    /// Only the first slot, Next, is declared; the later slots are never called.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214F2-0000-0000-C000-000000000046")]
    interface IEnumIDList
    {
        [PreserveSig()]
        int Next(int celt, out IntPtr rgelt, out ulong pceltFetched);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E4-0000-0000-C000-000000000046")]
    interface IContextMenu
    {
        [PreserveSig()]
        int QueryContextMenu(IntPtr hmenu, int iMenu, int idCmdFirst, int idCmdLast, CMF uFlags);

        [PreserveSig()]
        int InvokeCommand(ref CMINVOKECOMMANDINFO pici);

        [PreserveSig()]
        int GetCommandString(int idCmd, GCS uType, int pReserved, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMax);
    }

    /// <summary>
    /// COM interop does not carry the base interface's slots over, so the three IContextMenu
    /// methods are declared again in front of HandleMenuMsg.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214F4-0000-0000-C000-000000000046")]
    interface IContextMenu2 : IContextMenu
    {
        [PreserveSig()]
        new int QueryContextMenu(IntPtr hmenu, int iMenu, int idCmdFirst, int idCmdLast, CMF uFlags);

        [PreserveSig()]
        new int InvokeCommand(ref CMINVOKECOMMANDINFO pici);

        [PreserveSig()]
        new int GetCommandString(int idCmd, GCS uType, int pReserved, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMax);

        [PreserveSig()]
        int HandleMenuMsg(int uMsg, int wParam, int lParam);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("BB2E617C-0920-11D1-9A0B-00C04FC2D6C1")]
    interface IExtractImage
    {
        [PreserveSig()]
        int GetLocation([MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszPathBuffer, int cch, ref int pdwPriority,
            ref SIZE prgSize, int dwRecClrDepth, ref int pdwFlags);

        [PreserveSig()]
        int Extract(out IntPtr phBmpThumbnail);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E357FCCD-A995-4576-B01F-234630154E96")]
    interface IThumbnailProvider
    {
        [PreserveSig()]
        int GetThumbnail(uint cx, out IntPtr phbmp, out WTS_ALPHATYPE pdwAlpha);
    }

    /// <summary>
    /// The tip is allocated by the shell with CoTaskMemAlloc, which the marshaller frees.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00021500-0000-0000-C000-000000000046")]
    interface IQueryInfo
    {
        [PreserveSig()]
        int GetInfoTip(int dwFlags, [MarshalAs(UnmanagedType.LPWStr)] ref string ppwszTip);

        [PreserveSig()]
        int GetInfoFlags(out int pdwFlags);
    }

    /// <summary>
    /// The OLE IDropTarget of a shell object, named apart from the Windows Forms interface.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000122-0000-0000-C000-000000000046")]
    interface IOleDropTarget
    {
        [PreserveSig()]
        int DragEnter(System.Runtime.InteropServices.ComTypes.IDataObject pDataObj, int grfKeyState, POINTL pt, ref int pdwEffect);

        [PreserveSig()]
        int DragOver(int grfKeyState, POINTL pt, ref int pdwEffect);

        [PreserveSig()]
        int DragLeave();

        [PreserveSig()]
        int Drop(System.Runtime.InteropServices.ComTypes.IDataObject pDataObj, int grfKeyState, POINTL pt, ref int pdwEffect);
    }

    /// <summary>
    /// Only the first slot, GetPath, is declared; the later slots are never called.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214F9-0000-0000-C000-000000000046")]
    interface IShellLinkW
    {
        [PreserveSig()]
        int GetPath([MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cch, out WIN32_FIND_DATA pfd, int fFlags);
    }

    [ComImport]
    [Guid("00021401-0000-0000-C000-000000000046")]
    class ShellLink
    {
    }
}
