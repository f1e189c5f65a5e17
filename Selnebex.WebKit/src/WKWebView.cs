using Selnebex;
using Selnebex.ApplicationServices;
using Selnebex.AppKit;
using Selnebex.Foundation;
namespace Selnebex.WebKit
{
	/// <summary>
	/// Mirrors the Objective-C WKWebView.
	/// </summary>
	/// <remarks><para>
	/// Header Files Declaring Interface: WebKit/WKWebView.h
	/// </para>
	/// <para>To check if a capability which was made available in a later version of WebKit 2
	/// is supported by WKWebView, use -[NSObject respondsToSelector:], which is thread safe.
	/// </para>
	/// <para>Whether a specific version of an operating system has a particular class is not
	/// an acceptable way to check if a WebKit 2 feature is supported.</para>
	/// </remarks>
	[ObjectiveCClass]
	public class WKWebView : NSView
	{
		/// <summary>
		/// Identifiers WebKit assigns to the items of its context menu; a menu delegate can match
		/// an item's identifier against these to keep, remove or replace it.
		/// </summary>
		public const string _WKMenuItemIdentifierCopy = "WKMenuItemIdentifierCopy";

		public const string _WKMenuItemIdentifierCopyImage = "WKMenuItemIdentifierCopyImage";

		public const string _WKMenuItemIdentifierCopyLink = "WKMenuItemIdentifierCopyLink";

		public const string _WKMenuItemIdentifierCopyMediaLink = "WKMenuItemIdentifierCopyMediaLink";

		public const string _WKMenuItemIdentifierDownloadImage = "WKMenuItemIdentifierDownloadImage";

		public const string _WKMenuItemIdentifierDownloadLinkedFile = "WKMenuItemIdentifierDownloadLinkedFile";

		public const string _WKMenuItemIdentifierDownloadMedia = "WKMenuItemIdentifierDownloadMedia";

		public const string _WKMenuItemIdentifierGoBack = "WKMenuItemIdentifierGoBack";

		public const string _WKMenuItemIdentifierGoForward = "WKMenuItemIdentifierGoForward";

		public const string _WKMenuItemIdentifierInspectElement = "WKMenuItemIdentifierInspectElement";

		public const string _WKMenuItemIdentifierLookUp = "WKMenuItemIdentifierLookUp";

		public const string _WKMenuItemIdentifierOpenFrameInNewWindow = "WKMenuItemIdentifierOpenFrameInNewWindow";

		public const string _WKMenuItemIdentifierOpenImageInNewWindow = "WKMenuItemIdentifierOpenImageInNewWindow";

		public const string _WKMenuItemIdentifierOpenLink = "WKMenuItemIdentifierOpenLink";

		public const string _WKMenuItemIdentifierOpenLinkInNewWindow = "WKMenuItemIdentifierOpenLinkInNewWindow";

		public const string _WKMenuItemIdentifierOpenMediaInNewWindow = "WKMenuItemIdentifierOpenMediaInNewWindow";

		public const string _WKMenuItemIdentifierPaste = "WKMenuItemIdentifierPaste";

		public const string _WKMenuItemIdentifierReload = "WKMenuItemIdentifierReload";

		public const string _WKMenuItemIdentifierSearchWeb = "WKMenuItemIdentifierSearchWeb";

		public const string _WKMenuItemIdentifierShowHideMediaControls = "WKMenuItemIdentifierShowHideMediaControls";

		public const string _WKMenuItemIdentifierToggleEnhancedFullScreen = "WKMenuItemIdentifierToggleEnhancedFullScreen";

		public const string _WKMenuItemIdentifierToggleFullScreen = "WKMenuItemIdentifierToggleFullScreen";

		public const string _WKMenuItemIdentifierShareMenu = "WKMenuItemIdentifierShareMenu";

		public const string _WKMenuItemIdentifierSpeechMenu = "WKMenuItemIdentifierSpeechMenu";

		/// <summary>
		/// Wraps the selector: pageZoom.
		/// </summary>
		public const string PageZoomSelector = "pageZoom";

		/// <summary>
		/// Wraps the selector: setPageZoom:.
		/// </summary>
		public const string SetPageZoomSelector = "setPageZoom:";

		/// <summary>
		/// Resolved once when the type is first used; class methods such as HandlesURLScheme are
		/// sent to this object, not to an instance.
		/// </summary>
		public static readonly Class WKWebViewClass = Class.Get(typeof(WKWebView));

		/// <summary>
		/// The key is copied once and held for the life of the process, so every DrawsBackground
		/// get and set reuses the same NSString instead of building a new one per call.
		/// </summary>
		private static readonly NSString KEY_DRAWSBACKGROUND = ((NSString) NSString.StringWithUTF8String("drawsBackground")).Copy<NSString>();

		/// <summary>
		/// Lists every menu identifier above in one array for callers that want to scan them all; a
		/// constant added above must also be added here or it will be missed.
		/// </summary>
		public static readonly string[] _AllWKMenuItemIdentifiers = 
			{
				_WKMenuItemIdentifierCopy, _WKMenuItemIdentifierCopyImage, _WKMenuItemIdentifierCopyLink, _WKMenuItemIdentifierCopyMediaLink,
				_WKMenuItemIdentifierDownloadImage, _WKMenuItemIdentifierDownloadLinkedFile, _WKMenuItemIdentifierDownloadMedia, _WKMenuItemIdentifierGoBack, 
				_WKMenuItemIdentifierGoForward, _WKMenuItemIdentifierInspectElement, _WKMenuItemIdentifierLookUp, _WKMenuItemIdentifierOpenFrameInNewWindow, 
				_WKMenuItemIdentifierOpenImageInNewWindow, _WKMenuItemIdentifierOpenLink, _WKMenuItemIdentifierOpenLinkInNewWindow, _WKMenuItemIdentifierOpenMediaInNewWindow, 
				_WKMenuItemIdentifierPaste, _WKMenuItemIdentifierReload, _WKMenuItemIdentifierSearchWeb, _WKMenuItemIdentifierShowHideMediaControls, 
				_WKMenuItemIdentifierToggleEnhancedFullScreen, _WKMenuItemIdentifierToggleFullScreen, _WKMenuItemIdentifierShareMenu, _WKMenuItemIdentifierSpeechMenu
			};

		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public WKWebView() {}

		/// <summary>
		/// Constructor for C#.
		/// </summary>
		protected WKWebView(string selector, object firstParameter, params object[] otherParameters) : base(selector, firstParameter, otherParameters)
		{
		}

		/// <summary>
		/// Constructor from a native pointer.
		/// </summary>
		public WKWebView(nint nativePointer) : base(nativePointer) {}

		/// <summary>
		/// Constructor from native initWithCoder.
		/// </summary>
		public WKWebView(NSCoder decoder) : base("initWithCoder:", decoder) {}

		/// <summary>
		/// Constructor from native initWithFrame:
		/// </summary>
		public WKWebView(NSRect frameRect) : base("initWithFrame:", frameRect) {}

		#endregion

		#region Class methods
		/// <summary>
		/// Wraps the class method: +handlesURLScheme:.
		/// </summary>
		/// <param name="urlScheme">A NSString parameter.</param>
		/// <returns>The result of calling the native selector.</returns>
		public static bool HandlesURLScheme(NSString urlScheme)
		{
			// A class method, so the message goes to WKWebViewClass; it answers for the scheme
			// alone, with no instance or configuration involved.
			return WKWebViewClass.SendMessage<bool>("handlesURLScheme:", urlScheme);
		}

		#endregion

		#region Instance methods
		/// <summary>
		/// Represents the C#/.NET to native constructor initWithFrame:configuration:.
		/// Calls {@link #constructor(ApplicationServices.CGRect, WKWebViewConfiguration)} with the CGRect structure equivalent to the provided NSRect structure.
		/// </summary>
		/// <param name="frame">An NSRect parameter.</param>
		/// <param name="configuration"></param>
		public WKWebView(NSRect frame, WKWebViewConfiguration configuration) : this(frame.ToCGRect(), configuration) {}

		/// <summary>
		/// Represents the C#/.NET to native constructor initWithFrame:configuration:.
		/// </summary>
		/// <param name="frame">A CGRect parameter.</param>
		/// <param name="configuration"></param>
		public WKWebView(CGRect frame, WKWebViewConfiguration configuration) : base("initWithFrame:configuration:", frame, configuration) {}
		#endregion

		#region Instance properties
		/// <summary>
		/// Wraps the property: configuration.
		/// </summary>
		public WKWebViewConfiguration Configuration
		{
			get
			{
				return this.SendMessage<WKWebViewConfiguration>("configuration");
			}
		}

		/// <summary>
		/// Wraps the property: title.
		/// </summary>
		public NSString Title
		{
			get
			{
				return this.SendMessage<NSString>("title");
			}
		}

		/// <summary>
		/// Wraps the property: URL.
		/// </summary>
		public NSURL URL
		{
			get
			{
				return this.SendMessage<NSURL>("URL");
			}
		}

		/// <summary>
		/// Wraps the property: navigationDelegate.
		/// </summary>
		public Id NavigationDelegate 
		{
			get
			{
				return this.SendMessage<Id>("navigationDelegate");
			}
			set
			{
				this.SendMessage("setNavigationDelegate:", value);
			}
		}

		/// <summary>
		/// Wraps the property: UIDelegate.
		/// </summary>
		public Id UIDelegate 
		{
			get
			{
				return this.SendMessage<Id>("UIDelegate");
			}
			set
			{
				this.SendMessage("setUIDelegate:", value);
			}
		}

		/// <summary>
		/// Wraps the property: estimatedProgress.
		/// </summary>
		public double EstimatedProgress
		{
			get
			{
				return this.SendMessage<double>("estimatedProgress");
			}
		}

		/// <summary>
		/// Wraps the property: hasOnlySecureContent.
		/// </summary>
		public bool HasOnlySecureContent
		{
			get
			{
				return this.SendMessage<bool>("hasOnlySecureContent");
			}
		}

		/// <summary>
		/// Wraps the method: -loadHTMLString:baseURL:.
		/// </summary>
		/// <param name="str">A NSString parameter.</param>
		/// <param name="baseURL">A NSURL parameter.</param>
		public WKNavigation LoadHTMLStringBaseURL(NSString str, NSURL baseURL)
		{
			return this.SendMessage<WKNavigation>("loadHTMLString:baseURL:", str, baseURL);
		}

		/// <summary>
		/// Wraps the property: loading.
		/// </summary>
		public bool Loading
		{
			get
			{
				// The native getter is named isLoading, not loading, so the selector differs from
				// the property name.
				return this.SendMessage<bool>("isLoading");
			}
		}

		/// <summary>
		/// Wraps the method: -reload.
		/// </summary>
		public WKNavigation Reload()
		{
			return this.SendMessage<WKNavigation>("reload");
		}

		/// <summary>
		/// Wraps the method: -reloadFromOrigin.
		/// </summary>
		public WKNavigation ReloadFromOrigin()
		{
			return this.SendMessage<WKNavigation>("reloadFromOrigin");
		}

		/// <summary>
		/// Wraps the method: -stopLoading.
		/// </summary>
		public void StopLoading()
		{
			this.SendMessage("stopLoading");
		}

		/// <summary>
		/// Wraps the property: allowsMagnification.
		/// </summary>
		public bool AllowsMagnification
		{
			get
			{
				return this.SendMessage<bool>("allowsMagnification");
			}
			set
			{
				this.SendMessage("setAllowsMagnification:", value);
			}
		}

		/// <summary>
		/// Wraps the property: magnification.
		/// </summary>
		public CGFloat Magnification
		{
			get
			{
				return this.SendMessage<CGFloat>("magnification");
			}
			set
			{
				this.SendMessage("setMagnification:", value);
			}
		}

		/// <summary>
		/// Wraps the method: -setMagnification:centeredAtPoint:.
		/// </summary>
		/// <param name="magnification">A CGFloat parameter.</param>
		/// <param name="point">A NSPoint parameter.</param>
		public void SetMagnificationCenteredAtPoint(CGFloat magnification, NSPoint point)
		{
			this.SendMessage("setMagnification:centeredAtPoint:", magnification, point);
		}

		/// <summary>
		/// Wraps the property: allowsBackForwardNavigationGestures.
		/// </summary>
		public bool AllowsBackForwardNavigationGestures
		{
			get
			{
				return this.SendMessage<bool>("allowsBackForwardNavigationGestures");
			}
			set
			{
				this.SendMessage("setAllowsBackForwardNavigationGestures:", value);
			}
		}

		/// <summary>
		/// Wraps the property: backForwardList.
		/// </summary>
		public WKBackForwardList BackForwardList
		{
			get
			{
				return this.SendMessage<WKBackForwardList>("backForwardList");
			}
		}

		/// <summary>
		/// Wraps the property: canGoBack.
		/// </summary>
		public bool CanGoBack
		{
			get
			{
				return this.SendMessage<bool>("canGoBack");
			}
		}

		/// <summary>
		/// Wraps the property: canGoForward.
		/// </summary>
		public bool CanGoForward
		{
			get
			{
				return this.SendMessage<bool>("canGoForward");
			}
		}

		/// <summary>
		/// Wraps the method: -goBack.
		/// </summary>
		public WKNavigation GoBack()
		{
			return this.SendMessage<WKNavigation>("goBack");
		}

		/// <summary>
		/// Wraps the method: -goForward.
		/// </summary>
		public WKNavigation GoForward()
		{
			return this.SendMessage<WKNavigation>("goForward");
		}

		/// <summary>
		/// Wraps the method: -goToBackForwardListItem:.
		/// </summary>
		/// <param name="item">A WKBackForwardListItem parameter.</param>
		public WKNavigation GoToBackForwardListItem(WKBackForwardListItem item)
		{
			return this.SendMessage<WKNavigation>("goToBackForwardListItem:", item);
		}

		/// <summary>
		/// Wraps the method: -loadRequest:.
		/// </summary>
		/// <param name="request">A NSURLRequest parameter.</param>
		public WKNavigation LoadRequest(NSURLRequest request)
		{
			return this.SendMessage<WKNavigation>("loadRequest:", request);
		}

		/// <summary>
		/// Wraps the method: -loadFileURL:allowingReadAccessToURL:.
		/// </summary>
		/// <param name="url">A NSURL parameter.</param>
		/// <param name="readAccessURL">A NSURL parameter.</param>
		public WKNavigation LoadFileURLAllowingReadAccessToURL(NSURL url, NSURL readAccessURL)
		{
			return this.SendMessage<WKNavigation>("loadFileURL:allowingReadAccessToURL:", url, readAccessURL);
		}

		/// <summary>
		/// Wraps the method: -reload:.
		/// </summary>
		/// <param name="sender">An Id.</param>
		public void Reload(Id sender)
		{
			// The sender variants are action methods meant for menu items and buttons; this one
			// discards any navigation the native call might produce.
			this.SendMessage("reload:", sender);
		}

		/// <summary>
		/// Wraps the method: -reloadFromOrigin:.
		/// </summary>
		/// <param name="sender">An Id.</param>
		public WKNavigation ReloadFromOrigin(Id sender)
		{
			this.SendMessage("reloadFromOrigin:", sender);
			return null;
		}

		/// <summary>
		/// Wraps the method: -stopLoading:.
		/// </summary>
		/// <param name="sender">An Id.</param>
		public void StopLoading(Id sender)
		{
			this.SendMessage("stopLoading:", sender);
		}

		/// <summary>
		/// Wraps the method: -goBack:.
		/// </summary>
		/// <param name="sender">An Id.</param>
		public void GoBack(Id sender)
		{
			this.SendMessage("goBack:", sender);
		}

		/// <summary>
		/// Wraps the method: -goForward:.
		/// </summary>
		/// <param name="sender">An Id.</param>
		public void GoForward(Id sender)
		{
			this.SendMessage("goForward:", sender);
		}

		/// <summary>
		/// Wraps the method: -evaluateJavaScript:completionHandler:.
		/// </summary>
		/// <param name="javaScriptString">A NSString parameter.</param>
		/// <param name="completionHandler">A completion handler.</param>
		public void EvaluateJavaScriptCompletionHandler(NSString javaScriptString, System.Action<Id, NSError> completionHandler)
		{
			// The block is disposed right after the send returns, so the native side must have
			// taken its own copy of the block if the handler is to run later, once the script
			// finishes.
			Block block = ObjectiveCRuntime.CreateBlock(completionHandler);
			this.SendMessage("evaluateJavaScript:completionHandler:", javaScriptString, block);
			block.Dispose();
		}

		/// <summary>
		/// Returns true if taking a Snapshot of the view is supported.
		/// </summary>
		public bool SupportsTakingSnapshots
		{
			get
			{
				// Checked at run time with respondsToSelector rather than by system version, as
				// the class remarks require.
				return this.RespondsToSelector("takeSnapshotWithConfiguration:completionHandler:");
			}
		}

		/// <summary>
		/// Wraps the method: -takeSnapshotWithConfiguration:completionHandler:.
		/// </summary>
		/// <param name="snapshotConfiguration">A WKSnapshotConfiguration parameter.</param>
		/// <param name="completionHandler">A completion handler.</param>
		public void TakeSnapshotWithConfigurationCompletionHandler(WKSnapshotConfiguration snapshotConfiguration, System.Action<NSImage, NSError> completionHandler)
		{
			// Same block lifetime rule as script evaluation: the handler runs later, after this
			// local reference has already been disposed.
			Block block = ObjectiveCRuntime.CreateBlock(completionHandler);
			this.SendMessage("takeSnapshotWithConfiguration:completionHandler:", snapshotConfiguration, block);
			block.Dispose();
		}

		/// <summary>
		/// Wraps the property: mediaType.
		/// Select a "media" style from the "alternate" stylesheets.
		/// Any preferred or selected styles are disabled and only media styles are used.
		/// Pass nil to revert to using any preferred or selected stylesheets.
		/// </summary>
		public NSString MediaType
		{
			get
			{
				return this.SendMessage<NSString>("mediaType");
			}
			set
			{
				this.SendMessage("setMediaType:", value);
			}
		}

		/// <summary>
		/// Wraps the property: pageZoom.
		/// </summary>
		public CGFloat PageZoom
		{
			get
			{
				// Uses the public selector constants so that callers checking support with
				// RespondsToSelector test exactly the same string.
				return this.SendMessage<CGFloat>(PageZoomSelector);
			}
			set
			{
				this.SendMessage(SetPageZoomSelector, value);
			}
		}

		/// <summary>
		/// Wraps the method: -printOperationWithPrintInfo:.
		/// </summary>
		/// <param name="printInfo">A NSPrintInfo parameter.</param>
		public NSPrintOperation PrintOperationWithPrintInfo(NSPrintInfo printInfo)
		{
			return this.SendMessage<NSPrintOperation>("printOperationWithPrintInfo:", printInfo);
		}
		#endregion

		#region Additional methods

		/// <summary>
		/// Wraps the selector: findString:withConfiguration:completionHandler:.
		/// </summary>
		public const string FindStringWithConfigurationCompletionHandlerSelector = "findString:withConfiguration:completionHandler:";

		/// <summary>
		/// Helper method that wraps the method: -findString:withConfiguration:completionHandler:.
		/// </summary>
		/// <param name="str">A NSString.</param>
		/// <param name="configuration">A WKFindConfiguration.</param>
		/// <param name="completionHandler">A completion handler.</param>
		public void FindStringWithConfigurationCompletionHandler(NSString str, WKFindConfiguration configuration, System.Action<WKFindResult> completionHandler)
		{
			// A null handler is swapped for a no-op lambda so a real block is always passed; after
			// this, the null test on the next line is always true.
			if (completionHandler == null) {
				completionHandler = (r) => {};
			}
			Block block = (completionHandler != null) ? Block.Create(completionHandler) : null;
			this.SendMessage(FindStringWithConfigurationCompletionHandlerSelector, str, configuration, block);
			if (block != null) {
				block.Dispose();
			}
		}

		public void CallAsyncJavaScriptArgumentsInContentWorldCompletionHandler(NSString functionBody, NSDictionary arguments, WKContentWorld contentWorld, System.Action<Id,NSError> completionHandler)
		{
			// A no-op handler stands in for null so the native call always receives a block.
			if (completionHandler == null) {
				completionHandler = (r, e) => {};
			}
			Block block = (completionHandler != null) ? Block.Create(completionHandler) : null;
			this.SendMessage("callAsyncJavaScript:arguments:inContentWorld:completionHandler:", functionBody, arguments, contentWorld, block);
			if (block != null) {
				block.Dispose();
			}
		}

		public void CreatePDFWithConfigurationCompletionHandler(WKPDFConfiguration pdfConfiguration, System.Action<NSData,NSError> completionHandler)
		{
			// Unlike the find and script helpers, a null handler here is not replaced, so the
			// native call receives a null block.
			Block block = (completionHandler != null) ? Block.Create(completionHandler) : null;
			this.SendMessage("createPDFWithConfiguration:completionHandler:", pdfConfiguration, block);
			if (block != null) {
				block.Dispose();
			}
		}
		
		public void CreateWebArchiveDataWithCompletionHandler(System.Action<NSData,NSError> completionHandler)
		{
			// A null handler gives a null block, and the finished archive data is then never
			// delivered to the caller.
			Block block = (completionHandler != null) ? Block.Create(completionHandler) : null;
			this.SendMessage("createWebArchiveDataWithCompletionHandler:", block);
			if (block != null) {
				block.Dispose();
			}
		}

		public void EvaluateJavaScriptInContentWorldCompletionHandler(NSString javaScriptString, WKContentWorld contentWorld, System.Action<Id,NSError> completionHandler)
		{
			// A no-op handler stands in for null so the native call always receives a block.
			if (completionHandler == null) {
				completionHandler = (r, e) => {};
			}
			Block block = (completionHandler != null) ? Block.Create(completionHandler) : null;
			this.SendMessage("evaluateJavaScript:inContentWorld:completionHandler:", javaScriptString, contentWorld, block);
			if (block != null) {
				block.Dispose();
			}
		}

		/// <summary>
		/// Fire and forget: both the result and any error are dropped by an empty handler.
		/// </summary>
		public void EvaluateJavaScript(NSString javaScriptString)
		{
			this.EvaluateJavaScriptCompletionHandler(javaScriptString,	
				delegate(Id returnValue, NSError error) {
				});
		}
		#endregion

		#region Internal methods

		/// <summary>
		/// Gets or sets whether we draw a background or not.
		/// </summary>
		public bool DrawsBackground 
		{
			get
			{
				// The key lookup is wrapped in a try because value-for-key throws on objects that
				// do not expose the key; any failure falls through to the private selector.
				try
				{
					NSNumber value = this.ValueForKey<NSNumber>(KEY_DRAWSBACKGROUND);
					if (value != null)
					{
						return value.BoolValue;
					}
				}
				catch
				{
				}
				
				
				// Fallback path; the private selector reports the inverse state, transparency, so
				// its result is negated.
				if (this.RespondsToSelector("_drawsTransparentBackground"))
				{
					return ! this.SendMessage<bool>("_drawsTransparentBackground");
				}
				// When neither route is available, the view is assumed to draw its background.
				return true;
			}
			set
			{
				try
				{	
					// The key is read first only to find out whether it is supported; the value is
					// written only when that read returned a number.
					NSNumber drawsBackground = this.ValueForKey<NSNumber>(KEY_DRAWSBACKGROUND);
					if (drawsBackground != null)
					{
						this.SetValueForKey(value, (string) KEY_DRAWSBACKGROUND);
						return;
					}
				}
				catch
				{
				}
				
				if (this.RespondsToSelector("_setDrawsTransparentBackground:"))
				{
					// The private setter takes the inverse state, so the value is negated; with
					// neither route available the set is silently ignored.
					this.SendMessage("_setDrawsTransparentBackground:", !value);
				}
			}
		}

		/// <summary>
		/// Every private member below is guarded by respondsToSelector; when the selector is
		/// missing, getters return null, false or 0 and setters do nothing.
		/// </summary>
		public NSString _CustomUserAgent
		{
			get 
			{
				if (this.RespondsToSelector("_customUserAgent")) {
					return this.SendMessage<NSString>("_customUserAgent");
				}
				return null;
			}
			set 
			{
				if (this.RespondsToSelector("_setCustomUserAgent:")) {
					this.SendMessage("_setCustomUserAgent:", value);
				}
			}
		}
		
		
		public Id _FindDelegate 
		{
			get 
			{
				if (this.RespondsToSelector("_findDelegate")) {
					return this.SendMessage<Id>("_findDelegate");
				}
				return null;
			}
			set 
			{
				if (this.RespondsToSelector("_setFindDelegate:")) {
					this.SendMessage("_setFindDelegate:", value);
				}
			}
		}

		/// <summary>
		/// Nothing is returned here; match counts can only reach the caller through whatever find
		/// delegate is set.
		/// </summary>
		public void _CountStringMatchesOptionsMaxCount(NSString str, _WKFindOptions options, NSUInteger maxCount)
		{
			if (this.RespondsToSelector("_countStringMatches:options:maxCount:"))
			{
				this.SendMessage("_countStringMatches:options:maxCount:",
					str,
					options,
					maxCount);
			}
		}


		public void _FindStringOptionsMaxCount(NSString str, _WKFindOptions options, NSUInteger maxCount)
		{
			if (this.RespondsToSelector("_findString:options:maxCount:"))
			{
				this.SendMessage("_findString:options:maxCount:",
					str,
					options,
					maxCount);
			}
		}

		public void _HideFindUI()
		{
			if (this.RespondsToSelector("_hideFindUI"))
			{
				this.SendMessage("_hideFindUI");
			}
		}

		public bool _SupportsTextZoom
		{
			get
			{
				// A missing selector reads as false, so a caller cannot tell "not supported" from
				// "selector absent".
				bool support = false;
				if (this.RespondsToSelector("_supportsTextZoom"))
				{
					support = this.SendMessage<bool>("_supportsTextZoom");
				}
				return support;
			}
		}

		public double _TextZoomFactor
		{
			get
			{
				// 0 means the selector is missing, never a real zoom factor, so a caller should
				// not write it back.
				double factor = 0;
				if (this.RespondsToSelector("_textZoomFactor"))
				{
					factor = this.SendMessage<double>("_textZoomFactor");
				}
				return factor;
			}
			set
			{
				if (this.RespondsToSelector("_setTextZoomFactor:"))
				{
					this.SendMessage("_setTextZoomFactor:", value);
				}
			}
		}

		public double _PageZoomFactor
		{
			get
			{
				// 0 means the selector is missing, never a real zoom factor; unlike PageZoom, this
				// goes through the private selector.
				double factor = 0;
				if (this.RespondsToSelector("_pageZoomFactor"))
				{
					factor = this.SendMessage<double>("_pageZoomFactor");
				}
				return factor;
			}
			set
			{
				if (this.RespondsToSelector("_setPageZoomFactor:"))
				{
					this.SendMessage("_setPageZoomFactor:", value);
				}
			}
		}
		#endregion
	}
}
