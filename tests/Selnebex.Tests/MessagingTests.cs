/*
 * Sends messages with each kind of argument and return the bridge converts. This covers strings
 * both ways, integers, doubles and bools, and class receivers. It also covers structs returned in
 * memory or in registers, nil receivers, enums and value types that convert through their
 * underlying type, and finding the same wrapper again for a pointer.
 */
using Selnebex.ApplicationServices;
using Selnebex.Foundation;
using Xunit;

namespace Selnebex.Tests;

public class MessagingTests : BridgeTest
{
    [Fact]
    public void StringsTravelToAndFromNSString()
    {
        NSString text = "Grün, world";

        // Length counts UTF-16 units: "Grün, world" has 11, and the ü is one unit.
        Assert.Equal(11UL, text.Length.Value);
        NSString upper = NSString.NSStringClass.SendMessage<NSString>("stringWithString:", text).SendMessage<NSString>("uppercaseString");
        Assert.Equal("GRÜN, WORLD", (string)upper);
    }

    [Fact]
    public void IntegersDoublesAndBoolsComeBack()
    {
        NSString number = "41.5";

        Assert.Equal(41, number.SendMessage<int>("intValue"));
        Assert.Equal(41L, number.SendMessage<NSInteger>("integerValue").Value);
        Assert.Equal(41.5, number.SendMessage<double>("doubleValue"));
        // A bool return: "41.5" starts with "41" but not with "5".
        Assert.True(number.SendMessage<bool>("hasPrefix:", (NSString)"41"));
        Assert.False(number.SendMessage<bool>("hasPrefix:", (NSString)"5"));
    }

    [Fact]
    public void ClassMessagesReachTheClass()
    {
        var value = Class.Get("NSNumber").SendMessage<NSNumber>("numberWithDouble:", 2.25);

        Assert.Equal(2.25, value.SendMessage<double>("doubleValue"));
        Assert.Equal("NSNumber", Class.Get(typeof(NSNumber)).Name);
        // An unknown class name gives null, not an exception.
        Assert.Null(Class.Get("NoSuchClassAnywhere"));
    }

    [Fact]
    public void StructsReturnThroughStretOrInRegistersBySize()
    {
        // The rect has four CGFloat fields and comes back through the struct-return path. Its size
        // and the 12-byte Spread are small enough to come back in registers.
        var rect = NSRect.NSMakeRect(1.5, 2, 300, 400.25);
        var value = Class.Get("NSValue").SendMessage<Id>("valueWithRect:", rect);

        var back = value.SendMessage<NSRect>("rectValue");
        var size = Class.Get("NSValue").SendMessage<Id>("valueWithSize:", back.size).SendMessage<NSSize>("sizeValue");

        Assert.Equal(1.5, back.origin.x.Value);
        Assert.Equal(2, back.origin.y.Value);
        Assert.Equal(300, back.size.width.Value);
        Assert.Equal(400.25, back.size.height.Value);
        Assert.Equal(400.25, size.height.Value);

        // A struct returned by a managed method is converted back through the native call: the
        // default 7 points give 6, 7, 8.
        var score = Score.ScoreClass.SendMessage<Id>("new");
        var spread = score.SendMessage<Spread>("spread");
        score.Release();
        Assert.Equal((6, 7, 8), (spread.Low, spread.Mid, spread.High));
    }

    [Fact]
    public void NilReceiversAnswerNothing()
    {
        // A message to a nil pointer answers null, zero or false for each return type.
        var nil = new Id(IntPtr.Zero);

        Assert.Null(nil.SendMessage<NSString>("description"));
        Assert.Equal(0L, nil.SendMessage<long>("length"));
        Assert.False(nil.SendMessage<bool>("isEqual:", (NSString)"x"));
    }

    [Fact]
    public void EnumsAndValueTypesConvertThroughTheirUnderlyingType()
    {
        var formatter = new NSByteCountFormatter();
        formatter.CountStyle = NSByteCountFormatterCountStyle.NSByteCountFormatterCountStyleBinary;

        Assert.Equal(NSByteCountFormatterCountStyle.NSByteCountFormatterCountStyleBinary, formatter.CountStyle);
        // doubleValue returns a double, which is wrapped into the CGFloat value type.
        CGFloat half = Class.Get("NSNumber").SendMessage<NSNumber>("numberWithDouble:", 0.5).SendMessage<CGFloat>("doubleValue");
        Assert.Equal(0.5, half.Value);
    }

    [Fact]
    public void AWrapperIsFoundAgainForTheSamePointer()
    {
        NSString text = "same";

        // "self" returns the same pointer, and the bridge gives back the same wrapper instance,
        // not a new one.
        var again = text.SendMessage<NSString>("self");
        // The string is not an NSNumber, so the checked cast answers null.
        var asNumber = text.SafeCastTo<NSNumber>();

        Assert.Same(text, again);
        Assert.Null(asNumber);
    }
}
