using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Mirrors the Objective-C WKWebViewConfiguration.
	/// </summary>
	/// <remarks><para>
	/// Header Files Declaring Interface: WebKit/WKWebViewConfiguration.h
	/// </para>
	/// </remarks>
	[ObjectiveCClass]
	public class WKWebViewConfiguration : NSObject
	{
		/// <summary>
		/// Resolved once when the type is first used, for class-level messages.
		/// </summary>
		public static readonly Class WKWebViewConfigurationClass = Class.Get(typeof(WKWebViewConfiguration));

		#region Constructors
		/// <summary>
		/// Constructor for C#.
		/// </summary>
		public WKWebViewConfiguration() {}

		/// <summary>
		/// Default Constructor from native.
		/// </summary>
		public WKWebViewConfiguration(nint nativePointer) : base(nativePointer) {}

		/// <summary>
		/// Default Constructor from native initWithCoder:.
		/// </summary>
		public WKWebViewConfiguration(NSCoder decoder) : base("initWithCoder:", decoder) {}
		#endregion

		#region Instance properties
		/// <summary>
		/// Wraps the property: preferences.
		/// </summary>
		public WKPreferences Preferences 
		{
			get
			{
				return this.SendMessage<WKPreferences>("preferences");
			}
			set
			{
				this.SendMessage("setPreferences:", value);
			}
		}

		/// <summary>
		/// Wraps the property: processPool.
		/// </summary>
		public WKProcessPool ProcessPool 
		{
			get
			{
				return this.SendMessage<WKProcessPool>("processPool");
			}
			set
			{
				this.SendMessage("setProcessPool:", value);
			}
		}

		/// <summary>
		/// Wraps the property: userContentController.
		/// </summary>
		public WKUserContentController UserContentController 
		{
			get
			{
				return this.SendMessage<WKUserContentController>("userContentController");
			}
			set
			{
				this.SendMessage("setUserContentController:", value);
			}
		}

		/// <summary>
		/// Wraps the property: websiteDataStore.
		/// </summary>
		public WKWebsiteDataStore WebsiteDataStore 
		{
			get
			{
				return this.SendMessage<WKWebsiteDataStore>("websiteDataStore");
			}
			set
			{
				this.SendMessage("setWebsiteDataStore:", value);
			}
		}

		/// <summary>
		/// Wraps the property: suppressesIncrementalRendering.
		/// </summary>
		public bool SuppressesIncrementalRendering 
		{
			get
			{
				return this.SendMessage<bool>("suppressesIncrementalRendering");
			}
			set
			{
				this.SendMessage("setSuppressesIncrementalRendering:", value);
			}
		}

		/// <summary>
		/// Wraps the property: defaultWebpagePreferences.
		/// </summary>
		public WKWebpagePreferences DefaultWebpagePreferences 
		{
			get
			{
				return this.SendMessage<WKWebpagePreferences>("defaultWebpagePreferences");
			}
			set
			{
				this.SendMessage("setDefaultWebpagePreferences:", value);
			}
		}

		/// <summary>
		/// Wraps the property: limitsNavigationsToAppBoundDomains.
		/// </summary>
		public bool LimitsNavigationsToAppBoundDomains 
		{
			get
			{
				return this.SendMessage<bool>("limitsNavigationsToAppBoundDomains");
			}
			set
			{
				this.SendMessage("setLimitsNavigationsToAppBoundDomains:", value);
			}
		}

		#endregion

		#region Others
		/// <summary>
		/// Shortcut to a new autoreleased configuration
		/// </summary>
		public static WKWebViewConfiguration Configuration
		{
			get
			{
				// The caller receives an autoreleased instance and does not own it; to keep it
				// beyond the current autorelease pool it must retain it, or hand it to a view
				// initializer that does.
				return new WKWebViewConfiguration().Autorelease<WKWebViewConfiguration>();

			}
		}
		#endregion
	}
	
}
