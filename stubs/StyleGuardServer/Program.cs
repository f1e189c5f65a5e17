// Starts the StyleGuard server stand-in (see CollectionServer): dotnet run --project stubs/StyleGuardServer -- <packages folder> [url]
// The url defaults to the app's setting, StyleGuardSystem.ServerUrl.
using System;
using System.IO;
using System.Threading;
using PrivoLix.StyleGuard.Core;

namespace StyleGuardServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !Directory.Exists(args[0]))
			{
				Console.Error.WriteLine("Usage: StyleGuardServer <packages folder> [url]");
				return 2;
			}
			string url = args.Length > 1 ? args[1] : StyleGuardSystem.ServerUrl;
			using (CollectionServer server = new CollectionServer(args[0], url))
			{
				server.Start();
				Console.WriteLine("StyleGuard server at {0}, offering the packages of {1}", url, Path.GetFullPath(args[0]));
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
