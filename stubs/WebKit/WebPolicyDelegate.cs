// Stands in for the WebKit framework on this host: what a web view hands its policy delegate, the key of the action
// information it exports, and the listener that waits for the decision.
using System;
using System.Runtime.InteropServices;
using Selnebex;
using Selnebex.Foundation;
using Selnebex.WebKit;

namespace WebKit
{
	/// <summary>
	/// The constants of the policy delegate's action information, exported as WebKit exports them:
	/// ObjectiveCRuntime.GetExtern("WebKit", name) reads the object at the field's address.
	/// </summary>
	public static class WebPolicyDelegate
	{
		internal static readonly NSString OriginalURLKey = ((NSString)"WebActionOriginalURLKey").Retain<NSString>();

		public static readonly IntPtr WebActionOriginalURLKey = Export(OriginalURLKey);

		private static IntPtr Export(Id value)
		{
			var symbol = Marshal.AllocHGlobal(IntPtr.Size);
			Marshal.WriteIntPtr(symbol, value.NativePointer);
			return symbol;
		}
	}

	/// <summary>
	/// Waits for the policy delegate's decision on a link that would open a new window: ignore leaves it,
	/// use loads it in the frame.
	/// </summary>
	[ObjectiveCClass("WebPolicyDecisionListener")]
	public class WebPolicyDecisionListener : NSObject, IWebPolicyDecisionListener
	{
		private readonly WebFrame frame;

		private readonly NSURLRequest request;

		public WebPolicyDecisionListener(IntPtr value) : base(value)
		{
		}

		internal WebPolicyDecisionListener(WebFrame frame, NSURLRequest request) : base()
		{
			this.frame = frame;
			this.request = request;
		}

		[ObjectiveCMessage("use")]
		public void Use()
		{
			this.frame.LoadRequest(this.request);
		}

		[ObjectiveCMessage("ignore")]
		public void Ignore()
		{
		}
	}
}
