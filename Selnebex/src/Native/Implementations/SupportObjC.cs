using System;
using System.Text;
using Selnebex.Native.Implementations.Descriptors;

namespace Selnebex.Native.Implementations;

/// <summary>
/// Some Objective-C support classes & utilities.
/// </summary>
internal static class SupportObjC
{
    /// <summary>
    /// Compares two types and determine if they are similar.
    /// </summary>
    /// <param name="encoding1">The first encoding.</param>
    /// <param name="encoding2">The second encoding.</param>
    /// <returns><c>true</c> if the type encodings are similar, <c>false</c> otherwise.</returns>
    internal static bool SelnebexCompareEncoding(string encoding1, string encoding2)
    {
        // Flatten both encodings
        var enc1 = SelnebexFlattenType(encoding1);
        // Both sides are flattened first, so a struct compares by its member types alone and its
        // name is ignored.
        var enc2 = SelnebexFlattenType(encoding2);

        // If one of them is null
        if ((enc1 == null) || (enc2 == null))
        {
            return false;
        }

        var l1 = enc1.Length;
        var l2 = enc2.Length;

        if (l1 != l2)
        {
            return false;
        }

        var index = 0;
        while (index < l1)
        {
            var c1 = enc1[index];
            var c2 = enc2[index];

            switch (c1)
            {
                // All pointer-like codes (object, class, selector, C string, pointer, unknown)
                // count as interchangeable with each other, position by position.
                case '@': // equiv: ::?*
                case '#': // equiv: ::?*
                case ':': // equiv: ::?*
                case '*': // equiv: ::?*
                case '^': // equiv: ::?*
                case '?': // equiv: ::?*
                    if (c2 != '@' && c2 != '#' && c2 != ':' && c2 != '*' && c2 != '^' && c2 != '?')
                    {
                        return false;
                    }

                    break;
                default:
                    if (c1 != c2)
                    {
                        return false;
                    }

                    break;
            }

            index++;
        }

        return true;
    }

    /// <summary>
    /// Produces the type codes of the first type only, with qualifiers dropped and struct members
    /// inlined recursively; "r^v" yields "^", "{CGPoint=dd}" yields "dd". A null input returns
    /// null.
    /// </summary>
    public static string SelnebexFlattenType(string encoding)
    {
        if (encoding == null)
        {
            return null;
        }

        var sb = new StringBuilder();

        var index = 0;
        while (index < encoding.Length)
        {
            var c1 = encoding[index];

            switch (c1)
            {
                case 'r': // const
                case 'n': // in
                case 'N': // inout
                case 'o': // out
                case 'O': // bycopy
                case 'V': // oneway
                    index++;
                    break;
                // The struct name up to '=' is skipped; a struct written without '=' scans to the
                // end and flattens to an empty string.
                case '{':
                    while (index < encoding.Length && encoding[index] != '=')
                    {
                        index++;
                    }

                    if (index < encoding.Length)
                    {
                        index++;
                    }

                    while (index < encoding.Length && encoding[index] != '}')
                    {
                        var subencoding = encoding[index..];
                        var skippedSubencodingLength = SelnebexSkipFirstTypeLength(subencoding);

                        // A member whose length cannot be measured ends the flattening with only
                        // the members collected so far.
                        if (skippedSubencodingLength > 0 && skippedSubencodingLength <= subencoding.Length)
                        {
                            // Recurse with the encoding for this struct member
                            var flatSubencoding = SelnebexFlattenType(subencoding[..skippedSubencodingLength]);
                            if (!string.IsNullOrEmpty(flatSubencoding))
                            {
                                sb.Append(flatSubencoding);
                            }

                            index += skippedSubencodingLength;
                        }
                        else
                        {
                            // SHOULD NOT HAPPEN !
                            return sb.ToString();
                        }
                    }

                    return sb.ToString();
                // Arrays contribute nothing to the flattened result.
                case '[':
                    while (index < encoding.Length && encoding[index] != '}')
                    {
                        index++;
                    }

                    return sb.ToString();
                // Unions are reported and flatten to nothing, so comparisons involving them only
                // succeed against another empty result.
                case '(':
                    Console.Error.WriteLine($"[Selnebex] Encoding not supported: '{encoding}'");
                    return sb.ToString();
                default:
                    // Any other code is taken as a single-character basic type; the rest of the
                    // input is ignored.
                    sb.Append(encoding[index]);
                    return sb.ToString();
            }
        }

        return sb.ToString();
    }

    // Returns the length of the substring.
    // Pass the result to substring(0) to copy it out.
    internal static int SelnebexSubtypeUntil(string type, char end)
    {
        // This one must handle null specially
        if (type == null)
        {
            return 0;
        }

        // Scans from the start of the string for the end character at nesting depth zero.
        return SelnebexSubtypeUntil(type, 0, end);
    }

    // Returns the length of the substring.
    // Pass the result to substring(0) to copy it out.
    private static int SelnebexSubtypeUntil(string type, int startIndex, char end)
    {
        var nest = 0;
        var index = startIndex;
        for (var i = startIndex; i < type.Length; i++)
        {
            var c = type[i];
            // Only a match outside nested brackets counts, so the search for '}' in "{a={b=i}i}"
            // skips the inner '}'.
            if (nest == 0 && c == end)
            {
                // Measured from the start index, so the end character itself is not included.
                return i - index;
            }

            switch (c)
            {
                case ')':
                case ']':
                case '}':
                    nest -= 1;
                    break;
                case '(':
                case '[':
                case '{':
                    nest += 1;
                    break;
            }
        }

        // Never found the end
        Console.Error.WriteLine("[Selnebex] End of type encountered prematurely");
        // A missing end character yields zero length, which callers receive as though the subtype
        // were empty.
        return 0;
    }

    /// <summary>
    /// Skips the first type of the given encoding and returns the rest of it.
    /// Qualifiers and pointer markers are skipped along with the type they apply to;
    /// arrays, structs and unions are skipped as a whole.
    /// If the first type cannot be skipped, the encoding is returned unchanged.
    /// </summary>
    internal static string SelnebexSkipFirstType(string type)
    {
        if (type == null)
        {
            return null;
        }

        var length = SelnebexSkipFirstTypeLength(type);

        // A zero or out-of-range length leaves the input unchanged rather than cutting it.
        if (length <= 0 || length > type.Length)
        {
            return type;
        }

        return type[length..];
    }

    // Returns the length of the skipped type
    // Pass the result to substring(0) to retrieve it
    private static int SelnebexSkipFirstTypeLength(string type)
    {
        var index = 0;
        char c;
        while (true)
        {
            // A string made only of qualifiers returns its full length; an empty string returns
            // zero.
            if (index >= type.Length)
            {
                return index;
            }

            c = type[index++];

            // Qualifiers and '^' are consumed together with the type after them, so "^{a=i}" is
            // measured as one type.
            if (c is 'r' or 'n' or 'N' or 'o' or 'O' or 'V' or '^')
            {
                // Qualifier or pointer marker: go on with the next character
            }
            else if (c == '[')
            {
                // Digits giving the element count are skipped before searching for the closing
                // bracket.
                while (index < type.Length)
                {
                    c = type[index];
                    if (c >= '0' && c <= '9')
                    {
                        index++;
                        continue;
                    }

                    break;
                }

                // Find the next ']'
                var length = SelnebexSubtypeUntil(type, index, ']');

                // Return the size of the array
                return index + length + 1;
            }
            else if (c == '{')
            {
                // Find the next '}'
                var length = SelnebexSubtypeUntil(type, index, '}');

                // Return the size of the struct
                return index + length + 1;
            }
            else if (c == '(')
            {
                // Find the next ')'
                var length = SelnebexSubtypeUntil(type, index, ')');

                // Return the size of the union
                return index + length + 1;
            }
            else
            {
                // If they didn't match, it's a basic type
                return index;
            }
        }
    }
}
