using Selnebex;
using Selnebex.Foundation;

namespace Selnebex.WebKit
{
	/// <summary>
	/// The keys of the action information a web view hands its policy delegate.
	/// </summary>
	public static class WebPolicyDelegate
	{
		/// <summary>
		/// The key of the URL the action started from, exported by WebKit.
		/// </summary>
		public static NSString WebActionOriginalURLKey
		{
			get
			{
				return ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WebActionOriginalURLKey");
			}
		}
	}
}
