// Stands in for the WebKit framework on this host (GNUstep has no WebKit): the web view. It is no renderer: it
// shows the page of its main frame as plain text and buttons, and a button hands its window.external call to
// the object the page's window holds as external.
using System;
using System.Collections.Generic;
using AngleSharp.Dom;
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;

namespace WebKit
{
	/// <summary>
	/// The web view: a view (the nib names the class) whose main frame loads the page; the frame load and
	/// policy delegates hear of loads and of links that would open a new window.
	/// </summary>
	[ObjectiveCClass("WebView")]
	public class WebView : Selnebex.WebKit.WebView
	{
		private const double Margin = 6;

		private WebFrame mainFrame;

		private WebScriptObject windowScriptObject;

		private Id frameLoadDelegate;

		private Id policyDelegate;

		private Id uiDelegate;

		private NSScrollView scrollView;

		private readonly List<PageItem> actions = new List<PageItem>();

		#region Constructors

		public WebView(IntPtr value) : base(value)
		{
		}

		#endregion

		#region Instance properties

		public new WebFrame MainFrame
		{
			[ObjectiveCMessage("mainFrame")]
			get
			{
				return this.mainFrame ??= new WebFrame(this);
			}
		}

		/// <summary>
		/// The main frame's document, or nil before the first load.
		/// </summary>
		public new DOMDocument MainFrameDocument
		{
			[ObjectiveCMessage("mainFrameDocument")]
			get
			{
				return this.MainFrame.Document;
			}
		}

		/// <summary>
		/// The address of the main frame's page: the base URL of loaded HTML, or nil before the first load.
		/// </summary>
		public new NSString MainFrameURL
		{
			[ObjectiveCMessage("mainFrameURL")]
			get
			{
				return this.MainFrame.URL;
			}
		}

		public new WebScriptObject WindowScriptObject
		{
			[ObjectiveCMessage("windowScriptObject")]
			get
			{
				return this.windowScriptObject ??= new WebScriptObject();
			}
		}

		#endregion

		#region Instance methods

		/// <summary>
		/// Runs no script: what the app evaluates (scrollIntoView) only changes what a browser draws. The
		/// result is an empty string, as for a script with no string result.
		/// </summary>
		[ObjectiveCMessage("stringByEvaluatingJavaScriptFromString:")]
		public new NSString StringByEvaluatingJavaScriptFromString(NSString script)
		{
			return string.Empty;
		}

		[ObjectiveCMessage("stopLoading:")]
		public new void StopLoading(Id sender)
		{
			this.MainFrame.StopLoading();
		}

		[ObjectiveCMessage("setFrameLoadDelegate:")]
		public void SetFrameLoadDelegate(Id anObject)
		{
			this.frameLoadDelegate = anObject;
		}

		[ObjectiveCMessage("setPolicyDelegate:")]
		public void SetPolicyDelegate(Id anObject)
		{
			this.policyDelegate = anObject;
		}

		/// <summary>
		/// Kept for the nib's connection; no page here runs a script that would ask it anything.
		/// </summary>
		[ObjectiveCMessage("setUIDelegate:")]
		public void SetUIDelegate(Id anObject)
		{
			this.uiDelegate = anObject;
		}

		/// <summary>
		/// The action of the page's buttons: the button's tag is the index of its element.
		/// </summary>
		[ObjectiveCMessage("performPageAction:")]
		public void PerformPageAction(NSControl sender)
		{
			var item = this.actions[sender.SendMessage<NSInteger>("tag")];
			if (item.Url == null)
			{
				this.WindowScriptObject.CallExternal(item.Name, item.Arguments);
				return;
			}

			// A link to another window asks the policy delegate, which may open it elsewhere (ignore) or
			// let the web view have it (use: here the link loads in this view, which has no other windows).
			var url = new NSURL((NSString)item.Url).Autorelease<NSURL>();
			var request = new NSURLRequest(url).Autorelease<NSURLRequest>();
			var listener = new WebPolicyDecisionListener(this.MainFrame, request).Autorelease<WebPolicyDecisionListener>();
			var actionInformation = NSMutableDictionary.Dictionary;
			actionInformation.SetObjectForKey(url, WebPolicyDelegate.OriginalURLKey);
			if (!this.Tell(this.policyDelegate, "webView:decidePolicyForNewWindowAction:request:newFrameName:decisionListener:", this, actionInformation, request, (NSString)item.Target, listener))
			{
				listener.Use();
			}
		}

		/// <summary>
		/// Sends the message to the delegate when it answers it; false when it does not.
		/// </summary>
		internal bool Tell(Id anObject, string selector, params object[] parameters)
		{
			if (anObject == null || !anObject.SendMessage<bool>("respondsToSelector:", ObjectiveCRuntime.Selector(selector)))
			{
				return false;
			}

			anObject.SendMessage(selector, parameters);
			return true;
		}

		internal void TellFrameLoadDelegate(string selector, params object[] parameters)
		{
			this.Tell(this.frameLoadDelegate, selector, parameters);
		}

		/// <summary>
		/// Shows the main frame's page anew, at the same scroll position: each line of text is a label, each
		/// clickable element a button, the buttons of one line side by side as far as they fit; longer text
		/// is broken into lines that fit the view.
		/// </summary>
		internal void ShowPage(IDocument document)
		{
			if (this.scrollView == null)
			{
				this.scrollView = Create<NSScrollView>("NSScrollView", this.Bounds);
				this.scrollView.SendMessage("setHasVerticalScroller:", true);
				this.scrollView.SendMessage("setBackgroundColor:", NSColor.NSColorClass.SendMessage<NSColor>("whiteColor"));
				this.scrollView.AutoresizingMask = NSAutoresizingMask.NSViewWidthSizable | NSAutoresizingMask.NSViewHeightSizable;
				this.AddSubview(this.scrollView);
				this.scrollView.Release();
			}

			this.actions.Clear();
			var width = (double)this.scrollView.SendMessage<NSSize>("contentSize").width;
			var page = new WebHTMLView(NSRect.NSMakeRect(0, 0, width, 0));
			double x = Margin, y = Margin, lineHeight = 0;
			foreach (var item in Page.Read(document))
			{
				NSControl control = item.IsButton ? this.CreateButton(item) : CreateLabel();
				var size = SetText(control, item.Text, width - 2 * Margin);
				if (x > Margin && (!item.IsButton || x + size.width > width - Margin))
				{
					x = Margin;
					y += lineHeight + Margin;
					lineHeight = 0;
				}

				control.Frame = NSRect.NSMakeRect(x, y, size.width, size.height);
				page.AddSubview(control);
				control.Release();
				lineHeight = Math.Max(lineHeight, size.height);
				x = item.IsButton ? x + size.width + Margin : width;
			}

			var visibleHeight = (double)this.scrollView.SendMessage<NSSize>("contentSize").height;
			page.SetFrameSize(new NSSize(width, Math.Max(y + lineHeight + Margin, visibleHeight)));

			// The old page lives on until the current event is done: this may run inside the action of one
			// of its buttons.
			var oldPage = this.scrollView.SendMessage<NSView>("documentView");
			var scrolled = oldPage == null ? NSPoint.NSZeroPoint : this.scrollView.SendMessage<NSView>("contentView").Bounds.origin;
			oldPage?.SendMessage("retain");
			oldPage?.Autorelease();
			this.scrollView.SendMessage("setDocumentView:", page);
			page.Release();
			page.SendMessage("scrollPoint:", scrolled);
		}

		private NSButton CreateButton(PageItem item)
		{
			var button = new NSButton(NSRect.NSZeroRect);
			button.SendMessage("setTarget:", this);
			button.SendMessage("setAction:", ObjectiveCRuntime.Selector("performPageAction:"));
			button.SendMessage("setTag:", (NSInteger)this.actions.Count);
			this.actions.Add(item);
			return button;
		}

		private static NSTextField CreateLabel()
		{
			var label = Create<NSTextField>("NSTextField", NSRect.NSZeroRect);
			label.SendMessage("setEditable:", false);
			label.SendMessage("setSelectable:", true);
			label.SendMessage("setBezeled:", false);
			label.SendMessage("setBordered:", false);
			label.SendMessage("setDrawsBackground:", false);
			return label;
		}

		/// <summary>
		/// Gives the control its text, broken into lines (word by word, in the control's font) when it is
		/// wider than the width, and answers the size the control then takes.
		/// </summary>
		private static NSSize SetText(NSControl control, string text, double width)
		{
			var cell = control.SendMessage<NSCell>("cell");
			cell.SendMessage("setTitle:", (NSString)text);
			var size = cell.SendMessage<NSSize>("cellSize");
			if (size.width > width)
			{
				var attributes = NSDictionary.NSDictionaryClass.SendMessage<NSDictionary>("dictionaryWithObject:forKey:", cell.Font, (NSString)"NSFont");
				Func<string, double> measure = line => ((NSString)line).SendMessage<NSSize>("sizeWithAttributes:", attributes).width;
				var lineWidth = width - (size.width - measure(text));
				var lines = new List<string>();
				foreach (var word in text.Split(' '))
				{
					if (lines.Count > 0 && measure(lines[^1] + " " + word) <= lineWidth)
					{
						lines[^1] += " " + word;
					}
					else
					{
						lines.Add(word);
					}
				}

				cell.SendMessage("setTitle:", (NSString)string.Join("\n", lines));
				size = cell.SendMessage<NSSize>("cellSize");
				size.width = Math.Min(size.width, width);
			}

			return size;
		}

		private static T Create<T>(string className, NSRect frame)
		{
			return Class.Get(className).SendMessage<Id>("alloc").SendMessage<T>("initWithFrame:", frame);
		}

		#endregion
	}

	/// <summary>
	/// The page inside the web view's scroll view: flipped, so the page runs from the top.
	/// </summary>
	[ObjectiveCClass("WebHTMLView")]
	public class WebHTMLView : NSView
	{
		public WebHTMLView(IntPtr value) : base(value)
		{
		}

		public WebHTMLView(NSRect frameRect) : base(frameRect)
		{
		}

		[ObjectiveCMessage("isFlipped")]
		public bool IsFlipped()
		{
			return true;
		}
	}
}
