/*
 * Keeps a style-checking panel in step with whichever document is active in the word processor,
 * driven by a periodic tick. Each tick takes a lock and shows or hides the app. When the active
 * document changes, it saves the outgoing document's state in dictContext, keyed by path, and
 * restores or resets the state for the incoming one. When text must be rechecked, it imports
 * paragraphs, narrows the work to the range that changed and hands that range to
 * ProcessParagraphs. Selector-bound handlers on the main thread validate the version, rebuild
 * after a collection change, drive progress indicators and run scripts in the two web views.
 * CreateCollectionListViewHtml builds the collection list markup, encoding every text value before
 * it is inserted.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Timers;
using System.Xml.XPath;
using System.Resources;
using System.Linq;
using System.Collections.Generic;
using Selnebex;
using Selnebex.Foundation;
using Selnebex.AppKit;
using Selnebex.WebKit;
using System.Security.Cryptography;
using System.Net;
using PrivoLix.StyleGuard.Core;
using Newtonsoft.Json;
using Ionic.Zip;

namespace StyleGuard
{
    public partial class AppDelegate : NSObject, INSNibAwaking, IFileChooser
    {
        /// <summary>
        /// One polling cycle: show or hide the app, keep per-document state consistent with the
        /// active document, and reprocess paragraphs when the document, the forced flag or the
        /// counts say so.
        /// </summary>
        public void TimerFired()
        {
            // The outer catch keeps any failure, including one from GetLock, from escaping the
            // timer callback; it only logs.
            try
            {
                // Validate word is active
                Console.Write("[INFO] TimerFired: start ... ");
                // If the lock is not obtained, the cycle ends here and nothing is released,
                // because the finally block that calls ReleaseLock is entered only after this
                // point; the next tick tries again.
                if (!GetLock(0))
                {
                    Console.WriteLine("Unable to get lock. Skip this timer cycle.");
                    return;
                }
                Console.WriteLine("Lock acquired.");
                try
                {
                    // The hidden state and the three word-processor checks are read once, up
                    // front, and reused below; the selection check near the end reads IsWordActive
                    // and IsHidden again.
                    bool wasHidden = NSApplication.SharedApplication.IsHidden;
                    bool isWordLaunched = Util.IsWordLaunched();
                    bool isWordActive = Util.IsWordActive();
                    bool isWordDocActive = ScriptHelper.IsWordDocActive(this);
                    if (isWordLaunched)
                    {
                        // The panel is unhidden only when all four conditions hold, and
                        // UnhideWithoutActivation leaves keyboard focus with the editor; if the
                        // word processor is not running at all, the app is hidden instead.
                        if (isWordActive && wasHidden && IsSGEnabled && isWordDocActive)
                        {
                            NSApplication.SharedApplication.UnhideWithoutActivation();
                        }
                    }
                    else
                    {
                        NSApplication.SharedApplication.Hide(null);
                    }
                    // All document handling below needs checking to be enabled and at least one
                    // collection to be enabled; otherwise the tick only adjusts visibility.
                    if (IsSGEnabled && 0 < UserSettings.EnabledCollections.Count())
                    {
                        bool forceUpdateUI = false;
                        bool shouldUpdateCounts = false;
                        // There are three cases when no document is active: documents are open but
                        // not checkable, nothing is open (or the editor is not running), or focus
                        // simply left a document that is still current.
                        if (!isWordDocActive)
                        {
                            docProperties = ScriptHelper.GetDocumentProperties(this);
                            bool isWordLaunched2 = Util.IsWordLaunched();
                            // -1 marks "not running", so the tests below can tell it apart from
                            // zero open documents.
                            int openDocCount = (isWordLaunched2 ? ScriptHelper.GetOpenDocumentList(this).Count : -1);
                            if (isWordLaunched2 && 0 < openDocCount && !Util.IsDocumentCheckable(docProperties))
                            {
                                // Show the Document Not Ready screen *only* if there are open documents
                                if (isMatchListVisible)
                                {
                                    SafeShowMatchHtml(true);
                                    UpdateTitle(string.Empty);
                                    SafeClearDetailHtml();
                                }
                            }
                            else if (!isWordLaunched2 || openDocCount == 0)
                            {
                                // With no documents open, the informational toggle is reset and
                                // saved, so the next document starts with it off.
                                UserSettings.ShowInformational = false;
                                UserSettings.Save(false);

                                // No documents are open - clear the document context
                                curDocPath = null;
                                curDocName = null;
                                // -1 counts act as an "unknown" marker; the check on
                                // this.docCharCount < 0 after import refetches them.
                                docCharCount = -1;
                                docWordCount = -1;
                                docParaCount = -1;
                                listPara = null;
                                // dictContext is cleared as well, so the saved state of every
                                // previously seen document is dropped, not just the current one's.
                                arrMatches.Clear();
                                dictMatches.Clear();
                                dictContext.Clear();

                                // Show the Document Not Ready screen *only* if there are no open documents
                                SafeShowMatchHtml(true);
                                if (isMatchListVisible)
                                {
                                    UpdateTitle(string.Empty);
                                    SafeClearDetailHtml();
                                }
                            }
                            else if (!string.IsNullOrEmpty(curDocPath))
                            {
                                // Store the context
                                if (IsContextValid)
                                {
                                    // Only a valid context is saved. An invalid one is removed
                                    // instead, so returning to this document later cannot restore
                                    // matches that processing never finished.
                                    StoreContext();
                                }
                                else if (dictContext.ContainsKey(curDocPath))
                                {
                                    dictContext.Remove(curDocPath);
                                }
                                // Clear match and detail
                                if (isMatchListVisible)
                                {
                                    SafeClearMatchHtml();
                                    UpdateTitle(string.Empty);
                                    SafeClearDetailHtml();
                                }
                            }
                        }
                        else
                        {
                            // forceProcess is a one-shot string flag, set to true.ToString() when
                            // an import fails; it is parsed and cleared here, so it forces exactly
                            // one full update.
                            if (forceProcess != null)
                            {
                                forceUpdateUI = bool.Parse(forceProcess);
                                forceProcess = null;
                            }
                            // Get the document name (and maybe counts)
                            string docPath = null;
                            string docName = null;
                            int docCharCount = 0, docWordCount = 0;
                            // If the combined call fails, only the path and name are fetched here;
                            // the counts are fetched later, once the document is known not to have
                            // changed, as gotNameAndCounts stays false.
                            var gotNameAndCounts = ScriptHelper.GetNameAndCounts(this, out docPath, out docName, out docCharCount, out docWordCount);
                            if (!gotNameAndCounts)
                            {
                                docPath = ScriptHelper.GetWordDocPath(this); docName = ScriptHelper.GetWordDocName(this, false);
                                Console.WriteLine("[ERROR] ScriptHelper.GetNameAndCounts returned false");
                            }
                            // Notice! Do not get char and word counts until document is verified
                            bool documentChanged = !docPath.Equals(curDocPath);
                            // curDocPath is null after the no-documents branch, so any path then
                            // counts as a change.
                            if (documentChanged)
                            {
                                Console.WriteLine("[INFO] TimerFired: Document changed from: \"{0}\" to: \"{1}\"", curDocPath, docPath);
                                // Update UI
                                UpdateTitle(docName);
                                // The title switches to the new name at once, and the match and
                                // detail views are emptied before any state is swapped.
                                if (isMatchListVisible) { SafeClearMatchHtml(); SafeClearDetailHtml(); }
                                // Store context of current document (if any)
                                if (!string.IsNullOrEmpty(curDocPath))
                                {
                                    // The outgoing document's state is saved or discarded under
                                    // its own path before curDocPath is overwritten further down.
                                    if (IsContextValid)
                                    {
                                        StoreContext();
                                    }
                                    else if (dictContext.ContainsKey(curDocPath))
                                    {
                                        dictContext.Remove(curDocPath);
                                    }
                                }
                                // Load context of new document (if exists)
                                if (dictContext.ContainsKey(docPath))
                                {
                                    // ToList and the new Dictionary give the restored document its
                                    // own collections, so adding or removing entries later does
                                    // not alter the stored context; the match and paragraph
                                    // objects themselves are shared with it.
                                    DocumentContext ctx = dictContext[docPath];
                                    // The informational toggle is stored per document, so
                                    // restoring it resaves the setting, clears the processing
                                    // dictionary and redraws segment 2 of mainSegment.
                                    if (ctx.Informational != UserSettings.ShowInformational)
                                    {
                                        UserSettings.ShowInformational = ctx.Informational;
                                        UserSettings.Save(false);
                                        ProcessDocument.ClearDictionary();
                                        mainSegment.SetSelectedForSegment(UserSettings.ShowInformational, 2);
                                        mainSegment.SetImageForSegment(Util.GetImage(IsSGEnabled ? (UserSettings.ShowInformational ? "main_info_on.png" : "main_info_off.png") : "main_info_disabled.png"), 2);
                                    }
                                    arrMatches = ctx.ArrMatches.ToList();
                                    dictMatches = new Dictionary<Guid, int>(ctx.DictMatches);
                                    this.docCharCount = ctx.DocCharCount;
                                    this.docWordCount = ctx.DocWordCount;
                                    docParaCount = ctx.DocParaCount;
                                    this.docProperties = ctx.DocProperties;
                                    hyperlinks = ctx.Hyperlinks.ToList();
                                    comments = ctx.Comments.ToList();
                                    deletions = ctx.Deletions.ToList();
                                    listPara = ctx.ListPara.ToList();
                                    // Clearing documentChanged makes a restored document skip full
                                    // reprocessing; the count comparison below then decides
                                    // whether anything was edited while it was away.
                                    documentChanged = false;
                                    curDocPath = docPath;
                                    curDocName = docName;
                                    // -1 drops the current selection so
                                    // FindClosestMatchAndUpdateSGDisplay picks a match afresh.
                                    visibleMatchIndex = -1;
                                    this.FindClosestMatchAndUpdateSGDisplay(false);
                                }
                                else
                                {
                                    // Refresh
                                    UserSettings.ShowInformational = false;
                                    // For a document with no saved context, the toggle is reset
                                    // and the counts, properties and lists are set to unknown, so
                                    // the import reads every paragraph from scratch.
                                    UserSettings.Save(false);
                                    ProcessDocument.ClearDictionary();
                                    mainSegment.SetSelectedForSegment(UserSettings.ShowInformational, 2);
                                    mainSegment.SetImageForSegment(Util.GetImage(IsSGEnabled ? (UserSettings.ShowInformational ? "main_info_on.png" : "main_info_off.png") : "main_info_disabled.png"), 2);
                                    // Clear counts
                                    this.docCharCount = -1;
                                    this.docWordCount = -1;
                                    docParaCount = -1;
                                    // Clear properties
                                    this.docProperties = -1;
                                    // Clear reference lists
                                    hyperlinks = null;
                                    comments = null;
                                    deletions = null;
                                    listPara = null;
                                }
                            }
                            // Get char and word counts, if needed
                            if (!documentChanged && !forceUpdateUI)
                            {
                                // Counts are fetched separately only when the combined call
                                // failed; a negative result from either leaves gotNameAndCounts
                                // false.
                                if (!gotNameAndCounts)
                                {
                                    docCharCount = ScriptHelper.GetDocumentCharCount(this); docWordCount = ScriptHelper.GetDocumentWordCount(this);
                                    gotNameAndCounts = (0 <= docCharCount && 0 <= docWordCount);
                                }
                                shouldUpdateCounts = false;
                                // Only a positive count that differs from the stored one triggers
                                // a recheck. For example, a stored 1200 characters against a new
                                // reading of 1205 sets the flag, while a reading of 0 or -1 never
                                // does.
                                if ((0 < docCharCount && docCharCount != this.docCharCount) || (0 < docWordCount && docWordCount != this.docWordCount))
                                {
                                    shouldUpdateCounts = true;
                                }
                            }
                            // Update document properties and unsure that bookmarks are visible
                            if (documentChanged || forceUpdateUI || shouldUpdateCounts)
                            {
                                // This local shadows the field; the field is updated only when the
                                // fresh value differs.
                                int docProperties = ScriptHelper.GetDocumentProperties(this);
                                if (docProperties != this.docProperties)
                                {
                                    this.docProperties = docProperties;
                                }
                                // Bookmark visibility is switched on whenever it is found off,
                                // each time this block runs.
                                if (!ScriptHelper.checkBookmarksVisible(this)) { ScriptHelper.SetBookmarksVisbility(this, true); }
                                if (documentChanged)
                                {
                                    // curDocName still names the previous document here, since it
                                    // is reassigned only further down, so the bookmark is removed
                                    // from that document.
                                    forceUpdateUI = true;
                                    ScriptHelper.removeBookmarkFromWordDocument(this, curDocName, SG_BOOKMARK);
                                }
                                // IsProcessingText is true while HandleStyleCollectionChange
                                // reprocesses, so this tick leaves the document alone rather than
                                // running a second pass.
                                if (AppStatusChanged || documentChanged || shouldUpdateCounts || forceUpdateUI)
                                {
                                    // Check if the state is IsProcessingText
                                    if (!IsProcessingText)
                                    {
                                        // If counts are still missing, one more attempt is made;
                                        // the values stored next become the baseline for the next
                                        // tick's comparison.
                                        if (!gotNameAndCounts)
                                        {
                                            docCharCount = ScriptHelper.GetDocumentCharCount(this); docWordCount = ScriptHelper.GetDocumentWordCount(this);
                                            gotNameAndCounts = (0 <= docCharCount && 0 <= docWordCount);
                                        }
                                        this.docCharCount = docCharCount;
                                        this.docWordCount = docWordCount;
                                        if (AppStatusChanged || documentChanged)
                                        {
                                            if (isMatchListVisible)
                                            {
                                                UpdateTitle(docName);
                                            }
                                            // Clear context for the new document
                                            curDocPath = docPath;
                                            // The new document becomes current only at this point.
                                            // Its lists are nulled so the import below cannot
                                            // reuse the previous document's paragraphs.
                                            curDocName = docName;
                                            arrMatches.Clear();
                                            dictMatches.Clear();
                                            hyperlinks = null;
                                            deletions = null;
                                            comments = null;
                                            listPara = null;
                                            this.docProperties = ScriptHelper.GetDocumentProperties(this);
                                            if (isMatchListVisible)
                                            {
                                                SafeUpdateSGDisplay(false, false);
                                            }
                                        }
                                        // Documents that are not checkable get a display refresh
                                        // without matches instead of processing.
                                        if (Util.IsDocumentCheckable(this.docProperties))
                                        {
                                            // The context is marked invalid while processing runs,
                                            // so a switch away during processing discards this
                                            // document's partial state instead of storing it.
                                            IsProcessingText = true;
                                            IsContextValid = false;
                                            UpdateProgressView(false);
                                            UpdateStatusImage("read_doc.png");
                                            IList<ScriptHelper.WordParagraph> newParas = null;
                                            try
                                            {
                                                // The previous paragraph list is passed so the
                                                // import can reuse it; a thrown exception is logged
                                                // and leaves newParas null.
                                                newParas = ImportParagraphs(listPara);
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine("[ERROR] Data import failed. " + ex.Message + "\n\nInnerException:\n" + ex.InnerException);
                                            }
                                            UpdateStatusImage(null);
                                            // A null import sets forceProcess, so the next tick
                                            // retries with a full update.
                                            if (newParas != null)
                                            {
                                                bool shouldProcessParaText = true;
                                                int iStart = -1, iEnd = -1;
                                                // Range narrowing only applies when the same
                                                // document's counts changed; a document change or a
                                                // forced update processes the whole list, with
                                                // iStart and iEnd both -1.
                                                if (!documentChanged && !forceUpdateUI && shouldUpdateCounts)
                                                {
                                                    if (listPara != null)
                                                    {
                                                        // The default range is the whole new list, narrowed
                                                        // by the two scans below.
                                                        iStart = 0; iEnd = newParas.Count - 1;
                                                        int nCount = newParas.Count;
                                                        int oCount = listPara.Count;
                                                        int i;
                                                        // The forward scan walks the paragraphs while their
                                                        // texts stay equal. Equal paragraphs whose start
                                                        // offset moved have their matches repointed, and the
                                                        // first text difference sets iStart.
                                                        for (i = 0; i < nCount && i < oCount; i++)
                                                        {
                                                            string nStr = newParas[i].t;
                                                            string oStr = listPara[i].t;
                                                            if (nStr.CompareTo(oStr) != 0)
                                                            {
                                                                // Start at the first paragraph text change
                                                                iStart = i;
                                                                shouldProcessParaText = true;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                // If the loop ends without a text difference, this
                                                                // stays false, and only the tail-length checks below
                                                                // can turn processing back on.
                                                                shouldProcessParaText = false;
                                                                if (newParas[i].s != listPara[i].s)
                                                                {
                                                                    // Relocated paragraphs due to character change earlier in the doc
                                                                    // Locate all matches for this paragraph; if any, update the match index and the range to be selected or highligted
                                                                    List<AdjustedMatchItem> arrMtch = arrMatches.Where(mm => mm.ParagraphIndex == listPara[i].n).ToList();
                                                                    if (arrMtch != null)
                                                                    {
                                                                        int newStart = newParas[i].s;
                                                                        // For example, an old s of 500 and a new s of 507
                                                                        // give a delta of 7, and every match of that
                                                                        // paragraph gets StartOfParagraph 507.
                                                                        int delta = newStart - listPara[i].s;
                                                                        if (0 != delta)
                                                                        {
                                                                            foreach (AdjustedMatchItem mtch in arrMtch)
                                                                            {
                                                                                mtch.StartOfParagraph = newStart;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        } // for (iStart...)
                                                        if (shouldProcessParaText)
                                                        {
                                                            // The backward scan pairs the two lists from their
                                                            // ends to find the last changed paragraph. With 10
                                                            // old and 11 new paragraphs and iStart 4, suppose
                                                            // new[10] equals old[9] and new[9] equals old[8],
                                                            // but new[8] differs from old[7]. iEnd then becomes
                                                            // 9 and then 8, giving the range 4 to 8.
                                                            for (int nIx = nCount - 1, oIx = oCount - 1; nIx > iStart && oIx > iStart; nIx--, oIx--)
                                                            {
                                                                string nStr = newParas[nIx].t;
                                                                string oStr = listPara[oIx].t;
                                                                if (nStr.CompareTo(oStr) != 0)
                                                                {
                                                                    // Stop at the first paragraph (end) text change
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    // End at the last different paragraph text
                                                                    iEnd = nIx - 1;
                                                                }
                                                            }
                                                        }
                                                        else if (nCount > oCount)
                                                        {
                                                            // Add paragraphs added to the end of the document
                                                            iStart = oCount;
                                                            // With no text change in the shared prefix and more
                                                            // new paragraphs, only the appended ones, from
                                                            // oCount to the end, are processed.
                                                            shouldProcessParaText = true;
                                                        }
                                                        else if (nCount < oCount)
                                                        {
                                                            // Paragraphs removed from the end of the document: process the whole new list
                                                            iStart = -1; iEnd = -1;
                                                            // When the list shrank at the end, the whole new
                                                            // list is processed.
                                                            shouldProcessParaText = true;
                                                        }
                                                    } // if (listPara != null)
                                                    // If no paragraph text changed, ProcessParagraphs is
                                                    // skipped and the context is simply marked valid.
                                                    shouldUpdateCounts = shouldProcessParaText;
                                                } // if (!documentChanged && !forceUpdateUI && shouldUpdateCounts)
                                                if (shouldProcessParaText)
                                                {
                                                    // UpdateMatchesInPara receives both lists and the
                                                    // range before the old list is replaced; for a new
                                                    // document listPara is null and this step is
                                                    // skipped.
                                                    if (listPara != null) UpdateMatchesInPara(ref listPara, ref newParas, iStart, iEnd);
                                                    listPara = newParas;
                                                }
                                                // Check for more document data ...
                                                if (this.docCharCount < 0)
                                                {
                                                    // This refetches counts and properties that are
                                                    // still at the -1 marker.
                                                    this.docCharCount = ScriptHelper.GetDocumentCharCount(this);
                                                    this.docWordCount = ScriptHelper.GetDocumentWordCount(this);
                                                    this.docProperties = ScriptHelper.GetDocumentProperties(this);
                                                }
                                                newParas = null; // Only the member variable listPara will store paragraphs
                                                if (forceUpdateUI || shouldUpdateCounts)
                                                {
                                                    try
                                                    {
                                                        // The range computed above is passed on, with -1 for
                                                        // both ends when no narrower range was found; a
                                                        // failure is logged, and the progress view and
                                                        // processing flag are still reset below.
                                                        ProcessParagraphs(iStart, iEnd);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Console.WriteLine("[ERROR] ProcessParagraphs failed. " + ex.Message);
                                                    }
								                }
								                else
								                {
                                                    // No reprocessing was needed, so the existing
                                                    // matches stand for the current text.
                                                    IsContextValid = true;
                                                }
                                            }
                                            else
                                            {
                                                forceProcess = true.ToString();
                                            }
                                            // The processing flag is cleared before the closest
                                            // match is searched for and shown.
                                            UpdateProgressView(true);
                                            IsProcessingText = false;
                                            this.FindClosestMatchAndUpdateSGDisplay(true);
                                        }
                                        else
                                        {
                                            SafeUpdateSGDisplay(false, false);
                                        }
                                    }
                                }
                            }
                            // Check the match selection in Word, if it is waiting for the new match index
                            if (isWordLaunched && isWordDocActive && isMatchListVisible && Util.IsWordActive() && !NSApplication.SharedApplication.IsHidden && 0 <= this.visibleMatchIndex)
                            {
                                // This runs only when a match is waiting to be shown and the
                                // editor and panel are both visible and active.
                                SafeUpdateSGDisplay(true, this.shouldSelectNextBookmark);
                            }
                        } // isWordDocActive
                    } // IsSGEnabled
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ERROR] TimerFired main loop 1 failed. " + ex.Message);
                }
                finally
                {
                    // These run whenever the lock was acquired, so the next-bookmark request and
                    // the status-change flag last exactly one tick, and the lock is always handed
                    // back.
                    shouldSelectNextBookmark = false;
                    AppStatusChanged = false;
                    Console.WriteLine("[INFO] Exit timer lock");
                    this.ReleaseLock();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] TimerFired main loop 2 failed. " + ex.Message);
            }
        }

        /// <summary>
        /// This snapshots the current document's state under curDocPath, replacing any earlier
        /// entry; nothing is stored while listPara is null. Matches, the match dictionary and
        /// paragraphs go into new collections, while hyperlinks, comments and deletions are stored
        /// as the same list objects.
        /// </summary>
        private void StoreContext()
        {
            if (listPara != null)
            {
                DocumentContext ctx = new DocumentContext();
                ctx.Informational = UserSettings.ShowInformational;
                ctx.ArrMatches = arrMatches.ToList();
                ctx.DictMatches = new Dictionary<Guid, int>(dictMatches);
                ctx.DocCharCount = docCharCount;
                ctx.DocWordCount = docWordCount;
                ctx.DocParaCount = docParaCount;
                ctx.DocProperties = docProperties;
                ctx.Hyperlinks = hyperlinks;
                ctx.Comments = comments;
                ctx.Deletions = deletions;
                ctx.ListPara = listPara.ToList();
                dictContext[curDocPath] = ctx;
            }
        }

        /// <summary>
        /// This creates an autorelease pool for the call and posts ValidateLicense to the main
        /// thread without waiting for it.
        /// </summary>
        [ObjectiveCMessage("ActivationCheckTimerFired")]
        public void ActivationCheckTimerFired()
        {
            NSAutoreleasePool pool = new NSAutoreleasePool();
            // Switch to the UI thread
            PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ValidateLicense:"), null, false);
            pool.Release();
        }

        /// <summary>
        /// This reads the bundle's short version string from the info dictionary and passes it to
        /// StyleGuardSystem.CheckVersion; the argument is unused.
        /// </summary>
        [ObjectiveCMessage("ValidateLicense:")]
        public void ValidateLicense(NSString dummy)
        {
            NSAutoreleasePool pool = new NSAutoreleasePool();
            string versStr = (string)NSBundle.MainBundle.ObjectForInfoDictionaryKey(new NSString("CFBundleShortVersionString")).CastTo<NSString>();
            StyleGuardSystem.CheckVersion(versStr);
            pool.Release();
        }

        /// <summary>
        /// A change of collections changes what counts as a match, so every stored context is
        /// discarded and the whole document is reprocessed. IsProcessingText is held true so that
        /// TimerFired does not process at the same time. The tables are then reloaded and the new
        /// collection list markup is posted to the main thread.
        /// </summary>
        [ObjectiveCMessage("HandleStyleCollectionChange")]
        public void HandleStyleCollectionChange()
        {
            try
            {
                IsContextValid = false;
                dictContext.Clear();
                StyleGuardSystem.Init(API_KEY, dataStore, this, true);
                ProcessDocument.BuildSearchDictionary();
                // Clear the ref combo box
                refCollection.StringValue = string.Empty;
                // The reference combo box is cleared before the styles are reloaded.
                reloadStyles();
                IsProcessingText = true;
                try
                {
                    ProcessParagraphs();
                }
                finally
                {
                    IsProcessingText = false;
                }
                refTable.ReloadData();
                indexTable.ReloadData();
                SafeShowMatchHtml(true);
                NSString result = (NSString)CreateCollectionListViewHtml();
                PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowCollectionListHtml:"), result, false);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] HandleStyleCollectionChange failed. " + ex.Message);
            }
        }

        /// <summary>
        /// This returns the full paragraph list only when a document is active and it is either the
        /// current one or there is no current one; otherwise it returns null.
        /// </summary>
        private IList<ScriptHelper.WordParagraph> ImportParagraphs()
        {
            IList<ScriptHelper.WordParagraph> result = null;
            if (ScriptHelper.IsWordDocActive(this))
            {
				if (string.IsNullOrEmpty(curDocPath) || ScriptHelper.GetWordDocPath(this).Equals(curDocPath))
				{
					result = ScriptHelper.GetParaTextFromWord(this);
                }
            }
            return result;
        }

		// Implements a binary search in the Word document using the end of paragraph (eop = \r) location as the key
		// Finds the first end of paragraph location to match and assumes it is the last that changed
		// Inserts paragraphs for this last end of paragraph location for the replacement list
		// Adjusts each paragraph following this end of paragraph by the adjustment factor
		private IList<ScriptHelper.WordParagraph> ImportParagraphs(IList<ScriptHelper.WordParagraph> listOld)
		{
			// This returns null when no document is active or the active path differs from
			// curDocPath; in that case docParaCount is left untouched.
			IList<ScriptHelper.WordParagraph> result = null;
			if (ScriptHelper.IsWordDocActive(this))
			{
				if (string.IsNullOrEmpty(curDocPath) || ScriptHelper.GetWordDocPath(this).Equals(curDocPath))
				{
					int newDocParaCount = -1;
					newDocParaCount = ScriptHelper.GetDocumentParaCount(this);
					// The incremental path needs an old list and an unchanged paragraph count
					// above 300; any other case falls through to a full read below.
					if (listOld != null && newDocParaCount > 0 && newDocParaCount == docParaCount && newDocParaCount > 300)
                    {
						// Make a copy
						result = listOld.ToList();
						ScriptHelper.WordParagraph para = null;
						ScriptHelper.WordParagraph newPara = null;
						int pFound = -1;
						int pStart = 0;
						int pEnd = listOld.Count - 1;
						int pMid = (pEnd + pStart) / 2;
#pragma warning disable CS1690 // Icorrect warnings
						// Each probe rereads paragraph n of listOld[pMid]. A match records pFound
						// and searches later indices, and a mismatch searches earlier ones. For
						// example, with 400 entries, index 199 matching moves pStart to 200 and
						// the next probe to 299. The loop ends when the probe lands on pFound
						// again, or on a mismatch once pStart reaches pEnd.
						for (; pMid != pFound; pMid = (pEnd + pStart) / 2)
						{
							para = ScriptHelper.GetParaTextFromWord(this, listOld[pMid].n);
							// A paragraph counts as unchanged only if its start, end and text all
							// match.
							if (listOld[pMid].s == para.s && listOld[pMid].e == para.e && listOld[pMid].t == para.t)
							{
								// Found the last match. Expect all paragraphs to be equal.
								newPara = para;
								pFound = pMid;
								// Search beyond pFound for differences
								pStart = pMid + 1;
							}
							else if (pStart < pEnd)
							{
								if (pMid <= pStart)
                                {
                                    ++pStart;
								}
                                else
								{
									// Search before pFound for differences
									pEnd = pMid - 1;
								}
							}
							else
							{
								// Done searching
								break;
							}
						} // for
#pragma warning restore CS1690
						// newPara is non-null only if at least one probe matched; with no match,
						// the result is dropped and a full read follows.
						if (newPara != null)
                        {
							Console.WriteLine("[INFO] ImportParagraphs(listOld): Found change beyond pFound {0} (pStart = {1}; pEnd = {2}); n = {3}, s = {4}, e = {5}; listOld.Count = {6}", pFound, pStart, pEnd, newPara.n, newPara.s, newPara.e, listOld.Count);
							
							// If the last matching index is the final entry, no change was found
							// and the copy of the old list is returned unchanged.
							if ((pFound + 1) >= listOld.Count)
                            {
								// pFound + 1 == list.Count means there were no changes (that could be detected).
							}
                            else
                            {
								// Ignore para; reuse newPara
								// NOTE: para and newPara are pointing to the same object in ScriptHelper.GetParaTextFromWord(this)
								newPara = ScriptHelper.GetParaTextFromWord(this, listOld[pFound+1].n);
								// The paragraph right after the last match is taken as the changed
								// one and replaced with a fresh read.
								result[pFound+1] = newPara;
								if ((pFound + 2) < listOld.Count)
								{
									newPara = ScriptHelper.GetParaTextFromWord(this, listOld[pFound + 2].n);
									// If the paragraph after that still has the same text, only
									// one paragraph changed, and all later entries shift by its
									// start delta. For example, an old s of 1000 read now as 1012
									// moves s and e of every entry from pFound + 2 onward by 12.
									if (newPara.t == result[pFound + 2].t)
                                    {
										// The character change occurred in the para at pMid
										// Adjust the s.. values
										Console.WriteLine("[INFO] ImportParagraphs(listOld): ONLY one paragraph changed");

										int delta = newPara.s - listOld[pFound + 2].s;
										if (0 != delta)
										{
											Console.WriteLine("[INFO] ImportParagraphs(listOld): paragraph with index {0} or after moved by {1} characters", pMid + 1, delta);
											for (int ix = result.Count - 1; ix > (pFound + 1); ix--)
											{
												result[ix].s += delta;
												result[ix].e += delta;
											}
                                        }
									}
								}
							}
						}
						else
						{
							Console.WriteLine("[ERROR] ImportParagraphs(listOld): NOT Found change at pMid {2}; (pStart = {0}; pEnd = {1}); n = {3}, s = {4}, e = {5}", pStart, pEnd, pMid, para.n, para.s, para.e);
							// Returning to null routes this case to the full read below.
							result = null;
						}
					}
					if (result == null)
					{
						// This is the fallback for any case the incremental path did not resolve.
						result = ScriptHelper.GetParaTextFromWord(this);
					}
					if (result != null)
					{
						// docParaCount records the count used for this import; -1 after a failure
						// guarantees the next call takes the full-read path.
						docParaCount = newDocParaCount;
						Console.WriteLine("[INFO] ImportParagraphs end: list.count = {0}; docParaCount = {1}", result.Count, docParaCount);
					}
					else
					{
						Console.WriteLine("[INFO] ImportParagraphs end: listNew is null; paraCount = {0}", newDocParaCount);
						docParaCount = -1;
					}
				}
			}
            return result;
        }

        [ObjectiveCMessage("ShowProgressIndicator:")]
        public void ShowProgressIndicator(NSProgressIndicator indicator)
        {
            // The indicator is made visible before its animation starts.
            indicator.IsHidden = false; indicator.StartAnimation(this);
        }

        [ObjectiveCMessage("HideProgressIndicator:")]
        public void HideProgressIndicator(NSProgressIndicator indicator)
        {
            // Hiding and stopping reverse ShowProgressIndicator.
            indicator.IsHidden = true; indicator.StopAnimation(this);
        }

        [ObjectiveCMessage("PerformJavaScript:")]
        public void PerformJavaScript(NSArray args)
        {
            // MUST use strings in place of native types!
            NSString js = args[0].CastTo<NSString>();
            // Both arguments arrive as strings, and IntValue reads the target. Only 0, the match
            // view, and 2, the collection list view, run the script; any other target is ignored.
            NSString target = args[1].CastTo<NSString>();
            // target == 0 is match table; target == 2 is collection table
            if (target.IntValue == 0)
            {
                matchView.StringByEvaluatingJavaScriptFromString(js);
            }
            else if (target.IntValue == 2)
            {
                collectionListView.StringByEvaluatingJavaScriptFromString(js);
            }
        }

        private string CreateCollectionListViewHtml()
        {
            StringBuilder sbHtml = new StringBuilder();
            // The stylesheet and, further down, the book image are both resolved against the
            // stored data path.
            sbHtml.Append(string.Format("<html xmlns='http://www.w3.org/1999/xhtml'><head><link href='{0}/styles.css' rel='stylesheet' type='text/css' /></head><body>", dataStore.GetStoredValue(STR_DATA_PATH_KEY)));
            Console.WriteLine("[INFO] list of collections = {0}", listCollections != null ? listCollections.Count.ToString() : "null");
            // A null or empty collection list renders a single "No collections available" box.
            if (listCollections != null && listCollections.Count > 0)
            {
                for (int i = 0; i < listCollections.Count; i++)
                {
                    Collection c = listCollections[i];
                    // Each collection becomes one clickable row that selects it by name. Rows,
                    // fields and buttons are shown or hidden by setting display to an empty string
                    // or to none.
                    string sColl = "<div id='div{14}' onclick=\"window.external.SelectCollectionRow('{13}')\" style='border:1px solid #ddd;padding: 10px;cursor:pointer;background-color:{15};' ><div style='display:table-cell;vertical-align:middle;width:25px;padding:0 5px 0 0;'> <img src='{17}' alt='' /></div><div style='display:table-cell;' > <div style='padding:0 0 5px 0px;font-weight:bold;font-family:Verdana;font-size:13px'>{0}</div> <div style='display:table-row'><div style='float:left;width:50px;min-width:50px;'>Version</div><div style='float:left;width:10px;min-width:10px;'>:</div><div style='float:left;width:50px;min-width:50px;'>{1}</div></div> <div style='display:{11}'><div style='display:table-row'><div style='float:left;width:50px;min-width:50px;'>Expires</div><div style='float:left;width:10px;min-width:10px;'>:</div><div style='float:left;width:50px;min-width:50px;'>{2}</div></div></div> <div style='display:table-row'><div style='float:left;width:50px;min-width:50px;'>License</div><div style='float:left;width:10px;min-width:10px;'>:</div><div style='float:left;width:50px;min-width:50px;'>{3}</div></div> <div style='display:table-row'><div style='float:left;width:50px;min-width:50px;'>Price</div><div style='float:left;width:10px;min-width:10px;'>:</div><div style='float:left;width:50px;min-width:50px;'>{4}</div></div> <div style='display:{10}'><div style='display:table-row'><div style='float:left;width:50px;min-width:50px;'>Status</div><div style='float:left;width:10px;min-width:10px;'>:</div><div style='float:left;width:100px;min-width:100px;'>{5}</div></div></div> <div style='padding: 5px 0 0 0' onclick='window.event.stopPropagation();'>  <input type='button' value='Delete' onclick=\"window.external.DeleteCollection('{6}');\" style='width:80px;min-width:80px;padding:5px 0 0 0;display:{10}' />  <input type='button' value='{8}' onclick=\"window.external.ToggleCollection('{6}');\" style='width:80px;min-width:80px;padding:5px 0 0 0;display:{11}' />  <input type='button' value='{9}' onclick=\"window.external.DownloadCollection('{7}');\" style='width:80px;min-width:80px;padding:5px 0 0 0;display:{12}' />  <input type='button' value='Activate' onclick=\"window.external.GetActivationForm('{6}');\" style='width:80px;min-width:80px;padding:5px 0 0 0;display:{16}' /> </div> </div></div>";
                    // Text values are HTML-encoded, while values placed inside JavaScript string
                    // arguments go through JsStringText. The status decides the buttons: Delete
                    // and the status row are hidden for DOWNLOAD; the expiry row and the enable
                    // toggle show only for ENABLED and DISABLED; the download or update button
                    // shows for DOWNLOAD, UPDATE and INACTIVE_UPDATE; and Activate shows for
                    // INACTIVE and INACTIVE_UPDATE. The row at visibleCollectionIndex gets the
                    // grey background.
                    string s = String.Format(sColl,
                        HtmlText(c.name), //0
                        HtmlText(c.version), //1
                        c.expires.Equals(DateTime.MinValue) ? "Never" : c.expires.ToShortDateString(), //2
                        HtmlText(c.license), //3
                        HtmlText(c.price), //4
                        c.status == CollectionStatus.EXPIRED ? "Expired " + c.expires.ToLocalTime().ToShortDateString() : c.status == CollectionStatus.DISABLED ? "Disabled" : c.status == CollectionStatus.ENABLED ? "Enabled" : c.status == CollectionStatus.UPDATE ? "Update" : c.status == CollectionStatus.DOWNLOAD ? "Download" : "Inactive", //5
                        JsStringText(c.collectionId), //6
                        JsStringText(c.status == CollectionStatus.UPDATE || c.status == CollectionStatus.INACTIVE_UPDATE ? c.updateurl : c.filename), //7
                        c.status == CollectionStatus.ENABLED ? "Disable" : "Enable", //8
                        c.status == CollectionStatus.DOWNLOAD ? "Download" : "Update", //9
                        c.status != CollectionStatus.DOWNLOAD ? string.Empty : "none", //10
                        c.status == CollectionStatus.ENABLED || c.status == CollectionStatus.DISABLED ? string.Empty : "none", //11
                        c.status == CollectionStatus.DOWNLOAD || c.status == CollectionStatus.UPDATE || c.status == CollectionStatus.INACTIVE_UPDATE ? string.Empty : "none", //12
                        JsStringText(c.name), //13
						i, //14
						visibleCollectionIndex == i ? "#ddd" : "none", //15
						c.status == CollectionStatus.INACTIVE_UPDATE || c.status == CollectionStatus.INACTIVE ? string.Empty : "none", //16
						dataStore.GetStoredValue(STR_DATA_PATH_KEY) + "/Images/Book45.png"); //17
					sbHtml.Append(s);
                }
            }
            else
            {
                sbHtml.Append("<div style='border:1px solid #ddd;margin: 10px'>No collections available. </div>");
            }
            sbHtml.Append("</body></html>");
            return sbHtml.ToString();
        }

        private static string HtmlText(object value)
        {
            // Convert.ToString turns the value into text before encoding; for example, "A & B"
            // becomes "A &amp; B".
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        // Escapes a value for use inside a single-quoted JavaScript string within an HTML attribute
        private static string JsStringText(object value)
        {
            // A null value becomes an empty string, so the result is never null.
            string text = Convert.ToString(value) ?? string.Empty;
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char ch in text)
            {
                // Letters and digits, including non-ASCII ones, plus space, dot, hyphen and
                // underscore are copied unchanged.
                if (char.IsLetterOrDigit(ch) || ch == ' ' || ch == '.' || ch == '-' || ch == '_')
                {
                    sb.Append(ch);
                }
                else
                {
                    sb.AppendFormat("\\u{0:x4}", (int)ch);
                }
            }
            return sb.ToString();
        }
    } // class
} // namespace
