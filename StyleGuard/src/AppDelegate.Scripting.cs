/*
 * Serves as the bridge between this delegate and its WebKit views, combo box and AppleScript. Web
 * pages call back into the delegate through the selectors that IsSelectorExcludedFromWebScript
 * lets through, to step through matches, select collections, jump to a style in the table or load
 * an activation page. The combo box is filled with the activated user style collections, sorted by
 * name. AppleScript always runs on the main thread: the public Execute wrappers put the suppress
 * flag in tempSuppressException, block until the script is done, then read the result from
 * tempBool or tempString. The rest binds nib outlets to instance variables and nib actions to
 * handlers.
 */
namespace StyleGuard
{
	using System;
	using System.Linq;
	using System.Net;
	using System.Runtime.InteropServices;

	using System.Threading;
		
	
	
	using PrivoLix.StyleGuard.Core;

	using Ionic.Zip;

	using Selnebex;
	using Selnebex.AppKit;
	using Selnebex.CoreServices;
	using Selnebex.Foundation;
	using Selnebex.WebKit;

	using Newtonsoft.Json.Linq;

	public partial class AppDelegate : NSObject, INSNibAwaking, IFileChooser
	{
		#region Selector Exclusion
		/// <summary>
		/// WebKit asks this for each selector a page script tries to reach; returning true hides
		/// it, so only the names listed below can be called from JavaScript. Each name must match
		/// an ObjectiveCMessage string exactly, colons included, because each colon stands for one
		/// argument: "ShowStyleBySourceID:::" takes three.
		/// </summary>
		[ObjectiveCMessage("isSelectorExcludedFromWebScript:")]
		public static bool IsSelectorExcludedFromWebScript(IntPtr aSelector)
		{
			var selName = ObjectiveCRuntime.Selector(aSelector);
			var result = true;

			// Don't forget to add functions to selectors here
			//
			if (selName.Equals("ShowStyleBySourceID:::") ||
			    selName.Equals("ShowAllStyles:::") ||
				selName.Equals("GetActivationForm:") ||
				selName.Equals("ShowPrevMatch") ||
				selName.Equals("ShowNextMatch") ||
				selName.Equals("SelectMatchRow:") ||
				selName.Equals("Comment") ||
				selName.Equals("ApplyStyle") ||
				selName.Equals("ApplyStyleAll") ||
				selName.Equals("IgnoreStyleAll") ||				
				selName.Equals("DownloadCollection:") ||
				selName.Equals("ToggleCollection:") ||
				selName.Equals("DeleteCollection:") ||
				selName.Equals("SelectCollectionRow:"))
			{
				result = false;
			}

			return result;
		}
		#endregion

		#region Javascript Callbacks

		/// <summary>
		/// Only the third argument is used. FindIndex gives -1 when no style has this SourceID, and
		/// selectTableRowForClickedLink ignores any index outside the styles list, so an unknown ID
		/// does nothing.
		/// </summary>
		[ObjectiveCMessage("ShowStyleBySourceID:::")]
		public void ShowStyleBySourceID(NSString first, NSString second, NSString sourceId)
		{
			string sid = sourceId.ToString();					
			int foundIndx = styles.FindIndex((Style st) => (0 == st.SourceID.CompareTo(sid)));
			selectTableRowForClickedLink(foundIndx);			
		}

		[ObjectiveCMessage("ShowPrevMatch")]
		public void ShowPrevMatch()
		{
			// If GetLock(1500) fails, the step is dropped with a warning and visibleMatchIndex is
			// not touched.
			if (!GetLock(1500))
			{
				Console.WriteLine("[WARNING] ShowPrevMatch: Failed to get lock");
				return;
			}

			try
			{
				// Moves back one and stops at zero: index 3 becomes 2, index 0 stays 0.
				visibleMatchIndex = visibleMatchIndex > 0 ? visibleMatchIndex - 1 : visibleMatchIndex;
				this.SafeUpdateSGDisplay(true, true);
			}
			catch (Exception exc)
			{
				Console.WriteLine("[ERROR] ShowPrevMatch failed. " + exc.Message);
			}
			// Any exception from the display update is caught and logged above, so control always
			// reaches this release.
			ReleaseLock();
			// -- End of critical section
		}

		[ObjectiveCMessage("ShowNextMatch")]
		public void ShowNextMatch()
		{
			if (!GetLock(1500))
			{
				Console.WriteLine("[WARNING] ShowNextMatch: Failed to get lock");
				return;
			}
			
			try
			{
				// Moves forward one and stops at the last match: with 5 matches, index 4 stays 4.
				// With no matches the bound is -1, so the index is left as it was.
				visibleMatchIndex = visibleMatchIndex < arrMatches.Count - 1 ? visibleMatchIndex + 1 : visibleMatchIndex;
				this.SafeUpdateSGDisplay(true, true);
			}
			catch (Exception exc)
			{
				Console.WriteLine("[ERROR] ShowNextMatch failed. " + exc.Message);
			}
			ReleaseLock();
			// -- End of critical section
		}		
		
		/// <summary>
		/// Finds the first collection whose name compares equal to the one passed from the page,
		/// makes it the visible collection, then stops searching. An unknown name changes nothing.
		/// </summary>
		[ObjectiveCMessage("SelectCollectionRow:")]
		public void SelectCollectionRow(NSString name)
		{
			for (int i = 0; i < listCollections.Count; i++)
			{
				Collection col = listCollections[i];
				if (col.name.ToString().CompareTo((string)name) == 0)
				{
					visibleCollectionIndex = i;
					
					var vwStr = this.CreateCollectionListViewHtml();
					NSString vwStr2 = (NSString)vwStr;
					// The list HTML is rebuilt first so it shows the new visible index. It is
					// posted to the main thread without waiting, and the detail pane is filled
					// right after.
					this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowCollectionListHtml:"), vwStr2, false);

					// The name and description are HTML-encoded before they go into the markup, an
					// empty or null description is replaced by a fixed message, and the stylesheet
					// is loaded from the path stored under STR_DATA_PATH_KEY.
					string htmlContent = string.Format("<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><link href=\"{0}/styles.css\" rel=\"stylesheet\" type=\"text/css\" /></head><body><div style='padding-bottom: 10px;color:#777777'><h2>{1}</h2><br>{2}</div></body></html>",dataStore.GetStoredValue(STR_DATA_PATH_KEY), WebUtility.HtmlEncode(col.name.ToString()), (string.IsNullOrEmpty(col.desc) ? "No description available." : WebUtility.HtmlEncode(col.desc)));
					this.SafeShowDetailHtml(htmlContent);
					
					break;
				}
			}
		}

		[ObjectiveCMessage("SelectMatchRow:")]
		public void SelectMatchRow(NSString strRowIndex)
		{
			int newIndx = 0;
			// A string that is not an integer leaves visibleMatchIndex and the display unchanged.
			if (int.TryParse((string)strRowIndex, out newIndx))
			{
				visibleMatchIndex = newIndx;
				this.SafeUpdateSGDisplay(true, true);			
			}
		}

		[ObjectiveCMessage("ShowAllStyles:::")]
		public void ShowAllStyles(NSString first, NSString second, NSString styleName)
		{
			string name = styleName.ToString();
			// Matches on Name, not SourceID, so if two styles share a name the first one in the
			// styles list wins.
			int foundIndx = styles.FindIndex((Style st) => (0 == st.Name.CompareTo(name)));
			selectTableRowForClickedLink(foundIndx);
		}

		/// <summary>
		/// The index counts into the unfiltered styles list. The table shows filteredStyles, so the
		/// row is found again by SourceID once the filter is rebuilt. Example: if styles is [B, A]
		/// and index is 0 (B), filteredStyles becomes [A, B] and row 1 is selected.
		/// </summary>
		private void selectTableRowForClickedLink(int index)
		{
			if (index >= 0 && index < styles.Count)
			{
				// Waits for the view change on the main thread, so the table is showing before the
				// search and data are reset.
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("HandleViewChange:"), new NSString("1"), true);
				// Clearing the search and rebuilding filteredStyles from every style makes sure
				// the target row exists in the table.
				refSearch.StringValue = (NSString)string.Empty;
				filteredStyles = styles.OrderBy(ss => ss.Name).ToList();
				
				refTable.ReloadData();
				int indx = filteredStyles.FindIndex((Style st) => (0 == st.SourceID.CompareTo(styles[index].SourceID)));
				
				this.SelectTableRow(refTable, indx, false);
			}			
		}		
		
		[ObjectiveCMessage("GetActivationForm:")]
		public void GetActivationForm(NSString styleColId)
		{
			// An unparsable string leaves gid as Guid.Empty, and the empty GUID is treated as
			// having nothing to activate.
			Guid gid = Guid.Empty;
			Guid.TryParse((string)styleColId, out gid);

			if (Guid.Empty != gid)
			{
				var nsUrl = StyleGuardSystem.GetActivationTokenUrl(gid, true, false);
				if (!string.IsNullOrEmpty(nsUrl))
				{
					// Stops whatever the detail view is loading before the activation page is
					// requested.
					this.refDetail.StopLoading(null);

					NSURLRequest req = new NSURLRequest(new NSURL((NSString)nsUrl));
					// The flag is set before the request is issued, so it is already true by the
					// time the load starts.
					isActivatingCollection = true;
					refDetail.MainFrame.LoadRequest(req);
				}
			}
		}
		#endregion

		#region Combo Box Handling

		[ObjectiveCMessage("comboBox:objectValueForItemAtIndex:")]
		public virtual Id ComboBoxObjectValueForItemAtIndex(NSComboBox aComboBox, NSInteger index)
		{
			// Rebuilt on every call. The filter matches NumberOfItemsInComboBox, so any index
			// below that count is valid as long as the collections don't change between the two
			// calls.
			var names = UserSettings.AllUserStyleCollections.Where(cc => cc.Activated).OrderBy(ec => ec.Name).Select(ec => ec.Name).ToList();

			return (NSString)names[(int)index];
		}

		[ObjectiveCMessage("numberOfItemsInComboBox:")]
		public virtual NSInteger NumberOfItemsInComboBox(NSComboBox aComboBox)
		{
			return UserSettings.AllUserStyleCollections.Where(cc => cc.Activated).Select(ec => ec.Name).Count();
		}

		[ObjectiveCMessage("comboBoxSelectionDidChange:")]
		public virtual void ComboBoxSelectionDidChange(NSNotification notification)
		{
			// Switching collection clears the search, reloads the styles, clears the table
			// selection and the detail pane, and scrolls back to the top with a 1x1 rectangle at
			// the origin.
			refSearch.StringValue = (NSString)string.Empty;
			this.reloadStyles();

			refTable.ReloadData();
			refTable.DeselectAll(null);
			this.ClearDetailHtml();
			refTable.ScrollRectToVisible(NSRect.NSMakeRect(0, 0, 1, 1));
		}
		#endregion

		#region AppleScript Handling
		/// <summary>
		/// Returns null without running the script when called off the main thread or when
		/// appleScriptLock can't be taken within 1000 milliseconds. If the script reports an error,
		/// it is logged, and an exception is thrown unless suppressException is true. The catch
		/// below turns any exception into a new one carrying only the message, and swallows it when
		/// errors are suppressed.
		/// </summary>
		static string ExecuteAppleScript(NSString script, bool suppressException)
		{
			string result = null;
			NSAppleScript appleScript = null;
			NSDictionary error = null;
			NSAppleEventDescriptor descResult = null;

			try
			{
				if (!NSThread.CurrentThread.IsMainThread)
				{
					Console.WriteLine("ERROR] ExecuteAppleScript not in main thread.");
					return result;
				}

				if (!Monitor.TryEnter(appleScriptLock, 1000))
				{
					Console.WriteLine("ERROR] ExecuteAppleScript failed to get lock for script -->{0}<--", ((string)script).Substring(0, 30));
					return result;
				}

				appleScript = new NSAppleScript(script);
				descResult = appleScript.ExecuteAndReturnError(out error);

				if (null == error)
				{
					if (null != descResult)
					{
						// The descriptor type is a four-character code. Lists ("list") and records
						// ("reco") have no plain string value, so their Description is used; every
						// other type uses StringValue.
						NSString strOSType = UTType.UTCreateStringForOSType(descResult.DescriptorType);

						if (strOSType.ToString().Equals("list") ||
							strOSType.ToString().Equals("reco"))
						{
							// SubstringToIndex with the full length returns the whole string,
							// converted to a managed string.
							result = (string)descResult.Description.SubstringToIndex(descResult.Description.Length);
						}
						else
						{
							result = (string)descResult.StringValue.SubstringToIndex(descResult.StringValue.Length);
						}
					}
				}
				else
				{
					Console.WriteLine(string.Format("[ERROR] Error occurred when executing applescript:\nAppleScript:\n{0}\nError Description:\n{1}", script, error.Description));
					if (!suppressException)
					{
						Console.WriteLine("!!! Throwing Error as AppleScript Exception !!!");
						// This exception is caught by the catch below, which throws again with a
						// shorter message.
						throw new Exception(string.Format("Error occurred when executing applescript:\nAppleScript:\n{0}\nError Description:\n{1}", script, error.Description));
					}
					else
					{
						Console.WriteLine("!!! SUPPRESS throwing error as AppleScript exception !!!");
					}
				}
			}
			catch (Exception myExc)
			{
				if (!suppressException)
				{
					Console.WriteLine("[ERROR] Re-Throwing AppleScript Exception.");
					throw new Exception(string.Format("Error occurred when executing applescript:\nError Description:\n{0}", myExc.Message));
				}
			}
			finally
			{
				// Runs on every way out of the try block, including errors and early returns.
				Monitor.Exit(appleScriptLock);
			}

			return result;
		}

		/// <summary>
		/// The suppress flag and the result pass through shared fields, because a selector
		/// performed on the main thread cannot return a value. Waiting for completion (true) makes
		/// sure tempBool holds this script's result before it is read.
		/// </summary>
		public bool ExecuteAppleScriptWithBoolReturn(string script, bool suppressException)
		{
			NSString theScript = (NSString)script;
			tempSuppressException = suppressException;

			if (NSThread.CurrentThread.IsMainThread)
			{
				ExecuteScriptWithBoolReturn(theScript);
			}
			else
			{
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ExecuteScriptWithBoolReturn:"), theScript, true);
			}

			return tempBool;
		}

		/// <summary>
		/// Same pattern as the bool wrapper, with the result in tempString. It can be null when the
		/// script did not run or failed with errors suppressed.
		/// </summary>
		public string ExecuteAppleScriptWithStringReturn(string script, bool suppressException)
		{
			NSString theScript = (NSString)script;
			tempSuppressException = suppressException;

			if (NSThread.CurrentThread.IsMainThread)
			{
				ExecuteScriptWithStringReturn(theScript);
			}
			else
			{
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ExecuteScriptWithStringReturn:"), theScript, true);
			}

			return tempString;
		}

		/// <summary>
		/// Same dispatch as the other wrappers, with no result to read back.
		/// </summary>
		public void ExecuteAppleScriptWithVoidReturn(string script, bool suppressException)
		{
			NSString theScript = (NSString)script;
			tempSuppressException = suppressException;

			if (NSThread.CurrentThread.IsMainThread)
			{
				ExecuteScriptWithVoidReturn(theScript);
			}
			else
			{
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ExecuteScriptWithVoidReturn:"), theScript, true);
			}
		}

		[ObjectiveCMessage("ExecuteScriptWithBoolReturn:")]
		public void ExecuteScriptWithBoolReturn(NSString script)
		{
			string resultStr = "false";
			// Reset first, so that any failure below leaves false.
			tempBool = false;

			try
			{				
				resultStr = ExecuteAppleScript(script, tempSuppressException);
				// bool.Parse accepts only "true" or "false" in any letter case. A result such as
				// "yes", or null, throws, is logged, and leaves tempBool false.
				tempBool = bool.Parse(resultStr);
			}
			catch (Exception e)
			{
				Console.WriteLine("[ERROR] Error in AppleScript:\n{0}\n\nwith bool return -->{1}<--.\n\n{2}", script,resultStr, e.Message);
			}
		}

		[ObjectiveCMessage("ExecuteScriptWithStringReturn:")]
		public void ExecuteScriptWithStringReturn(NSString script)
		{
			// Set to empty before the run. If ExecuteAppleScript returns null without throwing,
			// tempString ends up null.
			tempString = string.Empty;

			try
			{
				tempString = ExecuteAppleScript(script, tempSuppressException);
			}
			catch (Exception e)
			{
				Console.WriteLine("[ERROR] Error in AppleScript:\n{0}\n\nwith string return.\n\n{1}", script, e.Message);
			}
		}

		/// <summary>
		/// Errors are only logged. The caller learns nothing about failure.
		/// </summary>
		[ObjectiveCMessage("ExecuteScriptWithVoidReturn:")]
		public void ExecuteScriptWithVoidReturn(NSString script)
		{
			try
			{
				ExecuteAppleScript(script, tempSuppressException);
			}
			catch (Exception e)
			{
				Console.WriteLine("[ERROR] Error in AppleScript:\n{0}\n\nwith void return.\n\n{1}", script, e.Message);
			}
		}
		#endregion
		/// <summary>
		/// Each outlet property stores its object in the Objective-C instance variable named by
		/// ObjectiveCIVar, which is the name the nib connects to.
		/// </summary>
		[IBOutlet]
		[ObjectiveCIVar("NoProxyWindow")]
		public virtual NSWindow NoProxyWindow
		{
			get { return this.GetInstanceVariable<NSWindow>("NoProxyWindow"); }
			set { this.SetInstanceVariable("NoProxyWindow", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("btnClose")]
		public virtual ButtonHover btnClose
		{
			get { return this.GetInstanceVariable<ButtonHover>("btnClose"); }
			set { this.SetInstanceVariable("btnClose", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("btnMinimize")]
		public virtual ButtonHover btnMinimize
		{
			get { return this.GetInstanceVariable<ButtonHover>("btnMinimize"); }
			set { this.SetInstanceVariable("btnMinimize", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("btnNoProxyActivate")]
		public virtual NSButton btnNoProxyActivate
		{
			get { return this.GetInstanceVariable<NSButton>("btnNoProxyActivate"); }
			set { this.SetInstanceVariable("btnNoProxyActivate", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("btnNoProxyCopy")]
		public virtual NSButton btnNoProxyCopy
		{
			get { return this.GetInstanceVariable<NSButton>("btnNoProxyCopy"); }
			set { this.SetInstanceVariable("btnNoProxyCopy", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("collectionListView")]
		public virtual WebView collectionListView
		{
			get { return this.GetInstanceVariable<WebView>("collectionListView"); }
			set { this.SetInstanceVariable("collectionListView", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("comboLabel")]
		public virtual NSTextField comboLabel
		{
			get { return this.GetInstanceVariable<NSTextField>("comboLabel"); }
			set { this.SetInstanceVariable("comboLabel", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("containerRefView")]
		public virtual NSView containerRefView
		{
			get { return this.GetInstanceVariable<NSView>("containerRefView"); }
			set { this.SetInstanceVariable("containerRefView", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("downloadTable")]
		public virtual NSTableView downloadTable
		{
			get { return this.GetInstanceVariable<NSTableView>("downloadTable"); }
			set { this.SetInstanceVariable("downloadTable", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("fileDownloadProgressMeter")]
		public virtual NSProgressIndicator fileDownloadProgressMeter
		{
			get { return this.GetInstanceVariable<NSProgressIndicator>("fileDownloadProgressMeter"); }
			set { this.SetInstanceVariable("fileDownloadProgressMeter", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("imgBeta")]
		public virtual NSImageView imgBeta
		{
			get { return this.GetInstanceVariable<NSImageView>("imgBeta"); }
			set { this.SetInstanceVariable("imgBeta", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("imgStatus")]
		public virtual NSImageView imgStatus
		{
			get { return this.GetInstanceVariable<NSImageView>("imgStatus"); }
			set { this.SetInstanceVariable("imgStatus", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("indexTable")]
		public virtual NSTableView indexTable
		{
			get { return this.GetInstanceVariable<NSTableView>("indexTable"); }
			set { this.SetInstanceVariable("indexTable", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("indexTableContainer")]
		public virtual NSScrollView indexTableContainer
		{
			get { return this.GetInstanceVariable<NSScrollView>("indexTableContainer"); }
			set { this.SetInstanceVariable("indexTableContainer", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("labelFileDownload")]
		public virtual NSTextField labelFileDownload
		{
			get { return this.GetInstanceVariable<NSTextField>("labelFileDownload"); }
			set { this.SetInstanceVariable("labelFileDownload", value); }
		}
		/// <summary>
		/// The property name is lblTitle, but the instance variable and the nib connection are
		/// named lblDocTitle.
		/// </summary>
		[IBOutlet]
		[ObjectiveCIVar("lblDocTitle")]
		public virtual NSTextField lblTitle
		{
			get { return this.GetInstanceVariable<NSTextField>("lblDocTitle"); }
			set { this.SetInstanceVariable("lblDocTitle", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("mainSegment")]
		public virtual NSSegmentedControl mainSegment
		{
			get { return this.GetInstanceVariable<NSSegmentedControl>("mainSegment"); }
			set { this.SetInstanceVariable("mainSegment", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("matchView")]
		public virtual WebView matchView
		{
			get { return this.GetInstanceVariable<WebView>("matchView"); }
			set { this.SetInstanceVariable("matchView", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("noProxyCollectionId")]
		public virtual NSTextField noProxyCollectionId
		{
			get { return this.GetInstanceVariable<NSTextField>("noProxyCollectionId"); }
			set { this.SetInstanceVariable("noProxyCollectionId", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("progressMeter")]
		public virtual NSProgressIndicator progressMeter
		{
			get { return this.GetInstanceVariable<NSProgressIndicator>("progressMeter"); }
			set { this.SetInstanceVariable("progressMeter", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("progressView")]
		public virtual NSProgressIndicator progressView
		{
			get { return this.GetInstanceVariable<NSProgressIndicator>("progressView"); }
			set { this.SetInstanceVariable("progressView", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("refCollection")]
		public virtual NSComboBox refCollection
		{
			get { return this.GetInstanceVariable<NSComboBox>("refCollection"); }
			set { this.SetInstanceVariable("refCollection", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("refDetail")]
		public virtual WebView refDetail
		{
			get { return this.GetInstanceVariable<WebView>("refDetail"); }
			set { this.SetInstanceVariable("refDetail", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("refSearch")]
		public virtual NSSearchField refSearch
		{
			get { return this.GetInstanceVariable<NSSearchField>("refSearch"); }
			set { this.SetInstanceVariable("refSearch", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("refTable")]
		public virtual NSTableView refTable
		{
			get { return this.GetInstanceVariable<NSTableView>("refTable"); }
			set { this.SetInstanceVariable("refTable", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("refTableContainer")]
		public virtual NSScrollView refTableContainer
		{
			get { return this.GetInstanceVariable<NSScrollView>("refTableContainer"); }
			set { this.SetInstanceVariable("refTableContainer", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("tfNoProxyResult")]
		public virtual NSTextField tfNoProxyResult
		{
			get { return this.GetInstanceVariable<NSTextField>("tfNoProxyResult"); }
			set { this.SetInstanceVariable("tfNoProxyResult", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("view1")]
		public virtual NSView view1
		{
			get { return this.GetInstanceVariable<NSView>("view1"); }
			set { this.SetInstanceVariable("view1", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("view2")]
		public virtual NSView view2
		{
			get { return this.GetInstanceVariable<NSView>("view2"); }
			set { this.SetInstanceVariable("view2", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("viewSegment")]
		public virtual NSSegmentedControl viewSegment
		{
			get { return this.GetInstanceVariable<NSSegmentedControl>("viewSegment"); }
			set { this.SetInstanceVariable("viewSegment", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("webProgressView")]
		public virtual NSProgressIndicator webProgressView
		{
			get { return this.GetInstanceVariable<NSProgressIndicator>("webProgressView"); }
			set { this.SetInstanceVariable("webProgressView", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("window")]
		public virtual AppWindow window
		{
			get { return this.GetInstanceVariable<AppWindow>("window"); }
			set { this.SetInstanceVariable("window", value); }
		}
		[IBOutlet]
		[ObjectiveCIVar("windowView")]
		public virtual AppWindowFrame windowView
		{
			get { return this.GetInstanceVariable<AppWindowFrame>("windowView"); }
			set { this.SetInstanceVariable("windowView", value); }
		}
		[IBAction]
		[ObjectiveCMessage("downloadCollection:")]
		public virtual void __DownloadCollection(Id sender)
		{
		}
		/// <summary>
		/// The nib action selectors are bound here, and each handler forwards to the method of the
		/// matching name with the same sender.
		/// </summary>
		[IBAction]
		[ObjectiveCMessage("noProxyActivate:")]
		public virtual void __NoProxyActivate(Id sender)
		{
			this.NoProxyActivate(sender);
		}
		[IBAction]
		[ObjectiveCMessage("noProxyCopyUrl:")]
		public virtual void __NoProxyCopyUrl(Id sender)
		{
			this.NoProxyCopyUrl(sender);
		}
		[IBAction]
		[ObjectiveCMessage("refCollectionChanged:")]
		public virtual void __RefCollectionChanged(Id sender)
		{
		}
		[IBAction]
		[ObjectiveCMessage("segmentChanged:")]
		public virtual void __SegmentChanged(Id sender)
		{
			this.SegmentChanged(sender);
		}
		[IBAction]
		[ObjectiveCMessage("uninstallStyleGuard:")]
		public virtual void __UninstallStyleGuard(Id sender)
		{
			this.UninstallStyleGuard(sender);
		}
	}
}
