// Starts the Microsoft Word stand-in (see Word) before StyleGuard: dotnet run --project stubs/WordStandIn -- [<document.txt>]
// Without a document, Word runs with no document open. Ctrl+C stops it, and StyleGuard then finds no Word running.
using System;
using System.IO;
using System.Threading;

namespace WordStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length > 1 || (args.Length == 1 && !File.Exists(args[0])))
			{
				Console.Error.WriteLine("Usage: WordStandIn [<document.txt>]");
				return 2;
			}
			using (ManualResetEventSlim stop = new ManualResetEventSlim())
			using (Word word = new Word(args.Length == 1 ? args[0] : null, Word.SocketPath))
			{
				Console.CancelKeyPress += (sender, e) =>
				{
					e.Cancel = true;
					stop.Set();
				};
				word.Start();
				Console.WriteLine("Microsoft Word stand-in at {0}, {1}", Word.SocketPath,
					args.Length == 1 ? "document " + Path.GetFullPath(args[0]) : "no document open");
				stop.Wait();
			}
			return 0;
		}
	}
}
