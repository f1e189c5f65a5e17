// Stands in for the WebKit framework on this host: the web view's main frame, which loads a page (HTML given to
// it, or an http(s) address fetched with a plain GET), parses it with AngleSharp and tells the frame load delegate.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using AngleSharp.Html.Parser;
using Selnebex;
using Selnebex.Foundation;

namespace WebKit
{
	/// <summary>
	/// The frame of a web view: holds the page it loaded and its address. After each load the frame load
	/// delegate gets webView:didFinishLoadForFrame:, and webView:didFailProvisionalLoadWithError:forFrame:
	/// when a request gets no answer. A new load or stopLoading: drops a request still on its way.
	/// </summary>
	[ObjectiveCClass("WebFrame")]
	public class WebFrame : Selnebex.WebKit.WebFrame
	{
		private static readonly HttpClient Http = new HttpClient();

		private readonly WebView webView;

		private readonly ConcurrentQueue<Action> arrived = new ConcurrentQueue<Action>();

		private AngleSharp.Dom.IDocument document;

		private string url;

		private int loads;

		#region Constructors

		public WebFrame(IntPtr value) : base(value)
		{
		}

		internal WebFrame(WebView webView) : base()
		{
			this.webView = webView;
		}

		#endregion

		#region Instance properties

		internal DOMDocument Document
		{
			get
			{
				return this.document == null ? null : new DOMDocument(this, this.document).Autorelease<DOMDocument>();
			}
		}

		internal NSString URL
		{
			get
			{
				return this.url;
			}
		}

		#endregion

		#region Instance methods

		[ObjectiveCMessage("loadHTMLString:baseURL:")]
		public new void LoadHTMLStringBaseURL(NSString str, NSURL URL)
		{
			this.loads++;
			this.Show(str, URL == null ? "about:blank" : URL.AbsoluteString);
		}

		/// <summary>
		/// Fetches the page in the background; it is shown on the main thread when it arrives. An answer of
		/// any HTTP status is a page, as in a browser; only a request that gets none fails.
		/// </summary>
		[ObjectiveCMessage("loadRequest:")]
		public new void LoadRequest(NSURLRequest request)
		{
			var load = ++this.loads;
			string address = request.URL.AbsoluteString;
			Task.Run(async () =>
			{
				Action done;
				try
				{
					using (var response = await Http.GetAsync(address))
					{
						var html = await response.Content.ReadAsStringAsync();
						done = () => this.Show(html, address);
					}
				}
				catch (Exception e)
				{
					done = () => this.Fail(e.Message);
				}

				this.arrived.Enqueue(() =>
				{
					if (load == this.loads)
					{
						done();
					}
				});
				var pool = new NSAutoreleasePool();
				this.PerformSelectorOnMainThreadWithObjectWaitUntilDone(ObjectiveCRuntime.Selector("finishArrivedLoads:"), null, false);
				pool.SendMessage("drain");
			});
		}

		[ObjectiveCMessage("finishArrivedLoads:")]
		public void FinishArrivedLoads(Id unused)
		{
			while (this.arrived.TryDequeue(out var done))
			{
				done();
			}
		}

		internal void StopLoading()
		{
			this.loads++;
		}

		/// <summary>
		/// Shows the page again after its document changed.
		/// </summary>
		internal void Redraw()
		{
			this.webView.ShowPage(this.document);
		}

		private void Show(string html, string address)
		{
			this.document = new HtmlParser().ParseDocument(html ?? string.Empty);
			this.url = address;
			this.Redraw();
			this.webView.TellFrameLoadDelegate("webView:didFinishLoadForFrame:", this.webView, this);
		}

		private void Fail(string message)
		{
			var userInfo = NSMutableDictionary.Dictionary;
			userInfo.SetObjectForKey((NSString)message, ObjectiveCRuntime.GetExtern<NSString>("Foundation", "NSLocalizedDescriptionKey"));
			var error = NSError.NSErrorClass.SendMessage<NSError>("errorWithDomain:code:userInfo:", (NSString)"NSURLErrorDomain", (NSInteger)(-1), userInfo);
			this.webView.TellFrameLoadDelegate("webView:didFailProvisionalLoadWithError:forFrame:", this.webView, error, this);
		}

		#endregion
	}
}
