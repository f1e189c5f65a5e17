using System;
using System.Diagnostics;

namespace FTMDotNetServices
{
	/// <summary>
	/// Logging tools.
	/// </summary>
	public class DNSLogger
	{
		public DNSLogger ()
		{
		}

		public static void Log (string message)
		{
#if LOGGING_ENABLE
			try {
				Console.WriteLine(message);
			} catch (Exception ex) {
				Debug.WriteLine ("DNSLogger.Log failed with exception : " + ex.Message);
			}
#endif
		}

		public static void Log (string message, params object[] args)
		{
#if LOGGING_ENABLE
			try {
				Console.WriteLine(string.Format(message,args));
			} catch (Exception ex) {
				Debug.WriteLine ("DNSLogger.Log failed with exception : " + ex.Message);
			}
#endif
		}
	}
}
