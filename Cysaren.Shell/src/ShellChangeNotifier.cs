/*
 * Registers with the Windows shell through SHChangeNotifyRegister for changes under an item id
 * list and under each path in Directories, using a callback form's window as the message target.
 * The shell posts the notification message to that window and the form passes it to HandleMessage.
 * HandleMessage decodes the event and item id lists, drops quick repeats, and raises Change and
 * ChangePIDL. Enabled drives Start and Stop, and Directories' Changing and Changed events stop and
 * then restart the registrations. Each path's registration handle is kept as that entry's object,
 * with null meaning not registered.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.SafeHandles;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Cysaren.Shell
{
    /// <summary>
    /// Recursive and EventFilter are read only at registration, so changes to them take effect at
    /// the next Start, for example through Restart.
    /// </summary>
    [Description("Use this component to get information about changes in the file system (copy, move or delete operations) and other changes relevant for shell operations. The Directory property decides which part of the shell namespace will be watched for changes."), DefaultEvent("Change"), ToolboxBitmap(typeof(Resfinder), "Cysaren.Shell.Resources.CysarenShellChangeNotifier16.gif")]
    public class ShellChangeNotifier : Component
    {
        // Fields
        internal const int CYSAREN_SHELL_NOTIFICATION_MESSAGE = 0x7db;

        /// <summary>
        /// Its window handle is what the shell notifies, so it must outlive every registration.
        /// </summary>
        private ChangeNotifierCallBackForm m_CallBackForm;
        /// <summary>
        /// Set while Change and ChangePIDL handlers run; a notification arriving meanwhile updates
        /// the repeat filter but raises nothing.
        /// </summary>
        private bool m_InCall;

        private bool m_Recursive = true;
        private bool m_Enabled;

        /// <summary>
        /// True between a Start and the next Stop; Stop and Restart do nothing while it is false.
        /// </summary>
        private bool m_Started;
        /// <summary>
        /// Set while this class edits m_Directories itself, so DirectoriesChanged ignores those
        /// edits instead of restarting in the middle of Start or Stop.
        /// </summary>
        private bool m_IgnoreDirectoriesChanges;

        /// <summary>
        /// Handle for the m_ItemIdList registration; 0 when there is none.
        /// </summary>
        private uint m_PIDLNotifyHandle;
        private ItemIdList m_ItemIdList;

        /// <summary>
        /// Last event, first item id list and tick count seen, which HandleMessage uses to drop a
        /// repeat within 2500 ms.
        /// </summary>
        private NotificationEvents PrevEvent;
        private ItemIdList PrevPidl1;
        private int PrevTickCount;

        /// <summary>
        /// Each entry's object holds its boxed registration handle, or null when it is
        /// unregistered.
        /// </summary>
        private PathCollection m_Directories = new PathCollection();

        private const NotificationEvents NotificationEventsDefaultValue = 
            (NotificationEvents.AssociationChange|NotificationEvents.AttributesChange|NotificationEvents.FileChange
                |NotificationEvents.FileCreate|NotificationEvents.FileDelete|NotificationEvents.FileRename
                |NotificationEvents.DriveAdd|NotificationEvents.DriveRemove|NotificationEvents.ShellDriveAdd
                |NotificationEvents.DriveSpaceChange|NotificationEvents.MediaInsert|NotificationEvents.MediaRemove
                |NotificationEvents.FolderCreate|NotificationEvents.FolderDelete|NotificationEvents.FolderRename
                |NotificationEvents.FolderUpdate|NotificationEvents.NetShare|NotificationEvents.NetUnshare
                |NotificationEvents.ServerDisconnect|NotificationEvents.ImageListChange);

        /// <summary>
        /// Passed to the shell as the event mask at registration.
        /// </summary>
        private NotificationEvents m_EventFilter = NotificationEventsDefaultValue;


        private event EventHandler<ChangeNotificationPidlEventArgs> ChangePIDLEvent;

        private event EventHandler<ChangeNotificationEventArgs> ChangeEvent;


        // Constructor

        public ShellChangeNotifier() 
        {
            // DesignMode reads false until the component is sited, so here the form is created and
            // Enabled is set to false, leaving the notifier stopped until it is enabled.
            if (!DesignMode)
            {
                m_CallBackForm = new ChangeNotifierCallBackForm(this);
            }
            m_Directories.Change += DirectoriesChanged;
            m_Directories.Changing += DirectoriesChanging;
            Enabled = DesignMode;
        }

        // Methods

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Disabling first deregisters everything while the callback form still exists.
                Enabled = false;
                if (PrevPidl1 != null)
                {
                    PrevPidl1.Dispose();
                }
                if (disposing)
                {
                    if (m_CallBackForm != null)
                    {
                        m_CallBackForm.Dispose();
                    }
                    m_CallBackForm = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        internal void DirectoriesChanging(object o, EventArgs e)
        {
            // Registrations are released before the list changes, so none stays tied to an entry
            // that disappears.
            Stop();
        }

        internal void DirectoriesChanged(object o, EventArgs e)
        {
            if (m_IgnoreDirectoriesChanges)
            {
                return;
            }
            // Once a real path is added, the empty placeholder that Start puts first is removed;
            // the guard flag keeps this deletion from re-entering DirectoriesChanged.
            if ((m_Directories.Count > 1) && string.IsNullOrEmpty(m_Directories[0]))
            {
                try
                {
                    m_IgnoreDirectoriesChanges = true;
                    m_Directories.Delete(0);
                }
                finally
                {
                    m_IgnoreDirectoriesChanges = false;
                }
            }
            // Start registers only entries whose object is null, which after the Stop from
            // DirectoriesChanging is all of them.
            if (Enabled)
            {
                Start();
            }
        }

        /// <summary>
        /// Returns 0, meaning no registration, for an invalid id list, in design mode or while
        /// disabled; ShellNotifyUnregister skips 0.
        /// </summary>
        protected uint ShellNotifyRegister(ItemIdList IdList, bool WatchSubTree)
        {
            if (IdList == null)
            {
                throw new ArgumentNullException("IdList");
            }
            if (IdList.IsInvalid)
            {
                return 0;
            }
            if (DesignMode || !Enabled)
            {
                return 0;
            }

            SHChangeNotifyEntry RegistrationEntry;
            RegistrationEntry.pIdl = IdList.Win32Ptr;
            RegistrationEntry.Recursively = WatchSubTree;

            // The filter is cast bit for bit to the shell's event mask.
            SHCNE EventFilter = (SHCNE)this.EventFilter;
            // Both interrupt-level and shell-level sources are requested; a subtree watch also
            // asks for recursive interrupt notifications.
            SHCNRF NotifyFilter = SHCNRF.SHCNRF_InterruptLevel | SHCNRF.SHCNRF_ShellLevel;
            if (WatchSubTree)
            {
                NotifyFilter |= SHCNRF.SHCNRF_RecursiveInterrupt;
            }

            // One entry is registered per call, and the shell posts the notification message to
            // the callback form's window.
            return ShellApi.SHChangeNotifyRegister(m_CallBackForm.Handle, 
                                                            NotifyFilter, EventFilter, 
                                                            CYSAREN_SHELL_NOTIFICATION_MESSAGE, 1, 
                                                            ref RegistrationEntry);
        }

        protected static void ShellNotifyUnregister(uint NotifyHandle)
        {
            if (NotifyHandle != 0)
            {
                ShellApi.SHChangeNotifyDeregister(NotifyHandle);
            }
        }

        /// <summary>
        /// Registers the id list if one is set and every directory entry not yet registered,
        /// storing each handle in its entry.
        /// </summary>
        protected void Start()
        {
            if (!Enabled || DesignMode)
            {
                return;
            }
            try
            {
                m_IgnoreDirectoriesChanges = true;

                // With nothing to watch, an empty path is added as a placeholder and recursion is
                // forced on; DirectoriesChanged and the PIDL setter remove the placeholder again.
                if ((m_Directories.Count == 0) && (m_ItemIdList == null))
                {
                    m_Directories.Add("");
                    m_Recursive = true;
                }
                if (m_ItemIdList != null)
                {
                    m_PIDLNotifyHandle = ShellNotifyRegister(m_ItemIdList, Recursive);
                }
                for (int i = 0; i <= (m_Directories.Count - 1); i++)
                {
                    if (m_Directories.Objects(i) == null)
                    {
                        // The handle, 0 if the shell refused the registration, is boxed into the
                        // entry, so Stop sees a non-null object and deregisters it.
                        m_Directories.Update(i, 
                                   ShellNotifyRegister(new ItemIdList(m_Directories[i]), Recursive));
                    }
                }
            }
            finally
            {
                m_IgnoreDirectoriesChanges = false;
            }
            m_Started = true;
        }

        /// <summary>
        /// Deregisters everything and sets every entry's object back to null, so the next Start
        /// registers all of them again.
        /// </summary>
        protected void Stop()
        {
            if (!m_Started)
            {
                return;
            }
            m_Started = false;
            try
            {
                ShellNotifyUnregister(m_PIDLNotifyHandle);
                m_PIDLNotifyHandle = 0;
                m_IgnoreDirectoriesChanges = true;

                for (int i = 0; i <= (m_Directories.Count - 1); i++)
                {
                    if (m_Directories.Objects(i) != null)
                    {
                        // The cast works because Start stores the handle as a boxed uint.
                        ShellNotifyUnregister((uint)m_Directories.Objects(i));
                    }
                    m_Directories.Update(i, null);
                }
            }
            finally
            {
                m_IgnoreDirectoriesChanges = false;
            }
        }

        protected void OnChange(NotificationEvents Event, string Path1, string Path2)
        {
            if (ChangeEvent != null)
            {
                ChangeEvent(this, new ChangeNotificationEventArgs(Event, Path1, Path2));
            }
        }

        protected void OnChangePIDL(NotificationEvents Event, ItemIdList Pidl1, ItemIdList Pild2)
        {
            if (ChangePIDLEvent != null)
            {
                ChangePIDLEvent(this, new ChangeNotificationPidlEventArgs(Event, Pidl1, Pild2));
            }
        }

        private struct PidlList
        {
            public IntPtr pidl1;
            public IntPtr pidl2;            
        }

        internal void HandleMessage(ref Message message)
        {
            // LParam carries the event code and WParam points to a pair of item id list pointers,
            // which are copied into PidlList.
            NotificationEvents Event = (NotificationEvents)message.LParam.ToInt32();
            PidlList pidls = new PidlList();
            pidls = (PidlList)Marshal.PtrToStructure(message.WParam, pidls.GetType());

            // A repeat of the previous event on the same first item within 2500 ms of the last one
            // is dropped; association and image list changes are always passed through.
            if (((Event & (NotificationEvents.AssociationChange | NotificationEvents.ImageListChange)) == 0) &&
                (PrevEvent == Event) &&
                (ShellApi.Desktop.CompareIDs(0, pidls.pidl1, PrevPidl1.Win32Ptr) == 0) &&
                ((Environment.TickCount - PrevTickCount) < 2500))
            {
                return;
            }
            ItemIdList Pidl1 = new ItemIdList(pidls.pidl1);
            // A missing second item leaves Pidl2 null and Path2 empty.
            ItemIdList Pidl2 = (pidls.pidl2 == IntPtr.Zero) ? null : new ItemIdList(pidls.pidl2);

            string Path1 = "";
            string Path2 = "";

            switch (Event) 
            {
                case NotificationEvents.AssociationChange:
                    break;

                case NotificationEvents.ImageListChange:
                    // For image list changes, Path1 holds the integer value of the second pointer
                    // as invariant-culture text, not a path. ChangePIDL still reports Pidl1's
                    // path, so the two events differ here and for association changes, where
                    // Change gets empty paths.
                    Path1 = ((int)pidls.pidl2).ToString(CultureInfo.InvariantCulture);
                    break;
                
                default:
                    Path1 = Pidl1.Path;
                    if (Pidl2 != null)
                    {
                        Path2 = Pidl2.Path;
                    }
                    break;
            }
            // The repeat filter is updated before the handlers run, so even notifications
            // suppressed by m_InCall count as seen.
            PrevEvent = Event;
            PrevPidl1 = new ItemIdList(Pidl1);
            PrevTickCount = Environment.TickCount;

            // Change is raised before ChangePIDL, and a handler that pumps messages cannot
            // re-enter either.
            if (!m_InCall)
            {
                m_InCall = true;
                try
                {
                    OnChange(Event, Path1, Path2);
                    OnChangePIDL(Event, Pidl1, Pidl2);
                }
                finally
                {
                    m_InCall = false;
                }
            }
            // Zero marks the message as handled.
            message.Result = IntPtr.Zero;
        }

        /// <summary>
        /// Only a running notifier is restarted; a stopped one stays stopped.
        /// </summary>
        public void Restart()
        {
            if (m_Started)
            {
                Stop();
                Start();
            }
        }

        public static void SendChangeNotify(NotificationEvents p_Event, string p_Path)
        {
            if (string.IsNullOrEmpty(p_Path))
            {
                throw new ArgumentNullException("p_Path");
            }
            // Tells the shell about a change to one path, passed as a wide string with no second
            // item.
            ShellApi.SHChangeNotify((SHCNE)p_Event, SHCNF.SHCNF_PATHW, p_Path, IntPtr.Zero);
        }


        // Properties
        internal ItemIdList PIDL
        {
            set
            {
                // Replacing the id list stops all watching, drops the empty placeholder when it is
                // the only entry, and registers again with the new list.
                Stop();
                if ((m_Directories.Count == 1) && string.IsNullOrEmpty(m_Directories[0]))
                {
                    try
                    {
                        m_IgnoreDirectoriesChanges = true;
                        m_Directories.Delete(0);
                    }
                    finally
                    {
                        m_IgnoreDirectoriesChanges = false;
                    }
                }
                m_ItemIdList = value;
                Start();
            }
        }

        [DescriptionAttribute("Set to true to enable listening to change notifications."), Category("ShellBrowser")]
        public bool Enabled
        {
            get 
            {
                return m_Enabled;
            }
            set
            {
                // Only a real change starts or stops the notifier, so setting the same value twice
                // registers only once.
                if (value != m_Enabled)
                {
                    m_Enabled = value;
                    if (value)
                    {
                        Start();
                    }
                    else
                    {
                        Stop();
                    }
                }
            }
        }

        [Description("Set to true, if change notifications for subfolders are desired as well."), Category("ShellBrowser")]
        public bool Recursive
        {
            get 
            {
                return m_Recursive;
            }
            set
            {
                // Start also forces this to true when it adds the placeholder.
                m_Recursive = value;
            }
        }

        [Description("Allows to define which shell change events should be reported."), Category("ShellBrowser")]
        public NotificationEvents EventFilter
        {
            get 
            {
                return m_EventFilter;
            }
            set
            {
                m_EventFilter = value;
            }
        }

        /// <summary>
        /// The live collection: editing it stops notification and, while enabled, restarts it
        /// through the Changing and Changed handlers.
        /// </summary>
        [Description("The directories to receive change notifications for. Leave empty to receive change notifications for the whole file system."), Category("ShellBrowser")]
        public PathCollection Directories
        {
            get
            {
                return m_Directories;
            }
        }


        // Interface events
        internal event EventHandler<ChangeNotificationPidlEventArgs> ChangePIDL
        {
            // The accessors are synchronized on this instance.
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            add
            {
                ChangePIDLEvent = (EventHandler<ChangeNotificationPidlEventArgs>)Delegate.Combine(ChangePIDLEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            remove
            {
                ChangePIDLEvent = (EventHandler<ChangeNotificationPidlEventArgs>)Delegate.Remove(ChangePIDLEvent, value);
            }
        }

        /// <summary>Occurs when the Shell change notifier detects a change event on one of the watched directories.</summary>
        [Category("ShellBrowser")]
        public event EventHandler<ChangeNotificationEventArgs> Change
        {
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            add
            {
                ChangeEvent = (EventHandler<ChangeNotificationEventArgs>)Delegate.Combine(ChangeEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized), HostProtection(SecurityAction.LinkDemand, Resources=HostProtectionResource.Synchronization)]
            remove
            {
                ChangeEvent = (EventHandler<ChangeNotificationEventArgs>)Delegate.Remove(ChangeEvent, value);
            }
        }
    }

    /// <summary>
    /// Immutable event data; Path2 is empty when the event has no second item.
    /// </summary>
    [Description("The ChangeNotificationEventArgs contains data for the OnChange event.")]
    public class ChangeNotificationEventArgs : EventArgs
    {
        // Fields
        private NotificationEvents mEvent;
        private string mPath1;
        private string mPath2;

        // Constructor
        public ChangeNotificationEventArgs(NotificationEvents aEvent, string aPath1, string aPath2)
        {
            mEvent = aEvent;
            mPath1 = aPath1;
            mPath2 = aPath2;
        }

        // Properties
        [Description("Contains the type of the event.")]
        public NotificationEvents Event
        {
            get 
            {
                return mEvent;
            }
        }

        [Description("The variable path1 contains the path of the file or folder for that the event occurred.")]
        public string Path1
        {
            get 
            {
                return mPath1;
            }
        }

        [Description("The variable path2 contains the destination path for the events: FolderRename, FileRename.")]
        public string Path2
        {
            get 
            {
                return mPath2;
            }
        }
    }
}
namespace Cysaren.Shell
{
    /// <summary>
    /// The ChangeNotificationEventArgs of an event together with the item id lists it concerns.
    /// </summary>
    internal class ChangeNotificationPidlEventArgs : ChangeNotificationEventArgs
    {
        private readonly ItemIdList mPidl1;
        private readonly ItemIdList mPidl2;

        /// <summary>
        /// Paths come from the id lists, empty for a null list, so Path1 may differ from what
        /// Change reports for the same notification.
        /// </summary>
        public ChangeNotificationPidlEventArgs(NotificationEvents aEvent, ItemIdList aPidl1, ItemIdList aPidl2)
            : base(aEvent, aPidl1 == null ? "" : aPidl1.Path, aPidl2 == null ? "" : aPidl2.Path)
        {
            mPidl1 = aPidl1;
            mPidl2 = aPidl2;
        }

        public ItemIdList Pidl1
        {
            get { return mPidl1; }
        }

        public ItemIdList Pidl2
        {
            get { return mPidl2; }
        }
    }
}
