/*
 * Binds PHP string functions to library routines for dynamically dispatched calls, where arguments
 * arrive on a PhpStack instead of as typed parameters. Each static method reads the stack's
 * argument count and picks the library overload that matches it. It then reads each argument from
 * the current frame by its 1-based position, converts it to the type the overload expects, removes
 * the frame, and forwards the call to PhpStrings. Counts that have no matching case are reported
 * through PhpException and give null. Some stubs also turn a library sentinel (-1 or null) into
 * PHP false, or write a by-reference result back into the caller's variable.
 */
namespace PHP
{
    namespace Dynamic
    {
        /// <summary>
        /// Holds one static stub per PHP function name, and every stub has the same (instance,
        /// stack) signature. That shared signature lets a caller invoke any of them the same way,
        /// with the stack as the only source of arguments.
        /// </summary>
        public sealed class PhpNetClassLibrary
        {
            /// <summary>
            /// Accepts exactly two arguments: a format string first and a number second, converted
            /// to string and double before FormatMoney is called.
            /// </summary>
            public static object money_format(object instance, PHP.Core.PhpStack stack)
            {
                // ArgCount decides which overload is used; any count without a case label,
                // including zero, goes to the default branch.
                switch ( stack.ArgCount ) {
                    case 2:
                        // Argument positions on the frame start at 1, so position 1 is the first
                        // PHP argument and position 2 is the second.
                        string format = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        double number = PHP.Core.Convert.ObjectToDouble( stack.PeekValueUnchecked( 2 ) );
                        // Every argument is read from the frame before RemoveFrame runs, because
                        // the peeks read values out of that frame.
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.FormatMoney( format, number );
                    default:
                    // Reports the wrong argument count under the PHP function's name and gives
                    // null; this branch calls no library method.
                    PHP.Core.PhpException.InvalidArgumentCount( null, "money_format" );
                    return null;
                }
            }
            /// <summary>
            /// Takes the text alone or the text plus a maximum line length, and maps each form to
            /// the matching HebrewReverse overload.
            /// </summary>
            public static object hebrev(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string text1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.HebrewReverse( text1 );
                    case 2:
                        string text2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        // The second argument is converted to an integer line length; a
                        // non-numeric value is still converted here rather than rejected.
                        int maxCharsPerLine2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.HebrewReverse( text2, maxCharsPerLine2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "hebrev" );
                    return null;
                }
            }
            /// <summary>
            /// Same arity handling as hebrev, but forwards to HebrewReverseWithNewLines, so one or
            /// two arguments pick the overload without or with a line length.
            /// </summary>
            public static object hebrevc(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string text1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.HebrewReverseWithNewLines( text1 );
                    case 2:
                        string text2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        int maxCharsPerLine2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.HebrewReverseWithNewLines( text2, maxCharsPerLine2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "hebrevc" );
                    return null;
                }
            }
            /// <summary>
            /// Both arguments are always converted to strings, so numbers are compared by their
            /// string form; for example, 10 and 9 arrive as "10" and "9".
            /// </summary>
            public static object strnatcmp(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        // Returns whatever NaturalCompare gives, boxed as an object, and does not
                        // change it.
                        return PHP.Library.PhpStrings.NaturalCompare( str1, str2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strnatcmp" );
                    return null;
                }
            }
            /// <summary>
            /// Case-insensitive form of strnatcmp: the arguments are converted the same way and
            /// passed to NaturalCompareIgnoringCase.
            /// </summary>
            public static object strnatcasecmp(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.NaturalCompareIgnoringCase( str1, str2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strnatcasecmp" );
                    return null;
                }
            }
            /// <summary>
            /// Accepts two to four arguments. The input and the pad string stay as raw objects, so
            /// Pad can decide how to handle their types, while the length and pad type are
            /// converted to integers.
            /// </summary>
            public static object str_pad(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        // The input is not converted to a string here, so Pad receives the
                        // original value, whether it is a string, binary data or another type.
                        object input2 = stack.PeekValueUnchecked( 1 );
                        int length2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Pad( input2, length2 );
                    case 3:
                        object input3 = stack.PeekValueUnchecked( 1 );
                        int length3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        object padString3 = stack.PeekValueUnchecked( 3 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Pad( input3, length3, padString3 );
                    case 4:
                        object input4 = stack.PeekValueUnchecked( 1 );
                        int length4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        object padString4 = stack.PeekValueUnchecked( 3 );
                        // The pad type arrives as a PHP integer and is cast straight to
                        // PaddingType; no range check happens in this stub.
                        int padType4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 4 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Pad( input4, length4, padString4, (PHP.Library.PaddingType)padType4 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_pad" );
                    return null;
                }
            }
            /// <summary>
            /// One argument counts words with default settings. A second argument selects the
            /// result form, and a third adds extra characters that count as part of a word.
            /// </summary>
            public static object str_word_count(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CountWords( str1 );
                    case 2:
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        int format2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        // The integer format is cast directly to WordCountResult, so the meaning
                        // of each number comes from that enum's values.
                        return PHP.Library.PhpStrings.CountWords( str2, (PHP.Library.WordCountResult)format2 );
                    case 3:
                        string str3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        int format3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        string charList3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CountWords( str3, (PHP.Library.WordCountResult)format3, charList3 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_word_count" );
                    return null;
                }
            }
            /// <summary>
            /// Both operands are converted to strings before Compare is called, so a null or
            /// numeric argument is compared by its string form.
            /// </summary>
            public static object strcmp(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Compare( str1, str2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strcmp" );
                    return null;
                }
            }
            /// <summary>
            /// Same as strcmp but forwards to CompareIgnoringCase.
            /// </summary>
            public static object strcasecmp(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CompareIgnoringCase( str1, str2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strcasecmp" );
                    return null;
                }
            }
            /// <summary>
            /// Requires exactly three arguments. The third is the length limit passed to the
            /// three-argument Compare overload, which compares only that many leading characters.
            /// </summary>
            public static object strncmp(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int length = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Compare( str1, str2, length );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strncmp" );
                    return null;
                }
            }
            /// <summary>
            /// Length-limited, case-insensitive form: three arguments converted as in strncmp and
            /// passed to CompareIgnoringCase.
            /// </summary>
            public static object strncasecmp(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int length = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CompareIgnoringCase( str1, str2, length );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strncasecmp" );
                    return null;
                }
            }
            /// <summary>
            /// The haystack is converted to a string, but the needle stays a raw object so that
            /// Strpos can decide how to read a non-string needle.
            /// </summary>
            public static object strpos(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string haystack2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        object needle2 = stack.PeekValueUnchecked( 2 );
                        stack.RemoveFrame();
                        int position2 = PHP.Library.PhpStrings.Strpos( haystack2, needle2 );
                        object result2;
                        // Strpos signals "not found" with -1. This stub turns that into PHP false,
                        // so a match at position 0 still returns the integer 0, which is not the
                        // same value as false.
                        if ( position2 == -1 ) {
                            result2 = false;
                        }
                        else {
                            // Any non-negative position is boxed as an integer; for example,
                            // searching "b" in "abc" gives 1.
                            result2 = position2;
                        }
                        return result2;
                    case 3:
                        string haystack3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        object needle3 = stack.PeekValueUnchecked( 2 );
                        // The optional third argument is the start offset, converted to an integer
                        // and passed through to Strpos.
                        int offset3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        int position3 = PHP.Library.PhpStrings.Strpos( haystack3, needle3, offset3 );
                        object result3;
                        // The same -1 to false mapping applies when an offset is given.
                        if ( position3 == -1 ) {
                            result3 = false;
                        }
                        else {
                            result3 = position3;
                        }
                        return result3;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strpos" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to PhpBytes, so Ord works on the byte form of the value.
            /// </summary>
            public static object ord(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        PHP.Core.PhpBytes bytes = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Ord( bytes );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "ord" );
                    return null;
                }
            }
            /// <summary>
            /// Unicode variant of ord: the argument is converted to a .NET string instead of bytes,
            /// and OrdUnicode works on its characters.
            /// </summary>
            public static object ord_unicode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.OrdUnicode( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "ord_unicode" );
                    return null;
                }
            }
            /// <summary>
            /// The code is converted to an integer before Chr is called; any range handling for
            /// values outside a byte is done by Chr.
            /// </summary>
            public static object chr(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        int code = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Chr( code );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "chr" );
                    return null;
                }
            }
            /// <summary>
            /// Same argument handling as chr, but forwards to ChrUnicode.
            /// </summary>
            public static object chr_unicode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        int code = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.ChrUnicode( code );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "chr_unicode" );
                    return null;
                }
            }
            /// <summary>
            /// Hex-encodes the byte form of the argument: the value is converted to PhpBytes before
            /// BinToHex is called.
            /// </summary>
            public static object bin2hex(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        PHP.Core.PhpBytes bytes = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.BinToHex( bytes );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "bin2hex" );
                    return null;
                }
            }
            /// <summary>
            /// Calls the string overload of BinToHex, so the argument is converted to a .NET string
            /// instead of bytes.
            /// </summary>
            public static object bin2hex_unicode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.BinToHex( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "bin2hex_unicode" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to PhpBytes and returns what ToBinary gives for those bytes.
            /// </summary>
            public static object to_binary(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        PHP.Core.PhpBytes bytes = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.ToBinary( bytes );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "to_binary" );
                    return null;
                }
            }
            /// <summary>
            /// Requires exactly three arguments: the data as bytes, then the source and target
            /// charset names as strings, in that order.
            /// </summary>
            public static object convert_cyr_string(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        PHP.Core.PhpBytes bytes = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        string sourceCharset = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        string targetCharset = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.ConvertCyrillic( bytes, sourceCharset, targetCharset );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "convert_cyr_string" );
                    return null;
                }
            }
            /// <summary>
            /// Counts over a .NET string by calling the string overload of CountChars; only the
            /// one-argument form is accepted.
            /// </summary>
            public static object count_chars_unicode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CountChars( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "count_chars_unicode" );
                    return null;
                }
            }
            /// <summary>
            /// With one argument, the data is converted to bytes and the default-mode overload is
            /// used. With two, the data stays a raw object and the integer mode is passed along.
            /// </summary>
            public static object count_chars(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        PHP.Core.PhpBytes bytes1 = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CountChars( bytes1 );
                    case 2:
                        // In the two-argument form the data is not converted here;
                        // CountChars(object, int) receives the value as it was passed.
                        object data2 = stack.PeekValueUnchecked( 1 );
                        int mode2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.CountChars( data2, mode2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "count_chars" );
                    return null;
                }
            }
            /// <summary>
            /// One argument calls Encrypt with the bytes alone; two arguments also pass a salt,
            /// which is converted to bytes as well.
            /// </summary>
            public static object crypt(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        PHP.Core.PhpBytes str1 = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Encrypt( str1 );
                    case 2:
                        PHP.Core.PhpBytes str2 = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 1 ) );
                        PHP.Core.PhpBytes salt2 = PHP.Core.Convert.ObjectToPhpBytes( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Encrypt( str2, salt2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "crypt" );
                    return null;
                }
            }
            /// <summary>
            /// The argument is passed to Reverse without conversion, so Reverse decides how to
            /// treat strings, bytes and other values.
            /// </summary>
            public static object strrev(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        object str = stack.PeekValueUnchecked( 1 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Reverse( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strrev" );
                    return null;
                }
            }
            /// <summary>
            /// Accepts two to four arguments: the subject, the accepted characters, and an optional
            /// offset and length, all but the first two converted to integers.
            /// </summary>
            public static object strspn(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string acceptedChars2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        // Returns StrSpn's result boxed as an object without mapping any sentinel
                        // value.
                        return PHP.Library.PhpStrings.StrSpn( str2, acceptedChars2 );
                    case 3:
                        string str3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string acceptedChars3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.StrSpn( str3, acceptedChars3, offset3 );
                    case 4:
                        string str4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string acceptedChars4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        int length4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 4 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.StrSpn( str4, acceptedChars4, offset4, length4 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strspn" );
                    return null;
                }
            }
            /// <summary>
            /// Mirror of strspn with forbidden characters instead of accepted ones; the same two to
            /// four argument forms are routed to the matching StrCSpn overloads.
            /// </summary>
            public static object strcspn(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string forbiddenChars2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.StrCSpn( str2, forbiddenChars2 );
                    case 3:
                        string str3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string forbiddenChars3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.StrCSpn( str3, forbiddenChars3, offset3 );
                    case 4:
                        string str4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string forbiddenChars4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        int length4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 4 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.StrCSpn( str4, forbiddenChars4, offset4, length4 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strcspn" );
                    return null;
                }
            }
            /// <summary>
            /// Arguments are read as separator first and string second. With three arguments, the
            /// integer limit is passed as well.
            /// </summary>
            public static object explode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string separator2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        // Explode returns null to signal failure; the ?? operator turns that into
                        // PHP false, and any other result is returned as it is.
                        return PHP.Library.PhpStrings.Explode( separator2, str2 )??(object)false;
                    case 3:
                        string separator3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int limit3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        // The same null to false mapping applies to the limited form.
                        return PHP.Library.PhpStrings.Explode( separator3, str3, limit3 )??(object)false;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "explode" );
                    return null;
                }
            }
            /// <summary>
            /// Both values are passed to JoinGeneric without conversion, so JoinGeneric decides
            /// which value is the glue and which holds the pieces.
            /// </summary>
            public static object join(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        object glue = stack.PeekValueUnchecked( 1 );
                        object pieces = stack.PeekValueUnchecked( 2 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.JoinGeneric( glue, pieces );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "join" );
                    return null;
                }
            }
            /// <summary>
            /// The single-argument form expects only an array of pieces; the two-argument form
            /// passes both raw values to ImplodeGeneric.
            /// </summary>
            public static object implode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        object pieces1 = stack.PeekValueUnchecked( 1 );
                        // The as cast gives null for any non-array value, which lets the next
                        // check tell "not an array" apart from "null passed".
                        PHP.Core.PhpArray array1 = pieces1 as PHP.Core.PhpArray;
                        // A non-null value that is not a PhpArray is reported as an invalid cast
                        // to array, and null is returned without calling ImplodeGeneric.
                        if ( pieces1 != null && array1 == null ) {
                            PHP.Core.PhpException.InvalidImplicitCast( pieces1, "array", "implode" );
                            return null;
                        }
                        stack.RemoveFrame();
                        // When null was passed, array1 is null here too, and it is forwarded as
                        // is.
                        return PHP.Library.PhpStrings.ImplodeGeneric( array1 );
                    case 2:
                        object glue2 = stack.PeekValueUnchecked( 1 );
                        object pieces2 = stack.PeekValueUnchecked( 2 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.ImplodeGeneric( glue2, pieces2 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "implode" );
                    return null;
                }
            }
            /// <summary>
            /// With two arguments the second must be a dictionary of replacement pairs. With three,
            /// the arguments are read as strings for the from and to character sets.
            /// </summary>
            public static object strtr(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        object replacePairs2 = stack.PeekValueUnchecked( 2 );
                        // The replacement pairs are accepted as any IDictionary, not only as a
                        // PhpArray.
                        System.Collections.IDictionary dictionary2 = replacePairs2 as System.Collections.IDictionary;
                        // A non-null value that is not a dictionary is reported as an invalid cast
                        // to array, and the method returns null before calling Translate.
                        if ( replacePairs2 != null && dictionary2 == null ) {
                            PHP.Core.PhpException.InvalidImplicitCast( replacePairs2, "array", "strtr" );
                            return null;
                        }
                        stack.RemoveFrame();
                        // A null result from the dictionary form of Translate is returned as PHP
                        // false.
                        return PHP.Library.PhpStrings.Translate( str2, dictionary2 )??(object)false;
                    case 3:
                        string str3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string from3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        string to3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        // The character-set form returns Translate's result directly; no null
                        // mapping is applied to this overload.
                        return PHP.Library.PhpStrings.Translate( str3, from3, to3 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "strtr" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to a string and returns Rotate13's result.
            /// </summary>
            public static object str_rot13(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Rotate13( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_rot13" );
                    return null;
                }
            }
            /// <summary>
            /// The subject stays a raw object so that Substring can keep its string or binary type.
            /// The offset and optional length are converted to integers.
            /// </summary>
            public static object substr(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        object str2 = stack.PeekValueUnchecked( 1 );
                        int offset2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        // A null from Substring becomes PHP false. The cast to object lets the ??
                        // operator combine the string-typed result with the boxed false.
                        return (object)PHP.Library.PhpStrings.Substring( str2, offset2 ) ?? (object)false;
                    case 3:
                        object str3 = stack.PeekValueUnchecked( 1 );
                        int offset3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        int length3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        // The same null to false mapping applies when a length is also given.
                        return (object)PHP.Library.PhpStrings.Substring( str3, offset3, length3 ) ?? (object)false;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "substr" );
                    return null;
                }
            }
            /// <summary>
            /// The value to repeat is passed without conversion, while the count is converted to an
            /// integer before Repeat is called.
            /// </summary>
            public static object str_repeat(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        object str = stack.PeekValueUnchecked( 1 );
                        int count = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Repeat( str, count );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_repeat" );
                    return null;
                }
            }
            /// <summary>
            /// Accepts two to four arguments: the haystack and needle as strings, plus an optional
            /// integer offset and length.
            /// </summary>
            public static object substr_count(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string haystack2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string needle2 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        int count2 = PHP.Library.PhpStrings.SubstringCount( haystack2, needle2 );
                        object result2;
                        // SubstringCount gives -1 for an error, and that becomes PHP false. A real
                        // count, including 0, is returned as an integer.
                        if ( count2 == -1 ) {
                            result2 = false;
                        }
                        else {
                            result2 = count2;
                        }
                        return result2;
                    case 3:
                        string haystack3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string needle3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        int count3 = PHP.Library.PhpStrings.SubstringCount( haystack3, needle3, offset3 );
                        object result3;
                        // The same -1 to false mapping applies when an offset is given.
                        if ( count3 == -1 ) {
                            result3 = false;
                        }
                        else {
                            result3 = count3;
                        }
                        return result3;
                    case 4:
                        string haystack4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string needle4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        int length4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 4 ) );
                        stack.RemoveFrame();
                        int count4 = PHP.Library.PhpStrings.SubstringCount( haystack4, needle4, offset4, length4 );
                        object result4;
                        // The same -1 to false mapping applies when both an offset and a length
                        // are given.
                        if ( count4 == -1 ) {
                            result4 = false;
                        }
                        else {
                            result4 = count4;
                        }
                        return result4;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "substr_count" );
                    return null;
                }
            }
            /// <summary>
            /// All arguments stay raw objects, because SubstringReplace can take arrays or scalars
            /// for the subject, replacement, offset and length.
            /// </summary>
            public static object substr_replace(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        object subject3 = stack.PeekValueUnchecked( 1 );
                        object replacement3 = stack.PeekValueUnchecked( 2 );
                        object offset3 = stack.PeekValueUnchecked( 3 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.SubstringReplace( subject3, replacement3, offset3 );
                    case 4:
                        object subject4 = stack.PeekValueUnchecked( 1 );
                        object replacement4 = stack.PeekValueUnchecked( 2 );
                        object offset4 = stack.PeekValueUnchecked( 3 );
                        object length4 = stack.PeekValueUnchecked( 4 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.SubstringReplace( subject4, replacement4, offset4, length4 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "substr_replace" );
                    return null;
                }
            }
            public static object substr_compare(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        string mainStr3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str3 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset3 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.SubstringCompare( mainStr3, str3, offset3 );
                    case 4:
                        string mainStr4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str4 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        int length4 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 4 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.SubstringCompare( mainStr4, str4, offset4, length4 );
                    case 5:
                        string mainStr5 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string str5 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        int offset5 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 3 ) );
                        int length5 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 4 ) );
                        bool ignoreCase5 = PHP.Core.Convert.ObjectToBoolean( stack.PeekValueUnchecked( 5 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.SubstringCompare( mainStr5, str5, offset5, length5, ignoreCase5 );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "substr_compare" );
                    return null;
                }
            }
            /// <summary>
            /// The three-argument form returns the result of Replace directly. The four-argument
            /// form also reports how many replacements were made.
            /// </summary>
            public static object str_replace(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        object search3 = stack.PeekValueUnchecked( 1 );
                        object replace3 = stack.PeekValueUnchecked( 2 );
                        object subject3 = stack.PeekValueUnchecked( 3 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Replace(search3, replace3, subject3);
                    case 4:
                        object search4 = stack.PeekValueUnchecked( 1 );
                        object replace4 = stack.PeekValueUnchecked( 2 );
                        object subject4 = stack.PeekValueUnchecked( 3 );
                        // The fourth argument is read as a reference, not a value, so the count
                        // can be written back into the caller's variable.
                        PHP.Core.PhpReference countReference = stack.PeekReferenceUnchecked( 4 );
                        stack.RemoveFrame();
                        int count;
                        object result = PHP.Library.PhpStrings.Replace( search4, replace4, subject4, out count );
                        // The count is stored after Replace returns, through the reference taken
                        // before RemoveFrame; for example, two replacements leave 2 in the
                        // caller's variable.
                        countReference.value = count;
                        return result;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_replace" );
                    return null;
                }
            }
            /// <summary>
            /// Case-insensitive counterpart of str_replace: the same argument layout and count
            /// write-back, forwarded to ReplaceInsensitively.
            /// </summary>
            public static object str_ireplace(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 3:
                        object search3 = stack.PeekValueUnchecked( 1 );
                        object replace3 = stack.PeekValueUnchecked( 2 );
                        object subject3 = stack.PeekValueUnchecked( 3 );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.ReplaceInsensitively(search3, replace3, subject3);
                    case 4:
                        object search4 = stack.PeekValueUnchecked( 1 );
                        object replace4 = stack.PeekValueUnchecked( 2 );
                        object subject4 = stack.PeekValueUnchecked( 3 );
                        // As in str_replace, the fourth argument is read as a reference so the
                        // replacement count can reach the caller.
                        PHP.Core.PhpReference countReference = stack.PeekReferenceUnchecked( 4 );
                        stack.RemoveFrame();
                        int count;
                        object result = PHP.Library.PhpStrings.ReplaceInsensitively( search4, replace4, subject4, out count );
                        // Writes the count from ReplaceInsensitively into the caller's variable
                        // after the call.
                        countReference.value = count;
                        return result;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_ireplace" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to a string and returns Shuffle's result.
            /// </summary>
            public static object str_shuffle(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.Shuffle( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_shuffle" );
                    return null;
                }
            }
            /// <summary>
            /// With one argument the value is converted to a string. With two, it stays a raw
            /// object and the chunk length is converted to an integer.
            /// </summary>
            public static object str_split(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str1 = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        // A null from Split becomes PHP false in both forms.
                        return PHP.Library.PhpStrings.Split( str1 )??(object)false;
                    case 2:
                        object str2 = stack.PeekValueUnchecked( 1 );
                        int splitLength2 = PHP.Core.Convert.ObjectToInteger( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        // The two-argument overload receives the original value, so Split can
                        // handle non-string input itself.
                        return PHP.Library.PhpStrings.Split( str2, splitLength2 )??(object)false;
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "str_split" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to a string and returns QuotedPrintableDecode's result.
            /// </summary>
            public static object quoted_printable_decode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.QuotedPrintableDecode( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "quoted_printable_decode" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to a string and returns QuotedPrintableEncode's result.
            /// </summary>
            public static object quoted_printable_encode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.QuotedPrintableEncode( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "quoted_printable_encode" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to a string and returns AddSlashes's result.
            /// </summary>
            public static object addslashes(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.AddSlashes( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "addslashes" );
                    return null;
                }
            }
            /// <summary>
            /// Takes the string and the mask of characters to escape, and calls AddCSlashes, the
            /// Unicode-capable variant.
            /// </summary>
            public static object addcslashes_unicode(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string mask = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.AddCSlashes( str, mask );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "addcslashes_unicode" );
                    return null;
                }
            }
            /// <summary>
            /// Takes the same arguments as addcslashes_unicode but routes to AddCSlashesAscii, so
            /// the two PHP names differ only in which escaping routine runs.
            /// </summary>
            public static object addcslashes(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 2:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        string mask = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 2 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.AddCSlashesAscii( str, mask );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "addcslashes" );
                    return null;
                }
            }
            /// <summary>
            /// Converts the argument to a string and returns QuoteMeta's result.
            /// </summary>
            public static object quotemeta(object instance, PHP.Core.PhpStack stack)
            {
                switch ( stack.ArgCount ) {
                    case 1:
                        string str = PHP.Core.Convert.ObjectToString( stack.PeekValueUnchecked( 1 ) );
                        stack.RemoveFrame();
                        return PHP.Library.PhpStrings.QuoteMeta( str );
                    default:
                    PHP.Core.PhpException.InvalidArgumentCount( null, "quotemeta" );
                    return null;
                }
            }
        }
    }}
