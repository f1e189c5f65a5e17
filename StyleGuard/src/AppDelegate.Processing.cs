/*
 * Finds style-rule matches in the host document one paragraph at a time, and handles the UI
 * actions around those matches. ProcessParagraphs fetches hyperlinks, comments and deletions once
 * per pass. Each paragraph's text then goes through AdjustParagraphTextForHyperlinksAndComments so
 * that its offsets line up with document positions before ProcessDocument.AnalyzeText runs on it.
 * Results are kept in arrMatches, sorted by adjusted start and pruned by SanitizeMatchList, while
 * dictMatches counts matches per rule ID; GetMatchDescriptionHtml reads both to render a match's
 * detail. Methods exposed under Objective-C message names let the embedded page toggle, delete and
 * download collections, and toggling or deleting rebuilds the search dictionary and rescans every
 * paragraph.
 */
using System;
using Selnebex;
using Selnebex.Foundation;
using Selnebex.AppKit;
using Selnebex.WebKit;
using System.Web;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using PrivoLix.StyleGuard.Core;
using Ionic.Zip;
using System.Text;
using Newtonsoft.Json;

namespace StyleGuard
{
	public partial class AppDelegate : NSObject
	{
		#region Html Display Etc.

		/// <summary>
		/// Builds the detail HTML for one match by filling StyleGuardSystem.SuggestionTemplate by
		/// position, so the argument order must match the template's placeholders {0} to {15}.
		/// </summary>
		String GetMatchDescriptionHtml(AdjustedMatchItem ami)
		{
			MatchedItem m = ami.Match;
			Style s = m.styleRule.ParentStyle;
			string suggestion = m.suggestion;
			string sDesc = s.FormattedDescription;
			// Falls back to the default logo when the collection has no runtime logo file.
			string collLogo = (string.IsNullOrEmpty(s.ParentCollection.LogoFileRuntime) ? AppDelegate.DEFAULT_STYLE_COLLECTION_LOGO : s.ParentCollection.LogoFileRuntime);

			string strStyleName = s.Name;
			strStyleName = (s.Importance < UserSettings.Importance ? "This style is inactive because the priority is below your setting." : strStyleName);
			strStyleName = (!s.ParentCollection.CategoryList[s.Category] ? "This style is inactive because its category is disabled." : strStyleName);

			// isMatch is false when the document text at the match's adjusted range no longer
			// equals the matched text, for example after an edit; this also turns off the suggest
			// and assist parts.
			bool isMatch = ScriptHelper.GetTextInWord(this, ami.AdjustedStart, ami.AdjustedStart + m.length) == m.text;
			bool isAlt = (!string.IsNullOrEmpty(m.suggestion) && !m.suggestion.Equals(m.text));
			bool isSuggest = (isMatch && isAlt);
			// Assist is offered only when dictMatches counts two or more matches for the same rule
			// ID.
			bool isAssist = (isMatch && isAlt && dictMatches.ContainsKey(m.styleRule.ID) && dictMatches[m.styleRule.ID] > 1);
			// A PossibleMisuse rule whose suggestion equals its text is treated as informational.
			bool isInformational = (m.styleRule.IsInformational || (m.styleRule.Category == RuleCategory.PossibleMisuse && m.text.Equals(m.suggestion)));
			if (isAlt)
			{
				suggestion = HttpUtility.HtmlEncode(suggestion);
				// HtmlEncode leaves a leading space as a plain space, which HTML rendering would
				// collapse; replacing it keeps the space visible, so " and" becomes "&nbsp;and".
				// isAlt guarantees at least one character here.
				if (suggestion[0] == ' ')
				{
					suggestion = "&nbsp;" + (suggestion.Length > 1 ? suggestion.Substring(1) : string.Empty);
				}
			}
			else
			{
				suggestion = "Follow usage guideline";
			}
			// Each visibility slot receives either "none" or an empty string; the last slot
			// receives a dimming style only while appActive is false.
			return string.Format(StyleGuardSystem.SuggestionTemplate, StyleGuardSystem.DataPath
				, HttpUtility.HtmlEncode(s.Name)
				, suggestion
				, m.styleRule.AdditionalDescription
				, sDesc
				, collLogo
				, (isInformational ? "none" : string.Empty)
				, (string.IsNullOrEmpty(suggestion) && string.IsNullOrEmpty(m.styleRule.AdditionalDescription) ? "none" : string.Empty)
				, dataStore.GetStoredValue(STR_DATA_PATH_KEY) + "/Images"
				, (isMatch ? string.Empty : "none")
				, (isSuggest ? string.Empty : "none")
				, (isAssist ? string.Empty : "none")
				, string.Empty
				, (isInformational ? string.Empty : "none")
				, (isInformational || string.IsNullOrEmpty(suggestion) ? "none" : string.Empty)
				, (!appActive ? "opacity:0.4; filter:alpha(opacity=40);" : string.Empty)
			);
		}

		#endregion

		#region Process Paragraphs and Matches

		/// <summary>
		/// Full rescan: clears every stored match and the per-rule counts first, since the ranged
		/// overload only drops matches for the paragraphs it visits.
		/// </summary>
		void ProcessParagraphs()
		{
			this.arrMatches.Clear();
			this.dictMatches.Clear();
			ProcessParagraphs(-1, -1);
		}

		/// <summary>
		/// -1 for either bound means the first or the last paragraph. IsContextValid stays false
		/// unless the whole range finishes without an exception.
		/// </summary>
		void ProcessParagraphs(int startPara, int endPara)
		{
			IsContextValid = false;
			if (this.listPara != null)
			{
				startPara = startPara < 0 ? 0 : startPara;
				endPara = endPara < 0 ? this.listPara.Count - 1 : endPara;
				UpdateProgressMeter(false);
				try
				{
					// Hyperlinks, comments and deletions are fetched once per pass and shared by
					// every paragraph processed below.
					this.hyperlinks = ScriptHelper.GetHyperlinks(this);
					this.comments = ScriptHelper.GetComments(this);
					//Get deletions
					StringBuilder paraNums = new StringBuilder();
					// Collects the paragraph numbers missing from listPara, walked as 1-based and
					// ascending by n. For n values 1, 2 and 5, the loop appends 3 and 4, giving
					// "3,4" once the trailing comma is trimmed.
					int lastParaNum = 1;
					for (int i = 0; i < this.listPara.Count; i++)
					{
						for (; lastParaNum < this.listPara[i].n; lastParaNum++)
						{
							paraNums.Append(lastParaNum);
							paraNums.Append(",");
						}
						lastParaNum++;
					}
					if (paraNums.Length > 0)
					{
						paraNums.Remove(paraNums.Length - 1, 1);
					}
					this.deletions = ScriptHelper.GetDeletions(this, paraNums.ToString());

					// Progress uses integer division before the double cast, so index 3 of 8
					// paragraphs shows 37.
					int totalParas = endPara - startPara + 1;
					for (int i = startPara, progressIndx = 0; i <= endPara; i++, progressIndx++)
					{
						ScriptHelper.WordParagraph para = this.listPara[i];
						ProcessParagraphText(para);
						//Update Progress
						this.progressMeter.DoubleValue = (double)((progressIndx * 100) / totalParas);
						// Drawing must happen on the main thread. From a worker thread the redraw
						// is passed to the main thread, and this call blocks until it is done.
						if (NSThread.CurrentThread.IsMainThread)
						{
							this.progressMeter.DisplayIfNeeded();
						}
						else
						{
							PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ProgressMeterDisplay"),
								null,
								true);
						}
					}

					IsContextValid = true;
				}
				catch (Exception ex)
				{
					// Errors are only logged. The finally block still resets the meter and
					// refreshes the frame, and IsContextValid remains false.
					Console.WriteLine("[ERROR] ProcessParagraphs failed. " + ex.Message);
				}
				finally
				{
					UpdateProgressMeter(true);
					SafeUpdateSGFrame(true);
				}
			}
		}

		/// <summary>
		/// Pads the paragraph text with '\b' placeholders so each character index equals its offset
		/// from para.s in the document, where hyperlink field codes and comment anchors take
		/// positions that the plain text lacks. Runs only when the text is shorter than the
		/// paragraph's range. An exception returns the unpadded input, while an early break returns
		/// whatever padding was done so far.
		/// </summary>
		String AdjustParagraphTextForHyperlinksAndComments(String strToProcess
			, ScriptHelper.WordParagraph para
		)
		{
			if ((this.hyperlinks.Count > 0 || this.comments.Count > 0)
				&& strToProcess.Length < (para.e - para.s)
			)
			{
				StringBuilder sb = new StringBuilder(strToProcess);
				int hidx = 0, cidx = 0;
				int adjustCount = 0;
				int hLength = this.hyperlinks.Count;
				int cLength = this.comments.Count;
				int allLength = hLength + cLength;
				int startAt = -1;
				int endAt = -1;
				HyperlinkObject ho = null;
				CommentObject co = null;

				try
				{
					// Hyperlinks and comments are merged by start position, which relies on both
					// lists being sorted by s; each step consumes one item from whichever list
					// starts first.
					while (adjustCount < allLength)
					{
						if (hyperlinks != null && hidx < hLength)
						{
							ho = this.hyperlinks[hidx];
						}
						else
						{
							ho = null;
						}

						if (comments != null && cidx < cLength)
						{
							co = this.comments[cidx];
						}
						else
						{
							co = null;
						}
						if (ho == null && co == null)
						{
							break;
						}

						//Figure if hyperlink or comment comes first
						if (ho != null && (co == null || ho.s < co.s))
						{
							startAt = ho.s;
							endAt = ho.e;
						}
						else
						{
							startAt = co.s;
							// A comment anchor is treated as one character wide.
							endAt = co.s + 1;
						}
						// An item starting at or past the paragraph end stops the walk, since
						// later items lie further on.
						if (startAt >= para.e)
						{
							break;
						}
						// Items ending before the paragraph are consumed without changing the
						// text.
						if (endAt <= para.s)
						{
							adjustCount++;
							if (ho != null && ho.s == startAt)
							{
								hidx++;
							}
							else
							{
								cidx++;
							}
							continue;
						}
						adjustCount++;
						//More Processing
						if (ho != null && ho.s == startAt)
						{
							hidx++;
							// The hidden part of the field is its range minus the visible text and
							// two more characters. For s=110, e=140 and a 7-character txt,
							// fieldLength is 21.
							int fieldLength = ho.e - ho.s - ho.txt.Length - 2;
							// Earlier items are already padded in, so this link's string offset
							// equals its document offset relative to para.s. With para.s=100 the
							// example link goes in at 10.
							int posInsert = ho.s - para.s;
							if (posInsert < 0)
							{
								Console.WriteLine("[ERROR] AdjustParagraphTextForHyperlinksAndComments: hyperlink (s={0}, e={1}, txt=-->{2}<--); para (n={3}; s={4}; e={5}; t=-->{6}<--"
									, ho.s, ho.e, ho.txt
									, para.n, para.s, para.e, para.t
								);
								break;
							}
							if (posInsert >= sb.Length)
							{
								break;
							}
							if (String.IsNullOrEmpty(ho.txt) && posInsert != sb.Length)
							{
								Console.WriteLine("[ERROR] AdjustParagraphTextForHyperlinksAndComments: posInsert = {7}; sb.Length = {8}; hyperlink (s={0}, e={1}, txt=-->{2}<--); para (n={3}; s={4}; e={5}; t=-->{6}<--"
									, ho.s, ho.e, ho.txt, para.n, para.s, para.e, para.t
									, posInsert, sb.Length
								);
								break;
							}
							//We need to do a bit of adjustment to figure out where the beginning of the link is
							//because their is a \u0013 in front that is not always replaced
							if (!String.IsNullOrEmpty(ho.txt) && sb[posInsert] != ho.txt[0])
							{
								String tmpStr = sb.ToString();
								if (tmpStr.Substring(posInsert + 1, ho.txt.Length) == ho.txt)
								{
									posInsert++;
								}
								if (posInsert > 0 && tmpStr.Substring(posInsert - 1, ho.txt.Length) == ho.txt)
								{
									posInsert--;
								}
								else if (posInsert > 1 && sb.ToString().Substring(posInsert - 2, ho.txt.Length) == ho.txt)
								{
									posInsert -= 2;
								}
								else if (posInsert > 2 && sb.ToString().Substring(posInsert - 3, ho.txt.Length) == ho.txt)
								{
									posInsert -= 3;
								}
							}
							//Final check
							if (sb.ToString().Substring(posInsert, ho.txt.Length) != ho.txt)
							{
								Console.WriteLine("[ERROR] In AdjustParagraphTextForHyperlinksAndComments: found text -->{0}<--- but hyperlink text is actually -->{1}<--"
									, sb.ToString().Substring(posInsert, ho.txt.Length), ho.txt
								);
								break;
							}
							if (sb.Length > posInsert)
							{
								sb.Insert(posInsert, new String('\b', fieldLength));
							}
							else if (sb.Length < posInsert)
							{
								Console.WriteLine("[ERROR] Insert Left - sb.Length({1}) < posInsert({2}); sb = -->{0}<--"
									, sb.ToString(), sb.Length, posInsert
								);
								break;
							}
							else
							{
								sb.Append('\b', fieldLength);
							}
							// Moves past the inserted padding and the link text so the two filler
							// characters land after the visible text. In the example they go in at
							// 10+21+7=38, and the link then spans 30 characters, matching e - s.
							posInsert += fieldLength + ho.txt.Length;

							if (sb.Length > posInsert)
							{
								sb.Insert(posInsert, TWO_FILLER_CHARACTERS);
							}
							else if (sb.Length < posInsert)
							{
								Console.WriteLine("[ERROR] Insert right - sb.Length({1}) < posInsert({2}); sb = -->{0}<--"
									, sb.ToString(), sb.Length, posInsert
								);
								break;
							}
							else
							{
								sb.Append(TWO_FILLER_CHARACTERS);
							}
						}
						else
						{
							cidx++;
							if (co != null)
							{
								// A comment anchor gets a single '\b' at its document offset; an
								// anchor past the current end is appended rather than dropped.
								int posInsert = co.s - para.s;
								if (posInsert >= 0)
								{
									if (sb.Length > posInsert)
									{
										sb.Insert(posInsert, '\b');
									}
									else if (sb.Length < posInsert)
									{
										Console.WriteLine("[ERROR] Insert comment - sb.Length < posInsert; sb = -->{0}<-- with length = {1}, posInsert = {2}"
											, sb.ToString(), sb.Length, posInsert
										);
										sb.Append('\b');
									}
									else
									{
										sb.Append('\b');
									}
								}
							}
						}
					}
					strToProcess = sb.ToString();
				}
				catch (Exception ex)
				{
					Console.WriteLine("[ERROR] AdjustParagraphText failed. " + ex.Message);
				}

			}
			return strToProcess;
		}

		/// <summary>
		/// Maps a position found in the padded text back to the raw text by occurrence count. It
		/// finds which occurrence of strAt sits at posAt, then returns the occurrence with the same
		/// number in strPara. If "the" occurs at 4 and 30 in the padded text and posAt is 30,
		/// matchCount is 2, and raw occurrences at 4 and 8 give 8.
		/// </summary>
		int AdjustParagraphTextPositionRemoveHyperlinksAndComments(string strPara
			, ScriptHelper.WordParagraph para
			, string strAt, int posAt
		)
		{
			string paraToCompare = AdjustParagraphTextForHyperlinksAndComments(strPara,para);

			int lastPos = 0;
			int tPos = 0, matchAt = -1, matchCount = 0;
			while ((tPos = paraToCompare.IndexOf(strAt, lastPos)) >= 0)
			{
				matchCount++;
				lastPos = tPos + strAt.Length;
				// When posAt matches no occurrence, matchCount ends as the total count and the
				// last raw occurrence is returned; with no occurrence at all the result is 0.
				if (tPos == posAt)
				{
					break;
				}
			}
			int result = 0;
			lastPos = 0;
			for (int i = 0; i < matchCount; i++)
			{
				result = strPara.IndexOf(strAt, lastPos);
				lastPos = result + 1;
			}

			return result;
		}

		/// <summary>
		/// Expects matches sorted by AdjustedStart and keeps one item per start. The longer match
		/// wins; on equal length the longer suggestion wins; on a full tie the later item loses.
		/// </summary>
		void SanitizeMatchList(ref List<AdjustedMatchItem> matches)
		{
			int[] itemsToRemove = new int[matches.Count];
			int itr = 0;
			AdjustedMatchItem last = null;
			int lastIdx = -1;
			for (int i = 0; i < matches.Count; i++)
			{
				AdjustedMatchItem ami = matches[i];
				// When the current item loses, last stays on the winner, so a third item at the
				// same start is compared with it. Starts 5, 5, 5 with lengths 3, 7, 4 remove
				// indexes 0 and 2.
				if (last != null && ami.AdjustedStart == last.AdjustedStart)
				{
					if (ami.Length > last.Length)
					{
						itemsToRemove[itr] = lastIdx;
					}
					else if (ami.Length == last.Length)
					{
						if (ami.Match.suggestion.Length > last.Match.suggestion.Length)
						{
							itemsToRemove[itr] = lastIdx;
						}
						else
						{
							itemsToRemove[itr] = i;
						}
					}
					else
					{
						itemsToRemove[itr] = i;
					}
					itr++;
					if (itemsToRemove[itr - 1] == i)
					{
						continue;
					}
				}
				last = ami;
				lastIdx = i;
			}
			// Indexes are sorted and removed from the highest down, so each RemoveAt leaves the
			// lower pending indexes pointing at the right items.
			Array.Sort(itemsToRemove, 0, itr);
			for (int i = itr - 1; i >= 0; i--)
			{
				matches.RemoveAt(itemsToRemove[i]);
			}
		}

		/// <summary>
		/// Re-analyses one paragraph. It drops the paragraph's earlier matches and their per-rule
		/// counts, aligns its text with document offsets, and adds the new matches to arrMatches.
		/// </summary>
		void ProcessParagraphText(ScriptHelper.WordParagraph para)
		{
			int pNum = para.n;
			System.Collections.Generic.List<AdjustedMatchItem> toRemove = arrMatches.Where(mm => mm.ParagraphIndex == pNum).ToList();
			foreach (AdjustedMatchItem i in toRemove)
			{
				dictMatches[i.Match.styleRule.ID]--;
				arrMatches.Remove(i);
			}

			String strToProcess = para.t;

			System.Collections.Generic.List<AdjustedMatchItem> arrMatchesAdded = new System.Collections.Generic.List<AdjustedMatchItem>();
			if (!String.IsNullOrWhiteSpace(strToProcess))
			{
				strToProcess = AdjustParagraphTextForHyperlinksAndComments(strToProcess, para);
				// Text one character shorter than expected gets a leading "\r" so later offsets
				// still line up; the expected length is the range minus one.
				if (strToProcess.Length == (para.e - para.s - 2))
				{
					strToProcess = strToProcess.Insert(0, "\r");
				}
				// With track changes on, the length check is bypassed and the text is analysed
				// even if its length differs.
				if (strToProcess.Length == (para.e - para.s - 1) || Util.IsDocumentTrackChangesOn(this.docProperties))
				{
					//Take out text that has been deleted otherwise the format will be off!!!
					if (this.deletions != null && this.deletions.Count > 0)
					{
						StringBuilder sb = new StringBuilder(strToProcess);
						foreach (DeletionObject dobj in this.deletions)
						{
							// Deletions are assumed sorted by start. Those ending before the
							// paragraph are skipped, and the first one starting after its end
							// stops the loop.
							if (dobj.e <= para.s)
							{
								continue;
							}
							else if (dobj.s >= para.e)
							{
								break;
							}
							// Each overlap is clipped to the paragraph and the text. A deletion
							// from 90 to 105 on a paragraph starting at 100 blanks indexes 0 to 4;
							// blanking rather than removing keeps every later offset unchanged.
							int copyTo = Math.Min(dobj.e - para.s, strToProcess.Length);
							int copyFrom = Math.Max(dobj.s - para.s, 0);
							for (int i = copyFrom; i < copyTo; i++)
							{
								sb[i] = '\b';
							}
						}
						strToProcess = sb.ToString();
					}
					IList<MatchedItem> matches = ProcessDocument.AnalyzeText(strToProcess);
					if (matches.Count > 0)
					{
						foreach (MatchedItem m in matches)
						{
							// para.s turns the match's paragraph-relative start into a document
							// position.
							AdjustedMatchItem ami = new AdjustedMatchItem(m, para.s, para.n);
							arrMatchesAdded.Add(ami);
							int idCount = 1;
							if (dictMatches.ContainsKey(m.styleRule.ID))
							{
								idCount = dictMatches[m.styleRule.ID] + 1;
							}
							dictMatches[m.styleRule.ID] = idCount;
						}
						this.arrMatches.AddRange(arrMatchesAdded);
						// The whole list is re-sorted because SanitizeMatchList only compares
						// neighbours that share a start.
						this.arrMatches = arrMatches.OrderBy(mm => mm.AdjustedStart).ToList();
						this.SanitizeMatchList(ref this.arrMatches);
					}
					//Reset the search field to prepare for next find event
					this.refSearch.StringValue = String.Empty;
				}
				else
				{
					// The paragraph is left with no matches, since its earlier ones were removed
					// above.
					Console.WriteLine("[ERROR] ProcessParagraphText has unknown text. Length with known hidden elements like hyperlink and comments accounted for = {0}, actual length = {1} for para #{2}"
						, strToProcess.Length
						, (para.e - para.s)
						, para.n
					);
					Console.WriteLine("[ERROR]    +++ text = -->{0}<--", strToProcess.Replace("\r", "\\r"));
					Console.WriteLine("[ERROR]    +++ strToProcess.Length = {0}; para.s = {1}; para.e = {2}; ((para.e - para.s) - 1) = {3}"
						, strToProcess.Length, para.s, para.e, ((para.e - para.s) - 1)
					);
					Console.WriteLine("[ERROR]    +++ text({0}:{1}) = -->{2}<--", para.s, para.e, ScriptHelper.GetTextInWord(this, para.s, para.e).Replace("\r", "\\r"));
				}
			}
		}

		#endregion Process Paragraphs and Matches

		#region HtmlAndDisplayActions

		/// <summary>
		/// Routes segmented control clicks by sender, passing the selected segment index as a
		/// string.
		/// </summary>
		void SegmentChanged(Id sender)
		{
			if (sender == this.viewSegment)
			{
				HandleViewChange(this.viewSegment.SelectedSegment.ToString());
			}
			else if (sender == this.mainSegment)
			{
				HandleMainClick(this.mainSegment.SelectedSegment.ToString());
			}
		}

		[ObjectiveCMessage("DownloadCollection:")]
		public void DownloadCollection(NSString downloadUrl)
		{
			//Both this and DownloadStyleCollectionList are accessible from within JS
			Console.WriteLine("[INFO] DownloadCollection Called: {0}", downloadUrl);
			if (!string.IsNullOrEmpty(downloadUrl))
			{
				// The relative address from the page is joined onto URL_STYLE_GUARD_WEBSITE before
				// the asynchronous download.
				DownloadFileAsync(System.IO.Path.Combine(URL_STYLE_GUARD_WEBSITE, downloadUrl));
			}

		}


		[ObjectiveCMessage("ToggleCollection:")]
		public void ToggleCollection(NSString collectionId)
		{
			try
			{
				if (!string.IsNullOrEmpty(collectionId))
				{
					// Each collection ID is lower-cased before comparing, so the caller must send
					// the ID in lower case.
					List<StyleCollection> lsc = UserSettings.AllUserStyleCollections.Where(cc => 0 == cc.ID.ToString().ToLower().CompareTo(collectionId)).ToList();
					if (lsc.Count > 0)
					{
						IsContextValid = false;
						//We toggle it here
						StyleCollection sc = lsc[0];
						sc.Enabled = !sc.Enabled;
						UserSettings.Save(false);
						//We have to adjust the color of the collection list (monitor indicator lights);
						//We don't want to have to reload the styles from file, so we just do it on this screen
						List<Collection> lstC = listCollections.Where(cc => 0 == sc.ID.ToString().ToLower().CompareTo(cc.collectionId)).ToList();
						if (lstC.Count > 0)
						{
							lstC[0].status = (lstC[0].status == CollectionStatus.DISABLED ? CollectionStatus.ENABLED : CollectionStatus.DISABLED);
						}
						// The search dictionary is rebuilt before the rescan so analysis uses the
						// new set of enabled collections.
						ProcessDocument.BuildSearchDictionary();

						this.refCollection.StringValue = String.Empty;

						this.reloadStyles();
						// The full rescan runs with IsProcessingText set, and the tables are
						// reloaded afterwards so they show the new arrMatches.
						IsProcessingText = true;
						ProcessParagraphs();
						IsProcessingText = false;
						this.refTable.ReloadData();
						this.indexTable.ReloadData();
						NSString strList = new NSString(CreateCollectionListViewHtml());
						// The updated list HTML is handed to the main thread without waiting.
						PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("ShowCollectionListHtml:"),
							strList,
							false);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("[ERROR] ToggleCollection failed. " + ex.Message);
			}
		}

		[ObjectiveCMessage("DeleteCollection:")]
		public void DeleteCollection(NSString collectionId)
		{
			if (!string.IsNullOrEmpty(collectionId))
			{
				List<StyleCollection> lsc = UserSettings.AllUserStyleCollections.Where(cc => 0 == cc.ID.ToString().ToLower().CompareTo(collectionId)).ToList();
				if (lsc.Count > 0)
				{
					StyleCollection sc = lsc[0];
					NSAlert theAlert = new NSAlert();
					theAlert.MessageText = new NSString(String.Format("Are you sure you want to delete the style collection: {0} v{1}?"
						, sc.Name, sc.Version));
					theAlert.AddButtonWithTitle(new NSString("Delete"));
					theAlert.AddButtonWithTitle(new NSString("Cancel"));
					theAlert.AlertStyle = NSAlertStyle.NSCriticalAlertStyle;
					int i = theAlert.RunModal();
					theAlert.Release();
					if (i != 1001)
					{
						try
						{
							// The stored value keyed by the file name is removed along with the
							// file. The system is then initialized again so the collection is gone
							// before the dictionary rebuild and rescan.
							IsContextValid = false;
							string fileToDelete = Path.Combine(StyleGuardSystem.StylesPath, sc.FileName);
							FileInfo fiToDelete = new FileInfo(fileToDelete);
							this.dataStore.DeleteValue(fiToDelete.Name);
							File.Delete(fileToDelete);
							StyleGuardSystem.Init(API_KEY, dataStore, this, true); 
							ProcessDocument.BuildSearchDictionary();
							UserSettings.Save(false);
							this.reloadStyles();
							IsProcessingText = true;
							ProcessParagraphs();
							IsProcessingText = false;
							this.refTable.ReloadData();
							this.indexTable.ReloadData();
							SafeShowMatchHtml(true); //match, not collection list is important here
							// Asks the page to fetch the collection list again, passing "true" as
							// the argument.
							NSString shouldUpdate = new NSString("true");
							PerformSelectorOnMainThreadWithObjectWaitUntilDone(
								ObjectiveCRuntime.Selector("DownloadStyleCollectionList:"),
								shouldUpdate,
								false);
						}
						catch (Exception ex)
						{
							NSAlert myAlert = new NSAlert();
							myAlert.MessageText = new NSString(String.Format(
								"Error deleting style collection {0} v{1}: {2}"
								, sc.Name, sc.Version, ex.Message));
							myAlert.AlertStyle = NSAlertStyle.NSWarningAlertStyle;
							Console.WriteLine("[ERROR] " + myAlert.MessageText);
							myAlert.RunModal();
							myAlert.Release();
						}
					}
				}
			}
		}

		void NoProxyCopyUrl(Id sender)
		{
			// Copies the activation token URL of the collection at visibleCollectionIndex to the
			// general pasteboard; the string type must be declared before the string is set.
			int indx = this.visibleCollectionIndex;
			if (0 <= indx && listCollections != null && listCollections.Count > indx)
			{
				List<StyleCollection> lsc = UserSettings.AllUserStyleCollections;
				StyleCollection sc = lsc[indx];
				string token = StyleGuardSystem.GetActivationTokenUrl(sc.ID, true, true);
				NSPasteboard clipBoard = NSPasteboard.GeneralPasteboard;
				clipBoard.DeclareTypesOwner(
					NSArray.ArrayWithObject(NSPasteboard.NSStringPboardType),
					null);
				clipBoard.SetStringForType(String.Format("{0}", token), NSPasteboard.NSStringPboardType);
			}
		}

		void NoProxyActivate(Id sender)
		{
			// Input of one character or less is ignored. Otherwise the field's text goes to
			// checkAndUpdateLicense, and the window closes only if activation succeeds.
			if (this.tfNoProxyResult.StringValue.Length > 1)
			{
				string tempFile = this.tfNoProxyResult.StringValue;
				bool didActivate = checkAndUpdateLicense(tempFile);
				if (didActivate)
				{
					this.NoProxyWindow.Close();
					ClearDetailHtml();
				}
			}

		}

		void UninstallStyleGuard(Id sender)
		{
			//Are you sure?
			NSAlert theAlert = new NSAlert();
			theAlert.MessageText = new NSString(String.Format(
				"Are you sure you want to delete all style collections, uninstall StyleGuard and close the application?"
			));
			theAlert.AddButtonWithTitle(new NSString("Uninstall"));
			theAlert.AddButtonWithTitle(new NSString("Cancel"));
			theAlert.AlertStyle = NSAlertStyle.NSCriticalAlertStyle;
			int i = theAlert.RunModal();
			theAlert.Release();
			if (i != 1001)
			{
				// Monitoring is turned off before any data folder is removed.
				TurnOffSG();
				try
				{
					if (Directory.Exists(STR_APP_DATA_ROOT_PATH))
					{
						Directory.Delete(STR_APP_DATA_ROOT_PATH, true);
					}

					string tempRoot = Path.Combine(Path.GetTempPath(), "StyleGuardStudio");
					if (Directory.Exists(tempRoot))
						{
						Directory.Delete(tempRoot, true);
					}
					tempRoot = Path.Combine(Path.GetTempPath(), "StyleGuard");
					if (Directory.Exists(tempRoot))
						{
						Directory.Delete(tempRoot, true);
					}
					tempRoot = Path.GetTempPath();
					if (Directory.Exists(tempRoot))
					{
						// Narrows the pattern results to names that end in ".styleguard" after
						// lower-casing.
						List<string> lst = Directory.GetFiles(tempRoot, "*.styleguard", SearchOption.TopDirectoryOnly)
							.Where((string item) => item.ToLower().EndsWith(".styleguard")).ToList();
						foreach (string file in lst)
						{
							File.Delete(file);
						}
					}
				}
				catch (Exception ex)
				{
					// The failure is reported, but the application still terminates below.
					Console.WriteLine("[ERROR] Error deleting application data. {0}", ex);
					NSAlert theAlert2 = new NSAlert();
					theAlert2.MessageText = new NSString(String.Format(
						"Error when trying to delete application data! Please close the application, navigate to the StyelGuard data folder and manually delete the files."
					));
					theAlert2.AddButtonWithTitle(new NSString("OK"));
					theAlert2.AlertStyle = NSAlertStyle.NSWarningAlertStyle;
					theAlert2.RunModal();
					theAlert2.Release();
				}
				//Setting IsUninstalling to true will have TerminateApplication try to delete the style files again
				IsUninstalling = true;
				TerminateApplication(null);
			}


		}

		void WindowAction(Id sender)
		{
			if (this.btnClose == sender)
			{
				TerminateApplication(null);
			}
			else if (this.btnMinimize == sender)
			{
				this.window.Miniaturize(sender);
			}
		}

		public void ScrollVisibleMatchIntoView()
		{
			// The script scrolls to the element whose id is "div" followed by visibleMatchIndex,
			// for example div3.
			string script = string.Format("document.getElementById('div{0}').scrollIntoView();", visibleMatchIndex);
			NSString netStr = new NSString(script);
			// The script and a second string, here "0", are packed into one array so they can
			// travel through a single selector argument.
			NSMutableArray netArr = new NSMutableArray((NSUInteger)2); //init NSMutableArray with capacity
			netArr.AddObject(netStr);
			netArr.AddObject(new NSString("0"));
			// From a worker thread the call is passed to the main thread, and this call waits for
			// it to finish.
			if (NSThread.CurrentThread.IsMainThread)
			{
				PerformJavaScript(netArr);
			}
			else
			{
				PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("PerformJavaScript:"), netArr, true);
			}
		}

		#endregion
	}

}
