using System.Buffers;
using System.Buffers.Text;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Text.Unicode;

namespace ValviRex.Licensing;

/// <summary>
/// A decoded license payload and the methods that verify signed keys and turn them into licenses.
/// </summary>
public sealed class LicenseData {
    public const int NameHashBytes = 32;
    public const int SignatureBytes = 64;

    public const string LicenseKeyPrefix = "----------BEGIN VALVIREX LICENSE----------";
    public const string LicenseKeySuffix = "----------END VALVIREX LICENSE------------";

    /// <summary>
    /// Fixed HMAC key for name hashes; changing it invalidates every key already issued.
    /// </summary>
    private static ReadOnlySpan<byte> NameHashKey => "ValviRex-LicenseName"u8;

    public byte Version { get; }
    public LicenseType LicenseType { get; }
    public LicensedProduct Product { get; }
    public uint Quantity { get; }
    public LicensePeriod Period { get; }
    public LicenseTermination Termination { get; }

    internal LicenseData(byte version, LicenseType type, LicensedProduct product, uint quantity, LicensePeriod period, LicenseTermination termination) {
        ArgumentOutOfRangeException.ThrowIfZero(version);
        Version = version;

        Extensions.ThrowIfNotDefined(type);
        LicenseType = type;

        // Product must contain at least one flag; zero means no product.
        ArgumentOutOfRangeException.ThrowIfZero((byte) product);
        Product = product;
        Quantity = quantity;

        if (!period.IsValid) {
            throw new ArgumentOutOfRangeException(nameof(period));
        }

        Period = period;

        Extensions.ThrowIfNotDefined(termination);
        Termination = termination;
    }

    public bool IsValid(LicensedProduct product, out uint quantity) => IsValid(product, DateTime.UtcNow, out quantity);

    public bool IsValid(LicensedProduct product, DateTime dateTimeUtc, out uint quantity) {
        // Exactly one product flag may be asked about per call; combined or empty flags throw.
        if (BitOperations.PopCount((byte) product) != 1) {
            throw new ArgumentOutOfRangeException(nameof(product));
        }

        // Local or unspecified times are rejected, because the period bounds are UTC.
        ArgumentOutOfRangeException.ThrowIfNotEqual(dateTimeUtc.Kind, DateTimeKind.Utc);

        quantity = 0u;

        // Check validity period
        if (dateTimeUtc < Period.FromUtc || dateTimeUtc > Period.ToUtc) {
            return false;
        }

        // Check product flags
        if ((Product & product) == product) {
            quantity = Quantity;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Verifies a bare base64url key against a registration name supplied by the caller.
    /// </summary>
    public static bool TryDecodeLicenseKey(string licenseKey, string registrationName, IssuerPublicKey publicKey, [NotNullWhen(true)] out LicenseData? license) {
        ArgumentException.ThrowIfNullOrWhiteSpace(licenseKey);
        ArgumentException.ThrowIfNullOrWhiteSpace(registrationName);

        if (!publicKey.IsValid) {
            throw new ArgumentOutOfRangeException(nameof(publicKey));
        }

        // Over-allocate, since decoding base64 never yields more bytes than there are characters
        using var blob = new RentedBuffer<byte>(NameHashBytes + licenseKey.Length);

        // Calculate name has upfront for quick validation of license key contents
        CanonicalNameHash(registrationName, blob.Span);

        license = null;

        // Decode contents of license key into remaining portion of blob to avoid another buffer allocation
        if (Base64Url.DecodeFromChars(licenseKey.Trim(), blob.Span[NameHashBytes..], out _, out var blobBytes, true) != OperationStatus.Done) {
            return false;
        }

        // Ensure we have enough space for license data and non-zero signature
        if (blobBytes <= SignatureBytes) {
            return false;
        }

        // Prepend registration name hash to licensed data
        return ValidateAndDecode(blob, blobBytes, publicKey, out license);
    }

    /// <summary>
    /// Verifies a framed key: prefix line, registration name, optional comment lines starting with
    /// '#', base64url lines, suffix line.
    /// </summary>
    public static bool TryDecodeVerboseLicenseKey(string licenseKey, IssuerPublicKey publicKey, [NotNullWhen(true)] out string? registrationName, [NotNullWhen(true)] out LicenseData? license) {
        ArgumentNullException.ThrowIfNull(licenseKey);

        if (!publicKey.IsValid) {
            throw new ArgumentOutOfRangeException(nameof(publicKey));
        }

        registrationName = null;
        license = null;

        // Trim whitespace at the start and end, but do not impact possible inner whitespace within suffix and footer
        licenseKey = licenseKey.Trim();

        // Over-allocate, since the prefix and suffix lines alone leave more than enough room for the name hash
        using var blob = new RentedBuffer<byte>(licenseKey.Length);

        // Split license into lines
        var lines = licenseKey.ReplaceLineEndings("\n").Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        // We'll always need at least 4 lines for prefix, name, data, and suffix
        if (lines.Length < 4) {
            return false;
        }

        // Check prefix
        if (!lines[0].Equals(LicenseKeyPrefix, StringComparison.Ordinal)) {
            return false;
        }

        // Check suffix
        if (!lines[^1].Equals(LicenseKeySuffix, StringComparison.Ordinal)) {
            return false;
        }

        // Extract registration name and calculate canonical hash for quick signature validation
        registrationName = lines[1];
        CanonicalNameHash(registrationName, blob.Span);

        // Skip possible comment lines after name
        var firstSigLineInd = 2;
        // Comment lines are skipped only directly after the name; a '#' line between data lines
        // breaks decoding.
        while (firstSigLineInd < lines.Length - 1 && lines[firstSigLineInd].StartsWith('#')) {
            ++firstSigLineInd;
        }

        // Concatenate all remaining lines and try to decode
        var licenseSigLines = lines.AsSpan(firstSigLineInd, lines.Length - 1 - firstSigLineInd);
        // The data lines are joined without separators to form one base64url string.
        var licenseSigContents = string.Join(null, licenseSigLines);
        if (Base64Url.DecodeFromChars(licenseSigContents, blob.Span[NameHashBytes..], out _, out var blobBytes, true) != OperationStatus.Done || blobBytes <= SignatureBytes) {
            return false;
        }

        // Prepend registration name to licensed data
        return ValidateAndDecode(blob, blobBytes, publicKey, out license);
    }

    /// <summary>
    /// Signature is the last 64 bytes; the message is the name hash plus payload, which ties the
    /// signature to the registration name.
    /// </summary>
    private static bool ValidateAndDecode(RentedBuffer<byte> blob, int blobBytes, IssuerPublicKey publicKey, [NotNullWhen(true)] out LicenseData? license) {
        var message = blob.Span[..(NameHashBytes + blobBytes - SignatureBytes)];
        var signature = blob.Span.Slice(NameHashBytes + blobBytes - SignatureBytes, SignatureBytes);

        // Perform signature validation with issuer public key
        license = null;

        if (!publicKey.ValidateSignature(message, signature)) {
            return false;
        }

        // Deserialize bytes into license. At this point we already know that the signature is valid.
        try {
            // Blob.Span can extend past the decoded bytes, so this memory can include unused bytes
            // after the signature. Decoding stops at the end of the array.
            var bytes = new ReadOnlyMemory<byte>(blob.Buffer, NameHashBytes, blob.Span.Length - NameHashBytes);
            license = CborCodec.Decode(bytes);

            return true;
        } catch {
            license = null;

            return false;
        }
    }

    public static LicenseData Create(byte version, LicenseType type, LicensedProduct product, uint quantity, LicensePeriod period, LicenseTermination termination) {
        return new LicenseData(version, type, product, quantity, period, termination);
    }

    /// <summary>
    /// Canonical form ignores outer whitespace, Unicode composition differences and letter case, so
    /// "  jane doe " and "JANE DOE" hash the same.
    /// </summary>
    public static void CanonicalNameHash(string registrationName, Span<byte> destination) {
        ArgumentException.ThrowIfNullOrWhiteSpace(registrationName);
        ArgumentOutOfRangeException.ThrowIfLessThan(destination.Length, NameHashBytes);

        // Trim any whitespace at either end, apply Unicode normalization, and convert to uppercase
        var normalizedName = registrationName.Trim().Normalize(NormalizationForm.FormC).ToUpperInvariant();

        // Allocate the worst-case UTF-8 byte count for the name
        using var name = new RentedBuffer<byte>(Encoding.UTF8.GetMaxByteCount(normalizedName.Length));

        // Calculate UTF-8 byte representation of canonicalized name
        var nameBytes = Encoding.UTF8.GetBytes(normalizedName, name.Span);

        // Calculate an HMAC-SHA256 using a fixed key
        HMACSHA256.HashData(NameHashKey, name.Span[0..nameBytes], destination[..NameHashBytes]);
    }

    public override string ToString() {
        return $"v{Version}, {Product}{(Quantity > 0 ? $" (x{Quantity})" : "")}, {Termination}, {Period}";
    }
}
