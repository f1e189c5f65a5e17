/*
 * Calls Foundation from managed code and lets Foundation call back into it. Main loads the
 * framework, initializes the runtime and opens an autorelease pool, then sends messages to an
 * NSString and an NSNumber. It fills an NSMutableArray with Greeting objects, whose
 * compareByLength: and shout messages are bound to managed methods by their attributes.
 * sortedArrayUsingSelector: calls compareByLength: for each pair it compares, and performSelector:
 * calls shout on the shortest greeting. Draining the pool at the end releases the autoreleased
 * objects made along the way.
 */
using Selnebex;
using Selnebex.Foundation;

namespace SelnebexBridge;

/// <summary>
/// A managed class Objective-C can call: Foundation sorts greetings with its compareByLength:.
/// </summary>
[ObjectiveCClass("SelnebexBridgeGreeting")]
public class Greeting : NSObject
{
    public static readonly Class GreetingClass = Class.Get(typeof(Greeting));

    public Greeting(IntPtr nativePointer) : base(nativePointer)
    {
    }

    public Greeting(string text)
    {
        Text = text;
    }

    public string Text { get; private set; }

    [ObjectiveCMessage("compareByLength:")]
    public NSInteger CompareByLength(Greeting other)
    {
        Console.WriteLine($"  Objective-C asks: compare \"{Text}\" with \"{other.Text}\"");
        // Only the sign matters to the sort: "hi" against "hello" compares 2 with 5 and gives a
        // negative result, so "hi" comes first and the sorted order is "hi", "hello", "good
        // evening".
        return Text.Length.CompareTo(other.Text.Length);
    }

    [ObjectiveCMessage("shout")]
    public NSString Shout() => Text.ToUpperInvariant() + "!";
}

public static class Program
{
    public static void Main()
    {
        ObjectiveCRuntime.LoadFramework("Foundation");
        ObjectiveCRuntime.Initialize(null);
        var pool = Class.Get("NSAutoreleasePool").SendMessage<Id>("new");

        NSString hello = "Hello from .NET";
        Console.WriteLine($"length of \"{hello}\": {hello.Length}");
        Console.WriteLine($"uppercaseString: {hello.SendMessage<NSString>("uppercaseString")}");
        Console.WriteLine($"hasSuffix:@\"NET\": {hello.SendMessage<bool>("hasSuffix:", (NSString)"NET")}");
        var number = Class.Get("NSNumber").SendMessage<NSNumber>("numberWithDouble:", 1.5);
        Console.WriteLine($"[NSNumber numberWithDouble:1.5] doubleValue * 2: {number.SendMessage<double>("doubleValue") * 2}");

        var greetings = Class.Get("NSMutableArray").SendMessage<Id>("array");
        foreach (var text in new[] { "good evening", "hi", "hello" })
        {
            var greeting = new Greeting(text);
            greetings.SendMessage("addObject:", greeting);
            // The array retains each object it adds, so after this release the array holds the
            // greeting.
            greeting.Release();
        }

        Console.WriteLine("sortedArrayUsingSelector:@selector(compareByLength:)");
        var sorted = greetings.SendMessage<Id>("sortedArrayUsingSelector:", ObjectiveCRuntime.Selector("compareByLength:"));
        var first = sorted.SendMessage<Id>("objectAtIndex:", (NSUInteger)0);
        Console.WriteLine($"shortest, through performSelector:@selector(shout): {first.SendMessage<NSString>("performSelector:", ObjectiveCRuntime.Selector("shout"))}");

        pool.SendMessage("drain");
    }
}
