/*
 * Defines a managed subclass of NSObject under an Objective-C class name and checks it from both
 * sides. Objective-C creates it with +new, which runs the exported init. Foundation calls its
 * exported methods through performSelector: and sortedArrayUsingSelector:. Key-value coding reads
 * its native ivar, and releasing it runs the managed dealloc.
 */
using Selnebex.Foundation;
using Selnebex.Native.Implementations;
using Xunit;

namespace Selnebex.Tests;

/// <summary>
/// A managed class as Objective-C code sees it: defined at start-up, made with +new, its methods
/// called by Foundation, its ivar kept natively, its dealloc running the managed one.
/// </summary>
[ObjectiveCClass("SelnebexTestsScore")]
public class Score : NSObject
{
    /// <summary>
    /// The class passed to SendMessageSuper in init and dealloc, so the superclass's implementation
    /// is the one reached.
    /// </summary>
    public static readonly Class ScoreClass = Class.Get(typeof(Score));

    /// <summary>
    /// Static and never cleared, so it collects points from every Score freed in any test. The
    /// dealloc test therefore checks with Contains and not equality.
    /// </summary>
    internal static readonly List<long> Deallocated = new();

    /// <summary>
    /// Kept in the managed object and not in a native ivar, so a value set through a message is
    /// only seen again if the same wrapper is found for the pointer.
    /// </summary>
    private long _points;

    public Score()
    {
    }

    public Score(IntPtr nativePointer) : base(nativePointer)
    {
    }

    /// <summary>
    /// Label has no managed field: reads and writes go to the native ivar "label", so key-value
    /// coding sees the same value.
    /// </summary>
    [ObjectiveCIVar("label")]
    public NSString Label
    {
        get => GetInstanceVariable<NSString>("label");
        set => SetInstanceVariable("label", value);
    }

    [ObjectiveCMessage("init")]
    public override Id Init()
    {
        // Super init's result is stored back as the pointer, so the wrapper follows whatever
        // object init returns. The default of 7 is what a fresh +new answers.
        NativePointer = SendMessageSuper<IntPtr>(ScoreClass, "init");
        _points = 7;
        return this;
    }

    [ObjectiveCMessage("points")]
    public long Points() => _points;

    [ObjectiveCMessage("setPoints:")]
    public void SetPoints(long points) => _points = points;

    /// <summary>
    /// The prefix is turned into a string and the result converted back to NSString: "score" with
    /// 12 points gives "score:12".
    /// </summary>
    [ObjectiveCMessage("describeWith:")]
    public NSString DescribeWith(NSString prefix) => (string)prefix + ":" + _points;

    /// <summary>
    /// With the default 7 points this gives Low 6, Mid 7, High 8.
    /// </summary>
    [ObjectiveCMessage("spread")]
    public Spread Spread() => new() { Low = (int)_points - 1, Mid = (int)_points, High = (int)_points + 1 };

    /// <summary>
    /// long.CompareTo answers -1, 0 or 1, the comparison result values that
    /// sortedArrayUsingSelector: orders by.
    /// </summary>
    [ObjectiveCMessage("compareTo:")]
    public NSInteger CompareTo(Score other) => _points.CompareTo(other._points);

    [ObjectiveCMessage("dealloc")]
    public override void Dealloc()
    {
        // Recorded before super dealloc, while the object is still alive.
        Deallocated.Add(_points);
        SendMessageSuper(ScoreClass, "dealloc");
    }
}

/// <summary>A 12-byte struct, returned in registers on x64.</summary>
public struct Spread
{
    public int Low, Mid, High;
}

public class ManagedClassTests : BridgeTest
{
    private static Id NewScore(long points)
    {
        // +new runs init, so points start at 7 and are then overwritten.
        var score = Class.Get("SelnebexTestsScore").SendMessage<Id>("new");
        // The value is passed as a long to match the method's long parameter.
        score.SendMessage("setPoints:", points);
        return score;
    }

    [Fact]
    public void ObjectiveCCreatesTheClassAndCallsItsMethods()
    {
        var score = Class.Get("SelnebexTestsScore").SendMessage<Id>("new");

        Assert.Equal(7L, score.SendMessage<long>("points"));
        score.SendMessage("setPoints:", 12L);
        // performSelector:withObject: dispatches by selector inside Objective-C, so this only
        // works if describeWith: was registered on the native class.
        var text = score.SendMessage<NSString>("performSelector:withObject:", ObjectiveCRuntime.Selector("describeWith:"), (NSString)"score");
        Assert.Equal("score:12", (string)text);
        Assert.True(score.CastTo<NSObject>().RespondsToSelector("compareTo:"));
        score.Release();
    }

    [Fact]
    public void FoundationSortsWithAnExportedSelector()
    {
        var array = Class.Get("NSMutableArray").SendMessage<Id>("array");
        foreach (var points in new long[] { 3, 1, 2 })
        {
            var score = NewScore(points);
            array.SendMessage("addObject:", score);
            // The array retains each added object, so this reference is released here.
            score.Release();
        }

        var sorted = array.SendMessage<Id>("sortedArrayUsingSelector:", ObjectiveCRuntime.Selector("compareTo:"));

        var order = Enumerable.Range(0, 3).Select(i => sorted.SendMessage<Score>("objectAtIndex:", (NSUInteger)i).Points());
        Assert.Equal(new long[] { 1, 2, 3 }, order);
    }

    [Fact]
    public void IvarsAreSetAndReadNatively()
    {
        var score = NewScore(1).CastTo<Score>();

        score.Label = "gold";

        Assert.Equal("gold", (string)score.Label);
        // valueForKey: finds the ivar named "label" natively, so it reads the value the managed
        // setter stored.
        Assert.Equal("gold", (string)score.SendMessage<NSString>("valueForKey:", (NSString)"label"));
        score.Release();
    }

    [Fact]
    public void DeallocRunsTheManagedDeallocAndDropsTheWrapper()
    {
        var fromObjectiveC = NewScore(99);
        // One object comes from Objective-C's +new and one from the managed constructor, so both
        // routes to dealloc are covered.
        var fromManaged = new Score();
        fromManaged.SetPoints(98);
        // Both pointers are kept so the wrapper cache can still be asked about them after the
        // objects are freed.
        var pointers = new[] { fromObjectiveC.NativePointer, fromManaged.NativePointer };

        fromObjectiveC.Release();
        fromManaged.Release();

        Assert.Contains(99L, Score.Deallocated);
        Assert.Contains(98L, Score.Deallocated);
        Assert.All(pointers, p => Assert.Null(Cache.LookupInstance(p)));
    }
}
