using Selnebex;
namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines options when decomissioning an WebView instance.
	/// </summary>
	public class WKWebViewDecomissionOptions
	{ 
		/// <summary>
		/// Created lazily with no locking; on a race two instances can be made, which is harmless
		/// because each holds the same default values.
		/// </summary>
		private static WKWebViewDecomissionOptions m_all;
		private static WKWebViewDecomissionOptions m_allButDoNotReleaseDelegates;
	
		/// <summary>
		/// Every flag keeps its default of true.
		/// </summary>
		public static WKWebViewDecomissionOptions All 
		{
			get {
				if (m_all == null) {
					m_all = new WKWebViewDecomissionOptions();
				}
				return m_all;
			}
		}

		public static WKWebViewDecomissionOptions AllButDoNotReleaseDelegates 
		{
			get {
				if (m_allButDoNotReleaseDelegates == null) {
					// Only the two release flags are cleared; both delegates are still nulled,
					// scripts are removed and loading is stopped.
					m_allButDoNotReleaseDelegates = new WKWebViewDecomissionOptions () {
						ReleaseNavigationDelegate = false,
						ReleaseUIDelegate = false
					};
				}
				return m_allButDoNotReleaseDelegates;
			}
		}

		/// <summary>
		/// Determines if the UIDelegate will be released. 
		/// Defaults to true.
		/// </summary>
		public bool ReleaseUIDelegate {get; set;} = true;

		/// <summary>
		/// Determines if the UIDelegate will be set to null. 
		/// Defaults to true.
		/// </summary>
		public bool NullifyUIDelegate {get; set;} = true;

		/// <summary>
		/// Determines if the NavigationDelegate will be released. 
		/// Defaults to true.
		/// </summary>
		public bool ReleaseNavigationDelegate {get; set;} = true;

		/// <summary>
		/// Determines if the NavigationDelegate will be set to null. 
		/// Defaults to true.
		/// </summary>
		public bool NullifyNavigationDelegate {get; set;} = true;

		/// <summary>
		/// Determines if the loading will be stopped. 
		/// Defaults to true.
		/// </summary>
		public bool StopLoading {get; set;} = true;

		/// <summary>
		/// Determines if the user scripts will be removed. 
		/// Defaults to true.
		/// </summary>
		public bool RemoveUserScripts {get; set;} = true;
	}
}
