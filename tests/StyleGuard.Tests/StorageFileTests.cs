using System.Diagnostics;
using System.Text;
using Xunit;

namespace StyleGuard.Tests;

public class StorageFileTests
{
    /// <summary>
    /// The program, started over a storage file holding a disabled collection, is told to quit: the file it leaves holds
    /// that switch and the data folder the app stored while it ran, for the next start to read.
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
            Process.Start("kill", ["-TERM", app.Id.ToString()])!.WaitForExit();
            _ = app.StandardOutput.ReadToEndAsync();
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
