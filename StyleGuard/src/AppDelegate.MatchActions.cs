/*
 * Runs the style checker's match actions and the Cocoa table, text-field and WebView delegate
 * callbacks of the app delegate. The apply, apply-all, ignore-all and comment actions each take
 * timerLock through GetLock with a 1.5 second timeout. They edit the Word document through
 * ScriptHelper, then shift the cached hyperlink, comment, deletion, paragraph and match positions
 * so these still line up with the changed text. AdjustCachedData does this bookkeeping for
 * replacements, while Comment does its own one-character shift. The remaining handlers filter the
 * style reference table, drive the section index, route activation pages and expose selectors to
 * page script.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Linq;

using Ionic.Zip;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.ApplicationServices;
using Selnebex.Foundation;
using Selnebex.WebKit;
using Newtonsoft.Json;

using PrivoLix.StyleGuard.Core;

namespace StyleGuard
{
	partial class AppDelegate : INSNibAwaking, IFileChooser
	{
		/// <summary>
		/// Keeps cached positions in step after one match has been replaced, where delta is the
		/// change in document length (new length minus old). Everything that starts at or after the
		/// match end moves by delta, and the paragraph holding the end has its cached text rebuilt
		/// and its end moved. Example: a 5-character match at 100 replaced by 3 characters gives
		/// end 105 and delta -2, so a hyperlink at 120..130 becomes 118..128.
		/// </summary>
		private void AdjustCachedData( AdjustedMatchItem mi, int delta, bool lastChangeInBatch )
		{
			int start = mi.AdjustedStart;
			int end = start + mi.Length;
			int appliedIndex = -1;
			
			// With delta zero the shifts are skipped, but the paragraph text is still rebuilt and
			// the applied match is still removed below.
			if( 0 != delta )
			{
				for( int l = 0; l < hyperlinks.Count; ++l )
				{
					if( hyperlinks[l].s >= end )
					{
						hyperlinks[l].s += delta;
						hyperlinks[l].e += delta;
					}
				}
				for( int l = 0; l < comments.Count; ++l )
				{
					// Only comment starts are shifted.
					if( comments[l].s >= end )
					{
						comments[l].s += delta;
					}
				}
				// Deletions after the match move by delta.
				for( int l = 0; l < deletions.Count; ++l )
				{
					if( deletions[l].s >= end )
					{
						deletions[l].s += delta;
						deletions[l].e += delta;
					}
				}
			}

			// eop records the original end of the first paragraph that held the change; it stays
			// -1 when no paragraph contains the match end.
			int eop = -1;
			
			for( int l = 0; l < listPara.Count; ++l )
			{
				if( listPara[l].s <= end && listPara[l].e >= end ) // change in this paragraph
				{
					String txt = String.Empty;
					int txtOfs = AdjustParagraphTextPositionRemoveHyperlinksAndComments( listPara[l].t, listPara[l], mi.Match.text, mi.Match.start ); // location of match text in paragraph
					// A negative offset leaves the prefix empty, so the rebuilt text begins with
					// the suggestion.
					if( 0 <= txtOfs )
					{
						txt = listPara[l].t.Substring( 0, txtOfs );
					}
					txt += mi.Match.suggestion;
					// With track changes on, a delta equal to the suggestion length means the old
					// text was kept as a tracked deletion. It is then kept in the cached text as
					// one backspace per old character and recorded as a DeletionObject placed
					// right after the suggestion.
					if( Util.IsDocumentTrackChangesOn( docProperties ) && mi.Match.suggestion.Length == delta )
					{
						StringBuilder sb = new StringBuilder();
						sb.Append( '\b', mi.Match.text.Length );
						txt += sb.ToString();
						DeletionObject dd = new DeletionObject( txtOfs + mi.Match.suggestion.Length, txtOfs + mi.Match.suggestion.Length + mi.Match.text.Length );
						deletions.Add( dd );
					}
					txt += listPara[l].t.Substring( txtOfs + mi.Match.length );
					listPara[l].t = txt;
					// Only the first matching paragraph sets eop, and it does so before its end is
					// moved.
					if( 0 > eop )
					{
						eop = listPara[l].e;
					}
					listPara[l].e += delta;
				}
				else if( listPara[l].s >= end ) // change is earlier in file so just update start/end pos
				{
					listPara[l].s += delta;
					listPara[l].e += delta;
				}
			}
			docCharCount += delta; // THIS VALUE NOT ACCURATE !!
			// Only the last change of a batch refreshes docWordCount, so a batch costs one
			// word-count call.
			if( lastChangeInBatch ) // get character count if last match processed
			{
				docWordCount = ScriptHelper.GetDocumentWordCount( this );
			}

			// The first match at or after the replaced start is taken as the applied one and
			// removed. Later matches at or beyond eop move their paragraph start, and those still
			// inside the changed paragraph move their in-paragraph start instead. When eop is -1,
			// every later match takes the paragraph-start branch.
			for( int l = 0; l < arrMatches.Count; ++l )
			{
				if( arrMatches[l].AdjustedStart >= start )
				{
					if( 0 > appliedIndex )
					{
						appliedIndex = l;
					}
					else if( arrMatches[l].AdjustedStart >= eop )
					{
						arrMatches[l].StartOfParagraph += delta;
					}
					else
					{
						arrMatches[l].UnadjustedStart += delta;
					}
				}
			}
			if( 0 <= appliedIndex )
			{
				arrMatches.RemoveAt( appliedIndex );
				// The clamp keeps visibleMatchIndex on the last entry, and an emptied list leaves
				// it at -1.
				if( visibleMatchIndex >= arrMatches.Count )
				{
					visibleMatchIndex = arrMatches.Count - 1;
				}
			}
		}
		
		// prevent re-entrancy
		private bool GetLock()
		{
			// Default wait of two seconds.
			return GetLock( 2000 );
		}
		
		/// <summary>
		/// Waits up to millisecondsTimeOut for timerLock and returns false on timeout; callers call
		/// ReleaseLock only after a true result. Monitor lets the owning thread enter again, so
		/// this serializes work across threads rather than nested calls on one thread.
		/// </summary>
		private bool GetLock( int millisecondsTimeOut )
		{
			if( !Monitor.TryEnter( timerLock, millisecondsTimeOut ) )
			{
				return false;
			}
			return true;
		}
		
		private void ReleaseLock()
		{
			// Monitor.Exit throws if the current thread does not hold timerLock.
			Monitor.Exit( timerLock );
		}

		/// <summary>
		/// Replaces one match in Word with its suggestion and returns true. It returns false
		/// without touching the document when the index is out of range or when the document text
		/// at the cached range no longer equals the match text.
		/// </summary>
		private bool ApplyStyleForMatch( int matchIndex )
		{
			bool ret = false;

			if( 0 <= matchIndex && matchIndex < arrMatches.Count )
			{
				AdjustedMatchItem mi = arrMatches[matchIndex];
				int start = mi.AdjustedStart;
				int end = mi.AdjustedStart + mi.Length;
				String replace = mi.Match.suggestion;
				Guid guid = mi.Match.styleRule.ID;

				String txtInWord = ScriptHelper.GetTextInWord( this, start, end );
				if( txtInWord.Equals( mi.Match.text ) ) // make sure range doesn't contain versions/
				{
					ScriptHelper.UpdateTextInWord( this, start, end, replace );
					int newEnd = start + replace.Length;
					ScriptHelper.Highlight( this, start, newEnd, replace );

					int nc = ScriptHelper.GetDocumentCharCount( this );
					if( nc > 0 ) // should happen...
					{
						// Example: replacing a 7-character match with 3 characters gives newEnd -
						// end = -4.
						int delta = newEnd - end; // number of characters changed
						bool adjusted = false;

						// Without track changes, delta is used as computed. With track changes on,
						// the old text may stay in the document, so delta is taken from the change
						// in the total character count instead; if that count did not move, no
						// adjustment is made and the match is just dropped from the list.
						if( !Util.IsDocumentTrackChangesOn( docProperties ) )
						{
							adjusted = true;
						}
						else if( nc != docCharCount ) // track changes on &  get correct number
						{
							delta = nc - docCharCount;
							adjusted = true;
						}
						
						if( adjusted ) // get new match positions
						{
							AdjustCachedData( mi, delta, true );
						}
						else // remove (programmatic ignore)
						{
							arrMatches.Remove( mi );
						}
						
						if( visibleMatchIndex >= arrMatches.Count )
						{
							visibleMatchIndex = arrMatches.Count - 1;
						}
					}
						
					// clear filter text
					refSearch.StringValue = String.Empty;
					
					// decrement dict match count for rule
					if( dictMatches.ContainsKey( guid ) )
					{
						// A count of one is removed rather than left at zero, so the presence of a
						// key means the rule still has matches.
						if( dictMatches[guid] > 1 )
						{
							--dictMatches[guid];
						}
						else
						{
							dictMatches.Remove( guid );
						}
					}
					ret = true;
				}
				else // invalid end of match
				{
					Console.WriteLine( "[ERROR] ApplyStyleForMatch: match text \"{0}\" differ from text in document \"{1}\"", txtInWord, mi.Match.text );
					ret = false;
				}
			}
			return ret;
		}
		//------------------------------------
		[ObjectiveCMessage("ApplyStyle")]
		public void ApplyStyle()
		{
			if( !GetLock( 1500 ) ) // process events are too close?
			{
				Console.WriteLine( "[WARNING] ApplyStyle: Failed to get lock" );
				return;
			}
			// IsProcessingText stays true while Word is edited and is cleared before the display
			// refresh. It is cleared again after the try, so an exception also leaves it false,
			// and the lock is released on that path too.
			IsProcessingText = true;
			try
			{
				if( Util.IsWordLaunched() && ScriptHelper.IsWordDocActive( this ) )
				{
					if( !ApplyStyleForMatch( visibleMatchIndex ) )
					{
						// A failed apply sets forceProcess to the text "True" rather than to a
						// bool.
						forceProcess = Boolean.TrueString;
					}
					IsProcessingText = false;
					SafeUpdateSGDisplay( true, true );
				}
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] ApplyStyle failed. " + ex.Message );
			}
			IsProcessingText = false;
			ReleaseLock();
		}
		
		//------------------------------------
		[ObjectiveCMessage("ApplyStyleAll")]
		public void ApplyStyleAll()
		{
			if( !GetLock( 1500 ) ) // process events are too close?
			{
				Console.WriteLine( "[WARNING] ApplyStyleAll: Failed to get lock" );
				return;
			}
			IsProcessingText = true;
			try
			{
				int nextMatchIndex = visibleMatchIndex;
				if( 0 <= nextMatchIndex && nextMatchIndex < arrMatches.Count &&
					Util.IsWordLaunched() && ScriptHelper.IsWordDocActive( this ) )
				{
					UpdateProgressView( false );
					// Every match of the visible match's rule is gathered in two passes, first
					// counted and then copied into parallel arrays, for a single multi-replace
					// call.
					Guid refGuid = arrMatches[nextMatchIndex].Match.styleRule.ID;
					int nGuidCount = 0;
					for( int l = arrMatches.Count - 1; l >= 0; --l )
					{
						if( arrMatches[l].Match.styleRule.ID == refGuid ) { ++nGuidCount; }
					}
					int [] arrStart = new int[nGuidCount];
					int [] arrEnd = new int[nGuidCount];
					int [] arrMatchIndex = new int[nGuidCount];
					string [] arrSearch = new string[nGuidCount];
					string [] arrReplace = new string[nGuidCount];
					int indexTemp = -1;
					int tempVMI = visibleMatchIndex;
					
					int apos = 0;
					// The scan runs from the last list index down, so slot 0 holds the highest
					// index. indexTemp marks the slot of the visible match, and tempVMI drops by
					// one for each collected match before it, since those leave the list. Example:
					// visible index 5 with same-rule matches at 2, 5 and 8 fills the slots with 8,
					// 5, 2, sets indexTemp to 1 and sets tempVMI to 4.
					for( int l = arrMatches.Count - 1; l >= 0; --l )
					{
						if( arrMatches[l].Match.styleRule.ID == refGuid )
						{
							AdjustedMatchItem mi = arrMatches[l];
							arrStart[apos] = mi.AdjustedStart;
							arrEnd[apos] = mi.AdjustedStart + mi.Length;
							arrMatchIndex[apos] = l;
							arrSearch[apos] = mi.Match.text;
							arrReplace[apos]= mi.Match.suggestion;
							if( l == visibleMatchIndex ) 
							{
								indexTemp = apos;
							}
							if( l < visibleMatchIndex )
							{
								--tempVMI;
							}
							++apos;
						}
					}
					
					// lret holds one length change per slot, in slot order. An empty list means
					// nothing was processed, and the cached data is left as it was.
					List<int> lret = ScriptHelper.UpdateMultiTextInWord( this, nGuidCount, arrStart, arrEnd, arrSearch, arrReplace, indexTemp );
					if( lret.Count > 0 ) // changes were processed
					{
						List<AdjustedMatchItem> miremove = new List<AdjustedMatchItem>( nGuidCount );
						for( int l = 0; l < nGuidCount; ++l )
						{
							if( 0 != lret[l] ) // adjust paragraph and/or remove hyperlinks 
							{
								// Slots run from high to low list index, so removals made while
								// adjusting later matches do not shift the lower indices still to
								// be read. The last slot triggers the word-count refresh.
								AdjustedMatchItem mi = arrMatches[arrMatchIndex[l]];
								AdjustCachedData( mi, lret[l], l == nGuidCount - 1 ); // adjust
							}
							else // didn't change doc, so remove
							{
								miremove.Add( arrMatches[arrMatchIndex[l]] );
							}
						}
						// Unchanged matches are removed by reference after the loop, so the stored
						// indices stay valid while it runs.
						for( int l = 0; l < miremove.Count; ++l )
						{
							arrMatches.Remove( miremove[l] );
						}
						
						// decrement dict match count for rule
						if( dictMatches[refGuid] == lret.Count )
						{
							// The rule's count drops by the number of returned entries, and the
							// key is removed when the two are equal.
							dictMatches.Remove( refGuid );
						}
						else
						{
							dictMatches[refGuid] -= lret.Count;
						}
					}
					
					// clear filter text
					refSearch.StringValue = String.Empty;
					
					UpdateProgressView( true );
					// tempVMI is clamped to the last remaining match before it becomes the visible
					// index.
					if( tempVMI >= arrMatches.Count )
					{
						tempVMI = arrMatches.Count - 1;
					}
					visibleMatchIndex = tempVMI;
					IsProcessingText = false;
					SafeUpdateSGDisplay( true, true );
				}
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] ApplyStyleAll failed. " + ex.Message );
			}
			IsProcessingText = false;
			ReleaseLock();
		}
		
		//------------------------------------
		[ObjectiveCMessage("IgnoreStyleAll")]
		public void IgnoreStyleAll()
		{
			if( !GetLock( 1500 ) ) // process events are too close?
			{
				Console.WriteLine( "[WARNING] IgnoreStyleAll: Failed to get lock" );
				return;
			}
			IsProcessingText = true;
			
			try
			{
				// Ignoring disables the visible match's whole rule. The rule is flagged Ignored
				// and removed from ProcessDocument's entries and from dictMatches, and all its
				// matches leave the list without any change to the document.
				if( 0 <= visibleMatchIndex && visibleMatchIndex < arrMatches.Count )
				{
					AdjustedMatchItem mi = arrMatches[visibleMatchIndex];
					PrivoLix.StyleGuard.Core.StyleRule sr = mi.Match.styleRule;
					Guid refGuid = sr.ID;

					sr.Ignored = true;
					ProcessDocument.RemoveStyleEntry( sr ); // disable rule
					dictMatches.Remove( refGuid );
					// Walking backward lets RemoveAt run without skipping entries, and each
					// removed match before the visible one moves visibleMatchIndex down by one.
					// Example: visible index 6 with the rule at 1, 3 and 9 ends at 4.
					for( int l = arrMatches.Count - 1; l >= 0; --l )
					{
						if( arrMatches[l].Match.styleRule.ID == refGuid )
						{
							arrMatches.RemoveAt( l );
							if( l < visibleMatchIndex )
							{
								--visibleMatchIndex;
							}
						}
					}
					if( visibleMatchIndex >= arrMatches.Count )
					{
						visibleMatchIndex = arrMatches.Count - 1;
					}
					IsProcessingText = false;
					SafeUpdateSGDisplay( true, true );
				}
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] IgnoreStyleAll failed. " + ex.Message );
			}
			IsProcessingText = false;
			ReleaseLock();
		}
		
		//------------------------------------
		[ObjectiveCMessage("Comment")]
		public void Comment()
		{
			if( !GetLock( 1500 ) ) // process events are too close?
			{
				Console.WriteLine( "[WARNING] Comment: Failed to get lock" );
				return;
			}
			try 
			{
				if( visibleMatchIndex < arrMatches.Count &&
					Util.IsWordLaunched() && ScriptHelper.IsWordDocActive( this ) )
				{
					if( !ScriptHelper.checkCommentsVisible( this ) ) // comments are not visible
					{
						ScriptHelper.SetCommentsVisibility( this, true );
					}
						
					AdjustedMatchItem mi = arrMatches[visibleMatchIndex];
					// The comment text is built from the rule's parent style, its match expression
					// and the suggestion, and it is anchored on the match range.
					String comment = StyleGuardSystem.CreateWordComment( mi.Match.styleRule.ParentStyle, mi.Match.styleRule.MatchExpression, mi.Match.suggestion );
					ScriptHelper.addCommentToWord( this, comment, mi.AdjustedStart, mi.Length );

					// FIX array positions for all subsequent comments and hyperlinks, as well as cached match positions!!!
					int ptover = mi.AdjustedStart + mi.Length;
					// The code counts a Word comment as one character at the match end, so every
					// cached position at or after ptover moves by one, as AdjustCachedData would
					// do with delta 1.
					for( int l = 0; l < hyperlinks.Count; ++l )
					{
						if( hyperlinks[l].s >= ptover )
						{
							++hyperlinks[l].s;
							++hyperlinks[l].e;
						}
					}
					for( int l = 0; l < comments.Count; ++l )
					{
						if( comments[l].s >= ptover )
						{
							++comments[l].s;
						}
					}
					for( int l = 0; l < deletions.Count; ++l )
					{
						if( deletions[l].s >= ptover )
						{
							++deletions[l].s;
							++deletions[l].e;
						}
					}
					int paraNum = -1;
					for( int l = 0; l < listPara.Count; ++l )
					{
						if( listPara[l].s <= ptover && listPara[l].e >= ptover ) // addition in this paragraph
						{
							String txt = String.Empty;
							int txtOfs = AdjustParagraphTextPositionRemoveHyperlinksAndComments( listPara[l].t, listPara[l], mi.Match.text, mi.Match.start ); // location of match text in paragraph
							if( 0 <= txtOfs )
							{
								txt = listPara[l].t.Substring( 0, txtOfs + mi.Match.length );
							}
							txt += '\u0005';
							txt += listPara[l].t.Substring( txtOfs + mi.Match.length );
							listPara[l].t = txt;
							++listPara[l].e; // length only for hyperlink start/end
							paraNum = listPara[l].n;
						}
						else if( listPara[l].s >= ptover ) // change is later in file so just update start/end pos
						{
							++listPara[l].s;
							++listPara[l].e;
						}
					}
					if( 0 <= paraNum )
					{
						// Matches in the changed paragraph move their in-paragraph start only when
						// they lie past the insertion point. Matches in other paragraphs past it
						// move their paragraph start instead.
						for( int l = 0; l < arrMatches.Count; ++l )
						{
							if( arrMatches[l].ParagraphIndex == paraNum ) // just update unadjusted pos
							{
								if( arrMatches[l].AdjustedStart >= ptover )
								{
									++arrMatches[l].UnadjustedStart;
								}
							}
							else if( arrMatches[l].AdjustedStart >= ptover ) // easy just modify start of para
							{
								++arrMatches[l].StartOfParagraph;
							}
						}
					}
					else
					{
						Console.WriteLine( "[ERROR] Comment: changed para unknown" );
					}
					// After a comment, the view moves on to the next match rather than refreshing
					// the current one.
					ShowNextMatch();
				}
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] Comment failed. " + ex.Message );
			}
			ReleaseLock();
		}
		
		//------------------------------------
		private void ToggleInformational() 
		{
			// The setting is saved first. Then the cached results and both HTML views are cleared,
			// and ProcessParagraphs runs again with visibleMatchIndex reset to -1 before the match
			// nearest the caret is shown.
			UserSettings.ShowInformational = !UserSettings.ShowInformational;
			UserSettings.Save( false );
			ProcessDocument.ClearDictionary();
			SafeClearMatchHtml();
			SafeClearDetailHtml();
			HandleSummaryVisibility( false );
			// Segment 2 shows the info-on or info-off image while enabled and the disabled image
			// otherwise.
			mainSegment.SetImageForSegment( Util.GetImage( IsSGEnabled ? ( UserSettings.ShowInformational ? "main_info_on.png" : "main_info_off.png" ) : "main_info_disabled.png" ), (NSInteger)2 );
			visibleMatchIndex = -1;
			IsProcessingText = true;
			ProcessParagraphs();
			IsProcessingText = false;
			FindClosestMatchAndUpdateSGDisplay( false );
		}
		
		//-------------------------------
		private void FindClosestMatchAndUpdateSGDisplay( bool preferNext )
		{
			try
			{
				int caretpos = ScriptHelper.GetSelectionEndPosition( this );
				int matchIndexClosest = FindClosestMatchIndexForLocation( caretpos, preferNext );
				// A negative result is raised to 0. The index is taken only when it falls inside a
				// non-null match list; otherwise the previous visibleMatchIndex stays.
				matchIndexClosest = Math.Max( matchIndexClosest, 0 );
				if( null != arrMatches && matchIndexClosest < arrMatches.Count )
				{
					visibleMatchIndex = matchIndexClosest;
				}
				SafeUpdateSGDisplay( true, shouldSelectNextBookmark );
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] FindClosestMatchAndUpdateSGDisplay failed. " + ex.Message );
			}
		}
		
		//-------------------------------
		private void ToggleStatus()
		{
			// Segment 1 swaps between the stop and run images and segment 2 follows the enabled
			// and informational state. TurnOnSG or TurnOffSG then runs for the new state.
			AppStatusChanged = true;
			IsSGEnabled = !IsSGEnabled;
			mainSegment.SetImageForSegment( Util.GetImage( IsSGEnabled ? "main_stop.png" : "main_run.png" ), (NSInteger)1 );
			mainSegment.SetImageForSegment( Util.GetImage( IsSGEnabled ? ( PrivoLix.StyleGuard.Core.UserSettings.ShowInformational ? "main_info_on.png" : "main_info_off.png" ) : "main_info_disabled.png" ), (NSInteger)2 );
			if( IsSGEnabled )
			{
				TurnOnSG();
			}
			else
			{
				TurnOffSG();
			}
		}
		
		//------------------------------------
		[ObjectiveCMessage("numberOfRowsInTableView:")]
		public int NumberOfRowsInTableView(NSTableView aTableView)
		{
			// Row counts come from filteredStyles for the reference table and from secNames for
			// the index table. Null lists and any other table give zero.
			int ret = 0;
			if( aTableView == refTable )
			{
				ret = filteredStyles != null ? filteredStyles.Count : 0;
			}
			else if( aTableView == indexTable )
			{
				ret = secNames != null ? secNames.Count : 0;
			}
			return ret;
		}
		
		//-------------------------------
		[ObjectiveCMessage( "tableView:heightOfRow:" )]
		public virtual CGFloat TableViewHeightOfRow( NSTableView tableView, NSInteger row )
		{
			// Only the index table gets a height here, smaller in single-page view; every other
			// table gets 0.
			CGFloat ret = 0f;
			if( tableView == indexTable )
			{
				ret = isSinglePageView ? 8f : 16f;
			}
			return ret;
		}
		
		//------------------------------------
		[ObjectiveCMessage("tableView:objectValueForTableColumn:row:")]
		public Id TableViewObjectValueForTableColumnRow(NSTableView aTableView, NSTableColumn aTableColumn, Int32 rowIndex)
		{
			// The reference table fills only column "c2" with the style name; other columns and
			// out-of-range rows get null.
			Id ret = null;
			if( aTableView == refTable )
			{
				if( rowIndex >= 0 && rowIndex < filteredStyles.Count )
				{
					Style s = filteredStyles[rowIndex];
					if( aTableColumn.Identifier.ToString().Equals( "c2" ) )
					{
						ret = new NSString( s.Name );
					}
				}
			}
			else if( aTableView == indexTable )
			{
				if( rowIndex >= 0 && rowIndex < secNames.Count )
				{
					// Index rows use a 9-point font in single-page view and an 11-point font
					// otherwise, in step with the row heights above.
					aTableColumn.DataCell.Font = NSFont.SystemFontOfSize( isSinglePageView ? 9f : 11f );
					// this is single line, cell is 16 high. can centre here by adjusting barHeight to 15, frame origin y+1
					ret = new NSString( secNames[rowIndex] );
				}
			}
			return ret;
		}
		
		//------------------------------------
		[ObjectiveCMessage("tableViewSelectionDidChange:")]
		private void TableViewSelectionDidChange(NSNotification aNotification)
		{
			NSTableView tv = (NSTableView)aNotification.Object;
			HandleTableViewSelectionDidChange( tv, false );
		}
		
		private void HandleTableViewSelectionDidChange( NSTableView tv )
		{
			HandleTableViewSelectionDidChange( tv, false );
		}
		
		private void HandleTableViewSelectionDidChange( NSTableView tv, bool selectText )
		{
			// Selecting a style shows its HTML detail and clears the index selection. Selecting a
			// section jumps the reference table to that section's first style.
			if( tv == refTable )
			{
				if( refTable.SelectedRow >= 0 && refTable.SelectedRow < filteredStyles.Count )
				{
					indexTable.DeselectAll( null ); //  clear the index table selection
					Style s = filteredStyles[refTable.SelectedRow];
					String detail = StyleGuardSystem.StyleToHtml( s, null, null, RuleCategory.UserDefined, null, false );
					ShowDetailHtml( detail );
				}
			}
			else if( tv == indexTable )
			{
				int pos = indexTable.SelectedRow;
				// While searching, pos stays the raw row. Otherwise the section name maps through
				// secIndexPos to a row in filteredStyles.
				if( !isSearching && indexTable.SelectedRow >= 0 && indexTable.SelectedRow < secNames.Count )
				{
					pos = secIndexPos[secNames[indexTable.SelectedRow]];
				}
				if( pos >= 0 && pos < filteredStyles.Count ) 
				{
					NSIndexSet ns = NSIndexSet.IndexSetWithIndex( (uint)pos );
					refTable.SelectRowIndexesByExtendingSelection( ns, false );
					// The table is scrolled down past the target first and then up to three rows
					// above it, which leaves the selected row near the top. Example: selected row
					// 40 with 26 index rows scrolls to 60, clamped to the last row, then to 37.
					int shift = (int)refTable.SelectedRow + (int)tv.NumberOfRows - 6;
					if( shift >= refTable.NumberOfRows )
					{
						shift = (int)refTable.NumberOfRows - 1;
					}
					refTable.ScrollRowToVisible( shift );
					refTable.ScrollRowToVisible( refTable.SelectedRow > 3 ? refTable.SelectedRow - 3 : 0 );
				}
			}
		}
		
		[ObjectiveCMessage("tableView:shouldSelectRow:")]
		public bool TableViewShouldSelectRow(NSTableView aTableView, NSInteger rowIndex)
		{
			bool ret = true;
			if( aTableView == indexTable )
			{
				// A section whose mapped position is 0 cannot be selected.
				ret = !( 0 == secIndexPos[secNames[rowIndex]] );
			}
			return ret;
		}

		//-------
		public string ChooseFile()
		{
			// Returns what the helper returns, or null if it throws.
			string ret = null;
			try
			{
				ret = ScriptHelper.ChooseFile( this );
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] ChooseFile failed. " + ex.Message );
			}
			return ret;
		}
		
		//-------
		public string ChooseFolder()
		{
			// Same pattern as ChooseFile, for folders.
			string ret = null;
			try
			{
				ret = ScriptHelper.ChooseFolder( this );
			}
			catch( System.Exception ex )
			{
				Console.WriteLine( "[ERROR] ChooseFolder failed. " + ex.Message );
			}
			return ret;
		}
		
		[ObjectiveCMessage("controlTextDidChange:")]
		public void ControlTextDidChange( NSNotification aNotification )
		{
			// Edits in the search field refilter the style list. Edits in the result field enable
			// the activate button only while that field is not empty.
			if( aNotification.Object == refSearch )
			{
				HandleSearchTextChange();
			}
			else if( aNotification.Object == tfNoProxyResult )
			{
				btnNoProxyActivate.IsEnabled = tfNoProxyResult.StringValue.Length > 0;
			}
		}
		
		private void HandleSearchTextChange()
		{
			SafeClearDetailHtml();
			refTable.DeselectAll( null );
			string filterText = (string)refSearch.StringValue;
			// Whitespace-only text counts as no search, which re-enables the index table.
			isSearching = !String.IsNullOrWhiteSpace( filterText );
			indexTable.IsEnabled = !isSearching;
			
			if( isRefVisible )
			{
				// A style matches when the text occurs in its name or description, ignoring case,
				// and results are sorted by name. The list is left as it is while the reference
				// view is hidden.
				filteredStyles = String.IsNullOrWhiteSpace( filterText ) ? 
							styles.OrderBy( ss => ss.Name ).ToList() : 
							styles.Where( st => st.Name.IndexOf( filterText, StringComparison.OrdinalIgnoreCase ) != -1 || -1 != st.Description.IndexOf( filterText, StringComparison.OrdinalIgnoreCase ) ).OrderBy( ss => ss.Name ).ToList();
				refTable.ReloadData();
			}
		}
		
		//--------
		[ObjectiveCMessage("webView:didFailLoadWithError:forFrame:")]
		public virtual void WebViewDidFailLoadWithErrorForFrame(WebView sender, NSError error, WebFrame frame)
		{
		}
		
		[ObjectiveCMessage("webView:didFailProvisionalLoadWithError:forFrame:")]
		public virtual void WebViewDidFailProvisionalLoadWithErrorForFrame(WebView sender, NSError error, WebFrame frame)
		{
			// A failed provisional load during collection activation opens the no-proxy window and
			// ends the activation.
			if( isActivatingCollection )
			{
				NoProxyWindow.MakeKeyAndOrderFront( null );
				isActivatingCollection = false;
			}
		}
		
		[ObjectiveCMessage("webView:didStartProvisionalLoadForFrame:")]
		public virtual void WebViewDidStartProvisionalLoadForFrame(WebView sender, WebFrame frame)
		{
		}
		
		[ObjectiveCMessage("webView:willCloseFrame:")]
		public virtual void WebViewWillCloseFrame(WebView sender, WebFrame frame)
		{
		}
		
		//-------
		[ObjectiveCMessage("webView:didFinishLoadForFrame:")]
		public virtual void WebViewDidFinishLoadForFrame(WebView sender, WebFrame frame)
		{
			WebScriptObject wso = sender.WindowScriptObject;
			// Each finished frame exposes this object to page script under the key "external", and
			// the selectors named in webScriptNameForSelector are reached through it.
			wso.SetValueForKey( this, new NSString( "external" ) );
			WebView wv = refDetail;
			if( sender == wv && null != wv.MainFrameDocument )
			{
				try
				{
					String token = String.Empty;
					String pagetitle = (string)wv.MainFrameDocument.Title;
					Console.WriteLine( "[INFO] Activation result page title =  \"{0}\"", pagetitle );
					// The results title is tested first because it contains the shorter activation
					// title. Only the results page yields a token, which is read from the Value
					// attribute of the ResultActivationToken element and passed to
					// checkAndUpdateLicense.
					if( pagetitle.ToLower().Contains( "styleguard activation results" ) ) 
					{
						isActivatingCollection = false; // stop activation process
						token = (string)wv.MainFrameDocument.GetElementById( "ResultActivationToken" ).GetAttribute( "Value" );
					}
					else if( pagetitle.ToLower().Contains( "styleguard activation" ) && isDownloadListVisible ) 
					{
						isActivatingCollection = false; // stop download list process
						NoProxyWindow.MakeKeyAndOrderFront( null );
						return;
					}
					else
					{
						return; // not the page we're waiting for
					}
					
					checkAndUpdateLicense( token );
				}
				catch( System.Exception ex )
				{
					// Any failure in reading the token or checking the license is reported in a
					// modal alert, and the collection list is still rebuilt afterwards.
					NSAlert m = new NSAlert();
					m.MessageText = String.Format( "Error activating collection: {0}", ex.Message );
					m.AlertStyle = NSAlertStyle.Informational;
					m.Icon = Util.GetImage( DEFAULT_STYLE_COLLECTION_LOGO );
					Console.WriteLine( "[ERROR] WebViewDidFinishLoadForFrame failed. " + m.MessageText );
					m.RunModal();
					m.Release();
				}
				
				// The collection list HTML is built here and shown on the main thread without
				// waiting; pages that returned early skip this step.
				NSString html = (NSString)CreateCollectionListViewHtml();
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone( ObjectiveCRuntime.Selector( "ShowCollectionListHtml:" ), html, false );
			}
		}
		
		[ObjectiveCMessage("webView:decidePolicyForNewWindowAction:request:newFrameName:decisionListener:")]
		public virtual void WebViewDecidePolicyForNewWindowActionRequestNewFrameNameDecisionListener(WebView webView, NSDictionary actionInformation, NSURLRequest request, NSString frameName, IWebPolicyDecisionListener listener)
		{
			// Links that open a new window with an http or https address are ignored in the web
			// view and opened in the default browser; links with other schemes load normally.
			NSDictionary d = actionInformation;
			NSURL url = d.ObjectForKey<NSURL>( WebPolicyDelegate.WebActionOriginalURLKey );
			NSString str = url.AbsoluteString;
			NSRange httpRange = str.RangeOfString( (NSString)"http://" );
			NSRange httpsRange = str.RangeOfString( (NSString)"https://" );
			if( httpRange.location == 0 || httpsRange.location == 0 )
			{
				listener.Ignore();
				NSWorkspace.SharedWorkspace.OpenURL( request.URL );
			}
			else
			{
				listener.Use();
			}
		}
		
		[ObjectiveCMessage("webView:runJavaScriptAlertPanelWithMessage:initiatedByFrame:")]
		public virtual void WebViewRunJavaScriptAlertPanelWithMessageInitiatedByFrame(WebView sender, NSString message, WebFrame frame)
		{
		}
		
		[ObjectiveCMessage("webView:contextMenuItemsForElement:defaultMenuItems:")]
		public virtual NSArray WebViewContextMenuItemsForElementDefaultMenuItems(WebView sender, NSDictionary element, NSArray defaultMenuItems)
		{
			// Returning null supplies no items in place of the default context menu.
			return null;
		}
		
		[ObjectiveCMessage("webScriptNameForSelector:")]
		public static NSString webScriptNameForSelector(IntPtr aSelector)
		{
			// Maps each exposed selector to its script name by dropping the trailing colons, for
			// example "ShowStyleBySourceID:::" to "ShowStyleBySourceID". Names without colons map
			// to themselves, and unlisted selectors are returned unchanged.
			String name = ObjectiveCRuntime.Selector( aSelector );
			if( name.Equals( "ShowStyleBySourceID:::" ) )
			{
				name = "ShowStyleBySourceID";
			}
			else if( name.Equals( "ShowAllStyles:::" ) )
			{
				name = "ShowAllStyles";
			}
			else if( name.Equals( "GetActivationForm:" ) )
			{
				name = "GetActivationForm";
			}
			else if( name.Equals("ShowPrevMatch") )
			{
				name = "ShowPrevMatch";
			}
			else if( name.Equals("ShowNextMatch") )
			{
				name = "ShowNextMatch";
			}
			else if( name.Equals("SelectMatchRow:") )
			{
				name = "SelectMatchRow";
			}
			else if( name.Equals("Comment") )
			{
				name = "Comment";
			}
			else if( name.Equals("ApplyStyle") )
			{
				name = "ApplyStyle";
			}
			else if( name.Equals("ApplyStyleAll") )
			{
				name = "ApplyStyleAll";
			}
			else if( name.Equals("IgnoreStyleAll") )
			{
				name = "IgnoreStyleAll";
			}
			else if( name.Equals("DownloadCollection:") )
			{
				name = "DownloadCollection";
			}
			else if( name.Equals("ToggleCollection:" ) )
			{
				name = "ToggleCollection";
			}
			else if( name.Equals("DeleteCollection:" ) )
			{
				name = "DeleteCollection";
			}
			else if( name.Equals("SelectCollectionRow:" ) )
			{
				name = "SelectCollectionRow";
			}
			return (NSString)name;
		}
	}
}
