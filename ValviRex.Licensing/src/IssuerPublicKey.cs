/*
 * Wraps an ECDSA P-256 public key imported from SubjectPublicKeyInfo bytes and checks license
 * signatures over SHA-256 against it. A default instance holds no key, which IsValid reports so
 * callers can reject it before verifying.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace ValviRex.Licensing;

[StructLayout(LayoutKind.Auto)]
public readonly struct IssuerPublicKey : IDisposable {
    internal static readonly ECCurve Curve = ECCurve.NamedCurves.nistP256;
    internal static readonly HashAlgorithmName Hash = HashAlgorithmName.SHA256;
    /// <summary>
    /// The P1363 fixed-field format is r followed by s, 32 bytes each on P-256, which gives the 64
    /// bytes of LicenseData.SignatureBytes.
    /// </summary>
    internal static readonly DSASignatureFormat Format = DSASignatureFormat.IeeeP1363FixedFieldConcatenation;

    internal const int MaxLength = 100;

    private readonly ECDsa? _dsa;

    public IssuerPublicKey(ReadOnlyMemory<byte> publicKey) {
        // Check for an unrealistically large public key
        ArgumentOutOfRangeException.ThrowIfGreaterThan(publicKey.Length, MaxLength);

        // Try to import the public key
        var dsa = ECDsa.Create(Curve);
        // bytesRead is compared with the input length next, so trailing bytes after a valid key
        // are rejected.
        dsa.ImportSubjectPublicKeyInfo(publicKey.Span, out var bytesRead);

        // Ensure the entire span contained a valid key
        ArgumentOutOfRangeException.ThrowIfNotEqual(bytesRead, publicKey.Length);

        _dsa = dsa;
    }

    public bool IsValid => _dsa is not null;

    internal bool ValidateSignature(ReadOnlySpan<byte> message, ReadOnlySpan<byte> signature) {
        ArgumentOutOfRangeException.ThrowIfNotEqual(signature.Length, LicenseData.SignatureBytes);

        return _dsa!.VerifyData(message, signature, Hash, Format);
    }

    public void Dispose() {
        _dsa!.Dispose();
    }
}
