using System;
using System.IO;
using System.Net;
using System.Text;

namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// Set-up of the core: where its files are, the store it keeps settings in, the server it
	/// activates collections with, and the HTML and comment texts the application shows.
	/// </summary>
	public static class StyleGuardSystem
	{
		/// <summary>Environment variable with the base URL of the StyleGuard server.</summary>
		public const string ServerUrlSetting = "STYLEGUARD_SERVER_URL";
		private const string DefaultServerUrl = "http://localhost:8080";

		private static bool isInitialized;
		private static string apiKey;

		internal static IStore Store { get; private set; }

		/// <summary>The application's data folder under the user's application data: styles.css, script.js, Images.</summary>
		public static string DataPath
		{
			get { return Path.Combine(AppDataRoot, "Data"); }
		}

		/// <summary>The folder of the installed collection packages.</summary>
		public static string StylesPath
		{
			get { return Path.Combine(AppDataRoot, "Styles"); }
		}

		/// <summary>
		/// Password of the package zips. The publisher's password is not known, so it is null:
		/// packages are read and written without one.
		/// </summary>
		public static string ZipPassword
		{
			get { return null; }
		}

		private static string AppDataRoot
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "StyleGuard"); }
		}

		/// <summary>The base URL of the StyleGuard server: the setting, or this machine's default.</summary>
		public static string ServerUrl
		{
			get
			{
				string url = Environment.GetEnvironmentVariable(ServerUrlSetting);
				return (string.IsNullOrEmpty(url) ? DefaultServerUrl : url).TrimEnd('/');
			}
		}

		/// <summary>
		/// Takes the application's API key and store and loads the installed collections with the
		/// user's settings. Once initialised, only reinit loads again. The chooser is the
		/// application's file dialogs; no job of the core opens one.
		/// </summary>
		public static void Init(string apiKey, IStore store, IFileChooser chooser, bool reinit)
		{
			if (isInitialized && !reinit)
			{
				return;
			}
			StyleGuardSystem.apiKey = apiKey;
			Store = store;
			Directory.CreateDirectory(StylesPath);
			UserSettings.Load(true);
			ProcessDocument.ClearDictionary();
			isInitialized = true;
		}

		public static void StoreValue(string key, string value)
		{
			Store.StoreValue(key, value);
		}

		/// <summary>
		/// The periodic licence check of StyleGuard (the application passes its version): collections
		/// whose licence has expired since they were loaded are deactivated and stop checking text.
		/// </summary>
		public static void CheckVersion(string shortVersion)
		{
			Console.WriteLine("[INFO] StyleGuard {0}: checking the collection licences.", shortVersion);
			bool expired = false;
			foreach (StyleCollection sc in UserSettings.AllUserStyleCollections)
			{
				expired |= sc.CheckExpiry();
			}
			if (expired)
			{
				ProcessDocument.ClearDictionary();
			}
		}

		/// <summary>
		/// The server page that activates a collection for this machine and returns the activation
		/// token. noProxy asks for the token as text to paste, for a machine whose panel cannot
		/// reach the server.
		/// </summary>
		public static string GetActivationTokenUrl(Guid collectionId, bool includeMachineName, bool noProxy)
		{
			StringBuilder url = new StringBuilder(ServerUrl);
			url.AppendFormat("/activate?id={0}&apikey={1}", collectionId, Uri.EscapeDataString(apiKey ?? string.Empty));
			if (includeMachineName)
			{
				url.AppendFormat("&machine={0}", Uri.EscapeDataString(Environment.MachineName));
			}
			if (noProxy)
			{
				url.Append("&noproxy=true");
			}
			return url.ToString();
		}

		/// <summary>
		/// HTML of a match's detail. Slots: {0} data path, {1} style name, {2} suggestion, {3} the
		/// rule's additional description, {4} formatted description, {5} logo, {6} actions display,
		/// {7} suggestion block display, {8} images folder, {9} display when the text is still in the
		/// document, {10} Apply display, {11} Apply All display, {12} extra class, {13} informational
		/// display, {14} suggestion line display, {15} image style.
		/// </summary>
		public static string SuggestionTemplate
		{
			get
			{
				return "<html xmlns='http://www.w3.org/1999/xhtml'><head><link href='{0}/styles.css' rel='stylesheet' type='text/css' /></head><body>"
					+ "<div class='suggestion{12}'><table style='width:100%'><tr>"
					+ "<td style='width:40px;vertical-align:top'><img src='{5}' alt='' width='32' height='32' style='{15}' /></td>"
					+ "<td><h3>{1}</h3>"
					+ "<div class='informational' style='display:{13}'>Informational</div>"
					+ "<div style='display:{7}'><div style='display:{14}'><b>Suggestion:</b> <img src='{8}/matchright.png' alt='' width='8' height='16' style='{15}' /> {2}</div>"
					+ "<div class='additional'>{3}</div></div>"
					+ "<div class='description'>{4}</div>"
					+ "<div class='actions' style='display:{6}'><span style='display:{9}'>"
					+ "<input type='button' value='Apply' style='display:{10}' onclick='window.external.ApplyStyle();' /> "
					+ "<input type='button' value='Apply All' style='display:{11}' onclick='window.external.ApplyStyleAll();' /> "
					+ "<input type='button' value='Comment' onclick='window.external.Comment();' /></span> "
					+ "<input type='button' value='Ignore All' onclick='window.external.IgnoreStyleAll();' /></div>"
					+ "</td></tr></table></div></body></html>";
			}
		}

		/// <summary>
		/// HTML of a style for the reference pane: name, the matched text and its suggestion when
		/// given, the description, the rule's additional description and the collection. The
		/// category names the CSS class; an informational match shows no suggestion.
		/// </summary>
		public static string StyleToHtml(Style style, string matchedText, string suggestion, RuleCategory category, string additionalDescription, bool informational)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("<html xmlns='http://www.w3.org/1999/xhtml'><head><link href='{0}/styles.css' rel='stylesheet' type='text/css' /></head><body><div class='style {1}'>",
				DataPath, category.ToString().ToLowerInvariant());
			sb.AppendFormat("<h2>{0}</h2>", WebUtility.HtmlEncode(style.Name));
			if (matchedText != null)
			{
				sb.AppendFormat("<p><span class='{0}'>{1}</span>{2}</p>",
					informational ? "infomatchedtext" : "matchedtext",
					WebUtility.HtmlEncode(matchedText),
					informational || string.IsNullOrEmpty(suggestion) ? string.Empty : " &rarr; " + WebUtility.HtmlEncode(suggestion));
			}
			sb.AppendFormat("<div class='description'>{0}</div>", style.FormattedDescription);
			if (!string.IsNullOrEmpty(additionalDescription))
			{
				sb.AppendFormat("<p class='additional'>{0}</p>", additionalDescription);
			}
			sb.AppendFormat("<p class='collection'>{0}</p></div></body></html>", WebUtility.HtmlEncode(style.ParentCollection.Name));
			return sb.ToString();
		}

		/// <summary>Plain text of the Word comment for a match: the style, its description and the change it suggests.</summary>
		public static string CreateWordComment(Style parent, string matchExpression, string suggestion)
		{
			string comment = string.Format("{0}: {1}", parent.Name, parent.Description);
			if (!string.IsNullOrEmpty(suggestion) && !suggestion.Equals(matchExpression, StringComparison.OrdinalIgnoreCase))
			{
				comment += string.Format(" Suggestion: \"{0}\" instead of \"{1}\".", suggestion, matchExpression);
			}
			return comment;
		}
	}
}
