using System.Diagnostics;
using WordStandIn;
using Xunit;

namespace StyleGuard.Tests;

/// <summary>
/// The app's Word calls against the Word stand-in. AppDelegate runs AppleScript only on GNUstep's main thread, which is
/// the process's first thread, and the test runner keeps that one for itself: so the app's side runs in this assembly
/// started as a program (MainThreadProgram), while the stand-in answers here.
/// </summary>
public class WordStandInTests : AppTest
{
    /// <summary>
    /// The app reads all paragraphs (Word's offsets, each paragraph's mark counted, the empty one left out but counted),
    /// applies a suggestion by replacing a range's text, and reads them again: the paragraphs after it have moved, and
    /// the file holds the new text.
    /// </summary>
    [Fact]
    public void AppReadsParagraphsAndReplacesARange()
    {
        string folder = Directory.CreateTempSubdirectory("sgword-").FullName;
        try
        {
            string file = Path.Combine(folder, "Letter.txt");
            File.WriteAllText(file, "Dear team,\nPlease utilize the form.\n\nThanks.\n");
            string socket = Path.Combine(folder, "word.sock");
            string reads;
            using (var word = new Word(file, socket))
            {
                word.Start();
                reads = OnMainThread(nameof(ReadReplaceRead), socket);
            }

            Assert.Equal("1,0,11,Dear team,;2,11,36,Please utilize the form.;4,37,45,Thanks."
                + " | 1,0,11,Dear team,;2,11,32,Please use the form.;4,33,41,Thanks.", reads);
            Assert.Equal("Dear team,\nPlease use the form.\n\nThanks.\n", File.ReadAllText(file));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>The app's side: all paragraphs read, the suggestion for "utilize" applied where it was found, all read again.</summary>
    public static string ReadReplaceRead()
    {
        var app = new AppDelegate();
        IList<ScriptHelper.WordParagraph> before = ScriptHelper.GetParaTextFromWord(app);
        int start = before[1].s + before[1].t.IndexOf("utilize");
        ScriptHelper.UpdateTextInWord(app, start, start + "utilize".Length, "use");
        IList<ScriptHelper.WordParagraph> after = ScriptHelper.GetParaTextFromWord(app);
        return string.Join(" | ", new[] { before, after }.Select(paras => string.Join(";", paras.Select(p => $"{p.n},{p.s},{p.e},{p.t}"))));
    }

    /// <summary>The app bookmarks a match's range, and Word then selects that range by the bookmark's name.</summary>
    [Fact]
    public void AppBookmarksARange()
    {
        string folder = Directory.CreateTempSubdirectory("sgword-").FullName;
        try
        {
            string socket = Path.Combine(folder, "word.sock");
            File.WriteAllText(Path.Combine(folder, "Letter.txt"), "Please utilize the form.\n");
            using var word = new Word(Path.Combine(folder, "Letter.txt"), socket);
            word.Start();
            OnMainThread(nameof(Bookmark), socket);
            Assert.Null(word.Answer("if (exists active document) then select bookmark \"SG_1\" of active document end if")["error"]);
            Assert.Equal(7L, (long)word.Answer("if (exists active document) then selection start of selection of active window end if")["result"]!["long"]!);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>The app's side: "utilize" bookmarked as a match is.</summary>
    public static string Bookmark()
    {
        ScriptHelper.addBookmarkToWord(new AppDelegate(), "SG_1", 7, "utilize".Length);
        return string.Empty;
    }

    /// <summary>Runs a static method of this class in MainThreadProgram, the app's Word at the socket; its last line printed.</summary>
    private static string OnMainThread(string method, string socket)
    {
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(typeof(MainThreadProgram).Assembly.Location);
        start.ArgumentList.Add(method);
        start.Environment["STYLEGUARD_WORD_SOCKET"] = socket;
        using var program = Process.Start(start)!;
        Task<string> output = program.StandardOutput.ReadToEndAsync();
        bool exited = program.WaitForExit(60_000);
        if (!exited)
        {
            program.Kill();
        }
        Assert.True(exited && program.ExitCode == 0, output.Result);
        return output.Result.TrimEnd().Split('\n')[^1];
    }
}

/// <summary>
/// This assembly started as a program (dotnet StyleGuard.Tests.dll Method): runs the named static method of
/// WordStandInTests on the process's first thread, GNUstep's main thread, with the bridge started as for a test, and
/// prints what it returns.
/// </summary>
public static class MainThreadProgram
{
    public static void Main(string[] args)
    {
        using (new WordStandInTests())
        {
            Console.WriteLine(typeof(WordStandInTests).GetMethod(args[0])!.Invoke(null, null));
        }
    }
}
