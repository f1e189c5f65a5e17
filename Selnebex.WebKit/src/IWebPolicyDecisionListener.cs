using Selnebex;

namespace Selnebex.WebKit
{
	/// <summary>
	/// Defines the WebPolicyDecisionListener protocol: the web view waits for the policy delegate to
	/// answer use or ignore.
	/// </summary>
	public interface IWebPolicyDecisionListener : IManagedWrapper
	{
		[ObjectiveCMessage("use")]
		void Use();

		[ObjectiveCMessage("ignore")]
		void Ignore();
	}
}
