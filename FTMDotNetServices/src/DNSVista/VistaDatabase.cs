/*
 * Wraps a VistaDB database for Objective-C callers through the Selnebex bridge, converting
 * NSString arguments to .NET strings before calling the VistaDB DDA API. Create or Open stores the
 * path, password and open database handle in fields that Close, IsOpen, IsReadOnly, containsTable,
 * DropTable and GetPassword then read, so one of them must succeed first. Close and Dealloc both
 * release the handle. The CompactDatabase overloads work on a file path and leave the held handle
 * alone.
 */
using System;
using Selnebex;
using Selnebex.Foundation;
using VistaDB;
using VistaDB.DDA;
using System.Runtime.InteropServices;
using System.IO;
using FTMDotNetServices;

namespace DNSVista
{
	[ObjectiveCClass]
	public class VistaDatabase : NSObject
	{
		/// <summary>
		/// Class handle that Init and Dealloc use to send messages to the superclass
		/// implementation.
		/// </summary>
		private static readonly Class VistaDatabaseClass = Class.Get (typeof(VistaDatabase));
		private string _databasePath;
		private string _password;
		private IVistaDBDatabase _vista;

		/// <summary>
		/// Used when the bridge wraps an existing native object; the database stays unset until
		/// Create or Open.
		/// </summary>
		public VistaDatabase (IntPtr nativePointer) : base(nativePointer)
		{
			_vista = null;
			_password = null;
		}

		public VistaDatabase ()
		{
			_vista = null;
			_password = null;
		}

		public IVistaDBDatabase Database {
			get { return _vista; }
		}

		[ObjectiveCMessage("init")]
		public override Id Init ()
		{
			base.NativePointer = base.SendMessageSuper<IntPtr> (VistaDatabaseClass, "init");
			return this;
		}

		[ObjectiveCMessage("create:withPassword:")]
		public bool Create (NSString name, NSString password)
		{
			_databasePath = Marshal.PtrToStringAuto (name.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding));
			if (null != password)
				_password = Marshal.PtrToStringAuto (password.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding));
			else
				_password = string.Empty;
			DNSLogger.Log (" VistaDatabase Create {0} ", _databasePath);
			// An existing file makes Create return false without replacing _vista.
			if (File.Exists (_databasePath))
				return false;
			IVistaDBDDA vistaDDA = VistaDBEngine.Connections.OpenDDA ();
			try {
				// The new database takes the current culture's locale ID; a failure is logged and
				// reported as false.
				_vista = vistaDDA.CreateDatabase (_databasePath, true, _password, 0, System.Globalization.CultureInfo.CurrentCulture.LCID, false);
			} catch (Exception ex) {
				DNSLogger.Log (" Exception in Create(): {0}", ex.Message);
				return false;
			}
			// True only if the newly created handle is open.
			return !_vista.IsClosed;
		}

		[ObjectiveCMessage("open:withPassword:readOnly:")]
		public bool Open (NSString name, NSString password, bool readOnly)
		{
			_databasePath = Marshal.PtrToStringAuto (name.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding));
			// As in Create, a null password is treated as empty.
			if (null != password)
				_password = Marshal.PtrToStringAuto (password.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding));
			else
				_password = string.Empty;
			DNSLogger.Log (" VistaDatabase Open {0} ", _databasePath);
			if (!(File.Exists (_databasePath)))
				return false;
			try {
				// Both modes are exclusive, so the file is opened for this connection alone.
				if (readOnly) {
					_vista = VistaDBEngine.Connections.OpenDDA ().OpenDatabase (_databasePath, VistaDBDatabaseOpenMode.ExclusiveReadOnly, _password);
				} else {
					_vista = VistaDBEngine.Connections.OpenDDA ().OpenDatabase (_databasePath, VistaDBDatabaseOpenMode.ExclusiveReadWrite, _password);
				}
			} catch (Exception ex) {
				DNSLogger.Log (" Exception in Open(): {0}", ex.Message);
				return false;
			}
			return !_vista.IsClosed;
		}

		[ObjectiveCMessage("close")]
		public void Close ()
		{
			// The guard lets Close be called repeatedly, and nulling _vista lets Dealloc skip a
			// second close.
			if (_vista != null && !_vista.IsClosed) {
				DNSLogger.Log (" VistaDatabase Close {0} ", _databasePath);
				_vista.Close ();
				_vista.Dispose ();
				_vista = null;
			}
		}

		[ObjectiveCMessage("password")]
		public NSString GetPassword ()
		{
			return (NSString)_password;
		}

		[ObjectiveCMessage("isReadOnly")]
		public bool IsReadOnly ()
		{
			// Starts as read-only, so a closed or never-opened instance reports true; only
			// ExclusiveReadWrite mode gives false.
			bool result = true;
			if (_vista != null && _vista.Mode == VistaDBDatabaseOpenMode.ExclusiveReadWrite)
				result = false;
			return result;
		}

		[ObjectiveCMessage("isOpen")]
		public bool IsOpen ()
		{
			return (_vista != null && !_vista.IsClosed);
		}

		[ObjectiveCMessage("containsTable:")]
		public bool containsTable (NSString tableName)
		{
			string localName = Marshal.PtrToStringAuto (tableName.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding));
			// Needs an open database, since _vista is used without a null check.
			return _vista.ContainsTable (localName);
		}

		[ObjectiveCMessage("dropTableWithName:")]
		public bool DropTable (NSString tableName)
		{
			bool result = true;
			// Any failure, including no open database, is logged and returned as false.
			try {
				_vista.DropTable ((string)tableName);
			} catch (Exception ex) {
				DNSLogger.Log (" Exception in VistaDatabase.DropTable(): {0}", ex.Message);
				result = false;
			}
			return result;
		}

		[ObjectiveCMessage("compactDatabase:password:")]
		public bool CompactDatabase (NSString name, NSString password)
		{
			string localName = Marshal.PtrToStringAuto (name.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding));
			// As in Create, a null password becomes an empty string.
			string localPassword = (null != password) ? Marshal.PtrToStringAuto (password.CStringUsingEncoding (NSStringEncoding.NSUTF8StringEncoding)) : string.Empty;
			bool result = true;
			if (!File.Exists (localName)) {
				result = false;
			} else {
				try {
					IVistaDBDDA vistaDDA = VistaDBEngine.Connections.OpenDDA ();
					// Packs the file in place with OnPackInfo as the progress hook, which ignores
					// each report; any exception becomes false without logging.
					vistaDDA.PackDatabase (localName, localPassword, false, new GaugeHookInfo (OnPackInfo));
				} catch {
					result = false;
				}
			}
			return result;
		}

		[ObjectiveCMessage("compactDatabase:password:newPassword:")]
		public bool CompactDatabase (NSString name, NSString password, NSString newPassword)
		{
			bool result = false;
			// Unlike the two-argument overload, strings come from plain casts, and the pack can
			// replace the password with newPassword.
			string localName = (string)name;
			if (File.Exists (localName)) {
				try {
					IVistaDBDDA vistaDDA = VistaDBEngine.Connections.OpenDDA ();
					vistaDDA.PackDatabase (localName, (string)password, (string)newPassword, 0, 0, false, false, null);
					result = true;
				} catch (Exception ex) {
					DNSLogger.Log (" CompactDatabase fails with exception: {0}", ex.Message);
				}
			}
			return result;
		}

		public void OnPackInfo (IVistaDBHookInfo hookInfo)
		{
		}

		[ObjectiveCMessage("dealloc")]
		public override void Dealloc ()
		{
			// Unlike Close, this does not check IsClosed; failures are caught and logged so the
			// superclass dealloc below still runs.
			if (_vista != null) {
				try {
					_vista.Close ();
					_vista.Dispose ();
				} catch (Exception ex) {
					DNSLogger.Log (" Exception: {0}", ex.Message);
				}
			}
			_vista = null;
			base.SendMessageSuper (VistaDatabaseClass, "dealloc");
		}
	}
}
