/*
 * Renders the panel's HTML views and handles its user actions. CreateMatchViewHtml turns
 * arrMatches, visibleMatchIndex and the document property flags into the match pane. The segment
 * handlers switch between the match, reference and collection views and keep the toolbar segments'
 * enabled state and images in step with IsSGEnabled. Collection files arrive through
 * HandleOpenFiles, either directly or from DownloadFileAsync, whose completion callback passes the
 * downloaded temp file back to HandleOpenFiles on the main thread. checkAndUpdateLicense applies a
 * decrypted activation token to a loaded collection, persists app data and settings, reinitializes
 * the system and rerenders the matches.
 */
using System;
using System.Text;
using System.Linq;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Globalization;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Security;
using System.Resources;

using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

using PrivoLix.StyleGuard.Core;

using Ionic.Zip;
using Newtonsoft.Json;

namespace StyleGuard
{
    public partial class AppDelegate : NSObject, INSNibAwaking, IFileChooser
    {
        /// <summary>
        /// Builds the whole match pane as one HTML page. It shows an error block when the active
        /// document cannot be checked, a status message when there is nothing to list, and
        /// otherwise either one match (single page view) or every match as a row. With
        /// wordDocActive false the second branch is always taken, even if matches exist.
        /// </summary>
        private string CreateMatchViewHtml(bool wordDocActive = true)
        {
            StringBuilder sb = new StringBuilder();
            // The header loads script.js and styles.css from the stored data path; the row markup
            // below relies on the CSS classes and the window.external callbacks defined there.
            sb.Append(String.Format("<html xmlns='http://www.w3.org/1999/xhtml'><head><script type='text/javascript' src='{0}/script.js'></script><script type='text/javascript' src='http://code.jquery.com/jquery-latest.min.js'></script><link href='{0}/styles.css' rel='stylesheet' type='text/css' /></head><body><div style='background-color:'>", dataStore.GetStoredValue(STR_DATA_PATH_KEY)));
            try
            {
                var docProps = this.docProperties;

                // A negative docProps value skips this error branch entirely, so it is only taken
                // for a known, non-negative property set that Util reports as uncheckable.
                if (wordDocActive && docProps >= 0 && !Util.IsDocumentCheckable(docProps))
                {
                    string reason;
                    string fix;

                    // docProps is tested as a bit set: the protected flag wins over the revisions
                    // flag when both are set, and any other uncheckable combination reports the
                    // raw number.
                    if ((docProps & (int)Util.docProperty.docPropertyProtected) > 0)
                    {
                        reason = "Current document is <i>protected</i>";
                        fix = "On the <i>Tools</i> menu, click <i>Unprotect Document</i>.";
                    }
                    else if ((docProps & (int)Util.docProperty.docPropertyRevisionsProperties) > 0)
                    {
                        reason = "Current document is not set to <i>Final Showing Markup</i>";
                        fix = "On the <i>Review tab</i>, under <i>Tracking</i>, select <i>Final Showing Markup</i>.";
                    }
                    else
                    {
                        reason = String.Format("Current document has unknown properties ({0})", docProps);
                        fix = "Please email error to <i>support@product.example</i>.";
                    }

                    // The reason and fix strings already contain markup and are inserted without
                    // escaping, so they must stay static text.
                    sb.Append(String.Format("<h2>Error</h2>{0} and cannot be checked by StyleGuard.<br><br><b><i>Possible Fix:</i></b><br>{1}", reason, fix));
                    // The detail pane is cleared so it does not keep showing a rule for a document
                    // that can no longer be checked.
                    SafeClearDetailHtml();
                }
                else if (!wordDocActive || arrMatches == null || arrMatches.Count == 0)
                {
                    // The message is chosen in priority order: disabled, then no enabled
                    // collection, then whether Word has an active document, then whether the
                    // context is valid. While IsContextValid is false the pane shows a processing
                    // placeholder instead of "No matches found".
                    string message = null;

                    if (IsSGEnabled)
                    {
                        if (UserSettings.EnabledCollections.Count() == 0)
                        {
                            message = "No style collection has been enabled.";
                        }
                        else if (Util.IsWordLaunched() && wordDocActive)
                        {
                            message = (IsContextValid? "No matches found" : "... Processing ...");
                        }
                        else
                        {
                            message = "No Microsoft Word document is currently active.";
                        }
                    }
                    else
                    {
                        message = "StyleGuard is currently disabled.";
                    }

                    sb.Append(String.Format("<div style='border:1px solid #ddd;padding:12px 0 12px 0;text-align:center;font-family:Verdana;font-size:8pt'><b>{0}</b></div>", message));
                    // The summary line is shown under every status message, including when
                    // StyleGuard is disabled.
                    sb.Append(String.Format("<div style='border:1px solid #ddd; margin-top: 5px; padding:5px 0 5px 0;text-align:center; background-color: #F0F0F0;font-family:Verdana;font-size:8pt'>{0}</div>", showSummaryString(false)));
                }
                else
                {
                    // Single page view shows only the match at visibleMatchIndex, with
                    // previous/next arrows and a position bar; the other view lists every match as
                    // a clickable row.
                    if (isSinglePageView)
                    {
                        // An out-of-range visibleMatchIndex appends nothing, leaving an empty body
                        // rather than throwing.
                        if (0 <= visibleMatchIndex && visibleMatchIndex < arrMatches.Count)
                        {
                            var m = arrMatches[visibleMatchIndex].Match;

                            // A match counts as informational when its rule is informational, or
                            // when it is a spelling match whose suggestion equals the matched
                            // text; such matches get the infomatchedtext class instead of
                            // matchedtext.
                            bool isInfoMatch = (m.styleRule.IsInformational || (m.styleRule.Category == RuleCategory.Spelling && m.text.Equals(m.suggestion)));
                            string imageOpacityScript = string.Empty;
                            // When the app is not active the arrow images are dimmed to 40%
                            // opacity via both the standard and the legacy IE filter syntax.
                            if (!appActive)
                            {
                                imageOpacityScript = "style='opacity:0.4; filter:alpha(opacity=40)' ";
                            }

                            // Placeholders: 0–2 are left context, matched text and right context,
                            // each passed through SecurityElement.Escape; 3 and 4 are the arrows,
                            // emitted only when a previous or next match exists; 5 and 6 position
                            // the red marker; 8 is the zero-based index for SelectMatchRow and
                            // 9–10 the one-based "n of m" counter. Count is at least 1 here, so
                            // the divisions are defined. Example: index 2 of 5 matches puts the
                            // marker at left 40% with width 20% and shows "3 of 5"; with 3 matches
                            // the integer width is 33%.
                            sb.Append(String.Format("<div><table style='table-layout:fixed;font-size:13px;width:95%;margin:0;padding:0;overflow:hidden;'><tr><td style='width:26px'>{3}</td><td onclick='window.external.SelectMatchRow(\"{8}\");' style='cursor:pointer;' ><div style='display:block;word-wrap: break-word;height:78px;min-height:78px;overflow: hidden; border: 1px solid #ddd; padding: 10px; vertical-align: middle''>{0}<span class='{7}'>{1}</span>{2}</div><div style='display:block;background: #ddd; height: 5px; position: relative; margin-top: -1px; overflow:hidden;'><div style='position: absolute; min-width: 6px; width: {6}%; height: 5px; left: {5}%; background: red;'></div></div><div style='font-size:0.7em; text-align:center'>{9} of {10}</div></td><td style='width:20px;'>{4}</td></tr></table></div>",
                                String.Format("{1}{0}", SecurityElement.Escape(m.leftContext), m.leftContextEndText ? string.Empty : "... "),
                                SecurityElement.Escape(m.text),
                                String.Format("{0}{1}", SecurityElement.Escape(m.rightContext), m.rightContextEndText ? string.Empty : " ..."),
                                visibleMatchIndex > 0 ? String.Format("<a href='javascript:window.external.ShowPrevMatch()'><img class='imgbtnarrow' src='{0}/matchleft.png' " + imageOpacityScript + "alt='Prev' width='16' height='80' /></a>", dataStore.GetStoredValue(STR_DATA_PATH_KEY) + "/Images") : string.Empty,
                                visibleMatchIndex < arrMatches.Count - 1 ? String.Format("<a href='javascript:window.external.ShowNextMatch()'><img class='imgbtnarrow' src='{0}/matchright.png' " + imageOpacityScript + "alt='Next' width='16' height='80' /></a>", dataStore.GetStoredValue(STR_DATA_PATH_KEY) + "/Images") : string.Empty,
                                (visibleMatchIndex * 100) / arrMatches.Count,
                                100 / arrMatches.Count,
                                isInfoMatch ? "infomatchedtext" : "matchedtext",
                                visibleMatchIndex,
                                visibleMatchIndex + 1,
                                arrMatches.Count)
                            );
                        }
                    }
                    else
                    {
                        // Each row gets id div{index} so script code can locate it, and the row
                        // equal to visibleMatchIndex gets the selectedmatchrow class.
                        var combinedCount = arrMatches.Count;
                        for (int index = 0; index < combinedCount; ++index)
                        {
                            var m = arrMatches[index].Match;

                            bool isInfoMatch = (m.styleRule.IsInformational || (m.styleRule.Category == RuleCategory.Spelling && m.text.Equals(m.suggestion)));

                            // Context strings gain a leading or trailing "..." when the context
                            // does not reach the start or end of the text, signalled by
                            // leftContextEndText and rightContextEndText.
                            sb.Append(String.Format("<div id='div{3}' class='{4}' onclick='window.external.SelectMatchRow(\"{3}\");' style='min-height:65;height:65px;border: 1px solid #ddd; vertical-align: center;overflow:hidden;'><div style='display:block;word-wrap: break-word;height:65px;min-height:65px;overflow: hidden; padding: 10px;'>{0}<span class='{5}'>{1}</span>{2}</div></div>",
                                String.Format("{1}{0}", SecurityElement.Escape(m.leftContext), m.leftContextEndText ? string.Empty : "... "),
                                SecurityElement.Escape(m.text),
                                String.Format("{0}{1}", SecurityElement.Escape(m.rightContext), m.rightContextEndText ? string.Empty : " ...")
                                , index
                                , (visibleMatchIndex == index ? "selectedmatchrow" : "unselectedmatchrow")
                                , isInfoMatch ? "infomatchedtext" : "matchedtext"
                            ));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during rendering is logged and swallowed; the closing tags below
                // are still appended, so callers always receive a complete html document, possibly
                // with partial content.
                Console.WriteLine("[ERROR] CreateMatchViewHtml failed. " + e.Message);
            }

            sb.Append("</div></body></html>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the index of the match nearest to a character location among matches that start
        /// at or before it, measuring distance to both the start and the end of each match. The
        /// loop stops at the first match that starts after the location, so it treats arrMatches as
        /// ordered by AdjustedStart. Example: starts 10 (length 5), 30 (length 4) and 50 with
        /// location 32 give distances 17 and 2, then stop at 50, returning 1; with preferNext true
        /// the match at 50 (index 2) is returned instead. Returns -1 when no match qualifies.
        /// </summary>
        private int FindClosestMatchIndexForLocation(int location, bool preferNext)
        {
            int closestIndex = -1;
            int closestDistance = int.MaxValue;

            // A null list is treated as empty, so the method returns -1 without touching
            // arrMatches.
            int count = (arrMatches != null ? arrMatches.Count : 0);

            for (int index = 0; index < count; ++index)
            {
                AdjustedMatchItem cm = arrMatches[index];

                // On a tie in distance the earlier match is kept, because only a strictly smaller
                // distance replaces the current best.
                if (cm.AdjustedStart <= location)
                {
                    int startDistance = Math.Abs(cm.AdjustedStart - location);
                    int endDistance = Math.Abs(cm.AdjustedStart + cm.Length - location);
                    int best = Math.Min(startDistance, endDistance);
                    if (best < closestDistance)
                    {
                        closestDistance = best;
                        closestIndex = index;
                    }
                }
                else
                {
                    // preferNext replaces the best earlier match with the first later one, even if
                    // an earlier match was closer.
                    if (preferNext)
                    {
                        closestIndex = index;
                    }
                    break;
                }
            }

            return closestIndex;
        }

        /// <summary>
        /// Maps the main toolbar segments: 0 toggles the page layout, 1 the enabled status, 2
        /// informational matches, 3 shows the summary. Clicking the segment already recorded as
        /// current does nothing.
        /// </summary>
        [ObjectiveCMessage("HandleMainClick:")]
        public void HandleMainClick(NSString strSegment)
        {
            int clickedSegment = strSegment.IntValue;

            if (currentMainSegment != clickedSegment)
            {
                if (clickedSegment == 0)
                {
                    TogglePage(true);
                }
                else if (clickedSegment == 1)
                {
                    ToggleStatus();
                }
                else if (clickedSegment == 2)
                {
                    ToggleInformational();
                }
                else if (clickedSegment == 3)
                {
                    HandleSummaryVisibility(true);
                }
            }
        }

        /// <summary>
        /// Maps action buttons to match actions: 0 comment, 1 apply, 2 apply all, 4 ignore all; any
        /// other segment number does nothing.
        /// </summary>
        [ObjectiveCMessage("HandleActionButton:")]
        public void HandleActionButton(NSString strSegment)
        {
            int clickedSegment = strSegment.IntValue;

            if (clickedSegment == 0)
            {
                Comment();
            }
            else if (clickedSegment == 1)
            {
                ApplyStyle();
            }
            else if (clickedSegment == 2)
            {
                ApplyStyleAll();
            }
            else if (clickedSegment == 4)
            {
                IgnoreStyleAll();
            }
        }

        /// <summary>
        /// Switches the main area between the match list (0), style reference (1) and style
        /// collections (2). Each branch first selects the matching view segment, but only rebuilds
        /// the view when it is not already visible, so repeated clicks are cheap. Switching swaps
        /// one subview of view1 for another and updates the four visibility flags so that exactly
        /// one of them is true.
        /// </summary>
        [ObjectiveCMessage("HandleViewChange:")]
        public void HandleViewChange(NSString strSegment)
        {
            try
            {
                int clickedSegment = strSegment.IntValue;

                // Any view change cancels a pending collection activation state.
                isActivatingCollection = false;

                if (clickedSegment == 0)
                {
                    viewSegment.SelectedSegment = 0;

                    if (!isMatchListVisible)
                    {
                        // The incoming view is sized to view1 and added before the other views are
                        // removed, and only views actually parented to view1 are removed.
                        matchView.Frame = view1.Bounds;
                        view1.AddSubview(matchView);

                        if (view1 == containerRefView.Superview)
                        {
                            containerRefView.RemoveFromSuperview();
                        }
                        if (view1 == collectionListView.Superview)
                        {
                            collectionListView.RemoveFromSuperview();
                        }

                        // The title is only refreshed from Word when Word is running and has an
                        // active document; otherwise the previous title stays.
                        if (Util.IsWordLaunched() && ScriptHelper.IsWordDocActive(this))
                        {
                            string title = ScriptHelper.GetWordDocName(this, false);
                            UpdateTitle(title);
                        }

                        lblTitle.Animator.IsHidden = false;
                        lblTitle.Animator.Display();

                        isMatchListVisible = true;
                        isRefVisible = false;
                        isSelectionListVisible = false;
                        isDownloadListVisible = false;

                        refSearch.StringValue = string.Empty;
                        HandleSearchTextChange();

                        visibleCollectionIndex = -1;

                        // Back in the match view, the status and summary segments are re-enabled,
                        // while the informational segment follows IsSGEnabled; the images reflect
                        // the current enabled and informational settings.
                        mainSegment.SetEnabledForSegment(true, 0);
                        mainSegment.SetEnabledForSegment(true, 1);
                        mainSegment.SetEnabledForSegment(IsSGEnabled, 2);
                        mainSegment.SetEnabledForSegment(true, 3);

                        mainSegment.SetImageForSegment(Util.GetImage(IsSGEnabled ? "main_stop.png" : "main_run.png"), 1);

                        mainSegment.SetImageForSegment(Util.GetImage(IsSGEnabled ?
                            (UserSettings.ShowInformational ? "main_info_on.png" : "main_info_off.png")
                            : "main_info_disabled.png"), 2);

                        mainSegment.SetImageForSegment(Util.GetImage("main_summary.png"), 3);
                        
                        // The summary panel is hidden on every view switch that rebuilds a view,
                        // whatever its previous state.
                        HandleSummaryVisibility(false);

                        refTable.DeselectAll(null);

                        // Try to restore previous match visibility
                        int start = Util.IsWordLaunched() ? ScriptHelper.GetSelectionEndPosition(this) : -1;
                        // When Word is not running the location is -1, which normally yields -1
                        // here; the clamp below then falls back to the first match. An empty or
                        // null match list skips restoring.
                        int closest = FindClosestMatchIndexForLocation(start, false);
                        closest = Math.Max(closest, 0);
                        if (arrMatches != null && closest < arrMatches.Count)
                        {
                            visibleMatchIndex = closest;
                            ScrollVisibleMatchIntoView();
                        }

                        // Redraws the display after the list is in place so the restored
                        // visibleMatchIndex is reflected.
                        SafeUpdateSGDisplay(true, false);
                    }
                }
                else if (clickedSegment == 1)
                {
                    viewSegment.SelectedSegment = 1;
                    if (!isRefVisible)
                    {
                        // The reference and collection views are only shown in the list layout, so
                        // single page view is switched off first.
                        if (isSinglePageView)
                        {
                            TogglePage(true);
                        }

                        containerRefView.Frame = view1.Bounds;
                        view1.AddSubview(containerRefView);

                        if (view1 == matchView.Superview)
                        {
                            matchView.RemoveFromSuperview();
                        }

                        if (view1 == collectionListView.Superview)
                        {
                            collectionListView.RemoveFromSuperview();
                        }

                        UpdateTitle("Style Reference");

                        isMatchListVisible = false;
                        isRefVisible = true;
                        isSelectionListVisible = false;
                        isDownloadListVisible = false;
                        refSearch.StringValue = string.Empty;
                        HandleSearchTextChange();

                        visibleCollectionIndex = -1;

                        refTable.DeselectAll(null);

                        // Segment 0 stays enabled while the other toolbar segments are disabled
                        // and given disabled images; the status image still reflects IsSGEnabled.
                        mainSegment.SetEnabledForSegment(false, 1);
                        mainSegment.SetEnabledForSegment(false, 2);
                        mainSegment.SetEnabledForSegment(false, 3);

                        mainSegment.SetImageForSegment(Util.GetImage(IsSGEnabled ? "main_stop_disabled.png" : "main_run_disabled.png"), 1);
                        mainSegment.SetImageForSegment(Util.GetImage("main_info_disabled.png"), 2);
                        mainSegment.SetImageForSegment(Util.GetImage("main_summary_disabled.png"), 3);

                        HandleSummaryVisibility(false);

                        refTable.ReloadData();

                        // The detail pane is cleared because no reference entry is selected after
                        // DeselectAll.
                        SafeClearDetailHtml();
                    }
                }
                else if (clickedSegment == 2)
                {
                    viewSegment.SelectedSegment = 2;
                    if (!isSelectionListVisible)
                    {
                        if (isSinglePageView)
                        {
                            TogglePage(true);
                        }

                        UpdateTitle("Style Collections");

                        collectionListView.Frame = view1.Bounds;
                        view1.AddSubview(collectionListView);
                        if (view1 == matchView.Superview)
                        {
                            matchView.RemoveFromSuperview();
                        }
                        if (view1 == containerRefView.Superview)
                        {
                            containerRefView.RemoveFromSuperview();
                        }

                        isMatchListVisible = false;
                        isRefVisible = false;
                        isSelectionListVisible = true;
                        isDownloadListVisible = false;

                        // Unlike the other branches, the summary is only hidden here when it is
                        // currently visible.
                        if (isSummaryVisible)
                        {
                            HandleSummaryVisibility(false);
                        }

                        mainSegment.SetEnabledForSegment(false, 1);
                        mainSegment.SetEnabledForSegment(false, 2);
                        mainSegment.SetEnabledForSegment(false, 3);

                        mainSegment.SetImageForSegment(Util.GetImage(IsSGEnabled ? "main_stop_disabled.png" : "main_run_disabled.png"), 1);
                        mainSegment.SetImageForSegment(Util.GetImage("main_info_disabled.png"), 2);
                        mainSegment.SetImageForSegment(Util.GetImage("main_summary_disabled.png"), 3);

                        refTable.DeselectAll(null);

                        // The collection view starts with the first collection selected, matching
                        // the detail HTML built below.
                        visibleCollectionIndex = 0;

                        // The list HTML is handed to the main thread without waiting, so it may
                        // render after this method returns.
                        NSString htmlString = (NSString)CreateCollectionListViewHtml();
                        PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowCollectionListHtml:"), htmlString, false);

                        // The detail pane shows the first collection's name and description,
                        // falling back to a fixed text when the description is null or empty; with
                        // no collections the pane is cleared.
                        if (listCollections != null && listCollections.Count > 0)
                        {
                            Collection firstCollection = listCollections[0];
                            string html = String.Format("<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><link href=\"{0}/styles.css\" rel=\"stylesheet\" type=\"text/css\" /></head><body><div style='padding-bottom: 10px;color:#777777'><h2>{1}</h2><br>{2}</div></body></html>",
                                dataStore.GetStoredValue(STR_DATA_PATH_KEY),
                                firstCollection.name,
                                !string.IsNullOrEmpty(firstCollection.desc) ? firstCollection.desc : "No description available.");

                            ShowDetailHtml(html);
                        }
                        else
                        {
                            ClearDetailHtml();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[ERROR] HandleViewChange failed. " + e.Message);
            }
        }

        /// <summary>
        /// Installs collection files with a .styleguard or .sgcollection extension
        /// (case-insensitive) into StyleGuardSystem.StylesPath; other files are ignored. When a
        /// file of the same name exists, the user is asked whether to overwrite, and if they agree
        /// the installed file's license.xml is written into the incoming file before it is copied.
        /// Once at least one copy succeeds after initialization, settings and styles are reloaded
        /// and the collections view is shown.
        /// </summary>
        [ObjectiveCMessage("HandleOpenFiles:")]
        public void HandleOpenFiles(NSArray filenames)
        {
            foreach (NSString filename in filenames.GetEnumerator<NSString>())
            {
                String fileString = filename.ToString();

                if (!string.IsNullOrEmpty(Path.GetExtension(fileString)))
                {
                    // Path.GetExtension includes the leading dot, so the comparisons are against
                    // ".styleguard" and ".sgcollection".
                    if (string.Compare(".styleguard", Path.GetExtension(fileString), StringComparison.OrdinalIgnoreCase) == 0 
                        || string.Compare(".sgcollection", Path.GetExtension(fileString), StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        string copyFileName = Path.GetFileName(fileString);
                        // The target keeps the source file name, so collections are identified by
                        // file name in StylesPath.
                        string copyPath = Path.Combine(StyleGuardSystem.StylesPath, copyFileName);

                        bool canCopy = true;
                        bool fileExists = false;

                        if (File.Exists(copyPath))
                        {
                            fileExists = true;

                            // Both dictionaries are read by key without checks, so a collection
                            // lacking a version or name entry throws here, outside any try block.
                            var dictOrig = Util.GetStyleCollectionProperties(copyPath);
                            var dictNew = Util.GetStyleCollectionProperties(fileString);
                            string origVersion = dictOrig["version"];
                            string newVersion = dictNew["version"];
                            string collectionName = dictOrig["name"];

                            NSAlert alert = new NSAlert();
                            alert.MessageText = String.Format("Version {0} of {1} already exists. Do you want to overwrite it with version {2}?", origVersion, collectionName, newVersion);
                            alert.AddButtonWithTitle("Yes");
                            alert.AddButtonWithTitle("No");
                            alert.AlertStyle = NSAlertStyle.Warning;
                            alert.Icon = Util.GetImage(DEFAULT_STYLE_COLLECTION_LOGO);

                            // RunModal returns 1001 for the second button ("No"), so canCopy and
                            // fileExists become false together when the user declines and true
                            // when they accept.
                            canCopy = fileExists = !((int)alert.RunModal() == 1001);
                            
                            Console.WriteLine("[INFO] User responded {0} to \"{1}\"", (canCopy ? "YES" : "NO"), alert.MessageText);

                            alert.Release();
                        }

                        if (canCopy)
                        {
                            // Overwriting carries the existing license forward: license.xml is
                            // extracted from the installed archive into a StyleGuard folder under
                            // the temp path and its text written into the incoming archive.
                            if (fileExists)
                            {
                                // Both archives are opened with StyleGuardSystem.ZipPassword; a
                                // failure in this block is logged and the copy still proceeds
                                // without the license transfer.
                                using (ZipFile zOrigFile = new ZipFile(copyPath))
                                {
                                    try
                                    {
                                        zOrigFile.Password = StyleGuardSystem.ZipPassword;
                                        foreach (ZipEntry e in zOrigFile)
                                        {
                                            if (e.FileName == "license.xml")
                                            {
                                                string tempFullPath = Path.Combine(Path.GetTempPath(), "StyleGuard");
                                                if (!Directory.Exists(tempFullPath))
                                                {
                                                    Directory.CreateDirectory(tempFullPath);
                                                }
                                                e.Extract(tempFullPath, ExtractExistingFileAction.OverwriteSilently);
                                                string licenseFileFullPath = Path.Combine(tempFullPath, "license.xml");
                                                string licenseXML = File.ReadAllText(licenseFileFullPath);

                                                // UpdateEntry adds or replaces license.xml, and Save
                                                // rewrites the source file in place, so the file
                                                // being installed is modified before it is copied.
                                                using (ZipFile zNewFile = new ZipFile(fileString))
                                                {
                                                    zNewFile.Password = StyleGuardSystem.ZipPassword;
                                                    zNewFile.UpdateEntry("license.xml", licenseXML);
                                                    zNewFile.Save();
                                                }

                                                // The extracted temp copy is deleted and the loop
                                                // stops after the first license.xml entry.
                                                File.Delete(licenseFileFullPath);
                                                break;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine("[ERROR] HandleOpenFiles 1 failed. " + ex.Message);
                                    }
                                }
                            }

                            try
                            {
                                // Overwrite is allowed only when the user confirmed; a new file is
                                // copied with overwrite false.
                                File.Copy((string)filename, copyPath, fileExists);
                                // The flag is set only after a successful copy and triggers the
                                // reload below; it is not reset in this method.
                                IsLaunchedFromFileOpen = true;
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("[ERROR] HandleOpenFiles 2 failed. Failed to copy file \"{0}\" to \"{1}\" with overwrite = {2}. +++{3}", filename, copyPath, fileExists, ex.Message);
                            }
                        }
                    }
                }
            }

            // Before initialization finishes, files are only copied; the reload is left until
            // IsInitFinished is true.
            if (IsInitFinished && IsLaunchedFromFileOpen)
            {
                UserSettings.Load(true);
                reloadStyles();
                HandleViewChange(new NSString("2"));
                // The "true" argument is passed to DownloadStyleCollectionList as an NSString, and
                // the call does not wait for it to run.
                NSString shouldUpdate = (NSString)"true";
                PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("DownloadStyleCollectionList:"), shouldUpdate, false);
            }
        }

        #region Web
        /// <summary>
        /// Starts an asynchronous download of a collection into the temp directory under the URL's
        /// file name, passing that file name as the user state so the completion handler can
        /// rebuild the path. The download status is switched off for the duration and restored when
        /// starting fails or when FileDownloadCompleted runs.
        /// </summary>
        private void DownloadFileAsync(string fileUrl)
        {
            Console.WriteLine("[INFO] DownloadFileAsync: {0}", fileUrl);

            try
            {
                UpdateFileDownloadStatus(false);

                WebClient webClient = new WebClient();
                webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(FileDownloadCompleted);
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
                string fileNameString = Path.GetFileName(fileUrl);
                // The file name is taken from the URL path, so a URL ending in a slash gives an
                // empty name and a download target equal to the temp directory itself.
                webClient.DownloadFileAsync(new Uri(fileUrl), Path.Combine(Path.GetTempPath(), fileNameString), fileNameString);
            }
            catch (Exception e)
            {
                Console.WriteLine("[ERROR] Error downloading styleguard collection failed. " + e.Message);
                UpdateFileDownloadStatus(true);
            }
        }

        /// <summary>
        /// ProgressPercentage runs from 0 to 100, so the meter's range must match.
        /// </summary>
        void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            fileDownloadProgressMeter.DoubleValue = e.ProgressPercentage;
        }

        /// <summary>
        /// Restores the download status and, on success, passes the downloaded temp file to
        /// HandleOpenFiles on the main thread, which installs it like a file opened by the user.
        /// </summary>
        private void FileDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The pool covers the Cocoa objects created in this callback and is released on both
            // the failure and success paths.
            NSAutoreleasePool autoreleasePool = new NSAutoreleasePool();

            UpdateFileDownloadStatus(true);

            // Cancelled or failed downloads are only logged; nothing is installed.
            if (e.Cancelled || e.Error != null)
            {
                Console.WriteLine("[ERROR] StyleCollection file download did not complete. " + e.UserState + (e.Error != null ? " " + e.Error.Message : string.Empty));
                autoreleasePool.Release();
                return;
            }

            Console.WriteLine("[INFO] StyleCollection file download completed. " + e.UserState);
            Console.WriteLine(Path.Combine(Path.GetTempPath(), (string)e.UserState));
            // The path is rebuilt from the user state set in DownloadFileAsync and wrapped in a
            // one-element array because HandleOpenFiles expects an NSArray of NSString.
            NSArray fileNames = NSArray.ArrayWithObject((NSString)Path.Combine(Path.GetTempPath(), (string)e.UserState));

            PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("HandleOpenFiles:"), fileNames, false);

            autoreleasePool.Release();
        }

        /// <summary>
        /// Applies an activation token and returns true only when the collection was activated. The
        /// token is decrypted and split on '|' into five fields: colid, actexp, actkey, mname and
        /// an activation date. Each validation failure shows an alert, logs the same text and
        /// returns false; a token with fewer than five fields throws IndexOutOfRangeException out
        /// of this method. A colid matching no collection returns false without an alert.
        /// </summary>
        private bool checkAndUpdateLicense(string resultToken)
        {
            if (!string.IsNullOrEmpty(resultToken))
            {
                string resultString = RijndaelAlgorithm.Decrypt(resultToken, true);
                string colid = resultString.Split('|')[0];
                string actexp = resultString.Split('|')[1];
                string actkey = resultString.Split('|')[2];
                string mname = resultString.Split('|')[3];
                string actDateString = resultString.Split('|')[4];

                // mname must equal this machine's name exactly (case-sensitive), otherwise
                // activation stops.
                if (mname != Environment.MachineName)
                {
                    NSAlert alert = new NSAlert();
                    alert.MessageText = String.Format("Error activating collection. Invalid response returned from the server. Please contact support at support@product.example and include the exact text of the error for further assistant.");
                    alert.AlertStyle = NSAlertStyle.Informational;
                    alert.Icon = Util.GetImage(DEFAULT_STYLE_COLLECTION_LOGO);
                    alert.RunModal();

                    Console.WriteLine("[ERROR] " + alert.MessageText);

                    alert.Release();
                    return false;
                }

                DateTime actDate = DateTime.MinValue;
                if (!string.IsNullOrEmpty(actDateString))
                {
                    // The activation date must match "M/d/yyyy h:mm:ss tt" in the invariant
                    // culture, with a 12-hour clock and AM/PM; an empty or unparsable date stops
                    // activation.
                    if (DateTime.TryParseExact(actDateString, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.None, out actDate))
                    {
                        // Four hours are added to the parsed date before it is compared with the
                        // current UTC time below.
                        actDate = actDate.AddHours(4);
                    }
                    else
                    {
                        NSAlert alert = new NSAlert();
                        alert.MessageText = String.Format("Error activating collection. Illegal activation date \"{0}\" returned from the server. {1}",
                            actDateString, "Please contact support at support@product.example and include the exact text of the error for further assistant.");
                        alert.AlertStyle = NSAlertStyle.Informational;
                        alert.Icon = Util.GetImage(DEFAULT_STYLE_COLLECTION_LOGO);
                        alert.RunModal();

                        Console.WriteLine("[ERROR] " + alert.MessageText);

                        alert.Release();
                        return false;
                    }
                }
                else
                {
                    NSAlert alert = new NSAlert();
                    alert.MessageText = String.Format("Error activating collection. Illegal activation date \"{0}\" returned from the server. {1}",
                        actDateString, "Please contact support at support@product.example and include the exact text of the error for further assistant.");
                    alert.AlertStyle = NSAlertStyle.Informational;
                    alert.Icon = Util.GetImage(DEFAULT_STYLE_COLLECTION_LOGO);
                    alert.RunModal();

                    Console.WriteLine("[ERROR] " + alert.MessageText);

                    alert.Release();
                    return false;
                }

                // The adjusted activation date must not lie in the past relative to
                // DateTime.UtcNow; the parsed value has an unspecified kind, so the comparison
                // uses its raw clock value.
                if (DateTime.UtcNow > actDate)
                {
                    NSAlert alert = new NSAlert();
                    alert.MessageText = String.Format("Error activating collection. Illegal activation date response \"{0}\" returned from the server. {1}",
                        actDateString, "Please contact support at support@product.example and include the exact text of the error for further assistant.");
                    alert.AlertStyle = NSAlertStyle.Informational;
                    alert.Icon = Util.GetImage(DEFAULT_STYLE_COLLECTION_LOGO);
                    alert.RunModal();

                    Console.WriteLine("[ERROR] " + alert.MessageText + DateTime.UtcNow.ToString());

                    alert.Release();
                    return false;
                }

                // The collection is found by comparing the string form of its ID with colid, so
                // the formatting must match exactly.
                StyleCollection sc = UserSettings.AllUserStyleCollections.Where(c => c.ID.ToString() == colid).FirstOrDefault();
                if (sc != null)
                {
                    // The expiration date may carry a time or be a bare date.
                    string[] formats = {"M/d/yyyy h:mm:ss tt", "M/d/yyyy"};
                    DateTime actexpDateTime;
                    if (DateTime.TryParseExact(actexp, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out actexpDateTime))
                    {
                        sc.ExpirationDate = actexpDateTime;
                        // The activation key is stored uppercased on the collection but kept in
                        // its original case in the data store below.
                        sc.ActivationParameter = actkey.ToUpper();

                        Console.WriteLine("[INFO] Activating Collection: {0}, Activated = {1}", sc.Name, sc.Activated);
                        sc.Activate();
                        Console.WriteLine("[INFO] {0}: active = {1}, enabled = {2}", sc.Name, sc.Activated, sc.Enabled);

                        // The stored key is indexed by the collection's file name without
                        // directory, the same name used when installing files into StylesPath.
                        string newActRegEntry = new FileInfo(sc.FileName).Name;
                        StyleGuardSystem.StoreValue(newActRegEntry, actkey);
                        serializeAppData();

                        UserSettings.Save(false);
                        Console.WriteLine("[INFO] User settings saved. Reinitializing the system.");
                        // The order matters: app data and settings are saved before Init reloads
                        // the system, and the search dictionary is rebuilt before styles and
                        // tables are reloaded so they reflect the newly activated collection.
                        StyleGuardSystem.Init(API_KEY, dataStore, this, true);
                        ProcessDocument.BuildSearchDictionary();

                        Console.WriteLine("[INFO] Reloading the styles from the style collections.");
                        reloadStyles();
                        refTable.ReloadData();
                        indexTable.ReloadData();

                        // true.ToString() yields "True", so forceProcess holds that string for
                        // later processing checks.
                        forceProcess = true.ToString();
                        NSString htmlString = (NSString)CreateMatchViewHtml(true);
                        // This call waits for the main thread to render the match view, unlike the
                        // list refresh after it.
                        PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowMatchHtml:"), htmlString, true);

                        NSString urlTest = (NSString)"false";
                        // The list refresh receives "false", whereas HandleOpenFiles passes
                        // "true".
                        PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("DownloadStyleCollectionList:"), urlTest, false);
                        return true;
                    }
                    else
                    {
                        NSAlert alert = new NSAlert();
                        alert.MessageText = String.Format("Error activating collection. Illegal expiration date \"{0}\" returned from the server. {1}",
                            actexp, "Please contact support at support@product.example and include the exact text of the error for further assistant.");
                        alert.AlertStyle = NSAlertStyle.Informational;
                        alert.Icon = Util.GetImage(DEFAULT_STYLE_COLLECTION_LOGO);
                        alert.RunModal();

                        Console.WriteLine("[ERROR] " + alert.MessageText);

                        alert.Release();
                        return false;
                    }
                }
            }
            else
            {
                Console.WriteLine("[ERROR] checkAndUpdateLicense: Invalid activation result: null or empty");
            }

            // Reached for an empty token and for a colid that matches no collection.
            return false;
        }
        #endregion


        /// <summary>
        /// Writes the data store's XML to the storage file in UTF-16 (Encoding.Unicode). Only the
        /// write is guarded; an exception from SerializeToXml reaches the caller.
        /// </summary>
        private void serializeAppData()
        {
            string xml = dataStore.SerializeToXml();
            string storageFile = GetStorageFilePath();
            try
            {
                File.WriteAllText(storageFile, xml, Encoding.Unicode);
            }
            catch (Exception e)
            {
                Console.WriteLine("[ERROR] AppData failed. " + e.Message);
            }
        }

        /// <summary>
        /// Combines the user application data path and the storage file name, the file that
        /// serializeAppData writes.
        /// </summary>
        public static string GetStorageFilePath()
        {
            return Path.Combine(STR_USER_APP_DATA_PATH, STORAGE_FILE);
        }
    }
}
