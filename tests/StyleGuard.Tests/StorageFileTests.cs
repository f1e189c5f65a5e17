using System.Diagnostics;
using System.Text;
using Selnebex;
using Selnebex.Foundation;
using Xunit;

namespace StyleGuard.Tests;

public class StorageFileTests : AppTest
{
    /// <summary>
    /// The program, started over a storage file holding a disabled collection, is closed with its close button: the file
    /// it leaves holds that switch and the data folder the app stored while it ran, for the next start to read.
    /// </summary>
    [Fact]
    public void SettingsAreWrittenWhenTheAppQuits()
    {
        string home = Directory.CreateTempSubdirectory("sgstore-").FullName;
        try
        {
            string storageFile = Path.Combine(Directory.CreateDirectory(Path.Combine(home, "StyleGuard")).FullName, "DataStore.xml");
            File.WriteAllText(storageFile, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<root><node key=\"StyleGuard.c1.Enabled\" value=\"False\"></node></root>", Encoding.Unicode);
            var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "StyleGuard")) { RedirectStandardOutput = true };
            start.Environment["XDG_DATA_HOME"] = home;
            start.Environment["STYLEGUARD_WORD_SOCKET"] = Path.Combine(home, "no-word.sock");
            using var app = Process.Start(start)!;
            string line;
            while ((line = app.StandardOutput.ReadLine()) != null && !line.Contains("TimerFired"))
            {
            }
            _ = app.StandardOutput.ReadToEndAsync();
            // The running app answers by its name on GNUstep's local port name server; the click is made in its own
            // run loop, as a user's would be.
            Id running = Class.Get("NSConnection").SendMessage<Id>("rootProxyForConnectionWithRegisteredName:host:usingNameServer:",
                new NSString("StyleGuard"), new NSString(""), Class.Get("NSMessagePortNameServer").SendMessage<Id>("sharedInstance"));
            running.SendMessage<Id>("valueForKey:", new NSString("btnClose"))
                .SendMessage("performSelector:withObject:afterDelay:", ObjectiveCRuntime.Selector("performClick:"), null, 0.0);
            bool exited = app.WaitForExit(30_000);
            if (!exited)
            {
                app.Kill();
            }

            Assert.True(exited && app.ExitCode == 0);
            string stored = File.ReadAllText(storageFile, Encoding.Unicode);
            Assert.Contains("<node key=\"StyleGuard.c1.Enabled\" value=\"False\">", stored);
            Assert.Contains($"<node key=\"DataPath\" value=\"{Path.Combine(home, "StyleGuard", "Data")}\">", stored);
        }
        finally
        {
            Directory.Delete(home, true);
        }
    }
}
