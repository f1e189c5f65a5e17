using System.Diagnostics;
using System.Formats.Cbor;
using System.IO;

namespace ValviRex.Licensing;

/// <summary>
/// Encodes and decodes license payloads as one flat CBOR array in canonical CTAP2 form, so a given
/// license always yields the same bytes for signing.
/// </summary>
internal static class CborCodec {
    /// <summary>
    /// Each thread keeps its own reader and writer, so concurrent calls never share encoder state.
    /// </summary>
    [ThreadStatic]
    private static CborReader? _reader;

    [ThreadStatic]
    private static CborWriter? _writer;

    internal static int Encode(LicenseData license, Span<byte> destination) {
        ArgumentNullException.ThrowIfNull(license);

        // The writer is created once per thread and reset before each use; output from a previous
        // call is discarded.
        var writer = _writer ??= new CborWriter(CborConformanceMode.Ctap2Canonical, false, false, 256);
        writer.Reset();

        // The version decides the field count, so it must be valid before anything is written;
        // version zero throws here.
        var numFields = FieldCount(license.Version);

        // Encode all elements of the structure in a flat array without nested structures to minimize both storage space and encoding/decoding overhead as much as possible
        writer.WriteStartArray(numFields);
        // The version is written first because the decoder needs it before it can know how many
        // fields to expect.
        writer.WriteUInt32(license.Version);
        writer.WriteDateOnly(license.Period.From);
        writer.WriteDateOnly(license.Period.To);
        // Enum values are written as their byte values, so renumbering an enum member changes the
        // meaning of keys already issued.
        writer.WriteUInt32((byte) license.Termination);
        writer.WriteUInt32((byte) license.LicenseType);
        writer.WriteUInt32((byte) license.Product);
        writer.WriteUInt32(license.Quantity);
        writer.WriteEndArray();

        return writer.Encode(destination);
    }

    internal static LicenseData Decode(ReadOnlyMemory<byte> bytes) {
        // The reader is reused per thread and pointed at the new bytes by Reset.
        var reader = _reader ??= new CborReader(bytes, CborConformanceMode.Ctap2Canonical, false);
        reader.Reset(bytes);

        // Decode a flat array as opposed to a structure or map
        var numFields = reader.ReadStartArray();

        // Retrieve license version and calculate the expected number of fields
        var license = checked((byte) reader.ReadUInt32());
        // The checked cast throws OverflowException for versions above 255 instead of wrapping.
        var expectedFields = FieldCount(license);

        // Ensure all fields are present 
        if (numFields != expectedFields) {
            throw new InvalidDataException();
        }

        // Decode start and end dates
        var from = reader.ReadDateOnly();
        var to = reader.ReadDateOnly();
        // The stored dates are whole days; the period runs from the start of the first day to the
        // last tick of the final day in UTC.
        var period = LicensePeriod.Create(from.StartOfDayUtc(), to.EndOfDayUtc());

        // Decode termination, product type, product key, and quantity
        var termination = (LicenseTermination) reader.ReadUInt32();
        var licenseType = (LicenseType) reader.ReadUInt32();
        var product = (LicensedProduct) reader.ReadUInt32();
        // Casts to enums do not check definedness; the LicenseData constructor rejects undefined
        // type and termination values.
        var quantity = (uint) reader.ReadUInt32();

        // No additional fields are currently defined for license version 1
        if (license == 1) {
            // Any version other than 1 throws here, because later versions have no decoding
            // defined yet.
            reader.ReadEndArray();
        } else {
            // There should not not be anything left to decode
            throw new UnreachableException();
        }

        // Ensure no trailing data remains in buffer
        if (reader.PeekState() != CborReaderState.Finished) {
            // Extra data after the array is rejected, so a signed payload cannot carry appended
            // bytes.
            throw new InvalidDataException();
        }

        return new LicenseData(license, licenseType, product, quantity, period, termination);
    }

    /// <summary>
    /// Returns the array length for a version: the version itself, two dates and four numeric
    /// fields, 7 in all. Versions below 1 throw.
    /// </summary>
    private static int FieldCount(byte licenseVersion) {
        // Implement switch statement as needed in case additional fields are added for later license versions
        return licenseVersion switch {
            >= 1 => 1 + 2 + 4,
            _ => throw new InvalidDataException($"Invalid license version {licenseVersion}"),
        };
    }
}
