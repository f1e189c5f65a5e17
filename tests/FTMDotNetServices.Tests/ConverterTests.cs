/*
 * Drives the ConverterBridge and VistaTable classes by selector. A date is turned into a number
 * string and back again, and VistaTable's integer date encoding is checked against the converter's
 * output. Each converter made with "new" is released at the end of its test.
 */
using Selnebex;
using Selnebex.Foundation;
using Xunit;

namespace FTMDotNetServices.Tests;

public class ConverterTests : HostTest
{
    [Fact]
    public void ConverterTurnsADateIntoANumberAndBackToTheMillisecond()
    {
        var converter = Class.Get("ConverterBridge").SendMessage<Id>("new");
        // Seconds since the NSDate reference date, with a fractional part that the round trip has
        // to keep.
        var date = Date(737_000_000.25);

        var number = converter.SendMessage<NSString>("numberFromCalendarDate:", date);
        var back = converter.SendMessage<NSDate>("calendarDateFromNumber:", number);

        // The comparison is rounded to three decimal places, so the round trip only has to be
        // exact to the millisecond.
        Assert.Equal(date.TimeIntervalSinceReferenceDate, back.TimeIntervalSinceReferenceDate, 3);
        // A nil date gives an empty string, and a string that does not parse gives nil.
        Assert.Equal("", (string)converter.SendMessage<NSString>("numberFromCalendarDate:", (NSDate)null));
        Assert.Null(converter.SendMessage<NSDate>("calendarDateFromNumber:", (NSString)"not a number"));
        converter.Release();
    }

    [Fact]
    public void DateIntegerEncodingCountsDaysAndMinutesFrom2000WithZeroForNoDate()
    {
        var table = Class.Get("VistaTable");
        var converter = Class.Get("ConverterBridge").SendMessage<Id>("new");

        // (1 << 12) + 90 holds 1 above the low 12 bits and 90 in them. The expected DateTime is
        // one day and 90 minutes after the start of 2000, so the high part counts days and the low
        // part counts minutes.
        var date = table.SendMessage<NSDate>("decodeDateFromIntegerValue:", (1 << 12) + 90);

        var number = converter.SendMessage<NSString>("numberFromCalendarDate:", date);
        // The converter's number string is a DateTime in the binary form that DateTime.FromBinary
        // reads.
        Assert.Equal(new DateTime(2000, 1, 2, 1, 30, 0), DateTime.FromBinary(long.Parse(number)));
        Assert.Equal((1 << 12) + 90, table.SendMessage<int>("encodeDateToIntegerValue:", date));
        // Zero stands for "no date" in both directions.
        Assert.Equal(0, table.SendMessage<int>("encodeDateToIntegerValue:", (NSDate)null));
        Assert.Null(table.SendMessage<NSDate>("decodeDateFromIntegerValue:", 0));
        converter.Release();
    }
}
