using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Xml;

using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

using PrivoLix.StyleGuard.Core;

namespace StyleGuard
{
	/// <summary>
	/// The application's state, its settings and its life cycle: start-up from the nib, the two
	/// timers, files opened with the application, activation changes and termination.
	/// </summary>
	public partial class AppDelegate : NSObject, INSNibAwaking, IFileChooser
	{
		#region Constants

		/// <summary>The key the application passes to the core; a setting, empty when unset.</summary>
		public static readonly string API_KEY = Environment.GetEnvironmentVariable("STYLEGUARD_API_KEY") ?? string.Empty;

		/// <summary>Collection list and downloads come from the StyleGuard server of the core's setting.</summary>
		public static readonly string URL_STYLE_GUARD_DOWNLOAD_COLLECTIONS = StyleGuardSystem.ServerUrl;
		public static readonly string URL_STYLE_GUARD_WEBSITE = StyleGuardSystem.ServerUrl;

		public static readonly string STR_APP_DATA_ROOT_PATH = Path.GetDirectoryName(StyleGuardSystem.DataPath);
		public static readonly string STR_USER_APP_DATA_PATH = STR_APP_DATA_ROOT_PATH;
		public static readonly string STORAGE_FILE = "DataStore.xml";
		public const string STR_DATA_PATH_KEY = "DataPath";

		/// <summary>The Word bookmark that marks the match shown in the panel.</summary>
		public const string SG_BOOKMARK = "StyleGuardMatch";

		/// <summary>The hidden characters that stand for a field's two markers in a paragraph's text.</summary>
		public const string TWO_FILLER_CHARACTERS = "\b\b";

		/// <summary>The logo of a collection that has none: the book of the collection list.</summary>
		public static readonly string DEFAULT_STYLE_COLLECTION_LOGO = Path.Combine(StyleGuardSystem.DataPath, "Images", "Book45.png");

		private const double TIMER_INTERVAL_MS = 2000;
		private const double ACTIVATION_CHECK_INTERVAL_MS = 60 * 60 * 1000;

		#endregion

		#region Fields

		// The open document, what was read of it and what was found in it
		internal List<AdjustedMatchItem> arrMatches = new List<AdjustedMatchItem>();
		IList<ScriptHelper.WordParagraph> listPara;
		internal Dictionary<Guid, int> dictMatches = new Dictionary<Guid, int>();
		Dictionary<string, DocumentContext> dictContext = new Dictionary<string, DocumentContext>();
		IList<HyperlinkObject> hyperlinks;
		IList<CommentObject> comments;
		IList<DeletionObject> deletions;
		int docProperties = -1;
		int docCharCount = -1;
		int docWordCount = -1;
		int docParaCount = -1;
		string curDocPath;
		string curDocName;
		int visibleMatchIndex = -1;
		string forceProcess;

		// State of the checking and of the panel
		bool IsSGEnabled = true;
		bool IsContextValid;
		bool IsProcessingText;
		bool AppStatusChanged;
		bool shouldSelectNextBookmark;
		bool isMatchListVisible;
		bool isRefVisible;
		bool isSelectionListVisible;
		bool isDownloadListVisible;
		bool isSummaryVisible;
		bool isSearching;
		bool appActive;
		bool isActivatingCollection;
		bool IsLaunchedFromFileOpen;
		bool IsInitFinished;
		bool IsUninstalling;
		public bool isSinglePageView;
		// No segment is current, so every click of the main segment acts.
		int currentMainSegment = -1;
		int visibleCollectionIndex = -1;
		int rulesLast;

		// Style reference and collections
		DataStore dataStore;
		List<Style> styles = new List<Style>();
		List<Style> filteredStyles = new List<Style>();
		List<string> secNames = new List<string>("#ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()));
		Dictionary<string, int> secIndexPos = new Dictionary<string, int>();
		List<Collection> listCollections;
		List<Collection> InstalledSC;
		List<Collection> AvailableSC;
		string ExpectedBaseUrl;

		// Threads
		object timerLock = new object();
		static object appleScriptLock = new object();
		bool tempBool;
		string tempString;
		bool tempSuppressException;
		Timer timer;
		Timer activationCheckTimer;

		#endregion

		#region Constructors

		public AppDelegate()
		{
		}

		/// <summary>
		/// The wrapper of the delegate the nib makes.
		/// </summary>
		public AppDelegate(IntPtr nativePointer) : base(nativePointer)
		{
		}

		#endregion

		#region Application life cycle

		/// <summary>
		/// The nib's objects exist and the outlets are set: the settings come back from the storage
		/// file and the data folder the pages use is put in place.
		/// </summary>
		[ObjectiveCMessage("awakeFromNib")]
		public void AwakeFromNib()
		{
			dataStore = new DataStore();
			deserializeAppData();

			string dataPath = StyleGuardSystem.DataPath;
			try
			{
				Util.CopyFolder(Path.Combine((string)NSBundle.MainBundle.ResourcePath, "Data"), dataPath);
			}
			catch (Exception ex)
			{
				Console.WriteLine("[ERROR] Copying the data folder failed. " + ex.Message);
			}
			dataStore.StoreValue(STR_DATA_PATH_KEY, dataPath);
			ExpectedBaseUrl = NSURL.FileURLWithPath((NSString)dataPath).AbsoluteString;

			btnClose.ImageMouseEntered = "btn_close_hover.png";
			btnClose.ImageMouseExited = "btn_close.png";
			btnMinimize.ImageMouseEntered = "btn_minimize_hover.png";
			btnMinimize.ImageMouseExited = "btn_minimize.png";
		}

		/// <summary>
		/// Files opened with the application arrive before this, so the collections loaded here
		/// include them.
		/// </summary>
		[ObjectiveCMessage("applicationDidFinishLaunching:")]
		public void ApplicationDidFinishLaunching(NSNotification notification)
		{
			StyleGuardSystem.Init(API_KEY, dataStore, this, true);
			UserSettings.Load(true);
			reloadStyles();
			HandleViewChange(new NSString("0"));
			window.MakeKeyAndOrderFront(this);
			PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("DownloadStyleCollectionList:"), (NSString)"false", false);
			IsInitFinished = true;

			timer = new Timer(TIMER_INTERVAL_MS);
			timer.Elapsed += (sender, e) =>
			{
				// The timer's thread needs an autorelease pool for the Objective-C objects a cycle makes.
				NSAutoreleasePool pool = new NSAutoreleasePool();
				TimerFired();
				pool.Release();
			};
			timer.Start();
			activationCheckTimer = new Timer(ACTIVATION_CHECK_INTERVAL_MS);
			activationCheckTimer.Elapsed += (sender, e) => ActivationCheckTimerFired();
			activationCheckTimer.Start();
		}

		/// <summary>
		/// Collection packages opened with the application are installed; anything else (GNUstep
		/// also offers the command line's arguments) is taken and left alone.
		/// </summary>
		[ObjectiveCMessage("application:openFile:")]
		public bool ApplicationOpenFile(NSApplication sender, NSString filename)
		{
			if (IsCollectionFile(filename))
			{
				HandleOpenFiles(NSArray.ArrayWithObject(filename));
			}
			return true;
		}

		[ObjectiveCMessage("application:openFiles:")]
		public void ApplicationOpenFiles(NSApplication sender, NSArray filenames)
		{
			foreach (NSString filename in filenames.GetEnumerator<NSString>().Where(f => IsCollectionFile(f)))
			{
				HandleOpenFiles(NSArray.ArrayWithObject(filename));
			}
		}

		[ObjectiveCMessage("applicationDidBecomeActive:")]
		public void ApplicationDidBecomeActive(NSNotification notification)
		{
			appActive = true;
			SafeUpdateSGFrame(false);
		}

		[ObjectiveCMessage("applicationDidResignActive:")]
		public void ApplicationDidResignActive(NSNotification notification)
		{
			appActive = false;
			SafeUpdateSGFrame(false);
		}

		/// <summary>
		/// The timers stop and the store is written to the storage file; after an uninstall nothing
		/// is written and the style files are deleted a second time, in case the first try left some behind.
		/// </summary>
		[ObjectiveCMessage("applicationWillTerminate:")]
		public void ApplicationWillTerminate(NSNotification notification)
		{
			timer?.Stop();
			activationCheckTimer?.Stop();
			if (IsUninstalling)
			{
				try
				{
					if (Directory.Exists(STR_APP_DATA_ROOT_PATH))
					{
						Directory.Delete(STR_APP_DATA_ROOT_PATH, true);
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine("[ERROR] Deleting the style files failed. {0}", ex.Message);
				}
			}
			else
			{
				serializeAppData();
			}
		}

		[IBAction]
		[ObjectiveCMessage("windowAction:")]
		public virtual void __WindowAction(Id sender)
		{
			this.WindowAction(sender);
		}

		static bool IsCollectionFile(string filename)
		{
			string extension = Path.GetExtension(filename).ToLowerInvariant();
			return extension == ".styleguard" || extension == ".sgcollection";
		}

		/// <summary>
		/// Reads the storage file serializeAppData writes back into the store. A missing or
		/// unreadable file leaves the store empty.
		/// </summary>
		private void deserializeAppData()
		{
			string storageFile = GetStorageFilePath();
			if (!File.Exists(storageFile))
			{
				return;
			}
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(File.ReadAllText(storageFile, Encoding.Unicode));
				foreach (XmlElement node in doc.SelectNodes("/root/node"))
				{
					dataStore.StoreValue(node.GetAttribute("key"), node.GetAttribute("value"));
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[ERROR] Reading AppData failed. " + e.Message);
			}
		}

		#endregion

		#region Display

		/// <summary>
		/// Redraws the match list and the visible match's detail on the main thread. With
		/// updateBookmark the visible match is bookmarked in Word (and selected with
		/// selectBookmark); with no visible match the bookmark goes.
		/// </summary>
		void SafeUpdateSGDisplay(bool updateBookmark, bool selectBookmark)
		{
			SafeShowMatchHtml(true);
			if (!isMatchListVisible)
			{
				return;
			}
			if (0 <= visibleMatchIndex && visibleMatchIndex < arrMatches.Count)
			{
				SafeShowDetailHtml(GetMatchDescriptionHtml(arrMatches[visibleMatchIndex]));
				if (updateBookmark)
				{
					AddBookmarkForMatch(visibleMatchIndex, selectBookmark);
				}
			}
			else
			{
				SafeClearDetailHtml();
				if (updateBookmark)
				{
					RemoveBookmarkForMatch();
				}
			}
		}

		/// <summary>
		/// Redraws the window's frame, whose image follows the application's active state.
		/// </summary>
		void SafeUpdateSGFrame(bool waitUntilDone)
		{
			if (NSThread.CurrentThread.IsMainThread)
			{
				WindowViewDisplay();
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("WindowViewDisplay"), null, waitUntilDone);
			}
		}

		[ObjectiveCMessage("WindowViewDisplay")]
		public void WindowViewDisplay()
		{
			windowView.Display();
		}

		#endregion

		#region Matches

		/// <summary>
		/// Keeps the cached matches of the paragraphs that did not change when the paragraphs
		/// between iStart and iEnd of the new list (all of them when negative) are to be checked
		/// again: the matches of the paragraphs they replace go, and those of the paragraphs after
		/// them follow their paragraph to its new number and start.
		/// </summary>
		internal void UpdateMatchesInPara(ref IList<ScriptHelper.WordParagraph> oldList, ref IList<ScriptHelper.WordParagraph> newList, int iStart, int iEnd)
		{
			int shift = newList.Count - oldList.Count;
			iStart = iStart < 0 ? 0 : iStart;
			int oldEnd = (iEnd < 0 ? newList.Count - 1 : iEnd) - shift;

			HashSet<int> replaced = new HashSet<int>();
			for (int i = iStart; i <= oldEnd && i < oldList.Count; i++)
			{
				replaced.Add(oldList[i].n);
			}
			Dictionary<int, ScriptHelper.WordParagraph> moved = new Dictionary<int, ScriptHelper.WordParagraph>();
			for (int i = oldEnd + 1; i < oldList.Count && i + shift < newList.Count; i++)
			{
				moved[oldList[i].n] = newList[i + shift];
			}

			foreach (AdjustedMatchItem ami in arrMatches.ToList())
			{
				ScriptHelper.WordParagraph para;
				if (replaced.Contains(ami.ParagraphIndex))
				{
					dictMatches[ami.Match.styleRule.ID]--;
					arrMatches.Remove(ami);
				}
				else if (moved.TryGetValue(ami.ParagraphIndex, out para))
				{
					ami.ParagraphIndex = para.n;
					ami.StartOfParagraph = para.s;
				}
			}
		}

		#endregion
	}
}
