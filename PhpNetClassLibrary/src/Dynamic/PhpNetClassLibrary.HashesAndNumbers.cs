/*
 * Bridges dynamic calls from PHP scripts to library routines for hashing, code highlighting,
 * locale settings, mail, random numbers and number conversions. Each stub takes the callee's
 * arguments on a PhpStack and switches on ArgCount to pick the library overload with that many
 * parameters. It reads each argument by its one-based position with PeekValueUnchecked, converts
 * it to the parameter type, then calls RemoveFrame and forwards the values. A count that matches
 * no case is reported through PhpException.InvalidArgumentCount and yields null. Every stub has
 * the same (object, PhpStack) to object signature, so results are returned boxed as object.
 */
using PHP.Core;
using PHP.Core.Reflection;
namespace PHP.Dynamic {
  public sealed partial class PhpNetClassLibrary {
    /// <summary>
    /// Takes exactly one argument and coerces it to PhpBytes, so a PHP string or number is
    /// checksummed as its byte form. The argument is read before RemoveFrame because that call
    /// discards the frame that holds it. Any other count, including zero, goes to the default
    /// branch and returns null.
    /// </summary>
    public static object crc32(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.CRC32(arg0); default:  PhpException.InvalidArgumentCount(null, "crc32"); return null; } }

    /// <summary>
    /// Accepts one or two arguments. The optional second one is coerced to bool and passed on,
    /// while the one-argument case calls the single-parameter MD5 overload. Each case is wrapped in
    /// braces so both can declare their own arg0 local without a name clash.
    /// </summary>
    public static object md5(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.MD5(arg0); } case 2: { PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.MD5(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "md5"); return null; } }

    /// <summary>
    /// Same one-or-two argument shape as md5, but the first argument is converted to a string
    /// rather than PhpBytes, because it is handed to MD5FromFile as a file name instead of data to
    /// hash.
    /// </summary>
    public static object md5_file(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.MD5FromFile(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.MD5FromFile(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "md5_file"); return null; } }

    /// <summary>
    /// Mirrors md5: data is coerced to PhpBytes and an optional bool is forwarded. Zero or three
    /// arguments reach the default branch and report an invalid count.
    /// </summary>
    public static object sha1(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.SHA1(arg0); } case 2: { PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.SHA1(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "sha1"); return null; } }

    /// <summary>
    /// File-name variant of sha1. The path is converted to a string, and the optional bool is
    /// passed as the second parameter of SHA1FromFile.
    /// </summary>
    public static object sha1_file(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.SHA1FromFile(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.SHA1FromFile(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "sha1_file"); return null; } }

    /// <summary>
    /// The switch on ArgCount - 0 is the same as switching on ArgCount, so only a call with no
    /// arguments is accepted. The frame is still removed before the list of algorithms is fetched.
    /// </summary>
    public static object hash_algos(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.GetHashAlgorithms(); default:  PhpException.InvalidArgumentCount(null, "hash_algos"); return null; } }

    /// <summary>
    /// A resource argument is not converted but tested with an as-cast. A non-null value that is
    /// not a PhpResource reports InvalidImplicitCast and returns null before RemoveFrame is
    /// reached. A null argument passes the test and reaches HashCopy as a null resource.
    /// </summary>
    public static object hash_copy(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: object arg0 = stack.PeekValueUnchecked(1); PhpResource res0 = arg0 as PhpResource; if (arg0 != null && res0 == null) { PhpException.InvalidImplicitCast(arg0, "resource", "hash_copy"); return null; } stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashCopy(res0); default:  PhpException.InvalidArgumentCount(null, "hash_copy"); return null; } }

    /// <summary>
    /// The options argument arrives as a PHP integer and is cast straight to the HashInitOptions
    /// enum, with no range check in this stub, so any integer is forwarded. The third argument is
    /// read and coerced to PhpBytes only when three arguments are given. For example,
    /// hash_init("x", 1) takes the two-parameter overload with options cast from 1.
    /// </summary>
    public static object hash_init(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashInit(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); PHP.Library.PhpHash.HashInitOptions arg1 = (PHP.Library.PhpHash.HashInitOptions) Convert.ObjectToInteger((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashInit(arg0, arg1); } case 3: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); PHP.Library.PhpHash.HashInitOptions arg1 = (PHP.Library.PhpHash.HashInitOptions) Convert.ObjectToInteger((object)stack.PeekValueUnchecked(2)); PhpBytes arg2 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashInit(arg0, arg1, arg2); } default:  PhpException.InvalidArgumentCount(null, "hash_init"); return null; } }

    /// <summary>
    /// Needs exactly two arguments. Unlike hash_copy, a failed resource cast here returns false
    /// instead of null. The resource is checked before the data argument is converted, so a bad
    /// first argument returns before the second is touched.
    /// </summary>
    public static object hash_update(object instance, PhpStack stack) { switch (stack.ArgCount) { case 2: object arg0 = stack.PeekValueUnchecked(1); PhpResource res0 = arg0 as PhpResource; if (arg0 != null && res0 == null) { PhpException.InvalidImplicitCast(arg0, "resource", "hash_update"); return (object) false; } PhpBytes arg1 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashUpdate(res0, arg1); default:  PhpException.InvalidArgumentCount(null, "hash_update"); return null; } }

    /// <summary>
    /// Each case repeats the resource check because the braces give each case its own scope. A bad
    /// first argument returns null in both cases. With two arguments, the second is coerced to bool
    /// and passed to the two-parameter HashFinal.
    /// </summary>
    public static object hash_final(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { object arg0 = stack.PeekValueUnchecked(1); PhpResource res0 = arg0 as PhpResource; if (arg0 != null && res0 == null) { PhpException.InvalidImplicitCast(arg0, "resource", "hash_final"); return null; } stack.RemoveFrame(); return  PHP.Library.PhpHash.HashFinal(res0); } case 2: { object arg0 = stack.PeekValueUnchecked(1); PhpResource res0 = arg0 as PhpResource; if (arg0 != null && res0 == null) { PhpException.InvalidImplicitCast(arg0, "resource", "hash_final"); return null; } bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.PhpHash.HashFinal(res0, arg1); } default:  PhpException.InvalidArgumentCount(null, "hash_final"); return null; } }

    /// <summary>
    /// Checks up to two resources: the first in both cases, and in the three-argument form also the
    /// third. Either failed cast returns false. Example: hash_update_file(ctx, "a.txt", "s") passes
    /// the first check, converts "a.txt" to a string, then reports InvalidImplicitCast for "s" and
    /// returns false.
    /// </summary>
    public static object hash_update_file(object instance, PhpStack stack) { switch (stack.ArgCount) { case 2: { object arg0 = stack.PeekValueUnchecked(1); PhpResource res0 = arg0 as PhpResource; if (arg0 != null && res0 == null) { PhpException.InvalidImplicitCast(arg0, "resource", "hash_update_file"); return (object) false; } string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashUpdateFromFile(res0, arg1); } case 3: { object arg0 = stack.PeekValueUnchecked(1); PhpResource res0 = arg0 as PhpResource; if (arg0 != null && res0 == null) { PhpException.InvalidImplicitCast(arg0, "resource", "hash_update_file"); return (object) false; } string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); object arg2 = stack.PeekValueUnchecked(3); PhpResource res2 = arg2 as PhpResource; if (arg2 != null && res2 == null) { PhpException.InvalidImplicitCast(arg2, "resource", "hash_update_file"); return (object) false; } stack.RemoveFrame(); return  (object) PHP.Library.PhpHash.HashUpdateFromFile(res0, arg1, res2); } default:  PhpException.InvalidArgumentCount(null, "hash_update_file"); return null; } }

    /// <summary>
    /// The algorithm name is converted to a string and the data to PhpBytes. An optional third
    /// argument is coerced to bool for the three-parameter DoHash. One argument, or four, is an
    /// invalid count.
    /// </summary>
    public static object hash(object instance, PhpStack stack) { switch (stack.ArgCount) { case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); PhpBytes arg1 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHash(arg0, arg1); } case 3: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); PhpBytes arg1 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(2)); bool arg2 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHash(arg0, arg1, arg2); } default:  PhpException.InvalidArgumentCount(null, "hash"); return null; } }

    /// <summary>
    /// Both the algorithm name and the file name are strings here. The optional third argument
    /// becomes a bool for the three-parameter DoHashFile.
    /// </summary>
    public static object hash_file(object instance, PhpStack stack) { switch (stack.ArgCount) { case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHashFile(arg0, arg1); } case 3: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); bool arg2 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHashFile(arg0, arg1, arg2); } default:  PhpException.InvalidArgumentCount(null, "hash_file"); return null; } }

    /// <summary>
    /// Needs three or four arguments. The algorithm name is a string, the second and third values
    /// are coerced to PhpBytes, and an optional fourth argument is converted to bool before calling
    /// the matching DoHashHMAC overload.
    /// </summary>
    public static object hash_hmac(object instance, PhpStack stack) { switch (stack.ArgCount) { case 3: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); PhpBytes arg1 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(2)); PhpBytes arg2 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHashHMAC(arg0, arg1, arg2); } case 4: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); PhpBytes arg1 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(2)); PhpBytes arg2 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(3)); bool arg3 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(4)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHashHMAC(arg0, arg1, arg2, arg3); } default:  PhpException.InvalidArgumentCount(null, "hash_hmac"); return null; } }

    /// <summary>
    /// Like hash_hmac, except the second argument is a file name converted to a string. The third
    /// is still coerced to PhpBytes before DoHashHMACFile is called.
    /// </summary>
    public static object hash_hmac_file(object instance, PhpStack stack) { switch (stack.ArgCount) { case 3: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); PhpBytes arg2 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHashHMACFile(arg0, arg1, arg2); } case 4: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); PhpBytes arg2 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(3)); bool arg3 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(4)); stack.RemoveFrame(); return  PHP.Library.PhpHash.DoHashHMACFile(arg0, arg1, arg2, arg3); } default:  PhpException.InvalidArgumentCount(null, "hash_hmac_file"); return null; } }

    /// <summary>
    /// The file name is converted to a string. The optional second argument is coerced to bool and
    /// selects the two-parameter HighlightFile overload.
    /// </summary>
    public static object highlight_file(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.Highlighting.HighlightFile(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.Highlighting.HighlightFile(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "highlight_file"); return null; } }

    /// <summary>
    /// Same one-or-two argument dispatch as highlight_file, but it forwards the source text itself
    /// to HighlightString.
    /// </summary>
    public static object highlight_string(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.Highlighting.HighlightString(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.Highlighting.HighlightString(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "highlight_string"); return null; } }

    /// <summary>
    /// Same dispatch as highlight_file, but it calls Highlighting.ShowSource. The result is
    /// returned as whatever object that method produces.
    /// </summary>
    public static object show_source(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.Highlighting.ShowSource(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.Highlighting.ShowSource(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "show_source"); return null; } }

    /// <summary>
    /// Only a call with no arguments is accepted. The frame is removed before Locale.localeconv is
    /// called.
    /// </summary>
    public static object localeconv(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  PHP.Library.Locale.localeconv(); default:  PhpException.InvalidArgumentCount(null, "localeconv"); return null; } }

    /// <summary>
    /// Variadic stub that requires at least two arguments, because extraCount is negative
    /// otherwise. The category integer is cast to Locale.Category without a range check, and the
    /// second value is passed unconverted. Every argument from position three onward is copied into
    /// arg2. Example: with four arguments, extraCount is 2 and arg2 holds the values peeked at
    /// positions 3 and 4. A null result from SetLocale is turned into false.
    /// </summary>
    public static object setlocale(object instance, PhpStack stack) { int extraCount = stack.ArgCount - 2; if (extraCount >= 0) { PHP.Library.Locale.Category arg0 = (PHP.Library.Locale.Category) Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); object arg1 = (object) stack.PeekValueUnchecked(2); object[] arg2 = new object[extraCount]; for (int i = 0; i < extraCount; i++) arg2[i] = (object) stack.PeekValueUnchecked(i + 3); stack.RemoveFrame(); return PHP.Library.Locale.SetLocale(arg0, arg1, arg2) ?? (object) false; } else { PhpException.InvalidArgumentCount(null, "setlocale"); return null; } }
    /// <summary>
    /// Needs exactly two arguments. Both are converted to strings and compared with
    /// Locale.StringCollate, and the result is boxed.
    /// </summary>
    public static object strcoll(object instance, PhpStack stack) { switch (stack.ArgCount) { case 2: string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.Locale.StringCollate(arg0, arg1); default:  PhpException.InvalidArgumentCount(null, "strcoll"); return null; } }

    /// <summary>
    /// Converts its one argument to an integer and returns the result of Locale.nl_langinfo as it
    /// is.
    /// </summary>
    public static object nl_langinfo(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return PHP.Library.Locale.nl_langinfo(arg0); default:  PhpException.InvalidArgumentCount(null, "nl_langinfo"); return null; } }

    /// <summary>
    /// Accepts three, four or five arguments, each converted to a string. Each count maps to the
    /// Mailer.Mail overload with that many parameters, so a sixth argument falls to the default
    /// branch.
    /// </summary>
    public static object mail(object instance, PhpStack stack) { switch (stack.ArgCount) { case 3: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); string arg2 = Convert.ObjectToString((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  (object) PHP.Library.Mailer.Mail(arg0, arg1, arg2); } case 4: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); string arg2 = Convert.ObjectToString((object)stack.PeekValueUnchecked(3)); string arg3 = Convert.ObjectToString((object)stack.PeekValueUnchecked(4)); stack.RemoveFrame(); return  (object) PHP.Library.Mailer.Mail(arg0, arg1, arg2, arg3); } case 5: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); string arg1 = Convert.ObjectToString((object)stack.PeekValueUnchecked(2)); string arg2 = Convert.ObjectToString((object)stack.PeekValueUnchecked(3)); string arg3 = Convert.ObjectToString((object)stack.PeekValueUnchecked(4)); string arg4 = Convert.ObjectToString((object)stack.PeekValueUnchecked(5)); stack.RemoveFrame(); return  (object) PHP.Library.Mailer.Mail(arg0, arg1, arg2, arg3, arg4); } default:  PhpException.InvalidArgumentCount(null, "mail"); return null; } }
    /// <summary>
    /// Converts one argument to a string for Mailer.ezmlm_hash and boxes the result.
    /// </summary>
    public static object ezmlm_hash(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.Mailer.ezmlm_hash(arg0); default:  PhpException.InvalidArgumentCount(null, "ezmlm_hash"); return null; } }
    /// <summary>
    /// Returns null in both valid cases because seeding produces no value. With no arguments the
    /// parameterless Seed is called after the frame is removed. With one argument, the seed is read
    /// as an integer first and then forwarded.
    /// </summary>
    public static object srand(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); PHP.Library.PhpMath.Seed(); return null; case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); PHP.Library.PhpMath.Seed(arg0); return null; default:  PhpException.InvalidArgumentCount(null, "srand"); return null; } }

    /// <summary>
    /// Only zero arguments are allowed. The maximum value from PhpMath.GetMaxRandomValue is boxed
    /// and returned.
    /// </summary>
    public static object getrandmax(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.GetMaxRandomValue(); default:  PhpException.InvalidArgumentCount(null, "getrandmax"); return null; } }

    /// <summary>
    /// Only zero or two arguments are valid, so rand(5) falls to the default branch and returns
    /// null. With two, both bounds are converted to integers and passed in order to Random(min,
    /// max).
    /// </summary>
    public static object rand(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.Random(); case 2: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); int arg1 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.Random(arg0, arg1); default:  PhpException.InvalidArgumentCount(null, "rand"); return null; } }

    /// <summary>
    /// Accepts zero to two arguments. The prefix is converted to a string, and the optional second
    /// value becomes a bool for the two-parameter UniqueId overload.
    /// </summary>
    public static object uniqid(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  PHP.Library.PhpMath.UniqueId(); case 1: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.UniqueId(arg0); } case 2: { string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); bool arg1 = Convert.ObjectToBoolean((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  PHP.Library.PhpMath.UniqueId(arg0, arg1); } default:  PhpException.InvalidArgumentCount(null, "uniqid"); return null; } }

    /// <summary>
    /// Zero-argument stub that boxes the result of PhpMath.LcgValue.
    /// </summary>
    public static object lcg_value(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.LcgValue(); default:  PhpException.InvalidArgumentCount(null, "lcg_value"); return null; } }

    /// <summary>
    /// Zero-argument counterpart of getrandmax that reads the limit from MtGetMaxRandomValue.
    /// </summary>
    public static object mt_getrandmax(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.MtGetMaxRandomValue(); default:  PhpException.InvalidArgumentCount(null, "mt_getrandmax"); return null; } }

    /// <summary>
    /// Same zero-or-two argument rule as rand, but it calls the MtRandom overloads.
    /// </summary>
    public static object mt_rand(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.MtRandom(); case 2: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); int arg1 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(2)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.MtRandom(arg0, arg1); default:  PhpException.InvalidArgumentCount(null, "mt_rand"); return null; } }

    /// <summary>
    /// Same as srand but it seeds through MtSeed. It returns null after seeding in both valid
    /// cases.
    /// </summary>
    public static object mt_srand(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); PHP.Library.PhpMath.MtSeed(); return null; case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); PHP.Library.PhpMath.MtSeed(arg0); return null; default:  PhpException.InvalidArgumentCount(null, "mt_srand"); return null; } }

    /// <summary>
    /// The argument is converted to a double before the test, so non-numeric PHP values are coerced
    /// first.
    /// </summary>
    public static object is_nan(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.IsNaN(arg0); default:  PhpException.InvalidArgumentCount(null, "is_nan"); return null; } }

    /// <summary>
    /// Converts one argument to a double and boxes the bool result of IsFinite.
    /// </summary>
    public static object is_finite(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.IsFinite(arg0); default:  PhpException.InvalidArgumentCount(null, "is_finite"); return null; } }

    /// <summary>
    /// Converts one argument to a double and boxes the result of IsInfinite.
    /// </summary>
    public static object is_infinite(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.IsInfinite(arg0); default:  PhpException.InvalidArgumentCount(null, "is_infinite"); return null; } }

    /// <summary>
    /// Unlike decoct and dechex, the input is converted to a double, not an integer, before it is
    /// passed to DecToBin.
    /// </summary>
    public static object decbin(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.DecToBin(arg0); default:  PhpException.InvalidArgumentCount(null, "decbin"); return null; } }

    /// <summary>
    /// Same double conversion as decbin, but it calls the DecToBinUnicode variant.
    /// </summary>
    public static object decbin_unicode(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.DecToBinUnicode(arg0); default:  PhpException.InvalidArgumentCount(null, "decbin_unicode"); return null; } }

    /// <summary>
    /// The digit string is coerced to PhpBytes, while bindec_unicode takes a string for the same
    /// conversion.
    /// </summary>
    public static object bindec(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.BinToDec(arg0); default:  PhpException.InvalidArgumentCount(null, "bindec"); return null; } }

    /// <summary>
    /// String-based counterpart of bindec. The argument is converted to a string and passed to
    /// BinToDecUnicode.
    /// </summary>
    public static object bindec_unicode(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.BinToDecUnicode(arg0); default:  PhpException.InvalidArgumentCount(null, "bindec_unicode"); return null; } }

    /// <summary>
    /// The value is converted to an integer before DecToOct, so fractional input is coerced first.
    /// </summary>
    public static object decoct(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.DecToOct(arg0); default:  PhpException.InvalidArgumentCount(null, "decoct"); return null; } }

    /// <summary>
    /// Integer input, passed to the DecToOctUnicode variant.
    /// </summary>
    public static object decoct_unicode(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.DecToOctUnicode(arg0); default:  PhpException.InvalidArgumentCount(null, "decoct_unicode"); return null; } }

    /// <summary>
    /// Octal digits are coerced to PhpBytes and passed to OctToDec, and the result is boxed.
    /// </summary>
    public static object octdec(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.OctToDec(arg0); default:  PhpException.InvalidArgumentCount(null, "octdec"); return null; } }

    /// <summary>
    /// String-based counterpart of octdec that calls OctToDecUnicode.
    /// </summary>
    public static object octdec_unicode(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.OctToDecUnicode(arg0); default:  PhpException.InvalidArgumentCount(null, "octdec_unicode"); return null; } }

    /// <summary>
    /// The value is converted to an integer before DecToHex is called.
    /// </summary>
    public static object dechex(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.DecToHex(arg0); default:  PhpException.InvalidArgumentCount(null, "dechex"); return null; } }

    /// <summary>
    /// Integer input, passed to the DecToHexUnicode variant.
    /// </summary>
    public static object dechex_unicode(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: int arg0 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  PHP.Library.PhpMath.DecToHexUnicode(arg0); default:  PhpException.InvalidArgumentCount(null, "dechex_unicode"); return null; } }

    /// <summary>
    /// Hex digits are coerced to PhpBytes and passed to HexToDec.
    /// </summary>
    public static object hexdec(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: PhpBytes arg0 = Convert.ObjectToPhpBytes((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.HexToDec(arg0); default:  PhpException.InvalidArgumentCount(null, "hexdec"); return null; } }

    /// <summary>
    /// String-based counterpart of hexdec that calls HexToDecUnicode.
    /// </summary>
    public static object hexdec_unicode(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.HexToDecUnicode(arg0); default:  PhpException.InvalidArgumentCount(null, "hexdec_unicode"); return null; } }

    /// <summary>
    /// Needs exactly three arguments: the number as a string, then the source and target bases as
    /// integers. For base_convert("ff", 16, 2) the stub passes "ff", 16 and 2. A null result from
    /// BaseConvert becomes false.
    /// </summary>
    public static object base_convert(object instance, PhpStack stack) { switch (stack.ArgCount) { case 3: string arg0 = Convert.ObjectToString((object)stack.PeekValueUnchecked(1)); int arg1 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(2)); int arg2 = Convert.ObjectToInteger((object)stack.PeekValueUnchecked(3)); stack.RemoveFrame(); return  PHP.Library.PhpMath.BaseConvert(arg0, arg1, arg2) ?? (object) false; default:  PhpException.InvalidArgumentCount(null, "base_convert"); return null; } }

    /// <summary>
    /// Converts one argument to a double and boxes the converted angle.
    /// </summary>
    public static object deg2rad(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.DegreesToRadians(arg0); default:  PhpException.InvalidArgumentCount(null, "deg2rad"); return null; } }

    /// <summary>
    /// Inverse of deg2rad, with the same single double argument.
    /// </summary>
    public static object rad2deg(object instance, PhpStack stack) { switch (stack.ArgCount) { case 1: double arg0 = Convert.ObjectToDouble((object)stack.PeekValueUnchecked(1)); stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.RadiansToDegrees(arg0); default:  PhpException.InvalidArgumentCount(null, "rad2deg"); return null; } }

    /// <summary>
    /// Zero-argument stub that removes the frame and boxes the value returned by PhpMath.PI.
    /// </summary>
    public static object pi(object instance, PhpStack stack) { switch (stack.ArgCount - 0) { case 0: stack.RemoveFrame(); return  (object) PHP.Library.PhpMath.PI(); default:  PhpException.InvalidArgumentCount(null, "pi"); return null; } }

  }
}
