/*
 * Drives Microsoft Word on macOS from C#: each static method builds AppleScript source as a
 * string, runs it through the AppDelegate's ExecuteAppleScript helpers, and turns the reply into a
 * C# value. Scalar readers such as counts, flags, paths and names parse the reply text with
 * TryParse. List readers rewrite the text form of an NSAppleEventDescriptor into JSON by string
 * replacement, then let Json.NET deserialize it into WordParagraph, HyperlinkObject,
 * DeletionObject, int or string lists. Writers first pass any caller text through
 * EscapeSpecialCharacters so it can sit inside an AppleScript string literal. Most scripts first
 * test that Word has an active document, and most calls sit in a try/catch that logs to the
 * console and returns a default such as -1, 0, false, an empty string or an empty list.
 */
namespace StyleGuard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using PrivoLix.StyleGuard.Core;
    using Selnebex.AppKit;
    using Selnebex.Foundation;
    using Newtonsoft.Json;

    /// <summary>
    /// Holds no state: every method builds a fresh script on each call, so each result reflects
    /// Word's document at that moment and nothing is cached between calls.
    /// </summary>
    public static class ScriptHelper
    {
        #region Classes Used for Deserialization of JSON
        /// <summary>
        /// Target type for the paragraph records built by GetParaTextFromWord; the script record
        /// {n:i, s:pstart, e:pend, t:ptext} fills n with a counter, s and e with the paragraph
        /// content's start and end offsets, and t with its text, and the JSON rewrite keeps those
        /// four keys as property names.
        /// </summary>
        public class WordParagraph
        {
            /// <summary>
            /// Parameterless constructor through which JsonConvert can create an instance before it
            /// sets the four properties.
            /// </summary>
            public WordParagraph() { }
            public int n { get; set; }
            public int s { get; set; }
            public int e { get; set; }
            public string t { get; set; }
            /// <summary>
            /// Used when logging; t is printed whole, so long paragraph text produces a long line.
            /// </summary>
            public override string ToString()
            {
                return string.Format("WordParagraph: n = {0}, s = {1}, e = {2}, t = {3}", n, s, e, t);
            }
        }
        #endregion

        /// <summary>
        /// Prepares text to sit between double quotes in AppleScript source: every backslash is
        /// doubled first, then every double quote gets one backslash. Example: the text a"b\
        /// becomes a\"b\\. The order matters, since escaping quotes first would let the doubling
        /// pass turn the new \" into \\", which closes the literal early.
        /// </summary>
        public static string EscapeSpecialCharacters(string stringValue)
        {
            var escapedString = stringValue;
            // The is-string test is false only for null, so null comes back unchanged;
            // checkAndAddBookmarkToWord relies on the same test to leave out its text check.
            if (stringValue is string)
            {
                escapedString = stringValue.Replace("\\", "\\\\");
                escapedString = escapedString.Replace("\"", "\\\"");
            }

            return escapedString;
        }

        /// <summary>
        /// The script wraps the existence test in its own try so an AppleScript error inside Word's
        /// tell block yields false rather than an error reply.
        /// </summary>
        public static bool IsWordDocActive(AppDelegate app)
        {
            return app.ExecuteAppleScriptWithBoolReturn
            (@"" + 
                  "try" + Environment.NewLine +
                  " tell application \"Microsoft Word\" " + Environment.NewLine +
                  " exists active document" + Environment.NewLine +
                  " end tell" + Environment.NewLine +
                  " on error" + Environment.NewLine +
                  " false" + Environment.NewLine +
                  " end try",
                  true);
        }

        /// <summary>
        /// Packs document state into bit flags: 1 when any protection type is set, 2 when revisions
        /// are tracked, 4 when revisions exist and the window's revisions view is original, 8 when
        /// revisions exist and revisions and comments are not shown. Bits 4 and 8 also need an
        /// active window with a view. No active document leaves -1. Example: a protected document
        /// with tracking on and no revisions gives 1 + 2 = 3.
        /// </summary>
        public static int GetDocumentProperties(AppDelegate app)
        {
            int rValue = -1;
            try
            {
                // The script's own try keeps rValue at -1 or at the bits gathered so far if Word
                // raises an error midway, and the bare rValue on the last line makes that number
                // the script's result.
                string theProperties = app.ExecuteAppleScriptWithStringReturn(@"set rValue to -1
	try" + Environment.NewLine +
                  @" tell application ""Microsoft Word""" +
            @"
	if (exists active document) then
	set rValue to 0
if (protection type of active document is not no document protection) then
set rValue to rValue + 1
end if
	if (track revisions of active document) then
	set rValue to rValue + 2
	end if
set nRevisions to count revisions of active document
if (nRevisions is greater than 0) then
	if (exists active window) then
if (exists view of active window) then
	if (revisions view of view of active window is equal to revisions view original) then
	set rValue to rValue + 4
end if
	if (show revisions and comments of view of active window is not equal to true) then
set rValue to rValue + 8
end if
end if
	end if
	end if
	end if
	end tell" + Environment.NewLine +
@"	end try
rValue", true);
                // int.TryParse writes 0 into rValue for a null or non-numeric reply, so only a
                // thrown exception keeps the initial -1, apart from a reply that is itself -1.
                int.TryParse(theProperties, out rValue);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to get document properties. " + ex.Message);
            }

            return rValue;
        }

        /// <summary>
        /// Returns the whole text of the active document as one string; a thrown call leaves the
        /// empty string.
        /// </summary>
        public static string GetTextFromWord(AppDelegate app)
        {
            string theText = string.Empty;
            try
            {
                theText = app.ExecuteAppleScriptWithStringReturn
                (@"" + 
                      "try" + Environment.NewLine +
                      " tell application \"Microsoft Word\"" + Environment.NewLine +
                      " if (exists active document) then" + Environment.NewLine +
                      " content of text object of active document" + Environment.NewLine +
                      " end if" + Environment.NewLine +
                      " end tell" + Environment.NewLine +
                      " end try",
                      true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to fetch Word document text. " + ex.Message);
            }

            return theText;
        }

        /// <summary>
        /// Shows or hides this application's own process through System Events; nothing happens
        /// when no process of that name exists.
        /// </summary>
        public static void SetApplicationVisibility(AppDelegate app, bool visible)
        {
            // bool.ToString gives True or False, which AppleScript reads as its boolean constants
            // because its keywords ignore case.
            var setVisiblyScript = string.Format(@"tell application ""System Events""
 if (exists process ""StyleGuard"") then
 set visible of process ""StyleGuard"" to {0}
 end if
 end tell", visible.ToString());

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(setVisiblyScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to set Mac StyleGuard application visibility. " + ex.Message);
            }
        }

        /// <summary>
        /// Word count of the active document from compute statistics with no argument; the script
        /// starts n at -1, so no active document or a Word error inside the try gives -1.
        /// </summary>
        public static int GetDocumentWordCount(AppDelegate app)
        {
            string wordCount = "-1";
            try
            {
                wordCount = app.ExecuteAppleScriptWithStringReturn
                (@"" + 
                      "set n to -1" + Environment.NewLine +
                      " try" + Environment.NewLine +
                      " tell application \"Microsoft Word\"" + Environment.NewLine +
                      " if (exists active document) then" + Environment.NewLine +
                      " set n to compute statistics of active document" + Environment.NewLine +
                      " end if" + Environment.NewLine +
                      " end tell" + Environment.NewLine +
                      " end try" + Environment.NewLine +
                      " n",
                      true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to fetch Word document word count. " + ex.Message);
            }

            // TryParse sets iWc to 0 for a null or non-numeric reply, so such replies give 0,
            // while a thrown call leaves the string -1 and gives -1.
            int iWc = -1;
            int.TryParse(wordCount, out iWc);
            return iWc;
        }

        /// <summary>
        /// Counts the paragraphs of the document's text object; the script returns -1 when there is
        /// no active document, when the text object is missing value, or when Word errors inside
        /// the try.
        /// </summary>
        public static int GetDocumentParaCount(AppDelegate app)
        {
            string paraCount = "-1";
            try
            {
                paraCount = app.ExecuteAppleScriptWithStringReturn
                (@"" + 
                      "set n to -1" + Environment.NewLine +
                      " try" + Environment.NewLine +
                      " tell application \"Microsoft Word\"" + Environment.NewLine +
                      " if (exists active document) then" + Environment.NewLine +
                      " set textObject to text object of active document" + Environment.NewLine +
                      " if (not missing value is textObject) then" + Environment.NewLine +
                      " set n to count paragraphs of textObject" + Environment.NewLine +
                      " end if" + Environment.NewLine +
                      " end if" + Environment.NewLine +
                      " end tell" + Environment.NewLine +
                      " end try" + Environment.NewLine +
                      " n",
                      true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to fetch Word document paragraph count. " + ex.Message);
            }

            // Same parsing rule as the word count: 0 for an unparsable reply, -1 only from the
            // script itself or from a thrown call.
            int iPc = -1;
            int.TryParse(paraCount, out iPc);
            return iPc;
        }

        /// <summary>
        /// Reports only whether any protection type is set, the same test as bit 1 of
        /// GetDocumentProperties; p stays false when no document is active.
        /// </summary>
        public static bool IsDocumentProtected(AppDelegate app)
        {
            string retVal = "false";
            try
            {
                retVal = app.ExecuteAppleScriptWithStringReturn
                (@"" + 
                      "set p to false" + Environment.NewLine +
                      " try" + Environment.NewLine +
                      " tell application \"Microsoft Word\"" + Environment.NewLine +
                      " if (exists active document) then" + Environment.NewLine +
                      " set p to protection type of active document is not no document protection" + Environment.NewLine +
                      " end if" + Environment.NewLine +
                      " end tell" + Environment.NewLine +
                      " end try" + Environment.NewLine +
                      " p",
                      true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to find the Word document protection level. " + ex.Message);
            }

            bool bProt = false;
            // bool.TryParse ignores case, so true or True from the script maps to true; null or
            // any other text gives false.
            bool.TryParse(retVal, out bProt);

            return bProt;
        }

        /// <summary>
        /// Character count of the active document, parsed like the word count: -1 from the script
        /// or a thrown call, 0 from an unparsable reply.
        /// </summary>
        public static int GetDocumentCharCount(AppDelegate app)
        {
            string charCount = "-1";
            try
            {
                charCount = app.ExecuteAppleScriptWithStringReturn
                (@"" + 
                      "set n to -1" + Environment.NewLine +
                      " try" + Environment.NewLine +
                      " tell application \"Microsoft Word\" " + Environment.NewLine +
                      " if (exists active document) then" + Environment.NewLine +
                      " set n to count of characters of active document" + Environment.NewLine +
                      " end if" + Environment.NewLine +
                      " end tell" + Environment.NewLine +
                      " end try" + Environment.NewLine +
                      " n",
                      true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to fetch Word document character-count. " + ex.Message);
            }

            int iCc = -1;
            int.TryParse(charCount, out iCc);
            return iCc;
        }

        /// <summary>
        /// Walks every paragraph and returns their start offsets, then the end offset of the last
        /// paragraph, each followed by a semicolon. Example: three paragraphs starting at 0, 10 and
        /// 25, the last ending at 40, give 0;10;25;40; with a trailing semicolon. An empty string
        /// means no active document, a missing text object, an error inside the script, or a thrown
        /// call.
        /// </summary>
        public static string GetParaStartEndFromWord(AppDelegate app)
        {
            string paraStartEnd = string.Empty;
            // The end offset is appended only when j reaches countPara, so n paragraphs give n + 1
            // numbers.
            string theScript = @"" + 
              "set paraStartEnd to \"\"" + Environment.NewLine +
              "try" + Environment.NewLine +
              "	tell application \"Microsoft Word\"" + Environment.NewLine +
              "	if (exists active document) then" + Environment.NewLine +
              " set textObject to text object of active document" + Environment.NewLine +
              " if (not missing value is textObject) then" + Environment.NewLine +
              " set countPara to count paragraphs of textObject" + Environment.NewLine +
              " repeat with j from 1 to countPara" + Environment.NewLine +
              " set para to paragraph j of textObject" + Environment.NewLine +
              " set pstart to start of content of text object of para" + Environment.NewLine +
              " set paraStartEnd to paraStartEnd & pstart & \";\" " + Environment.NewLine +
              " if (j = countPara) then" + Environment.NewLine +
              " set pend to end of content of text object of para" + Environment.NewLine +
              " set paraStartEnd to paraStartEnd & pend & \";\"" + Environment.NewLine +
              " end if" + Environment.NewLine +
              " end repeat" + Environment.NewLine +
              " end if" + Environment.NewLine +
              " end if" + Environment.NewLine +
              " end tell" + Environment.NewLine +
              "end try" + Environment.NewLine +
              "paraStartEnd";

            try
            {
                paraStartEnd = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to get para text in Word document. " + ex.Message);
            }

            return paraStartEnd;
        }

        /// <summary>
        /// Reads one paragraph by its AppleScript index and returns its start and end as start;end
        /// with no trailing semicolon, for example 10;25; empty when no document is active, Word
        /// errors inside the try, or the call throws.
        /// </summary>
        public static string GetParaStartEndFromWord(AppDelegate app, int index)
        {
            string paraStartEnd = string.Empty;
            string theScript = @"" + 
              "set paraStartEnd to \"\"" + Environment.NewLine +
              "try" + Environment.NewLine +
              "	tell application \"Microsoft Word\"" + Environment.NewLine +
              "	if (exists active document) then" + Environment.NewLine +
              " set pstart to start of content of text object of paragraph {0} of text object of active document" + Environment.NewLine +
              " set pend to end of content of text object of paragraph {0} of text object of active document" + Environment.NewLine +
              " set paraStartEnd to \"\" & pstart & \";\" & pend" + Environment.NewLine +
              " end if" + Environment.NewLine +
              " end tell" + Environment.NewLine +
              "end try" + Environment.NewLine +
              "paraStartEnd";
            // string.Format fills both {0} slots with the index; the template holds no other
            // braces, so none need doubling.
            theScript = string.Format(theScript, index);

            try
            {
                paraStartEnd = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to get paragraph start and end in Word document. " + ex.Message);
            }

            return paraStartEnd;
        }

        #region GetParaTextFromWord list
        /// <summary>
        /// Returns the paragraphs whose text has more than one character as WordParagraph records,
        /// each with its counter value, offsets and text. The script builds an AppleScript list of
        /// records, the reply's descriptor text is turned into a JSON array by string replacement,
        /// and Json.NET deserializes it. Any exception is logged and the list is returned as it
        /// stood: empty unless deserialization had already finished.
        /// </summary>
        public static IList<WordParagraph> GetParaTextFromWord(AppDelegate app)
        {
            IList<WordParagraph> wpList = new List<WordParagraph>();
            try
            {
                // The script reads paragraphs in windows of at most 2000 characters, restarts each
                // window at the end of the last paragraph read, and stops after the window that
                // reaches the document end max. Example: with max 4500 and the first window's last
                // paragraph ending at 2100, the windows run 0–2000, 2100–4100, then from that
                // window's last paragraph end up to 4500. The counter i rises for every paragraph
                // visited, skipped ones too, so n values can have gaps.
                var theScript = 
                  "set listPara to {}" + Environment.NewLine +
                  "try" + Environment.NewLine +
                  "	tell application \"Microsoft Word\"" + Environment.NewLine +
                  "	if (exists active document) then" + Environment.NewLine +
                  " tell active document" + Environment.NewLine +
                  " set max to end of content of text object" + Environment.NewLine +
                  " set i to 1" + Environment.NewLine +
                  " set rangeStart to 0" + Environment.NewLine +
                  " set rangeEnd to 2000" + Environment.NewLine +
                  " if (rangeEnd > max) then set rangeEnd to max" + Environment.NewLine +
                  " repeat" + Environment.NewLine +
                  " set theRange to create range start rangeStart end rangeEnd" + Environment.NewLine +
                  " set allParas to every paragraph of theRange" + Environment.NewLine +
                  " repeat with para in allParas" + Environment.NewLine +
                  " set pstart to start of content of text object of para" + Environment.NewLine +
                  " set pend to end of content of text object of para" + Environment.NewLine +
                  " set ptext to content of text object of para" + Environment.NewLine +
                  " if (1 < (length of ptext)) then" + Environment.NewLine +
                  " copy {n:i, s:pstart, e:pend, t:ptext} to the end of listPara" + Environment.NewLine +
                  " end if" + Environment.NewLine +
                  " set i to i + 1" + Environment.NewLine +
                  " end repeat" + Environment.NewLine +
                  " if rangeEnd = max then exit repeat" + Environment.NewLine +
                  " set rangeStart to pend" + Environment.NewLine +
                  " set rangeEnd to rangeStart + 2000" + Environment.NewLine +
                  " if rangeEnd > max then" + Environment.NewLine +
                  " set rangeEnd to max" + Environment.NewLine +
                  " end if" + Environment.NewLine +
                  " end repeat" + Environment.NewLine +
                  " end tell" + Environment.NewLine +
                  " end if" + Environment.NewLine +
                  " end tell" + Environment.NewLine +
                  "end try" + Environment.NewLine +
                  "listPara";

                // This call passes false as the second argument, while every other call in this
                // class passes true.
                string strParaAndWord = app.ExecuteAppleScriptWithStringReturn(theScript, false);

                // A null or empty reply skips parsing, and the empty list is returned.
                if (!string.IsNullOrEmpty(strParaAndWord))
                {
                    // The reply goes through Util.TrimRightJSON with the closing sequence of a
                    // record list before any rewriting starts.
                    Util.TrimRightJSON(ref strParaAndWord, "\") ] } ]>");

                    StringBuilder sb = new StringBuilder(strParaAndWord);
                    sb.Remove(sb.Length - 1, 1);
                    sb.Replace("<NSAppleEventDescriptor: ", string.Empty);
                    // Each record key arrives as 'utxt'("n"), followed by its value; these lines
                    // turn the four key markers into JSON names, so 'utxt'("s"), 12 becomes "s":
                    // 12, and the t rewrite also takes in the opening of the text value.
                    sb.Replace("'utxt'(\"n\"),", "\"n\":");
                    sb.Replace("'utxt'(\"s\"),", "\"s\":");
                    sb.Replace("'utxt'(\"e\"),", "\"e\":");
                    sb.Replace("'utxt'(\"t\"), 'utxt'(\"", "\"t\":\"");
                    // Closes each text value and its record wrapper as two braces, and changes the
                    // opening of each 'usrf' wrapper from a list bracket to an object brace with a
                    // quoted name, giving { "usrf":{ "n": ... } } per record.
                    sb.Replace("\") ] }", "\" } }");
                    sb.Replace("{ 'usrf':[ \"", "{ 'usrf':{ \"");
                    sb.Replace("'usrf'", "\"usrf\"");

                    string emptyString = string.Empty;
                    // Line breaks are removed everywhere, including inside paragraph text, so no t
                    // value that comes back holds CR or LF.
                    sb.Replace("\r\n", emptyString).Replace("\n", emptyString).Replace("\r", emptyString);
                    // Unwraps the usrf layer: the joins between records, the last record's closing
                    // and the first record's opening are rewritten so that the array holds flat
                    // objects, [ { "n": 1, "s": 0, ... }, { ... } ].
                    sb.Replace(" }, { \"usrf\":{", ", {");
                    sb.Replace("\" } } ]", "\" } ]");
                    sb.Replace("[ { \"usrf\":{", "[ {");

                    strParaAndWord = sb.ToString();

                    // Json.NET maps the n, s, e and t keys onto the WordParagraph properties by
                    // name.
                    wpList = JsonConvert.DeserializeObject<IList<WordParagraph>>(strParaAndWord);

                    // Strips one trailing U+0007 character, when present, from each paragraph's
                    // text; every other character is kept.
                    for (int i = 0; i < wpList.Count; i++)
                    {
                        if (wpList[i].t[wpList[i].t.Length - 1] == '\x07')
                        {
                            wpList[i].t = wpList[i].t.Substring(0, wpList[i].t.Length - 1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to fetch Word document paragraph text list. Error: {0}", ex.Message);
            }
                
            return wpList;
        }
        #endregion

        #region GetParaTextFromWord string
        /// <summary>
        /// Fetches one paragraph by index as a single WordParagraph, with the same record shape and
        /// similar rewrites as the list version, but with no windows and no length filter, so
        /// one-character paragraphs come back too, and n is the index itself. Nothing here sits in
        /// a try/catch, so exceptions from the script call or from parsing reach the caller.
        /// </summary>
        public static WordParagraph GetParaTextFromWord(AppDelegate app, int index)
        {
            var wPara = new WordParagraph();
            string theScript = @"" +
            @"try
 tell application ""Microsoft Word""
 if (exists active document) then
 tell text object of active document
 set pstart to start of content of text object of paragraph {0}
 set pend to end of content of text object of paragraph {0}
 set ptext to content of text object of paragraph {0}
 end tell
 set newpara to {{n:{0}, s:pstart, e:pend, t:ptext}}
 end if
 end tell
end try
" + Environment.NewLine +
            "newpara";
            // The template writes the record braces as {{ and }} so string.Format emits literal
            // braces while putting the index into n and into the three paragraph references.
            theScript = string.Format(theScript, index);

            string strPara = app.ExecuteAppleScriptWithStringReturn(theScript, true);

            // A null reply, an empty reply or the text {} skips the rewriting and is deserialized
            // as it stands.
            if (!string.IsNullOrEmpty(strPara) && strPara.CompareTo("{}") != 0)
            {
                Util.TrimRightJSON(ref strPara, "\") ] }>");

                StringBuilder sb = new StringBuilder(strPara);
                sb.Remove(sb.Length - 1, 1);
                sb.Replace("<NSAppleEventDescriptor: ", string.Empty);
                sb.Replace("'utxt'(\"n\"),", "\"n\":");
                sb.Replace("'utxt'(\"s\"),", "\"s\":");
                sb.Replace("'utxt'(\"e\"),", "\"e\":");
                sb.Replace("'utxt'(\"t\"), 'utxt'(\"", "\"t\":\"");
                sb.Replace("\") ] }", "\" } }");
                sb.Replace("{ 'usrf':[ \"", "{ 'usrf':{ \"");
                sb.Replace("'usrf'", "\"usrf\"");

                string emptyString = string.Empty;
                sb.Replace("\r\n", emptyString).Replace("\n", emptyString).Replace("\r", emptyString);
                // With a single record there are no joins to rewrite: the usrf opening and the
                // doubled closing brace collapse, leaving { "n": 3, "s": 10, "e": 25, "t": "..."
                // }.
                sb.Replace("{ \"usrf\":{", "{");
                sb.Replace("} }", "}");

                strPara = sb.ToString();
            }
            // Deserializes into one object instead of a list to match the single-record reply; the
            // U+0007 trim that follows matches the list version.
            wPara = JsonConvert.DeserializeObject<WordParagraph>(strPara);
            if (wPara.t[wPara.t.Length - 1] == '\x07')
            {
                wPara.t = wPara.t.Substring(0, wPara.t.Length - 1);
            }
            return wPara;
        }
        #endregion

        /// <summary>
        /// Overwrites the characters between the two offsets with the escaped replacement, without
        /// checking what they held; CheckAndUpdateTextInWord is the guarded form. Nothing happens
        /// when no document is active.
        /// </summary>
        public static void UpdateTextInWord(AppDelegate app, int startUpdateRange, int endUpdateRange, string replacement)
        {
            replacement = EscapeSpecialCharacters(replacement);

            string updateScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set theRange to create range start {0} end {1}
 set content of theRange to ""{2}""
 end tell
 end if
 end tell", startUpdateRange, endUpdateRange, replacement);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(updateScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to update text in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Applies count guarded replacements in one script run, returns for each entry the change
        /// in the document's character count, then selects the replacement of entry curMatchIndex.
        /// Entry i uses startUpdateRange[i], endUpdateRange[i], original[i] and replacement[i]; an
        /// entry whose range no longer holds its original text is left alone. The script uses the
        /// offsets exactly as given and does not shift them for the edits of earlier entries.
        /// </summary>
        public static List<int> UpdateMultiTextInWord(AppDelegate app, int count, int[] startUpdateRange, int[] endUpdateRange, string[] original, string[] replacement, int curMatchIndex)
        {
            StringBuilder updateScript = new StringBuilder(2048);
            updateScript.Append(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set listDelta to {}
 set n to count of characters");

            // For each entry the script creates the range, compares its content with the escaped
            // original, and writes the replacement only when they match.
            for (int i = 0; i < count; i++)
            {
                var original_i = EscapeSpecialCharacters(original[i]);
                var replacement_i = EscapeSpecialCharacters(replacement[i]);

                updateScript.AppendFormat(@"
 set theRange to create range start {0} end {1}
 if (content of theRange is ""{2}"") then
 set content of theRange to ""{3}""
 end if", 
                    startUpdateRange[i],
                    endUpdateRange[i],
                    original_i,
                    replacement_i);
                // Counts the characters after each entry and appends the difference from the
                // previous count, so listDelta holds one delta per entry, in entry order. Example:
                // replacing colour with color gives -1, and an entry whose text did not match
                // gives 0.
                updateScript.Append(@"
 set nTmp to count of characters
 set d to nTmp - n
 set n to nTmp
 copy {d} to the end of listDelta");
            }

            // Shifts the current match's start by that match's length change times the number of
            // entries after it, as if every later entry lay earlier in the document and changed
            // length by the same amount. Example: count 3, curMatchIndex 0, start 100, colour to
            // color gives 100 + 2 × (5 − 6) = 98.
            int pos = startUpdateRange[curMatchIndex] + (count - curMatchIndex - 1) * (replacement[curMatchIndex].Length - original[curMatchIndex].Length);
            // Sets the selection from pos to one past the replacement's end and runs Word's find
            // for the escaped replacement text from that selection.
            updateScript.AppendFormat(@"
 set selection start of selection of active window to {0}
 set selection end of selection of active window to {1}
 execute find find object of selection of active window find text ""{2}""", pos, pos + replacement[curMatchIndex].Length + 1, EscapeSpecialCharacters(replacement[curMatchIndex]));

            updateScript.Append(@"
 end tell
 end if
 end tell
 listDelta");

            List<int> delta = new List<int>();
            try
            {
                // Any exception from the script or from parsing is logged, and delta is returned
                // as it stood, empty unless deserialization had finished.
                string strDelta = app.ExecuteAppleScriptWithStringReturn(updateScript.ToString(), true);

                if (!string.IsNullOrEmpty(strDelta))
                {
                    Util.TrimRightJSON(ref strDelta, " ] ]>");

                    // The reply holds each delta in its own one-element list; removing the prefix,
                    // merging the inner lists and shortening the closing gives a flat JSON array.
                    // Example: [ [ -1 ], [ 0 ] ] in the descriptor text becomes [ -1, 0 ].
                    updateScript = new StringBuilder(strDelta);
                    updateScript.Replace("<NSAppleEventDescriptor: [ ", string.Empty);
                    updateScript.Replace(" ], [", ",");
                    updateScript.Replace("] ]>", "]");
                    strDelta = updateScript.ToString();
                    delta = JsonConvert.DeserializeObject<List<int>>(strDelta);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to update multiple text in Word document. " + ex.Message);
            }

            return delta;
        }

        /// <summary>
        /// Replaces the range content only when it currently equals original. The = test uses
        /// AppleScript's default text comparison, which ignores case, unlike
        /// checkAndAddBookmarkToWord, which wraps its test in considering case.
        /// </summary>
        public static void CheckAndUpdateTextInWord(AppDelegate app, int startUpdateRange, int endUpdateRange, string original, string replacement)
        {
            original = EscapeSpecialCharacters(original);
            replacement = EscapeSpecialCharacters(replacement);

            // Both strings are escaped before formatting, so any quotes and backslashes in them
            // stay inside the two AppleScript literals.
            string updateScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set theRange to create range start {0} end {1}
 set original to get content of theRange
 if (original = ""{2}"")
 set content of theRange to ""{3}""
 end if
 end tell
 end if
 end tell", startUpdateRange, endUpdateRange, original, replacement);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(updateScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to check and update text in Word document. " + ex.Message);
            }
        }


        /// <summary>
        /// Reads the text between two offsets of the active document.
        /// </summary>
        public static string GetTextInWord(AppDelegate app, int startRange, int endRange)
        {
            string getScript = string.Empty;
            string theText = string.Empty;
            try
            {
                getScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set theRange to create range start {0} end {1}
 get content of theRange
 end tell
 end if
 end tell", startRange, endRange);

                theText = app.ExecuteAppleScriptWithStringReturn(getScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to fetch text in Word document. " + ex.Message);
            }

            // A null reply becomes the empty string, so callers never get null from this method.
            return theText == null ? String.Empty : theText;
        }

        /// <summary>
        /// Returns the selection start offset of the active window's selection; 0 when the call
        /// throws or the reply is not a number, since strEnd starts at 0 and TryParse writes 0 on
        /// failure.
        /// </summary>
        public static int GetSelectionEndPosition(AppDelegate app)
        {
            string getScript = string.Empty;
            string strEnd = "0";
            try
            {
                // string.Format is called with no arguments, and the template holds no braces, so
                // the script text passes through unchanged.
                getScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 selection start of selection of active window
 end if
 end tell");

                strEnd = app.ExecuteAppleScriptWithStringReturn(getScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to selection end position from Word document. " + ex.Message);
            }

            int end = 0;
            int.TryParse(strEnd, out end);
            return end;
        }

        /// <summary>
        /// Sets the selection from start to end + 1 and then runs Word's find forward for the
        /// escaped text from that selection. Example: start 40 and end 45 select 40–46 before the
        /// find. A failure logs the offsets but not the exception message.
        /// </summary>
        public static void Highlight(AppDelegate app, int start, int end, string text)
        {
            try
            {
                string highlightScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 set selection start of selection of active window to {0}
 set selection end of selection of active window to {1}
 execute find find object of selection of active window find text ""{2}"" with match forward
 end if
 end tell", start, end + 1, EscapeSpecialCharacters(text)
                                );
                app.ExecuteAppleScriptWithVoidReturn(highlightScript, true);
            }
            catch (Exception)
            {
                Console.WriteLine(string.Format("[ERROR] Error in AppleScript: unable to set selection to ({0}, {1}).", start, end));
            }
        }

        /// <summary>
        /// Creates a range over the two offsets and sends Word's move end of range command for it;
        /// without an active document, no command is sent to Word.
        /// </summary>
        public static void SetCursorAtEndOfRangeInWord(AppDelegate app, int startUpdateRange, int endUpdateRange)
        {
            string updateScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set theRange to create range start {0} end {1}
 move end of range theRange
 end tell
 end if
 end tell", startUpdateRange, endUpdateRange);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(updateScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to set cursor position in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Makes Word's selection the range between the two offsets of the active document.
        /// </summary>
        public static void SelectRangeInWord(AppDelegate app, int startUpdateRange, int endUpdateRange)
        {
            string updateScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set theRange to create range start {0} end {1}
 select theRange
 end tell
 end if
 end tell", startUpdateRange, endUpdateRange);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(updateScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to select word range in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the show bookmarks flag of the active window's view; false when no document is
        /// active, when the call throws, or for any reply other than true in any letter case.
        /// </summary>
        public static bool checkBookmarksVisible(AppDelegate app)
        {
            string script = @"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 show bookmarks of view of active window
 end tell
 end if
 end tell";

            string retVal = "false";
            try
            {
                retVal = app.ExecuteAppleScriptWithStringReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to check if bookmarks are enabled in Word document. " + ex.Message);
            }

            bool bVis = false;
            bool.TryParse(retVal, out bVis);
            return bVis;
        }

        /// <summary>
        /// Reads the show comments flag of the active window's view, with the same false cases as
        /// checkBookmarksVisible.
        /// </summary>
        public static bool checkCommentsVisible(AppDelegate app)
        {
            string script = @"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 show comments of view of active window
 end tell
 end if
 end tell";

            string retVal = "false";
            try
            {
                retVal = app.ExecuteAppleScriptWithStringReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to check if bookmarks are enabled in Word document. " + ex.Message);
            }

            bool bVis = false;
            bool.TryParse(retVal, out bVis);
            return bVis;
        }

        /// <summary>
        /// Selects the named bookmark in the active document; the name is escaped so that a quote
        /// in it cannot end the literal.
        /// </summary>
        public static void selectBookmark(AppDelegate app, string name)
        {
            name = EscapeSpecialCharacters(name);

            string script = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 select bookmark ""{0}"" of active document
 end if
 end tell", name);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to select bookmark in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a bookmark over start to start + length unless one with the same name already spans
        /// exactly those offsets. When expectedText is given, the whole script runs inside
        /// considering case and the bookmark is added only if the range content equals
        /// expectedText, case included. A null expectedText stays null after escaping and leaves
        /// out both the check and the considering block. Example: start 10, length 5 checks and
        /// bookmarks offsets 10–15.
        /// </summary>
        public static void checkAndAddBookmarkToWord(AppDelegate app, string name, int start, int length, string expectedText)
        {
            name = EscapeSpecialCharacters(name);
            expectedText = EscapeSpecialCharacters(expectedText);

            int end = start + length;
            try
            {
                string theCheck = string.Empty;
                // theCheck opens a second tell active document inside the outer Word tell and ends
                // with an open if (isSameText); the {4} argument below supplies its end if.
                if(expectedText is string)
                {
                    theCheck = string.Format(@"
 set isSameText to true
 tell active document
 set theRange to create range start {0} end {1}
 set isSameText to (content of theRange is equal to ""{2}"")
 end tell
 if (isSameText)", start, end, expectedText);
                }

                // Format slots: {0} name, {1} start, {2} end, {3} the check, {4} its closing end
                // if, and {5} and {6} the considering case wrapper around the tell application
                // block. Doubled braces keep the property record literal. The outer test checks
                // that the document's text content is not missing value, instead of using exists
                // active document.
                var addBookmarkScript = string.Format(@"{5}
tell application ""Microsoft Word""
 if (not missing value is content of text object of active document) then{3}
 if not ((exists bookmark ""{0}"" of active document) and start of bookmark of bookmark ""{0}"" of active document = {1} and  end of bookmark of bookmark ""{0}"" of active document = {2})
 make new bookmark at active document with properties {{name:""{0}"", start of bookmark:{1}, end of bookmark:{2}}}
 end if
 end if{4}
 end tell{6}", name, start, end,
                            expectedText is string ? theCheck : string.Empty,
                            expectedText is string ? @"
 end if" : string.Empty,
                            expectedText is string ? @"
 considering case" : string.Empty,
                            expectedText is string ? @"
 end considering" : string.Empty);
                app.ExecuteAppleScriptWithVoidReturn(addBookmarkScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to check and add bookmark in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a bookmark over start to start + length in the active document without checking the
        /// text; an existing bookmark with that name and the same start and end makes the call do
        /// nothing. Example: start 0, length 7 gives end 7.
        /// </summary>
        public static void addBookmarkToWord(AppDelegate app, string name, int start, int length)
        {
            name = EscapeSpecialCharacters(name);

            int end = start + length;
            string addBookmarkScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 if not ((exists bookmark ""{0}"" of active document) and start of bookmark of bookmark ""{0}"" of active document = {1} and  end of bookmark of bookmark ""{0}"" of active document = {2})
 make new bookmark at active document with properties {{name:""{0}"", start of bookmark:{1}, end of bookmark:{2}}}
 end if
 end if
 end tell", name, start, end);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(addBookmarkScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to add bookmark in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the paths of the documents in Word's windows as strings. The descriptor text is
        /// rewritten into a JSON string array: [ 'utxt'("/a"), 'utxt'("/b") ]&gt; becomes
        /// ["/a","/b"] through the prefix, separator and closing replacements.
        /// </summary>
        public static List<String> GetOpenDocumentList(AppDelegate app)
        {
            List<String> listDocs = new List<String>();
            string strDocList = null;
            try
            {
                strDocList = app.ExecuteAppleScriptWithStringReturn(@"tell application ""Microsoft Word""
 path of documents of windows
 end tell", true);

                // A null or empty reply, or the text missing value, yields an empty list instead
                // of a parse attempt.
                if(!string.IsNullOrEmpty(strDocList) && strDocList != "missing value")
                {
                    Util.TrimRightJSON(ref strDocList, " ]>");

                    StringBuilder sb = new StringBuilder(strDocList);
                    sb.Replace("<NSAppleEventDescriptor: [ 'utxt'(", "[");
                    sb.Replace("), 'utxt'(", ",");
                    sb.Replace(") ]>", "]");
                    sb.Replace(") ]", "]");

                    strDocList = sb.ToString();
                    listDocs = JsonConvert.DeserializeObject<List<String>>(strDocList);
                }
                else
                {
                    listDocs = new List<String>();
                }
            }
            catch (Exception ex)
            {
                // The raw reply is printed between arrows, which shows its exact first and last
                // characters; when deserialization throws, listDocs keeps its empty list.
                Console.WriteLine("[ERROR] Error in AppleScript: unable to get list of open Word documents.\n+++strDocList: -->{0}<--\n\n{1}",
                    strDocList, ex.Message);
            }

            return listDocs;
        }

        /// <summary>
        /// Deletes the named bookmark from the active document only when both exist, so a missing
        /// bookmark is not an AppleScript error.
        /// </summary>
        public static void removeBookmarkFromWord(AppDelegate app, string name)
        {
            name = EscapeSpecialCharacters(name);

            string script = string.Format(@"tell application ""Microsoft Word""
 if ((exists active document) and (exists bookmark ""{0}"" of active document)) then
 delete bookmark ""{0}"" of active document
 end if
 end tell", name);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to remove bookmark from currently active Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes a bookmark from the document of the window named by document, or from the active
        /// document when document is null or empty. Both names are escaped, and the delete runs
        /// only when the window, its document and the bookmark all exist.
        /// </summary>
        public static void removeBookmarkFromWordDocument(AppDelegate app, string document, string bookmark)
        {
            bookmark = EscapeSpecialCharacters(bookmark);

            string script = null;

            if (!string.IsNullOrEmpty(document))
            {
                document = EscapeSpecialCharacters(document);

                script = string.Format(@"tell application ""Microsoft Word""
 if ((exists window ""{1}"") and (exists document of window ""{1}"") and (exists bookmark ""{0}"" of document of window ""{1}"")) then
 delete bookmark ""{0}"" of document of window ""{1}""
 end if
 end tell", bookmark, document
                    );
            }
            else
            {
                script = string.Format(@"tell application ""Microsoft Word""
 if ((exists active document) and (exists bookmark ""{0}"" of active document)) then
 delete bookmark ""{0}"" of active document
 end if
 end tell", bookmark
                    );
            }

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to remove bookmark from Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the show bookmarks flag of the active window's view; True or False from
        /// bool.ToString is read as an AppleScript boolean.
        /// </summary>
        public static void SetBookmarksVisbility(AppDelegate app, bool visible)
        {
            string script = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set show bookmarks of view of active window to {0}
 end tell
 end if
 end tell", visible.ToString());

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to set bookmark visibility in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Sets the show comments flag of the active window's view, with the same boolean handling
        /// as SetBookmarksVisbility.
        /// </summary>
        public static void SetCommentsVisibility(AppDelegate app, bool visible)
        {
            string script = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set show comments of view of active window to {0}
 end tell
 end if
 end tell", visible.ToString());

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(script, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to set comments visibility in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Attaches a Word comment with the escaped text to offsets start to start + length.
        /// Example: start 20, length 4 places the comment on 20–24.
        /// </summary>
        public static void addCommentToWord(AppDelegate app, string comment, int start, int length)
        {
            comment = EscapeSpecialCharacters(comment);

            int end = start + length;
            string addCommentScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 tell active document
 set theRange to create range start {0} end {1}
 make new Word comment at theRange with properties {{comment text:""{2}""}}
 end tell
 end if
 end tell", start, end, comment);

            try
            {
                app.ExecuteAppleScriptWithVoidReturn(addCommentScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to add comment in Word document. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs choose file, which shows the standard file dialog, and returns the reply as text;
        /// empty when the call throws.
        /// </summary>
        public static string ChooseFile(AppDelegate app)
        {
            string theScript = @"choose file";
            string theFilePath = string.Empty;
            try
            {
                theFilePath = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to select word range in Word document. " + ex.Message);
            }

            return theFilePath;
        }

        /// <summary>
        /// Runs choose folder and returns the reply as text, with the same empty result as
        /// ChooseFile when the call throws.
        /// </summary>
        public static string ChooseFolder(AppDelegate app)
        {
            string theScript = @"choose folder";
            string theFolderPath = string.Empty;
            try
            {
                theFolderPath = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to select word range in Word document. " + ex.Message);
            }

            return theFolderPath;
        }

        /// <summary>
        /// Builds a dictionary from the first item of descriptor whose sub-item count is positive
        /// and even, reading its sub-items as consecutive name/value pairs. Descriptor indexes
        /// start at 1, so pair k is sub-items 2k − 1 and 2k. Example: an item with four sub-items
        /// gives the pairs (1, 2) and (3, 4). Items with zero or an odd number of sub-items are
        /// passed over, and if none qualifies the dictionary is empty.
        /// </summary>
        public static NSDictionary ArrayValueOf(NSAppleEventDescriptor descriptor)
        {
            var mutableDictionary = NSMutableDictionary.Dictionary;

            for (NSInteger i = 1; i <= descriptor.NumberOfItems; i++)
            {
                var valuePair = descriptor.DescriptorAtIndex(i);
                var nbOfPair = valuePair.NumberOfItems;
                if (nbOfPair > 0 && (nbOfPair % 2) == 0)
                {
                    for (NSUInteger index = 1; index <= valuePair.NumberOfItems / 2; index++)
                    {
                        var name = valuePair.DescriptorAtIndex((2 * index) - 1).StringValue;
                        var value = valuePair.DescriptorAtIndex(2 * index).StringValue;

                        // A pair is skipped when either side has no string value; a repeated name
                        // overwrites the earlier value through SetObjectForKey.
                        if (!object.ReferenceEquals(null, name) && !object.ReferenceEquals(null, value))
                        {
                            mutableDictionary.SetObjectForKey(value, name);
                        }
                    }
                    // Only the first qualifying item is read; any later items are ignored.
                    break;
                }
            }

            return mutableDictionary;
        }

        /// <summary>
        /// Path of the active document as Word reports it; a thrown call leaves the empty string.
        /// </summary>
        public static string GetWordDocPath(AppDelegate app)
        {
            string theScript = @"tell application ""Microsoft Word""
 if (exists active document) then
 path of active document
 end if
 end tell";
            string docPath = string.Empty;
            try
            {
                docPath = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to get the path of the currently active Word document. " + ex.Message);
            }

            return docPath;
        }

        /// <summary>
        /// Name of the active document as Word reports it; a thrown call leaves the empty string.
        /// </summary>
        public static string GetWordDocName(AppDelegate app, bool isProtected)
        {
            string theScript = string.Format(@"tell application ""Microsoft Word""
 if (exists active document) then
 name of active document
 end if
 end tell
", isProtected ? "true" : "false");
            string docName = string.Empty;
            try
            {
                docName = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable to get the path of the currently active Word document. " + ex.Message);
            }

            return docName;
        }

        #region Generics
        /// <summary>
        /// Lists the hyperlinks of the document's text object with display text, screen tip,
        /// address and start and end offsets. Inside the script a missing screen tip becomes an
        /// empty string, and links with a missing start or end are left out. The reply is rewritten
        /// into JSON objects with keys txt, tip, addr, s and e and deserialized into
        /// HyperlinkObject; any failure leaves an empty list, never null.
        /// </summary>
        public static IList<HyperlinkObject> GetHyperlinks(AppDelegate app)
        {
            string strLinks = null;
            try
            {
                strLinks = app.ExecuteAppleScriptWithStringReturn(@"try
 tell application ""Microsoft Word""
 if (exists active document) then
 set listLinks to {}
 set allLinks to every hyperlink object of text object of active document
 repeat with aLink in allLinks
 	set ltext to text to display of aLink
 	set ltip to screen tip of aLink
 	set laddr to hyperlink address of aLink
 	set lstart to start of content of text object of aLink
 	set lend to end of content of text object of aLink
 	if (ltip is missing value) then
 		set ltip to ""
 	end if
 	if not (lstart is missing value or lend is missing value) then
 		copy {txt:ltext, tip:ltip, addr:laddr, s:lstart, e:lend} to the end of listLinks
 	end if
 end repeat
 end if
 end tell
 end try
 listlinks", true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable fetch hyerlinks in the currently active Word document. " + ex.Message);             
            }

            IList<HyperlinkObject> lstLinks = null;
            // The empty-list descriptor, with two spaces between its brackets, is treated like no
            // reply.
            if (!string.IsNullOrEmpty(strLinks) && strLinks.CompareTo("<NSAppleEventDescriptor: [  ]>") != 0)
            {
                Util.TrimRightJSON(ref strLinks, " } ]>");

                // Each rewrite targets one spot in a record: key markers become quoted JSON names,
                // the forms a tip value can take, text or 'msng', become a string, with 'msng'
                // becoming an empty string, and the joins between records and the outer ends turn
                // the usrf lists into plain objects.
                var sb = new StringBuilder(strLinks);
                sb.Replace("<NSAppleEventDescriptor: ", string.Empty);
                sb.Replace("'utxt'(\"", "'utxt'(\"");
                sb.Replace("'utxt'(\"txt\"), 'utxt'(\"", "\"txt\" : \"");
                sb.Replace("), 'utxt'(\"tip\"), 'utxt'(\"'utxt'(\"tip\"\"", ", \"tip\" : \"\"");
                sb.Replace("), 'utxt'(\"tip\"), 'msng'", ", \"tip\" : \"\"");
                sb.Replace("), 'utxt'(\"tip\"), 'utxt'(\"", ", \"tip\" : \"");
                sb.Replace("), 'utxt'(\"addr\"), 'utxt'(\"", ", \"addr\" : \"");
                sb.Replace("'utxt'(\"addr\"), 'utxt'(\"", "\"addr\" : \"");
                sb.Replace("), 'utxt'(\"s\"),", ", \"s\" : ");
                sb.Replace("'utxt'(\"e\"),", "\"e\" : ");
                sb.Replace("\": 'utxt'(\"", "\": \"");
                sb.Replace(" ] }, { 'usrf':[ \"txt\"", " }, { \"txt\"");
                sb.Replace("[ { 'usrf':[ \"txt\" : \"", "[ { \"txt\" : \"");
                sb.Replace("\"'utxt'(\"txt\"\"", "\"\"");
                sb.Replace(" ] } ]>", " } ]");

                // A parse failure logs the reply both before and after rewriting, so the two can
                // be compared to find the replacement that did not match.
                try
                {
                    lstLinks = JsonConvert.DeserializeObject<IList<HyperlinkObject>>(sb.ToString());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ERROR] Hyperlink list string JSON deserialization failed.");
                    Console.WriteLine("[ERROR] Hyperlink original -->{0}<--", strLinks);
                    Console.WriteLine("[ERROR] Hyperlink          -->{0}<--", sb.ToString());
                    Console.WriteLine("[ERROR] {0}", ex.Message);
                }
            }

            if (lstLinks == null)
            {
                lstLinks = new List<HyperlinkObject>();
            }

            return lstLinks;
        }

        /// <summary>
        /// Runs no script and returns a new empty list on every call.
        /// </summary>
        public static IList<CommentObject> GetComments(AppDelegate app)
        {
            return new List<CommentObject>();
        }

        /// <summary>
        /// Returns tracked deletions as start/end pairs, sorted by start. Paragraph numbers listed
        /// in paraIgnoreList (comma separated, 1-based) are skipped.
        /// </summary>
        public static IList<DeletionObject> GetDeletions(AppDelegate app, string paraIgnoreList)
        {
            string strDeletions = null;
            // For each paragraph not in listParaIgnore, the script collects its revisions of type
            // delete and records their content start and end. dstartOld holds the last recorded
            // start, so a revision whose start equals the one just recorded is not listed again.
            // The {{0}} is not a format slot, since this text is never passed to string.Format.
            string theScript = @"set listParaIgnore to {{0}}
set listDeletions to {}
 set dstartOld to -1
 try
 	tell application ""Microsoft Word""
 		if (exists active document) then
 			tell active document
 				if (count of revisions > 0) then
 					set countPara to count of paragraphs
 					repeat with j from 1 to countPara
 					    if listParaIgnore does not contain j then
 							set paraRevisions to (every revision of text object of paragraph j whose revision type is revision delete)
 							if (paraRevisions is not equal to missing value) then
								if ((count of paraRevisions) > 0) then
									repeat with thisRevision in paraRevisions
										tell text object of thisRevision
											set dstart to start of content
											set dend to end of content
										end tell
										if (dstartOld is not equal to dstart) then
											copy {s:dstart, e:dend} to the end of listDeletions
											set dstartOld to dstart
										end if
									end repeat
								end if
								end if
							end if
							end if
						end repeat
					end if
				end tell
			end if
		end tell
end try
listDeletions";

            // Keeps only the digits, commas and spaces of paraIgnoreList, so the text placed in
            // the AppleScript list can hold nothing else. Example: 3, 5x becomes 3, 5.
            string safeParaIgnoreList = paraIgnoreList == null ? null :
                new string(paraIgnoreList.Where(ch => (ch >= '0' && ch <= '9') || ch == ',' || ch == ' ').ToArray());
            // Replace swaps the inner {0} of {{0}}, leaving one brace on each side: 3, 5 gives set
            // listParaIgnore to {3, 5}. A null list makes Replace remove {0}, which gives the
            // empty list {}.
            theScript = theScript.Replace("{0}", safeParaIgnoreList);

            try
            {
                strDeletions = app.ExecuteAppleScriptWithStringReturn(theScript, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: unable fetch deletions in the currently active Word document. " + ex.Message);
            }

            IList<DeletionObject> lstDelete = null;
            // Uses the same empty-list test as GetHyperlinks.
            if (!string.IsNullOrEmpty(strDeletions) && strDeletions.CompareTo("<NSAppleEventDescriptor: [  ]>") != 0)
            {
                Util.TrimRightJSON(ref strDeletions, "\" ] } ]>");

                var sb = new StringBuilder(strDeletions);

                sb.Replace("<NSAppleEventDescriptor: ", string.Empty);
                // Each record becomes an object whose s and e are quoted strings, for example {
                // "s":"12", "e":"18" }; the final ]> becomes ] so the text ends as a JSON array.
                sb.Replace("'usrf':[ 'utxt'(\"s\"), ", "\"s\":\"");
                sb.Replace(", 'utxt'(\"e\"), ", "\", \"e\":\"");
                sb.Replace(" ] }", "\" }");
                sb.Replace(" ]>", " ]");
                strDeletions = sb.ToString();

                try
                {
                    lstDelete = JsonConvert.DeserializeObject<IList<DeletionObject>>(strDeletions);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("[ERROR] Deletion list string JSON deserialization failed. " + ex.Message);
                    Console.WriteLine("[ERROR] Deletion list string = -->{0}<---", strDeletions);
                }
            }

            if (lstDelete == null)
            {
                lstDelete = new List<DeletionObject>();
            }
            else
            {
                // Sorts by s with OrderBy, which is stable, so entries with equal keys keep the
                // script's order.
                lstDelete = lstDelete.OrderBy(dObj => dObj.s).ToList();
            }

            return lstDelete;
        }

        /// <summary>
        /// Fetches the path, name, character count and word count of the active document in one
        /// script run, and returns true only when the path and name are non-blank and both counts
        /// parse as integers. Every failure, including the exceptions thrown by the checks below,
        /// ends in the catch, which logs and returns false; the out values keep whatever had been
        /// set by then.
        /// </summary>
        public static bool GetNameAndCounts(AppDelegate app, out string docPath, out string docName, out int charCount, out int wordCount)
        {
            bool success = false; // assume failure
            docPath = string.Empty;
            docName = string.Empty;
            charCount = 0;
            wordCount = 0;

            try
            {
                // Get an attribute string back as an array, rather than separate consecutive returns for each.
                // The string is conveniently of the format: {"Example Path", "Example Document Name", #Chars, #Words}
                string theScript = @"set listAttributes to {}
 try
 tell application ""Microsoft Word""
 if (exists active document) then
 copy path of active document to the end of listAttributes
 copy name of active document to the end of listAttributes
 copy (count of characters of active document) to the end of listAttributes
 copy (compute statistics of active document) to the end of listAttributes
 end if
 end tell
 end try
 listAttributes";

                string attributeString = app.ExecuteAppleScriptWithStringReturn(theScript, true);

                Util.TrimRightJSON(ref attributeString, " ]>");

                // Rejects a reply that is blank, shorter than 11 characters (the length of the
                // shortest list text shown), or not wrapped in angle brackets.
                if (string.IsNullOrWhiteSpace(attributeString) ||
                    attributeString.Length < "{\"\",\"\",0,0}".Length ||
                    attributeString[0] != '<' ||
                    attributeString[attributeString.Length - 1] != '>')
                {
                    throw new Exception("Script returned " + (attributeString == null ? "{null}" : "\"" + attributeString + "\""));
                }

                var sb = new StringBuilder(attributeString);

                // Drops the closing > and rewrites the descriptor into a JSON array. Example:
                // <NSAppleEventDescriptor: [ 'utxt'("/Docs"), 'utxt'("a.docx"), 120, 20 ]> becomes
                // ["/Docs","a.docx", 120, 20 ].
                sb.Remove(sb.Length - 1, 1);
                sb.Replace("<NSAppleEventDescriptor: [ 'utxt'(", "[");
                sb.Replace("), 'utxt'(", ",");
                sb.Replace("\"), ", "\", ");
                attributeString = sb.ToString();

                List<string> attributes = JsonConvert.DeserializeObject<List<string>>(attributeString);

                // We should have an exact match of 4 attributes. Each will be represented as a string.
                if (attributes == null || attributes.Count != 4)
                {
                    throw new Exception("JSON deserialize error. attributes = " + (attributes == null ? "{null}" : "ok, count = " + attributes.Count.ToString()));
                }
                docPath = attributes[0];
                docName = attributes[1];
                // && stops at the first false test, so a blank path or name leaves charCount and
                // wordCount at 0, and an unparsable character count leaves wordCount at 0.
                success = !string.IsNullOrWhiteSpace(docPath) && !string.IsNullOrWhiteSpace(docName) &&
                    Int32.TryParse(attributes[2], out charCount) && Int32.TryParse(attributes[3], out wordCount);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] Error in AppleScript: Exception in GetNameAndCounts " + ex.Message);
            }

            return success;
        }
        #endregion
    }
}
