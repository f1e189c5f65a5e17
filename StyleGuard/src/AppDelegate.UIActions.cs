/*
 * Drives the StyleGuard window's controls: it rebuilds the style list and letter jump index from
 * the user's activated collections, and it merges installed and downloadable collections into one
 * list. In that list each installed entry is marked expired or updatable before it is rendered as
 * HTML. The download step runs off the main thread and hands its HTML and row selection to the
 * main thread through selectors. Most view updates set a control's state and then redraw it,
 * either directly on the main thread or through a matching selector method performed there. The
 * three web views share one loading routine and expose this delegate to page scripts as
 * "external". Match bookmarks in Word are placed by checking the document text at up to three
 * nearby offsets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;
using Selnebex.WebKit;

using PrivoLix.StyleGuard.Core;

namespace StyleGuard
{
	#region AppDelegate
	[ObjectiveCClass]
	public partial class AppDelegate : NSObject, INSNibAwaking, IFileChooser
	{
		
		#region UI Action Methods

		/// <summary>
		/// Reload the styles from style collections which
		/// persist between sessions.
		/// </summary>
		private void reloadStyles()
		{
			// The combo box delegate is detached while the list is reloaded and its selection and
			// text are set from code; it is reattached as the last step of the method.
			refCollection.Delegate = null;
			int selIndex = (int)refCollection.IndexOfSelectedItem;
			// IndexOfSelectedItem is -1 when nothing is selected, so it is raised to 0 to select
			// the first collection.
			selIndex = Math.Max(selIndex, 0);

			refCollection.ReloadData();
			this.styles = new List<Style>();

			if (UserSettings.AllUserStyleCollections.Where(cc => cc.Activated).Count() > 0)
			{
				// Keeps the old index in range of the activated collections, e.g. a previous index
				// of 5 with 3 activated collections becomes 2.
				int indexOfStyleCollToSel = Math.Min(selIndex, UserSettings.AllUserStyleCollections.Where(cc => cc.Activated).Count() - 1);
				// The same index picks from the name-sorted activated list and selects the combo
				// row below, so the combo rows must be in that same order.
				StyleCollection selectedStyleCol = UserSettings.AllUserStyleCollections.Where(cc => cc.Activated).OrderBy(cc => cc.Name).ToList()[indexOfStyleCollToSel];
				// The match is by ID over every user collection, not only the activated ones; if
				// several share the ID, the styles of all of them are merged.
				IEnumerable<StyleCollection> StyleCol = UserSettings.AllUserStyleCollections.Where(cc => cc.ID.Equals(selectedStyleCol.ID));

				foreach (StyleCollection s in StyleCol)
				{
					this.styles.AddRange(s.AllStyles);
				}
				
				refCollection.SelectItemAtIndex(indexOfStyleCollToSel);
				refCollection.StringValue = selectedStyleCol.Name;

				// enable collections tab
				this.viewSegment.SetEnabledForSegment(true, 1);
			}
			else
			{
				refCollection.StringValue = string.Empty;

				// disable collections tab
				this.viewSegment.SetEnabledForSegment(false, 1);
			}
			
			// display styles in alphabetical order.
			this.filteredStyles = new List<Style>(this.styles.OrderBy(ss => ss.Name));
			
			// create the jump quick indexes
			List<string> list = new List<string>(this.filteredStyles.Select(ss => ss.Name));
			// secIndexPos maps each section letter to the first row of the alphabetically sorted
			// filteredStyles that starts with it.
			secIndexPos = CreateTableSectionIndex(list);

            refCollection.Delegate = this;
		}

		private void TerminateApplication(Id sender)
		{
			NSApplication.SharedApplication.Terminate(sender);
		}
		
		/// <summary>
		/// Every name in secNames starts at row 0. The first item's initial, or "#" when it is not
		/// a letter, maps to 0, and each later item whose letter initial differs from the last one
		/// recorded maps to its own index. Example: ["apple", "Banana", "bear", "cat"] gives A=0,
		/// B=1, C=3. Initials are compared in upper case, and the list is expected to be sorted.
		/// </summary>
		private Dictionary<string, int> CreateTableSectionIndex(List<string> list)
		{
			Dictionary<string, int> idxMap = new Dictionary<string, int>();
			foreach (string secName in this.secNames)
			{
				idxMap.Add(secName, 0);
			}
			
			int maxIdx = list.Count;
			if (0 < maxIdx)
			{
				string lastChar = list[0].Substring(0, 1).ToUpper();
				string idxKey = char.IsLetter(lastChar, 0) ? lastChar : "#";
				idxMap[idxKey] = 0;

				for (int idx = 1; idx < maxIdx; idx++)
				{
					string firstChar = list[idx].Substring(0, 1).ToUpper();
					// Non-letter initials after the first item are skipped, so they never move a
					// section; a letter missing from secNames is added as a new key.
					if (char.IsLetter(firstChar, 0) && !firstChar.Equals(lastChar))
					{
						lastChar = firstChar;
						idxMap[lastChar] = idx;
					}
				}
			}
			
			return idxMap;
		}
		
		/// <summary>
		/// Called through its selector with "True" or "False" as an NSString. It rebuilds
		/// InstalledSC, downloads the available list, and merges the two into listCollections. It
		/// then performs ShowCollectionListHtml, and optionally SelectCollectionRow, on the main
		/// thread.
		/// </summary>
		[ObjectiveCMessage("DownloadStyleCollectionList:")]
		public void DownloadStyleCollectionList(NSString strShouldUpdate)
		{
			// this is the background thread for downloading available style collections, so need a pool
			NSAutoreleasePool pool = new NSAutoreleasePool();
			InstalledSC = new List<Collection>();

			Console.WriteLine("[INFO] All user style collections count = {0}", UserSettings.AllUserStyleCollections.Count);

			foreach (StyleCollection sc in UserSettings.AllUserStyleCollections)
			{
				InstalledSC.Add(new Collection(sc));
			}

			foreach (Collection col in InstalledSC)
			{
				Console.WriteLine("[INFO] +++{0}\t{1}\t{2}", col.name, System.IO.Path.GetFileName(col.filename), col.status);
			}

			try
			{
				// If the download throws, the error is logged and AvailableSC keeps whatever value
				// it already had; only a null value is replaced with an empty list below.
				AvailableSC = Util.DownloadStyleCollectionList();
			}
			catch (System.Net.WebException we)
			{
				Console.WriteLine("[ERROR] DownloadStyleCollectionList failed with WebException. " + we.Message);
			}
			catch (Exception ex)
			{
				Console.WriteLine("[ERROR] DownloadStyleCollectionList(" + strShouldUpdate + ") failed. " + ex.Message);
			}
			
			if (null == AvailableSC)
			{
				AvailableSC = new List<Collection>();
			}
            
			foreach (Collection curcol in InstalledSC)
			{
				Console.WriteLine("[INFO] Installed collection: name = {0}, path = {1}; expire = {2}; status = {3}", 
						curcol.name, curcol.filename, curcol.expires, curcol.status);

				// DateTime.MinValue means no expiry. An expired collection is not checked for
				// updates, so EXPIRED wins over UPDATE.
				if (curcol.expires != DateTime.MinValue && curcol.expires < DateTime.UtcNow)
				{
					curcol.status = CollectionStatus.EXPIRED;
				}
				else
				{
					// Installed and available entries are paired by file name alone, ignoring
					// folders and case, so "/a/Legal.xml" matches "legal.XML". Only the first
					// match is used.
					List<Collection> subset = new List<Collection>(AvailableSC.Where(cc => 0 == System.IO.Path.GetFileName(cc.filename).ToLower().CompareTo(System.IO.Path.GetFileName(curcol.filename).ToLower())));

					if (subset.Count > 0)
					{
						Collection avcol = subset[0];
						double curVer = 0;
						double avVer = 0;
						// Versions are compared as numbers parsed with the current culture, so
						// "1.10" (1.1) is older than "1.2". If either version fails to parse, no
						// update is flagged.
						if (Double.TryParse(curcol.version, out curVer) && Double.TryParse(avcol.version, out avVer))
						{
							if (avVer > curVer)
							{
								Console.WriteLine("[INFO] A newer version ({2}) of the style collection {0} ({1}) is available for download.",
										avcol.name, curcol.version, avcol.version);

								// An inactive collection becomes INACTIVE_UPDATE, and any other
								// status becomes UPDATE. updateurl takes the file name of
								// the newer available copy.
								curcol.status = (curcol.status == CollectionStatus.INACTIVE ? CollectionStatus.INACTIVE_UPDATE : CollectionStatus.UPDATE);
								curcol.updateurl = avcol.filename;
							}
						}
					}
				}
			}
            
			foreach (Collection curcol in InstalledSC)
			{
				// Drops every available entry whose file name is already installed, so each file
				// appears once in the merged list, as its installed entry.
				AvailableSC.RemoveAll(cc => 0 == System.IO.Path.GetFileName(cc.filename).ToLower().CompareTo(System.IO.Path.GetFileName(curcol.filename).ToLower()));
			}

			listCollections = new List<Collection>();
			listCollections.AddRange(InstalledSC);
			listCollections.AddRange(AvailableSC);
			// visibleCollectionIndex below is read against this name-sorted order.
			listCollections = new List<Collection>(listCollections.OrderBy(cc => cc.name));
			
			NSString html = (NSString)CreateCollectionListViewHtml();

			// The collection list HTML is shown on the main thread; this call does not wait for
			// it.
			PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowCollectionListHtml:"), html, false);

			bool shouldUpdate = false;
			// bool.TryParse ignores case, so "true" or "True" requests reselection. The index is
			// clamped into range, e.g. 7 with 5 entries becomes 4, and the count check skips the
			// empty list, where the clamp still yields 0.
			if (bool.TryParse(strShouldUpdate, out shouldUpdate) && shouldUpdate) 
			{
                int adjIndex = Math.Max(0, Math.Min(visibleCollectionIndex, listCollections.Count - 1));
                if (listCollections.Count > 0)
                {
                    NSString name = (NSString)listCollections[adjIndex].name;
                    PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("SelectCollectionRow:"), name, false);
                }
            }
			
			pool.Release();
		}
		
		[ObjectiveCMessage("ReloadTable:")]
		public void ReloadTable(NSTableView tv)
		{
			tv.ReloadData();
		}
		
		/// <summary>
		/// SafeClearDetailHtml for save call to ClearDetailHtml
		/// </summary>
		public void SafeClearDetailHtml()
		{
			// On a background thread this performs ClearDetailHtml and waits for it, so the pane
			// is empty by the time the call returns.
			if (NSThread.CurrentThread.IsMainThread)
			{
				ShowDetailHtml((NSString)string.Empty);
			}
			else
			{
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ClearDetailHtml"), null, true);
			}
		}

		/// <summary>
		/// ClearDetailHtml
		/// </summary>
		[ObjectiveCMessage("ClearDetailHtml")]
		public void ClearDetailHtml()
		{
			ShowDetailHtml((NSString)string.Empty);
		}

		/// <summary>
		/// SafeClearMatchHtml for save call to ClearMatchHtml
		/// </summary>
		public void SafeClearMatchHtml()
		{
			// Same thread routing as SafeClearDetailHtml, but for the match view.
			if (NSThread.CurrentThread.IsMainThread)
			{
				ShowMatchHtml((NSString)string.Empty);
			}
			else
			{
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ClearMatchHtml"), null, true);
			}
		}
		
		/// <summary>
		/// ClearMatchHtml used in paraffectedtext view
		/// </summary>
		[ObjectiveCMessage("ClearMatchHtml")]
		public void ClearMatchHtml()
		{
			NSString html = (NSString)(string.Empty);
			ShowMatchHtml(html);
		}

		/// <summary>
		/// Show summary info
		/// </summary>
		private string showSummaryString(bool isPopup)
		{
			// Builds the summary either as plain text for the popup alert or as an HTML fragment
			// for the match view. The HTML form carries only word, style and rule counts.
			string activeDocName = "No Active Document";
			int wordCount = 0;
			int styleCount = 0;
			int ruleCount = 0;
			string matchStats = string.Empty;

			//get style count
			foreach (StyleCollection sc in UserSettings.EnabledCollections)
			{
				styleCount += sc.EnabledStyles.Count();
			}

			//get rule count
			ruleCount = ProcessDocument.EnabledRulesCount();
			// A zero or negative rule count falls back to the last positive count, which is cached
			// in rulesLast; any positive count refreshes that cache.
			if (ruleCount <= 0 && rulesLast > 0)
			{
				ruleCount = rulesLast; //currently when in Settings shows zero if selected tab is Documents
			}
			else
			{
				rulesLast = ruleCount;
			}

			//active style collections msg
			if (0 >= UserSettings.AllUserStyleCollections.Count)
			{
				matchStats += "\nYour document has no active style collection.";
			}
			
			//if SG is enabled, show match info
			if (this.IsSGEnabled)
			{
				if (arrMatches.Count > 0)
				{
					if (UserSettings.ShowInformational)
					{
						int infoCount = arrMatches.Where(mi => mi.Match.styleRule.IsInformational).Count();
						matchStats += string.Format("\nInformational Styles: {0}", infoCount);
					}
					
					if (UserSettings.ShowIssues)
					{
						// Rules flagged as both issue and informational count only as
						// informational, so the two totals never overlap.
						int issueCount = arrMatches.Where(mi => mi.Match.styleRule.IsIssue && !mi.Match.styleRule.IsInformational).Count();
						matchStats += string.Format("\nPotential Issues: {0}", issueCount);
					}
				}
				else
				{
					matchStats += "\nYour document does not contain any matches for any of the style rules you currently have enabled.";
				}
			}
			else
			{
				matchStats += "\nStyleGuard is currently disabled.";
			}

			//document stats
			if (Util.IsWordLaunched() && ScriptHelper.IsWordDocActive(this))
			{
				activeDocName = ScriptHelper.GetWordDocName(this, false);
				wordCount = ScriptHelper.GetDocumentWordCount(this);
			}

			// The word count is shown only when positive; N0 adds group separators from the
			// current culture, e.g. 12345 becomes "12,345", and bold tags are added only in the
			// HTML form.
			string strCount = wordCount <= 0 ? string.Empty 
				: string.Format("{0}Word Count:{1} {2:N0}", isPopup ? string.Empty : "<b>", isPopup ? string.Empty : "</b>", wordCount);

			//Build and return string
			if (isPopup)
			{
				return string.Format("Summary:\n\n\nDocument: {0}\n\n{1}\n\nStyles: {2:N0}\n\nRules: {3:N0}\n{4}", 
						activeDocName, strCount, styleCount, ruleCount, matchStats);
			}
			else
			{
				return string.Format("{0}<br /><b>Styles:</b> {1:N0}<br /><b>Rules:</b> {2:N0}<br />", strCount, styleCount, ruleCount);
			}
		}

		//show doc summary view
		private void HandleSummaryVisibility(bool isVisible)
		{
			try
			{
				// Passing false only records the state; an alert already shown is modal, because
				// RunModal blocks until the user dismisses it.
				this.isSummaryVisible = isVisible;
				if (this.isSummaryVisible)
				{
					//show doc summary
					string summaryString = this.showSummaryString(true);

					NSAlert alert = new NSAlert();
					alert.MessageText = (NSString)summaryString;
					alert.AlertStyle = NSAlertStyle.NSInformationalAlertStyle;
					
					alert.RunModal();
					
					alert.Release();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("[ERROR] HandleSummaryVisibility failed. " + ex.Message);
			}
		}
		
		/// <summary>
		/// Disable StyleGuard functionality.
		/// Resets everything in preparation for a new document.
		/// </summary>
		private void TurnOffSG()
		{
			try
			{
				// Clears all per-document state; -1 marks the counts and properties as unknown
				// until the next document is processed.
				this.arrMatches.Clear();
				this.dictContext.Clear();
				listPara = null;
				docCharCount = docWordCount = docParaCount = -1;
				docProperties = -1;
				curDocPath = null;
				curDocName = null;

				// The bookmark is removed and the disabled message is rendered only while the
				// match list is the visible view.
				if (this.isMatchListVisible)
				{
					// remove bookmark
					if (Util.IsWordLaunched() && ScriptHelper.IsWordDocActive(this))
					{
						ScriptHelper.removeBookmarkFromWord(this, SG_BOOKMARK);
					}

					//display html
					string strMessage = "StyleGuard is currently disabled.";

					StringBuilder sb = new StringBuilder();
					// The stored data path is the base folder for script.js and styles.css.
					sb.Append(string.Format("<html xmlns='http://www.w3.org/1999/xhtml'><head><script type='text/javascript' src='{0}/script.js'></script><script type='text/javascript' src='https://code.jquery.com/jquery-latest.min.js'></script><link href='{0}/styles.css' rel='stylesheet' type='text/css' /></head><body><div style='background-color:'>",
						this.dataStore.GetStoredValue(STR_DATA_PATH_KEY)));

					sb.Append("<div style='border:1px solid #ddd; padding:15px 0 15px 0;text-align:center'><b>" + strMessage + "</b></div>");

					//show doc stats
					string stats = showSummaryString(false);
					sb.Append("<div style='border:1px solid #ddd; margin-top: 5px; padding:5px 0 5px 0;text-align:center; background-color: #F0F0F0'>" + stats + "</div>");
					sb.Append("</body></html>");

					// The match view HTML is handed to the main thread without waiting.
					PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowMatchHtml:"), (NSString)sb.ToString(), false);

					//clear style guide pane
					ClearDetailHtml();
				}
				
				//disable summary view
				mainSegment.SetEnabledForSegment(false, 2);

				//hide progress bar
				this.UpdateProgressView(true);
				this.UpdateProgressMeter(true);
				
				//hide doc summary popup
				HandleSummaryVisibility(false);
			}
			catch (Exception ex)
			{
				Console.WriteLine("[ERROR] TurnOffSG failed. " + ex.Message);
			}
		}
		
		/// <summary>
		/// Enable StyleGuard functionality.
		/// </summary>
		private void TurnOnSG()
		{
			//show title
			lblTitle.IsHidden = !this.isMatchListVisible;
			lblTitle.Display();
			
			//show summary view
			mainSegment.SetEnabledForSegment(true, 2);
			
			//hide doc summary popup
			HandleSummaryVisibility(false);

			//force the running process to refresh immediately.
			this.forceProcess = true.ToString();
		}

		private void UpdateTitle(string title)
		{
			// The value is set on the calling thread, but the redraw is always done on the main
			// thread.
			lblTitle.StringValue = (NSString)title;

			if (NSThread.CurrentThread.IsMainThread)
			{
				LblTitleDisplay();
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("LblTitleDisplay"), null, true);
			}
		}
		
		/// <summary>
		/// LblTitleDisplay
		/// </summary>
		[ObjectiveCMessage("LblTitleDisplay")]
		public void LblTitleDisplay()
		{
			lblTitle.IsEnabled = true;
			lblTitle.Display();
		}

		/// <summary>
		/// Update status image
		/// </summary>
		/// <param name="imgName">Image name</param>
		private void UpdateStatusImage(string imgName)
		{
			// A null or empty name hides the status image and clears it.
			if (string.IsNullOrEmpty(imgName))
			{
				imgStatus.IsHidden = true;
				imgStatus.Image = null;
			}
			else
			{
				imgStatus.IsHidden = false;
				imgStatus.Image = Util.GetImage(imgName);
			}

			if (NSThread.CurrentThread.IsMainThread)
			{
				imgStatus.Display();
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ImgStatusDisplay"), null, true);
			}
		}
		
		/// <summary>
		/// ImgStatusDisplay
		/// </summary>
		[ObjectiveCMessage("ImgStatusDisplay")]
		public void ImgStatusDisplay()
		{
			// The 22x22 frame size is applied only on this selector path; the direct main-thread
			// branch in UpdateStatusImage redraws without resizing.
			imgStatus.SetFrameSize(new NSSize(22, 22));
			imgStatus.Display();
		}

		/// <summary>
		/// Hiding stops the spinner's animation and showing starts it; the redraw then goes through
		/// ProgressMeterDisplay on the main thread.
		/// </summary>
		private void UpdateProgressMeter(bool isHidden)
		{
			progressMeter.IsHidden = isHidden;
			if (isHidden)
			{
				progressMeter.StopAnimation(this);
			}
			else
			{
				progressMeter.StartAnimation(this);
			}

			if (NSThread.CurrentThread.IsMainThread)
			{
				ProgressMeterDisplay();
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ProgressMeterDisplay"), null, true);
			}
		}
		
		/// <summary>
		/// ProgressMeterDisplay
		/// </summary>
		[ObjectiveCMessage("ProgressMeterDisplay")]
		public void ProgressMeterDisplay()
		{
			progressMeter.Display();
		}

		/// <summary>
		/// Same pattern as UpdateProgressMeter, for progressView.
		/// </summary>
		private void UpdateProgressView(bool isHidden)
		{
			progressView.IsHidden = isHidden;
			if (isHidden)
			{
				progressView.StopAnimation(this);
			}
			else
			{
				progressView.StartAnimation(this);
			}
			
			if (NSThread.CurrentThread.IsMainThread)
			{
				ProgressViewDisplay();
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ProgressViewDisplay"), null, true);
			}
		}
		
		/// <summary>
		/// ProgressViewDisplay
		/// </summary>
		[ObjectiveCMessage("ProgressViewDisplay")]
		public void ProgressViewDisplay()
		{
			progressView.Display();
		}
		
		/// <summary>
		/// The label and the download meter are hidden or shown together. Only the meter's redraw
		/// is routed through the main thread.
		/// </summary>
		private void UpdateFileDownloadStatus(bool isHidden)
		{
			labelFileDownload.IsHidden = isHidden;
			labelFileDownload.Display();
			
			fileDownloadProgressMeter.IsHidden = isHidden;
			if (isHidden)
			{
				fileDownloadProgressMeter.StopAnimation(this);
			}
			else
			{
				fileDownloadProgressMeter.StartAnimation(this);
			}

			if (NSThread.CurrentThread.IsMainThread)
			{
				FileDownloadProgressMeterDisplay();
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("FileDownloadProgressMeterDisplay"), null, true);
			}
		}
		
		/// <summary>
		/// FileDownloadProgressMeterDisplay
		/// </summary>
		[ObjectiveCMessage("FileDownloadProgressMeterDisplay")]
		public void FileDownloadProgressMeterDisplay()
		{
			fileDownloadProgressMeter.Display();
		}        
        
		/// <summary>
		/// Selector form for cross-thread calls. The dictionary must hold exactly three entries:
		/// "tv", plus "row" and "extend" as strings. Int32.Parse and Boolean.Parse throw on
		/// malformed values, and an out-of-range row is ignored.
		/// </summary>
		[ObjectiveCMessage("SelectTableRow:")]
		public void SelectTableRow(NSDictionary dictArgs)
		{
			if (dictArgs.Count == 3)
			{
		    	NSTableView tv = (NSTableView) dictArgs.ObjectForKey((NSString)"tv");
				int row = Int32.Parse(((NSString)dictArgs[(NSString)"row"]).ToString());
				bool extendSelection = Boolean.Parse(((NSString)dictArgs[(NSString)"extend"]).ToString());
				
				if (row >= 0 && row < tv.NumberOfRows)
				{
					NSIndexSet indexSet = NSIndexSet.IndexSetWithIndex((uint)row);
					tv.SelectRowIndexesByExtendingSelection(indexSet, extendSelection);
					tv.ScrollRowToVisible(tv.SelectedRow);
				}
			}
		}

		/// <summary>
		/// Direct overload with the same range check; with extendSelection true the row is added to
		/// the current selection.
		/// </summary>
		private void SelectTableRow(NSTableView tv, int row, bool extendSelection)
		{
			if (row >= 0 && row < tv.NumberOfRows)
			{
				NSIndexSet indexSet = NSIndexSet.IndexSetWithIndex((uint)row);
				tv.SelectRowIndexesByExtendingSelection(indexSet, extendSelection);
				tv.ScrollRowToVisible(tv.SelectedRow);
			}
		}
		
		/// <summary>
		/// ShowCollectionListHtml
		/// </summary>
		[ObjectiveCMessage("ShowCollectionListHtml:")]
		public void ShowCollectionListHtml(NSString html)
		{
			// Any load in progress is stopped first. When a document body already exists, only its
			// inner HTML is replaced and the loaded scripts and styles stay. Otherwise the page is
			// loaded with the data path as its file base URL, so relative links resolve.
			this.collectionListView.StopLoading(null);

			if (null != this.collectionListView.MainFrame)
			{
				if (null != this.collectionListView.MainFrameDocument && null != this.collectionListView.MainFrameDocument.Body)
				{
					this.collectionListView.MainFrameDocument.Body.InnerHTML = html;
				}
				else
				{
					this.collectionListView.MainFrame.LoadHTMLStringBaseURL(html, NSURL.FileURLWithPath((NSString)this.dataStore.GetStoredValue(STR_DATA_PATH_KEY)));
				}

				// Registers this delegate as window.external, so page scripts can call its
				// exported methods; this is redone after every update.
				WebScriptObject windowObject = this.collectionListView.WindowScriptObject;
				windowObject.SetValueForKey(this, (NSString)"external");
			}
		}
		
		/// <summary>
		/// Handle setting the match collection view content
		/// based on current thread.
		/// </summary>
		private void SafeShowMatchHtml(bool wordDocActive = true)
		{
			// The HTML is built on the calling thread, and on a background thread the call waits
			// until the view is updated.
			NSString html = (NSString)CreateMatchViewHtml(wordDocActive);

			if (NSThread.CurrentThread.IsMainThread)
			{
				ShowMatchHtml(html);
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowMatchHtml:"), html, true);
			}
		}
		
		/// <summary>
		/// ShowMatchHtml (Created match view)
		/// </summary>
		[ObjectiveCMessage("ShowMatchHtml:")]
		public void ShowMatchHtml(NSString html)
		{
			this.matchView.StopLoading(null);

			if (null != this.matchView.MainFrame)
			{
				if (null != this.matchView.MainFrameDocument && null != this.matchView.MainFrameDocument.Body)
				{
					this.matchView.MainFrameDocument.Body.InnerHTML = html;
				}
				else
				{
					this.matchView.MainFrame.LoadHTMLStringBaseURL(html, NSURL.FileURLWithPath((NSString)this.dataStore.GetStoredValue(STR_DATA_PATH_KEY)));
				}

				WebScriptObject windowObject = this.matchView.WindowScriptObject;
				windowObject.SetValueForKey(this, (NSString)"external");
			}
		}

		/// <summary>
		/// Handle setting the detail report view content
		/// based on current thread.
		/// </summary>
		/// <param name="strHtml">Detail report html</param>
		private void SafeShowDetailHtml(string strHtml)
		{
			// Same thread routing as SafeShowMatchHtml, for the style guide pane.
			NSString html = (NSString)strHtml;
			
			if (NSThread.CurrentThread.IsMainThread)
			{
				ShowDetailHtml(html);
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowDetailHtml:"), html, true);
			}
		}

		/// <summary>
		/// ShowDetailHtml (Style Guide)
		/// </summary>
		[ObjectiveCMessage("ShowDetailHtml:")]
		public void ShowDetailHtml(NSString html)
		{
			// A full load happens when the frame has no URL or its URL differs from
			// ExpectedBaseUrl; otherwise only the body's inner HTML is replaced.
			this.refDetail.StopLoading(null);

			//only if new base url.
			if (null != this.refDetail.MainFrame
				&& (null == this.refDetail.MainFrameURL
					|| this.refDetail.MainFrameURL.Compare((NSString)this.ExpectedBaseUrl) != NSComparisonResult.NSOrderedSame))
			{
				this.refDetail.MainFrame.LoadHTMLStringBaseURL(html, NSURL.FileURLWithPath((NSString)this.dataStore.GetStoredValue(STR_DATA_PATH_KEY)));
			}
			else if (null != this.refDetail.MainFrameDocument)
			{
				this.refDetail.MainFrameDocument.Body.InnerHTML = html;
			}

			WebScriptObject windowObject = this.refDetail.WindowScriptObject;
			windowObject.SetValueForKey(this, (NSString)"external");
		}

		/// <summary>
		/// Add a bookmark to the document at mathcing index.
		/// </summary>
		/// <param name="matchIndex">Index of match</param>
		/// <param name="selectBookmarkText">Select the bookmark text (Word only)</param>
		private void AddBookmarkForMatch(int matchIndex, bool selectBookmarkText)
		{
			// Makes up to three attempts at offsets 0, +1 and -1 from AdjustedStart; the -1
			// attempt is skipped when UnadjustedStart is 1 or less. Example: start 100 and length
			// 5 tries 100–105, then 101–106, then 99–104. An attempt succeeds only if Word's text
			// at that range equals the match text.
			int count = 0;
			//word and some versions of pc display are unpredictable due to rendering changes and in pc's case, to us
			//adjusting the indexes... so let's loop 3 times to get the match and allow for 1 adjustment in either direction
			bool isBookmarked = false;
			// count is incremented in the condition, so it is 1 on the first pass, 2 on the second
			// and 3 on the third.
			while (!isBookmarked && count++ < 3)
			{
				try
				{
					string bookmarkName = SG_BOOKMARK;
					AdjustedMatchItem mi = this.arrMatches[matchIndex];
					int selRangeIdx = mi.AdjustedStart;
					int selLength = mi.Length;

					int adjustUnadjusted = 0;
					if (count == 2)
					{
						adjustUnadjusted = 1; //move forward 1 from unadjusted
					}
					else if (count == 3)
					{
						if (mi.UnadjustedStart > 1)
						{
							adjustUnadjusted = -1; //move back 1 from unadjusted
						}
						else
						{
							break;
						}
					}

					//check adjusted
					string strchk = ScriptHelper.GetTextInWord(this, selRangeIdx + adjustUnadjusted, selRangeIdx + adjustUnadjusted + selLength);
					if (null != strchk)
					{
						if (strchk.Equals(mi.Match.text))
						{
							ScriptHelper.addBookmarkToWord(this, bookmarkName, selRangeIdx + adjustUnadjusted, selLength);
	
							if (selectBookmarkText)
							{
								ScriptHelper.selectBookmark(this, bookmarkName);
							}

							//set unadjusted for button clicks
							if (adjustUnadjusted != 0)
							{
								// The successful offset is added to UnadjustedStart, so later
								// lookups for this match start from the corrected position.
								this.arrMatches[matchIndex].UnadjustedStart = this.arrMatches[matchIndex].UnadjustedStart + adjustUnadjusted;
							}

							isBookmarked = true;
						}
					}
				}
				catch (Exception ex)
				{
					// A failed attempt is logged and the loop moves on to the next offset.
					Console.WriteLine("[ERROR] AddBookMarkForMatch failed. " + ex.Message);
				}
			}

			// If no offset matched and track changes is off, forceProcess requests a fresh
			// processing pass so the match positions are rebuilt.
			if (!isBookmarked && !Util.IsDocumentTrackChangesOn(this.docProperties))
			{
				this.forceProcess = true.ToString();
			}
		}

		private void RemoveBookmarkForMatch()
		{
			try
			{
				// Every match uses the same SG_BOOKMARK name, so removing it clears whichever
				// match was last bookmarked.
				string bookmarkName = SG_BOOKMARK;
				ScriptHelper.removeBookmarkFromWord(this, bookmarkName);
			}
			catch (Exception ex)
			{
				Console.WriteLine("[ERROR] RemoveBookmarkForMatch failed. " + ex.Message);
			}
		}

		#endregion

	}
	#endregion
}
