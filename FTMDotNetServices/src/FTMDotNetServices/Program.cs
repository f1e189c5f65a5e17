using Selnebex;
using Selnebex.Foundation;

namespace FTMDotNetServices
{
	class Program
	{
		/// <summary>
		/// Loads Foundation before initializing the runtime so Selnebex can bind the bridged classes
		/// to their Objective-C counterparts.
		/// </summary>
		static void Main (string[] args)
		{
			ObjectiveCRuntime.LoadFramework ("Foundation");
			ObjectiveCRuntime.Initialize (null);
		}
	}
}
