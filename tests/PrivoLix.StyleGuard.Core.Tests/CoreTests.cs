/*
 * Exercises the StyleGuard core from start to finish. Install writes zip packages into
 * StyleGuardSystem.StylesPath, Init loads them with an in-memory IStore, and the tests check the
 * loaded collections, text analysis, saved settings, HTML output and licence handling. Init has to
 * follow Install for a package to be seen. Changes to which rules apply are followed by
 * BuildSearchDictionary or RemoveStyleEntry before analysing again. In these tests a package is
 * activated when it carries an unexpired licence entry and the store holds a key under its file
 * name.
 */
using System.Security.Cryptography;
using Ionic.Zip;
using PrivoLix.StyleGuard.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrivoLix.StyleGuard.Core.Tests;

// The core keeps its state in static classes, so every test starts from its own data and temp folders and Init.
public class CoreTests : IDisposable {
    /// <summary>
    /// The same id appears in the dictionary and in every licence entry that Install writes.
    /// </summary>
    private const string CollectionId = "5b0f3a52-8d1e-4c57-9a43-2f1c0d6e7a11";
    /// <summary>
    /// "We " is 3 characters, so "utilize" starts at 3. Adding 7 for "utilize" and 5 for " the "
    /// puts "internet" at 15.
    /// </summary>
    private const string Paragraph = "We utilize the internet daily, and the Internet data is large. Utilizer is no match.";

    /// <summary>
    /// Three styles: two with a suggestion and a category, and an informational rule with neither,
    /// which stays out until ShowInformational is set. Their importances are 2, 1 and 1, and the
    /// Importance check in the settings test relies on that.
    /// </summary>
    private const string Dictionary = $"""
        <?xml version="1.0" encoding="utf-8"?>
        <Styles id="{CollectionId}" name="Plain Words" version="1.2" author="Ann Author" logo="logo.png" price="9.5" license="365" purchaseurl="http://localhost/buy">
          <Description>Short words for plain writing.</Description>
          <Style name="utilize" sourceid="PW-1" importance="2" category="PossibleMisuse">
            <Description>Prefer "use" to "utilize".</Description>
            <Rule id="11111111-0000-0000-0000-000000000001" match="utilize" suggestion="use">
              <AdditionalDescription>Short words read faster.</AdditionalDescription>
            </Rule>
          </Style>
          <Style name="Internet" sourceid="PW-2" importance="1" category="Spelling">
            <Description>Capitalise Internet.</Description>
            <Rule id="11111111-0000-0000-0000-000000000002" match="internet" suggestion="Internet" />
          </Style>
          <Style name="data is" sourceid="PW-3" importance="1">
            <Description>Data may be plural.</Description>
            <Rule id="11111111-0000-0000-0000-000000000003" match="data is" informational="true" />
          </Style>
        </Styles>
        """;

    private static readonly string SystemTemp = Path.GetTempPath();
    /// <summary>
    /// A fresh folder for each test instance, under the system temp path. That path is read once,
    /// before any constructor points TMPDIR into a test folder.
    /// </summary>
    private readonly string _root = Directory.CreateDirectory(Path.Combine(SystemTemp, "sgcore-" + Guid.NewGuid())).FullName;
    private readonly MemoryStore _store = new();

    public CoreTests() {
        // The data home, the temp folder and the server URL are set per test before any Init.
        // ShowInformational is static, so it is reset because tests change it.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", _root);
        Environment.SetEnvironmentVariable("TMPDIR", _root);
        Environment.SetEnvironmentVariable(StyleGuardSystem.ServerUrlSetting, "http://localhost:5123/");
        UserSettings.ShowInformational = false;
    }

    public void Dispose() => Directory.Delete(_root, true);

    private sealed class MemoryStore : IStore {
        public readonly Dictionary<string, string> Values = new();
        /// <summary>
        /// A missing name gives null, as for a store that has never saved anything.
        /// </summary>
        public string GetStoredValue(string name) => Values.GetValueOrDefault(name);
        public void StoreValue(string name, string value) => Values[name] = value;
    }

    // Writes a package as the publisher ships it; a licence element marks it activated for this store.
    private string Install(string fileName, string dictionary, DateTime? licensedUntil = null) {
        Directory.CreateDirectory(StyleGuardSystem.StylesPath);
        var path = Path.Combine(StyleGuardSystem.StylesPath, fileName);
        using var zip = new ZipFile();
        // A null dictionary leaves the entry out, giving a package without dictionary.xml.
        if (dictionary != null) zip.AddEntry("dictionary.xml", dictionary);
        zip.AddEntry("logo.png", new byte[] { 1, 2, 3 });
        if (licensedUntil is DateTime until) {
            // The expiry is written in round-trip "o" form. The value stored under the package's
            // file name is the key this store has for it.
            zip.AddEntry("license.xml", $"<License id=\"{CollectionId}\" key=\"KEY-7\" expires=\"{until:o}\" />");
            _store.StoreValue(fileName, "key-7");
        }
        zip.Save(path);
        return path;
    }

    private StyleCollection InitWithActivatedPackage() {
        // The package is licensed for 30 more days and its key is stored, so it loads activated
        // and enabled.
        Install("plain.styleguard", Dictionary, DateTime.UtcNow.AddDays(30));
        StyleGuardSystem.Init("api-key", _store, null, true);
        ProcessDocument.BuildSearchDictionary();
        // Exactly one collection must be loaded, and it is returned for the test to inspect.
        return Assert.Single(UserSettings.AllUserStyleCollections);
    }

    [Fact]
    public void InstalledPackageLoadsWithItsStylesAndRules() {
        var sc = InitWithActivatedPackage();

        Assert.Equal(Guid.Parse(CollectionId), sc.ID);
        Assert.Equal(("Plain Words", "1.2", "Ann Author", "plain.styleguard"), (sc.Name, sc.Version, sc.Author, sc.FileName));
        Assert.Equal((365, 9.5m), (sc.LicenseLengthInDays, sc.Price));
        Assert.Equal("KEY-7", sc.ActivationParameter);
        Assert.True(sc.Activated && sc.Enabled);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(sc.LogoFileRuntime));
        Assert.Equal(new[] { "utilize", "Internet", "data is" }, sc.AllStyles.Select(s => s.Name));
        var utilize = sc.AllStyles.First();
        Assert.Equal(("PW-1", 2, RuleCategory.PossibleMisuse), (utilize.SourceID, utilize.Importance, utilize.Category));
        // The description comes back HTML-encoded, with each quote as &quot;.
        Assert.Equal("Prefer &quot;use&quot; to &quot;utilize&quot;.", utilize.FormattedDescription);
        Assert.Same(sc, Assert.Single(UserSettings.EnabledCollections));
        // The informational rule waits until informational matches are shown.
        Assert.Equal(2, ProcessDocument.EnabledRulesCount());
    }

    [Fact]
    public void AnalyzeTextFindsMatchesWithOffsetsAndContext() {
        InitWithActivatedPackage();

        var matches = ProcessDocument.AnalyzeText(Paragraph);

        // "Internet" already reads as suggested and "Utilizer" is another word: neither is an issue.
        Assert.Equal(new[] { (3, "utilize", "use"), (15, "internet", "Internet") },
            matches.Select(m => (m.start, m.text, m.suggestion)));
        var first = matches[0];
        // length is the length of the matched text: 7 for "utilize".
        Assert.Equal(7, first.length);
        Assert.True(first.styleRule.IsIssue);
        Assert.Equal("Short words read faster.", first.styleRule.AdditionalDescription);
        Assert.Equal("utilize", first.styleRule.ParentStyle.Name);
        // The left context "We " reaches the start of the text, so its end flag is true. The right
        // context stops before the end of the paragraph, so its flag is false.
        Assert.Equal(("We ", true), (first.leftContext, first.leftContextEndText));
        Assert.Equal((" the internet daily, and the Internet", false), (first.rightContext, first.rightContextEndText));

        // Hidden characters keep their offsets but leave the context.
        var hidden = ProcessDocument.AnalyzeText("A long lead-in sentence that runs on\b\b and on, so then we utilize it.");
        var m = Assert.Single(hidden);
        Assert.Equal(58, m.start);
        Assert.Equal(("that runs on and on, so then we ", false), (m.leftContext, m.leftContextEndText));
        Assert.Equal((" it.", true), (m.rightContext, m.rightContextEndText));
    }

    [Fact]
    public void AnalyzeTextLeavesOutInformationalIgnoredAndSwitchedOffRules() {
        var sc = InitWithActivatedPackage();

        UserSettings.ShowInformational = true;
        // Clearing drops every rule until the next AnalyzeText builds the dictionary again, this
        // time including the informational rule: 0 rules before the call and 3 after.
        ProcessDocument.ClearDictionary();
        Assert.Equal(0, ProcessDocument.EnabledRulesCount());
        var all = ProcessDocument.AnalyzeText(Paragraph);
        // With informational matches shown, the capitalised "Internet" is reported too, and "data
        // is" is the informational match.
        Assert.Equal(new[] { "utilize", "internet", "Internet", "data is" }, all.Select(m => m.text));
        Assert.True(all[3].styleRule.IsInformational);
        Assert.Equal(3, ProcessDocument.EnabledRulesCount());

        var utilizeRule = all[0].styleRule;
        utilizeRule.Ignored = true;
        // Marking the rule ignored and removing its entry takes it out without a rebuild, so 3
        // rules become 2.
        ProcessDocument.RemoveStyleEntry(utilizeRule);
        Assert.Equal(2, ProcessDocument.EnabledRulesCount());
        Assert.DoesNotContain(ProcessDocument.AnalyzeText(Paragraph), m => m.text == "utilize");

        sc.CategoryList[RuleCategory.Spelling] = false;
        // A switched-off category takes effect after BuildSearchDictionary; "data is" has no
        // category, so it stays.
        ProcessDocument.BuildSearchDictionary();
        Assert.Equal(new[] { "data is" }, ProcessDocument.AnalyzeText(Paragraph).Select(m => m.text));
    }

    [Fact]
    public void SettingsSurviveSaveAndLoadThroughTheStore() {
        var sc = InitWithActivatedPackage();
        UserSettings.ShowInformational = true;
        sc.CategoryList[RuleCategory.Spelling] = false;
        // The store is saved twice, and the second save, made after disabling the collection, has
        // to keep the earlier settings as well.
        UserSettings.Save(false);
        sc.Enabled = false;
        UserSettings.Save(false);

        UserSettings.ShowInformational = false;
        // Init reads the collections and settings back from the store into new objects, which
        // overrides the ShowInformational reset just above.
        StyleGuardSystem.Init("api-key", _store, null, true);

        var reloaded = Assert.Single(UserSettings.AllUserStyleCollections);
        Assert.NotSame(sc, reloaded);
        Assert.True(UserSettings.ShowInformational);
        Assert.True(UserSettings.ShowIssues);
        Assert.False(reloaded.Enabled);
        Assert.False(reloaded.CategoryList[RuleCategory.Spelling]);
        // A disabled collection gives no enabled collections and no matches.
        Assert.Empty(UserSettings.EnabledCollections);
        Assert.Empty(ProcessDocument.AnalyzeText(Paragraph));

        // Load reads Importance from this store key. At 2, "utilize" is the only style left
        // enabled, the one style with importance 2.
        _store.StoreValue("StyleGuard.Importance", "2");
        UserSettings.Load(false);
        Assert.Equal(2, UserSettings.Importance);
        Assert.Equal(new[] { "utilize" }, reloaded.EnabledStyles.Select(s => s.Name));
    }

    [Fact]
    public void StyleToHtmlAndWordCommentCarryTheStyleText() {
        var sc = InitWithActivatedPackage();
        var style = sc.AllStyles.First();

        // With no match or suggestion, the page carries the style's heading, its encoded
        // description, the collection name and the stylesheet path under DataPath. Given a match
        // and a suggestion, it adds an arrow before the suggestion.
        var html = StyleGuardSystem.StyleToHtml(style, null, null, RuleCategory.UserDefined, null, false);
        Assert.Contains("<h2>utilize</h2>", html);
        Assert.Contains("Prefer &quot;use&quot; to &quot;utilize&quot;.", html);
        Assert.Contains("Plain Words", html);
        Assert.Contains(StyleGuardSystem.DataPath + "/styles.css", html);
        Assert.Contains("&rarr; use", StyleGuardSystem.StyleToHtml(style, "utilize", "use", RuleCategory.PossibleMisuse, null, false));

        var rule = ProcessDocument.AnalyzeText(Paragraph)[0].styleRule;
        // The Word comment joins the style name, the plain description and a suggestion sentence,
        // and its quotes are left unencoded.
        Assert.Equal("utilize: Prefer \"use\" to \"utilize\". Suggestion: \"use\" instead of \"utilize\".",
            StyleGuardSystem.CreateWordComment(rule.ParentStyle, rule.MatchExpression, "use"));

        // The template takes the sixteen values the panel fills in.
        var detail = string.Format(StyleGuardSystem.SuggestionTemplate, Enumerable.Range(0, 16).Select(i => (object)$"<{i}>").ToArray());
        for (int i = 0; i < 16; i++) Assert.Contains($"<{i}>", detail);
    }

    [Fact]
    public void ExpiredCollectionIsDisabled() {
        // The licence has already expired, so it activates nothing from the start.
        Install("plain.styleguard", Dictionary, DateTime.UtcNow.AddDays(-1));
        StyleGuardSystem.Init("api-key", _store, null, true);
        var expired = Assert.Single(UserSettings.AllUserStyleCollections);
        Assert.False(expired.Activated || expired.Enabled);
        Assert.Empty(ProcessDocument.AnalyzeText(Paragraph));

        // A licence that runs out while the program runs ends at the next periodic check.
        var sc = InitWithActivatedPackage();
        Assert.NotEmpty(ProcessDocument.AnalyzeText(Paragraph));
        sc.ExpirationDate = DateTime.UtcNow.AddMinutes(-1);
        StyleGuardSystem.CheckVersion("1.0");
        Assert.False(sc.Activated || sc.Enabled);
        Assert.Empty(ProcessDocument.AnalyzeText(Paragraph));
    }

    [Fact]
    public void MadeUpActivationTokenIsRefused() {
        Install("plain.styleguard", Dictionary);
        // The api key contains a space, and the URL below expects it escaped as %20, along with
        // the escaped machine name.
        StyleGuardSystem.Init("api key", _store, null, true);
        var sc = Assert.Single(UserSettings.AllUserStyleCollections);
        Assert.False(sc.Activated);

        var url = StyleGuardSystem.GetActivationTokenUrl(sc.ID, true, true);
        Assert.Equal($"http://localhost:5123/activate?id={CollectionId}&apikey=api%20key&machine={Uri.EscapeDataString(Environment.MachineName)}&noproxy=true", url);

        // Sixty-four random bytes in Base64 are well-formed input whose decryption fails, while
        // text that is not Base64 gives a FormatException instead. Neither attempt changes the
        // collection.
        var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(64));
        Assert.Throws<CryptographicException>(() => RijndaelAlgorithm.Decrypt(token, true));
        Assert.Throws<FormatException>(() => RijndaelAlgorithm.Decrypt("not a token", true));
        Assert.False(sc.Activated);
        Assert.Empty(UserSettings.EnabledCollections);
    }

    [Fact]
    public void ActivationIsKeptInThePackageForTheStoredKeyOnly() {
        Install("plain.styleguard", Dictionary);
        StyleGuardSystem.Init("api-key", _store, null, true);
        var sc = UserSettings.AllUserStyleCollections[0];

        // What the panel does once a token has decrypted: an expired licence activates nothing.
        sc.ActivationParameter = "KEY-9";
        sc.ExpirationDate = DateTime.UtcNow.AddDays(-1);
        // Activate leaves the collection inactive while the expiry is in the past.
        sc.Activate();
        Assert.False(sc.Activated);
        sc.ExpirationDate = DateTime.UtcNow.AddDays(10);
        sc.Activate();
        StyleGuardSystem.StoreValue(sc.FileName, "key-9");
        // After Save(true), the one listed collection is activated and enabled, and its expiry,
        // converted to UTC, matches the one set here.
        UserSettings.Save(true);

        var reloaded = Assert.Single(UserSettings.AllUserStyleCollections);
        Assert.True(reloaded.Activated && reloaded.Enabled);
        Assert.Equal(sc.ExpirationDate, reloaded.ExpirationDate.ToUniversalTime());

        // The same package without the key stored on this machine stays inactive.
        StyleGuardSystem.Init("api-key", new MemoryStore(), null, true);
        // The fresh MemoryStore holds no value under the package's file name.
        Assert.False(Assert.Single(UserSettings.AllUserStyleCollections).Activated);
    }

    [Fact]
    public void BrokenPackagesAreSkippedAndEmptyTextFindsNothing() {
        Install("plain.styleguard", Dictionary, DateTime.UtcNow.AddDays(30));
        // These packages can't give a collection: one has no dictionary, one has an unclosed XML
        // tag, one has a Styles element without an id, one file is not a zip, and one lacks a
        // package extension. Only the first package loads.
        Install("empty.sgcollection", null);
        Install("badxml.styleguard", "<Styles name='x'");
        Install("noid.styleguard", "<Styles name='x' version='1' />");
        File.WriteAllText(Path.Combine(StyleGuardSystem.StylesPath, "notzip.styleguard"), "plain text");
        File.WriteAllText(Path.Combine(StyleGuardSystem.StylesPath, "readme.txt"), "not a package");

        StyleGuardSystem.Init("api-key", _store, null, true);

        Assert.Equal("plain.styleguard", Assert.Single(UserSettings.AllUserStyleCollections).FileName);
        // Empty text and null both give an empty result rather than an exception.
        Assert.Empty(ProcessDocument.AnalyzeText(string.Empty));
        Assert.Empty(ProcessDocument.AnalyzeText(null));
    }
}
