/*
 * A managed Objective-C class is both the web view's frame load delegate and the page's
 * window.external. After each load it sets itself as external, and it tells WebKit which selectors
 * scripts may call and under what names. The test loads HTML and clicks the buttons it finds in
 * the web view's subview tree. It records what the host hears, then replaces the body's HTML and
 * clicks again.
 */
using Selnebex;
using Selnebex.AppKit;
using Selnebex.Foundation;
using Selnebex.WebKit;
using Xunit;

namespace WebKit.Tests;

/// <summary>
/// What a page calls on window.external and what the web view's frame load delegate hears, as StyleGuard's
/// AppDelegate does it: it names its selectors for script and sets itself as external after each load.
/// </summary>
[ObjectiveCClass("WebKitTestsPageHost")]
public class PageHost : NSObject
{
	/// <summary>
	/// Events in the order they arrive, compared whole by the test.
	/// </summary>
	public readonly List<string> Heard = new();

	public PageHost()
	{
	}

	public PageHost(IntPtr value) : base(value)
	{
	}

	/// <summary>
	/// Static, so it answers as a class method. Only PickRow: is open to script, so the Forget
	/// button's call records nothing.
	/// </summary>
	[ObjectiveCMessage("isSelectorExcludedFromWebScript:")]
	public static bool IsSelectorExcludedFromWebScript(IntPtr aSelector)
	{
		return ObjectiveCRuntime.Selector(aSelector) != "PickRow:";
	}

	[ObjectiveCMessage("webScriptNameForSelector:")]
	public static NSString WebScriptNameForSelector(IntPtr aSelector)
	{
		var name = ObjectiveCRuntime.Selector(aSelector);
		// PickRow: is shown to script as SelectRow; other selectors lose their colons, so Forget:
		// would be Forget.
		return name == "PickRow:" ? "SelectRow" : name.Replace(":", "");
	}

	[ObjectiveCMessage("PickRow:")]
	public void PickRow(NSString row)
	{
		Heard.Add("row " + row);
	}

	[ObjectiveCMessage("Forget:")]
	public void Forget(NSString row)
	{
		Heard.Add("forgot " + row);
	}

	[ObjectiveCMessage("webView:didFinishLoadForFrame:")]
	public void WebViewDidFinishLoadForFrame(Selnebex.WebKit.WebView sender, Selnebex.WebKit.WebFrame frame)
	{
		// Set on every finished load, so the page loaded next has the host as window.external.
		sender.WindowScriptObject.SetValueForKey(this, (NSString)"external");
		// The title comes from the page's title element, so the first load records "loaded
		// Matches".
		Heard.Add("loaded " + sender.MainFrameDocument.Title);
	}
}

public class WebViewTests : IDisposable
{
	/// <summary>
	/// Runs once for all tests in this class: frameworks are loaded, then the runtime started, then
	/// the application.
	/// </summary>
	private static readonly Lazy<bool> _started = new(() =>
	{
		ObjectiveCRuntime.LoadFramework("AppKit");
		ObjectiveCRuntime.LoadFramework("WebKit");
		ObjectiveCRuntime.Initialize(null);
		NSApplication.Bootstrap();
		return true;
	});

	private readonly Id _pool;

	public WebViewTests()
	{
		_ = _started.Value;
		_pool = Class.Get("NSAutoreleasePool").SendMessage<Id>("new");
	}

	public void Dispose()
	{
		_pool.SendMessage("drain");
	}

	[Fact]
	public void AClickCallsTheExternalObjectAndInnerHtmlReplacesThePage()
	{
		var host = new PageHost();
		var webView = Class.Get("WebView").SendMessage<Id>("alloc").SendMessage<Selnebex.WebKit.WebView>("initWithFrame:", NSRect.NSMakeRect(0, 0, 300, 400));
		// The delegate is set before loading, so the load's finish reaches the host.
		webView.SendMessage("setFrameLoadDelegate:", host);

		webView.MainFrame.LoadHTMLStringBaseURL("<html><head><title>Matches</title></head><body><p>Two matches</p>"
			+ "<div onclick='window.external.SelectRow(\"1\");'>first <b>match</b></div>"
			+ "<input type='button' value='Hidden' style='display:none' onclick='window.external.SelectRow(\"2\");' />"
			+ "<input type='button' value='Forget' onclick='window.external.Forget(\"1\");' /></body></html>", NSURL.FileURLWithPath("/tmp"));
		// The div with bold text shows as a button titled "first match"; its click calls
		// SelectRow("1"), which reaches PickRow:.
		Click(webView, "first match");
		// Forget: is excluded from script, so this click adds nothing to Heard.
		Click(webView, "Forget");

		Assert.Equal(new[] { "loaded Matches", "row 1" }, host.Heard);
		Assert.DoesNotContain("Hidden", Titles(webView));
		Assert.Equal("file:///tmp/", (string)webView.MainFrameURL);

		// The %22 in the link's URL are encoded quotes, so the call is SelectRow("next"); the
		// image's alt gives the button its title "Next".
		webView.MainFrameDocument.Body.InnerHTML = "<a href='javascript:window.external.SelectRow(%22next%22)'><img alt='Next' /></a>";
		Click(webView, "Next");

		Assert.Equal("row next", host.Heard[^1]);
		Assert.Equal(new[] { "Next" }, Titles(webView));
		webView.Release();
	}

	private static void Click(NSView webView, string title)
	{
		// Single throws unless exactly one button has the title.
		var button = Buttons(webView).Single(b => (string)b.SendMessage<NSString>("title") == title);
		button.SendMessage("performClick:", button);
	}

	private static IEnumerable<string> Titles(NSView webView)
	{
		// ToList walks the view tree now, not later when the result is read.
		return Buttons(webView).Select(b => (string)b.SendMessage<NSString>("title")).ToList();
	}

	/// <summary>
	/// Depth first: each subview is tested for NSButton and then searched itself, so buttons nested
	/// at any depth are found.
	/// </summary>
	private static IEnumerable<NSButton> Buttons(NSView view)
	{
		var subviews = view.SendMessage<NSArray>("subviews");
		for (ulong i = 0; i < subviews.Count; i++)
		{
			var subview = subviews[i].CastTo<NSView>();
			if (subview.SendMessage<bool>("isKindOfClass:", NSButton.NSButtonClass))
			{
				yield return subview.CastTo<NSButton>();
			}

			foreach (var button in Buttons(subview))
			{
				yield return button;
			}
		}
	}
}
