/*
 * Signs license keys with a key pair made for each test and checks decoding and validity. Sign
 * encodes the license with the library's codec and signs the registration name's hash followed by
 * that payload. The key holds only the payload and the signature, in base64url. Decoding must
 * rebuild the hash from the name it is given. The tests cover name binding, the framed text form,
 * altered keys and IsValid by product and date.
 */
using System.Buffers.Text;
using System.Security.Cryptography;
using Xunit;

namespace ValviRex.Licensing.Tests;

public class LicenseDataTests : IDisposable {
    // A key pair made for this test run only; the library's own encoder writes the payload.
    private readonly ECDsa _issuer = ECDsa.Create(IssuerPublicKey.Curve);
    private readonly IssuerPublicKey _publicKey;

    /// <summary>
    /// Covers Desktop only, from the start of 2024 to its last day.
    /// </summary>
    private static readonly LicenseData Sample = LicenseData.Create(1, LicenseType.Site, LicensedProduct.Desktop, 5,
        LicensePeriod.Create(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)), LicenseTermination.Subscription);

    public LicenseDataTests() {
        _publicKey = new IssuerPublicKey(_issuer.ExportSubjectPublicKeyInfo());
    }

    public void Dispose() {
        _publicKey.Dispose();
        _issuer.Dispose();
    }

    private string Sign(LicenseData license, string registrationName) {
        // 256 bytes is the room the payload may take; Encode returns how many bytes it wrote.
        var payload = new byte[256];
        var payloadBytes = CborCodec.Encode(license, payload);
        // The signed message is the name hash followed by the payload. Since the hash is not in
        // the key, a key verifies only with a name whose canonical hash matches.
        var message = new byte[LicenseData.NameHashBytes + payloadBytes];
        LicenseData.CanonicalNameHash(registrationName, message);
        payload.AsSpan(0, payloadBytes).CopyTo(message.AsSpan(LicenseData.NameHashBytes));
        var signature = _issuer.SignData(message, IssuerPublicKey.Hash, IssuerPublicKey.Format);
        // The key carries payload then signature, so decoding can split them.
        return Base64Url.EncodeToString([.. payload.AsSpan(0, payloadBytes), .. signature]);
    }

    [Fact]
    public void KeyVerifiesForItsNameOnly() {
        var key = Sign(Sample, "Jane Doe");

        // A name that differs in case and outer spaces is still accepted, as its canonical hash is
        // the same.
        Assert.True(LicenseData.TryDecodeLicenseKey(key, "  JANE DOE ", _publicKey, out var license));
        Assert.Equal(LicenseType.Site, license.LicenseType);
        Assert.Equal(LicensedProduct.Desktop, license.Product);
        Assert.Equal(5u, license.Quantity);
        Assert.Equal(LicenseTermination.Subscription, license.Termination);
        // The period ends at the last tick of its final day: 23:59:59 plus 9,999,999 ticks.
        Assert.Equal(new DateTime(2024, 12, 31, 23, 59, 59, DateTimeKind.Utc).AddTicks(9_999_999), license.Period.ToUtc);

        Assert.False(LicenseData.TryDecodeLicenseKey(key, "John Doe", _publicKey, out license));
        // A failed decode leaves the out license null.
        Assert.Null(license);
    }

    [Fact]
    public void FramedKeyWithCommentLinesDecodes() {
        var key = Sign(Sample, "Jane Doe");
        // The frame is prefix, name, lines starting with #, the key split over two lines, then
        // suffix, joined with CRLF.
        var framed = string.Join("\r\n", LicenseData.LicenseKeyPrefix, "Jane Doe", "# issued for testing", "#",
            key[..40], key[40..], LicenseData.LicenseKeySuffix);

        // Blank lines around the frame are allowed, and the name comes back from the frame.
        Assert.True(LicenseData.TryDecodeVerboseLicenseKey("\n" + framed + "\n", _publicKey, out var name, out var license));
        Assert.Equal("Jane Doe", name);
        Assert.Equal(5u, license.Quantity);

        // A changed prefix fails parsing, and a changed name line fails the signature check.
        Assert.False(LicenseData.TryDecodeVerboseLicenseKey(framed.Replace("BEGIN", "START"), _publicKey, out _, out _));
        Assert.False(LicenseData.TryDecodeVerboseLicenseKey(framed.Replace("Jane Doe", "Jane Roe"), _publicKey, out _, out _));
    }

    [Fact]
    public void TamperedKeyFails() {
        var blob = Base64Url.DecodeFromChars(Sign(Sample, "Jane Doe"));
        // Flips a bit in the signature's last byte; the next change restores it and flips a
        // payload byte instead.
        blob[^1] ^= 0x01;
        Assert.False(LicenseData.TryDecodeLicenseKey(Base64Url.EncodeToString(blob), "Jane Doe", _publicKey, out _));

        blob[^1] ^= 0x01;
        blob[3] ^= 0x01;
        Assert.False(LicenseData.TryDecodeLicenseKey(Base64Url.EncodeToString(blob), "Jane Doe", _publicKey, out _));
        // "*" is not a base64url character, so decoding answers false rather than throwing.
        Assert.False(LicenseData.TryDecodeLicenseKey("not*base64", "Jane Doe", _publicKey, out _));
    }

    [Fact]
    public void IsValidAnswersForTheProductAndPeriod() {
        var license = LicenseData.Create(1, LicenseType.Global, LicensedProduct.Desktop | LicensedProduct.Server, 3,
            LicensePeriod.Create(new DateTime(2024, 1, 1), new DateTime(2024, 6, 30)), LicenseTermination.Perpetual);

        // 23:00 on the period's last day is still inside it, and the quantity comes out.
        Assert.True(license.IsValid(LicensedProduct.Server, new DateTime(2024, 6, 30, 23, 0, 0, DateTimeKind.Utc), out var quantity));
        Assert.Equal(3u, quantity);
        // Midnight after the last day is outside, and the quantity comes back 0.
        Assert.False(license.IsValid(LicensedProduct.Server, new DateTime(2024, 7, 1, 0, 0, 0, DateTimeKind.Utc), out quantity));
        Assert.Equal(0u, quantity);
        // Sample covers Desktop only, so Server is refused.
        Assert.False(Sample.IsValid(LicensedProduct.Server, new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc), out _));

        // Asking for more than one product at once throws, and so does a local time.
        Assert.Throws<ArgumentOutOfRangeException>(() => license.IsValid(LicensedProduct.Desktop | LicensedProduct.Server, DateTime.UtcNow, out _));
        Assert.Throws<ArgumentOutOfRangeException>(() => license.IsValid(LicensedProduct.Desktop, new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Local), out _));
    }
}
