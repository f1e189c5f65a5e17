// Checks a framed licence key: ValviRexLicenseCheck <key file> <registration name> <issuer public key .der>
using ValviRex.Licensing;

// Exit codes are 2 for a wrong argument count, 1 when the key fails to decode or names someone
// else, and 0 when it checks out.
if (args.Length != 3) {
    Console.Error.WriteLine("usage: ValviRexLicenseCheck <key file> <registration name> <issuer public key .der>");
    return 2;
}

using var publicKey = new IssuerPublicKey(File.ReadAllBytes(args[2]));

if (!LicenseData.TryDecodeVerboseLicenseKey(File.ReadAllText(args[0]), publicKey, out var keyName, out var license)) {
    Console.WriteLine("The key does not decode: wrong format, issuer or signature.");
    return 1;
}

var expected = new byte[LicenseData.NameHashBytes];
var actual = new byte[LicenseData.NameHashBytes];
// Both names go through the same canonical hash, so they count as one registration when their
// hashes are equal byte for byte, not only when the strings are.
LicenseData.CanonicalNameHash(args[1], expected);
LicenseData.CanonicalNameHash(keyName, actual);
if (!expected.AsSpan().SequenceEqual(actual)) {
    Console.WriteLine($"The key is registered to \"{keyName}\", not to \"{args[1]}\".");
    return 1;
}

Console.WriteLine($"The key decodes for \"{keyName}\": {license.LicenseType} licence, {license}");
foreach (var product in Enum.GetValues<LicensedProduct>()) {
    var valid = license.IsValid(product, out var quantity);
    Console.WriteLine($"  {product}: {(valid ? $"valid today, quantity {quantity}" : "not granted today")}");
}

return 0;
