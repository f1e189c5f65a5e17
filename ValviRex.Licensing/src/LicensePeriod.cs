/*
 * Holds a license's validity span as whole days on or after DateEpoch and exposes it as UTC
 * instants that cover both end days in full.
 */
using System.Runtime.InteropServices;

namespace ValviRex.Licensing;

[StructLayout(LayoutKind.Auto)]
public readonly struct LicensePeriod {
    public static readonly DateOnly DateEpoch = new(2015, 1, 1);

    private readonly DateOnly _from;
    private readonly DateOnly _to;

    public DateTime FromUtc => _from.StartOfDayUtc();
    public DateTime ToUtc => _to.EndOfDayUtc();

    internal DateOnly From => _from;
    internal DateOnly To => _to;

    /// <summary>
    /// The constructor allows equal dates, but this also needs _to after _from, so a one-day period
    /// reports invalid.
    /// </summary>
    public bool IsValid => _from >= DateEpoch && _to >= DateEpoch && _to > _from;

    private LicensePeriod(DateOnly start, DateOnly end) {
        ArgumentOutOfRangeException.ThrowIfLessThan(start, DateEpoch);
        ArgumentOutOfRangeException.ThrowIfLessThan(end, DateEpoch);
        ArgumentOutOfRangeException.ThrowIfLessThan(end, start);

        _from = start;
        _to = end;
    }

    /// <summary>
    /// Time of day and DateTimeKind are dropped; only the calendar date fields are kept.
    /// </summary>
    public static LicensePeriod Create(DateTime start, DateTime end) {
        return new LicensePeriod(new DateOnly(start.Year, start.Month, start.Day), new DateOnly(end.Year, end.Month, end.Day));
    }

    public override string ToString() {
        return $"valid from {_from:O} to {_to:O}";
    }
}
