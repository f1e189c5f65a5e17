/*
 * Helpers shared by the license types: day-boundary conversions used by LicensePeriod, enum range
 * checks, and CBOR reading and writing of dates as day counts from LicensePeriod.DateEpoch, which
 * CborCodec calls in matching order.
 */
using System.Formats.Cbor;
using System.Runtime.CompilerServices;

namespace ValviRex.Licensing;

internal static class Extensions {
    internal static DateTime StartOfDayUtc(this DateOnly date) => date.ToDateTime(TimeOnly.MinValue, DateTimeKind.Utc);
    /// <summary>
    /// TimeOnly.MaxValue is the last tick of the day, so an end date stays in force through
    /// 23:59:59.9999999 UTC.
    /// </summary>
    internal static DateTime EndOfDayUtc(this DateOnly date) => date.ToDateTime(TimeOnly.MaxValue, DateTimeKind.Utc);

    internal static void ThrowIfNotDefined<TEnum>(TEnum value, [CallerArgumentExpression(nameof(value))] string? paramName = null) where TEnum : struct, Enum {
        if (!Enum.IsDefined(value)) {
            throw new ArgumentOutOfRangeException(paramName, value, null);
        }
    }

    internal static T? ReadNull<T>(this CborReader reader) where T : struct {
        reader.ReadNull();

        return null;
    }

    /// <summary>
    /// A stored 10 becomes DateEpoch plus ten days; the checked cast throws on counts above
    /// int.MaxValue.
    /// </summary>
    internal static DateOnly ReadDateOnly(this CborReader reader) {
        var daysSinceEpoch = checked((int) reader.ReadUInt32());
        return DateOnly.FromDayNumber(LicensePeriod.DateEpoch.DayNumber + daysSinceEpoch);
    }

    internal static void WriteDateOnly(this CborWriter writer, DateOnly date) {
        var daysSinceEpoch = date.DayNumber - LicensePeriod.DateEpoch.DayNumber;
        writer.WriteUInt32((uint) daysSinceEpoch);
    }
}
