using System;
using System.Text.RegularExpressions;

using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;
using Selnebex.ApplicationServices;

using System.Reflection;
using System.IO;

using PrivoLix.StyleGuard.Core;
using System.Xml;
using System.Collections.Generic;
using Ionic.Zip;
using System.Net;
using Newtonsoft.Json;

namespace StyleGuard
{
	/// <summary>
	/// Contains utility classes and methods.
	/// </summary>
	public static class Util
	{

		private	static	readonly	string				KEY_BUNDLE_IDENTIFIER = "NSApplicationBundleIdentifier";
		
		private	static	readonly	string				BUNDLE_ID_MSWORD = "com.microsoft.Word";
		private	static	readonly	string				DEFAULT_IMAGE_FOLDER = "Images";

		/// <summary>
		/// Flags combine bitwise; the revisions value 12 is the union of ViewOriginal (4) and
		/// NoShowRevisionsAndComments (8).
		/// </summary>
		public enum docProperty { None = 0,
									docPropertyProtected = 1, 
			                        docPropertyTrackRevisions = 2, 
			                        docPropertyViewOriginal = 4, 
			                        docPropertyNoShowRevisionsAndComments = 8, 
			                        docPropertyRevisionsProperties = 12 };
		
		
		/// <summary>
		/// Counts the number of words.
		/// </summary>
		/// <returns>The number of words.</returns>
		/// <param name="s">S.</param>
		public static int CountWords( string s )
		{
			// Any run of non-whitespace counts as one word, so punctuation attached to a word does
			// not add a count and an empty string gives zero.
			MatchCollection matches = Regex.Matches( s, @"[\S]+" );
			return matches.Count;
		}

		/// <summary>
		/// Gets the directory containing our module.
		/// </summary>
		/// <returns>The app root directory.</returns>
		public static string GetAppRootDirectory()
		{
			// CodeBase is a file URI, so it is converted to a plain file system path before the
			// directory is taken.
			string aCodeBase = Assembly.GetExecutingAssembly().GetName().CodeBase;
			return Path.GetDirectoryName(new Uri(aCodeBase).LocalPath);
		}

		/// <summary>
		/// Is Microsoft Word launched?
		/// </summary>
		/// <returns><c>true</c>, if Microsoft Word is launched, <c>false</c> otherwise.</returns>
		public	static bool IsWordLaunched()
		{
			bool isWordLaunched = false;
			// The running applications list is fetched again on every iteration; the loop stops at
			// the first process whose bundle identifier matches Word.
			for(int i = 0; i < NSWorkspace.SharedWorkspace.RunningApplications.Count; i++)
			{
				NSRunningApplication app = NSWorkspace.SharedWorkspace.RunningApplications[i].CastTo<NSRunningApplication>();
				NSString appBundleIdentifier = app.BundleIdentifier;

				if( BUNDLE_ID_MSWORD.CompareTo( (string)appBundleIdentifier ) == 0 )
				{
					isWordLaunched = true;
					break;
				}
			}
			
			return isWordLaunched;
		}

		/// <summary>
		/// Is Microsoft Word the front-most application?
		/// </summary>
		/// <returns><c>true</c> if Microsoft Word is, <c>false</c> otherwise.</returns>
		public static bool IsWordActive()
		{
			NSDictionary app = NSWorkspace.SharedWorkspace.ActiveApplication;
			// The active application dictionary carries the bundle identifier under this key; a
			// missing entry casts to null and compares as not equal.
			NSString strBundleId = app.ObjectForKey( (NSString)KEY_BUNDLE_IDENTIFIER ).SafeCastTo<NSString>();

			return ( 0 == BUNDLE_ID_MSWORD.CompareTo( (string)strBundleId ) );
		}

		public static bool IsDocumentTrackChangesOn( int documentProperties )
		{
			// A negative value is treated as unknown properties, so track changes is reported off.
			if( documentProperties >= 0 && ( documentProperties & (int)docProperty.docPropertyTrackRevisions ) > 0 )
				return true;
			else
				return false;
		}
		
		public static bool IsDocumentCheckable( int documentProperties )
		{
			// A document is uncheckable when either revision view flag (4 or 8) is set; a negative
			// value means unknown and the document counts as checkable.
			if( documentProperties >= 0  && ( documentProperties & (int)docProperty.docPropertyRevisionsProperties ) > 0 )
				return false;
			else 
				return true;
		}

		public static string ActivationTemplate {
			get { 
				// The template is read from disk on every access, so edits to the file take effect
				// without restarting.
				return File.ReadAllText( Path.Combine( StyleGuardSystem.DataPath, "ActivationTemplate.html" ));
			}
		}


		/// <summary>
		/// Copies the folder
		/// </summary>
		/// <param name="sourceFolder">Source folder.</param>
		/// <param name="destFolder">Destination folder.</param>
		public static void CopyFolder(string sourceFolder, string destFolder)
		{
			if (!Directory.Exists(destFolder))
			{
				Console.WriteLine("[INFO] CopyFolder: Create directory \"{0}\"", destFolder);
				Directory.CreateDirectory(destFolder);
			}
			string[] files = Directory.GetFiles(sourceFolder);
			foreach (string file in files)
			{
				string name = Path.GetFileName(file);
				string dest = Path.Combine(destFolder, name);
				
				Console.WriteLine("[INFO] CopyFolder: Copying file \"{0}\" to \"{1}\"", file, dest);
				// Existing files in the destination are overwritten; subfolders are copied
				// recursively after the files.
				File.Copy(file, dest, true);
			}
			string[] folders = Directory.GetDirectories(sourceFolder);
			foreach (string folder in folders)
			{
				string name = Path.GetFileName(folder);
				string dest = Path.Combine(destFolder, name);
				
				Console.WriteLine("[INFO] CopyFolder: Copying folder from \"{0}\" to \"{1}\"", folder, dest);
				
				CopyFolder(folder, dest);
			}
		}

		/// <summary>
		/// Trims the right JSON.
		/// </summary>
		/// <param name="strJSON">STR JSO.</param>
		public static void TrimRightJSON(ref string strJSON, string endPattern)
		{

			//If a JSON package accidentally goes longer than it should
			//see if its endPattern matches the near the end
			//do an indexOf from right to left and chop off the null part

			int		strLength		= strJSON.Length-1;
			int		endPatternLength= endPattern.Length;
			int		newLength		= -1;

			// Trimming happens only when the last character differs from the last character of
			// endPattern; the cut keeps text up to the end of the last occurrence, e.g. "{a}}xx"
			// with "}}" becomes "{a}}".
			if( strJSON[strLength] != endPattern[ endPatternLength - 1] )
			{
				int stringPosition;
				// A match at position zero is ignored, so the string is left unchanged in that
				// case.
				if( (stringPosition = strJSON.LastIndexOf (endPattern))  > 0)
					newLength = stringPosition + endPatternLength;
			}

			if( newLength > 0 )
			{
				strJSON = strJSON.Substring (0, newLength);
			}

		}
		public static NSImage GetImage( string fullFileName )
		{
			NSImage image = null;
			try {
				//perform ops on it and return result
				string imageFileName = Path.GetFileNameWithoutExtension( fullFileName );
				// Substring(1) drops the leading dot; a name without an extension throws here and
				// the method returns null.
				string imageExtension = Path.GetExtension( fullFileName ).Substring(1);

				image = NSImage.ImageFromFile(NSBundle.MainBundle.PathForResourceOfTypeInDirectory( (NSString)imageFileName, (NSString)imageExtension, (NSString)DEFAULT_IMAGE_FOLDER ));
			} catch ( Exception ex ) {
				Console.WriteLine("[ERROR] Util.GetImage exception getting {0}: {1}", fullFileName, ex.Message );
			}
			return image;
		}

		//http://cocoadevcentral.com/articles/000013.php
		//http://stackoverflow.com/questions/2119355/nstableview-row-height-as-it-displays-text-spread-across-multiple-lines
		/// <summary>
		/// Heights for string drawing.
		/// </summary>
		/// <returns>The for string drawing.</returns>
		/// <param name="myString">My string.</param>
		/// <param name="myFont">My font.</param>
		/// <param name="myWidth">My width.</param>
		public	static	float	heightForStringDrawing( NSString myString, NSFont myFont, float myWidth )
		{
			//Create an NSTextStorage and NSTextContainer 
			//with which we are going to calculate the height.
			NSTextStorage textStorage = new NSTextStorage(myString);
			// Unbounded height lets the layout manager wrap the text to the given width and grow
			// vertically as far as needed.
			NSTextContainer textContainer = new NSTextContainer( NSSize.NSMakeSize(myWidth, float.MaxValue) );
			NSLayoutManager layoutManager = new NSLayoutManager();

			//Configure layoutManager and textStorage 
			layoutManager.AddTextContainer (textContainer);
			textStorage.AddLayoutManager(layoutManager);
			
			//Make sure we are using the same font object 
			textStorage.AddAttributeValueRange (NSAttributedString_AppKitAdditions.NSFontAttributeName, myFont, NSRange.NSMakeRange(0, textStorage.Length));

			// Removing the line fragment padding makes the measured width match the width passed
			// in.
			textContainer.LineFragmentPadding = 0.0;
			//Force layout manager to do its thing 
			NSRange myRange = layoutManager.GlyphRangeForTextContainer (textContainer);
			// Asking for the glyph range forces layout, so the used rectangle reflects the fully
			// laid out text.
			NSRect myRect = layoutManager.UsedRectForTextContainer ( textContainer );

			return myRect.size.height;
		}



		public static List<Collection> DownloadStyleCollectionList()
		{
			try {
				Console.WriteLine("[INFO] Util.DownloadStyleCollectionList: {0}", Path.Combine( AppDelegate.URL_STYLE_GUARD_DOWNLOAD_COLLECTIONS, "styles.xml" ) );
				List<Collection> styleList = null;

				string url = Path.Combine( AppDelegate.URL_STYLE_GUARD_DOWNLOAD_COLLECTIONS, "styles.xml" );

				string data = new WebClient().DownloadString(url);

				if( ! String.IsNullOrEmpty( data ) )
				{
					// A leading character other than '<' is dropped, such as a byte order mark
					// before the XML.
					if(data[0] != '<')
					{
						data = data.Substring(1);
					}
					
					// Every XML declaration is removed because the downloaded text may hold
					// several fragments that are then wrapped in one root element.
					data = data.Replace("<?xml version=\"1.0\" encoding=\"utf-8\" ?>",String.Empty);
					data = data.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>",String.Empty);
					data = data.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>",String.Empty);
					data = data.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>",String.Empty);
					
					data = String.Format("<StyleCollectionList>{0}</StyleCollectionList>",data);

					styleList = Collection.ParseXML(data);
					
					foreach (Collection collection in styleList) {
						// Every parsed entry starts as available for download; the method returns
						// null on any failure or on empty data.
						collection.status = CollectionStatus.DOWNLOAD;
					}
				}
				return styleList;
			} catch ( Exception ex ) {
				Console.WriteLine("[ERROR] DownloadStyleCollectionList (styles.xml) failed. \n\nDetail Message:{0}", ex.Message );
				return null;
			}
		}

		public static Dictionary<string,string> GetStyleCollectionProperties( string zipFilename )
		{
			
			Dictionary<string,string> props = null;
			using (ZipFile zip = new ZipFile( zipFilename )) {
				try {

					string tmpUnzipDir =  Path.Combine( Path.GetTempPath(), "StyleGuard" );
					if( ! Directory.Exists( tmpUnzipDir ) ) {
						Directory.CreateDirectory( tmpUnzipDir );
					}

					// The package entries are password protected, so the password must be set
					// before extraction.
					zip.Password = StyleGuardSystem.ZipPassword;

					foreach (ZipEntry e in zip ) {
						if( e.FileName == "dictionary.xml" ) {
							e.Extract(tmpUnzipDir, ExtractExistingFileAction.OverwriteSilently);
							break;
						}
					}
					XmlDocument xmldocument = new XmlDocument();
					xmldocument.XmlResolver = null;
					// If the package lacks dictionary.xml, a copy left in the shared temp folder
					// by an earlier package may be read instead.
					xmldocument.Load( Path.Combine( tmpUnzipDir, "dictionary.xml") );
					
					// Only the first Styles element is used; a missing element or attribute throws
					// and the method returns null.
					string collectionName = xmldocument.GetElementsByTagName("Styles")[0].Attributes["name"].Value;
					string version = xmldocument.GetElementsByTagName("Styles")[0].Attributes["version"].Value;
					
					props = new Dictionary<string,string>();
					props.Add( "name", collectionName );
					props.Add( "version", version );

				} catch ( Exception ex ) {
					Console.WriteLine("[ERROR] Failed to retrieve information for the collection {0}.\n\nDetail Message:{1}", zipFilename, ex.Message );
				}
			}
			return props;
			
		}

		public static void ShowMessageBox( string msg, NSAlertStyle style )
		{
			NSAlert alert = new NSAlert () { MessageText = (NSString)msg, AlertStyle = style };
			alert.RunModal();
		}
	}
}
