using PrivoLix.StyleGuard.Core;
using Xunit;

namespace StyleGuard.Tests;

public class MatchCacheTests : AppTest
{
    private static ScriptHelper.WordParagraph Para(int n, int s, int e, string t) => new() { n = n, s = s, e = e, t = t };

    private static AdjustedMatchItem Match(StyleRule rule, int start, ScriptHelper.WordParagraph para) =>
        new(new MatchedItem { start = start, length = 4, text = "util", styleRule = rule }, para.s, para.n);

    /// <summary>
    /// A paragraph is inserted before a changed one, as TimerFired finds it (first change at 1, last at 2):
    /// the changed paragraph's match goes, the untouched first keeps its place, and the last follows its
    /// paragraph to its new number and start.
    /// </summary>
    [Fact]
    public void CachedMatchesFollowTheirParagraphs()
    {
        var app = new AppDelegate();
        var rule = new StyleRule();
        IList<ScriptHelper.WordParagraph> oldParas = [Para(1, 0, 10, "first"), Para(2, 10, 20, "second"), Para(3, 20, 30, "third")];
        IList<ScriptHelper.WordParagraph> newParas = [Para(1, 0, 10, "first"), Para(2, 10, 15, "new"), Para(3, 15, 27, "second, changed"), Para(4, 27, 37, "third")];
        var first = Match(rule, 2, oldParas[0]);
        var second = Match(rule, 3, oldParas[1]);
        var third = Match(rule, 1, oldParas[2]);
        app.arrMatches.AddRange([first, second, third]);
        app.dictMatches[rule.ID] = 3;

        app.UpdateMatchesInPara(ref oldParas, ref newParas, 1, 2);

        Assert.Equal([first, third], app.arrMatches);
        Assert.Equal(2, app.dictMatches[rule.ID]);
        Assert.Equal((1, 2), (first.ParagraphIndex, first.AdjustedStart));
        Assert.Equal((4, 28), (third.ParagraphIndex, third.AdjustedStart));
    }
}
