/*
 * Adapts PHP array functions to a calling convention where each argument sits in a PhpStack frame.
 * Each method picks an overload from the argument count, reads arguments by one-based position,
 * converts or checks them, calls RemoveFrame, and forwards to the matching PHP.Library.PhpArrays
 * method. An argument that must be an array is accepted when it is a PhpArray or null. Any other
 * value is reported through PhpException.InvalidImplicitCast and the method returns at once,
 * before RemoveFrame runs. Counts with no matching case are reported through InvalidArgumentCount
 * and return null.
 */
namespace PHP.Dynamic
{

	#region PhpNetClassLibrary

	/// <summary>
	/// Holds only static entry points with the same (object, PhpStack) shape. A new function added
	/// here follows the same order: peek every argument, validate, RemoveFrame, then call the
	/// library.
	/// </summary>
	public sealed class PhpNetClassLibrary
	{

		// array_reverse

		/// <exclude/>
		public static object array_reverse(object a, PHP.Core.PhpStack b)
		{
			// One argument calls the one-parameter Reverse. Two arguments add the second,
			// converted to a boolean, as the key flag. Any other count, zero included, goes to the
			// default case and returns null.
			switch (b.ArgCount)
			{
				case 1:
					{
// Positions are one-based, so position 1 is the first argument the PHP code passed.
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
// A null argument passes this check and reaches Reverse as a null array; only a non-null value
// that is not a PhpArray is rejected. On rejection RemoveFrame is not reached on this path.
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_reverse");
return null;
}
// RemoveFrame comes after every peek, so all arguments are read while the frame still holds them.
b.RemoveFrame();
// The result goes through PhpVariable.Copy with ReturnedByCopy and is then cast to PhpArray. That
// cast throws if Copy hands back any other type.
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Reverse(@array), PHP.Core.CopyReason.ReturnedByCopy);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_reverse");
return null;
}
// Any value is accepted for the flag and turned into a boolean by ObjectToBoolean rather than
// rejected.
var preserveKeys = PHP.Core.Convert.ObjectToBoolean(b.PeekValueUnchecked(2));
b.RemoveFrame();
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Reverse(@array, preserveKeys), PHP.Core.CopyReason.ReturnedByCopy);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_reverse");
return null;

					}
			}
		}

		// array_slice

		/// <exclude/>
		public static object array_slice(object a, PHP.Core.PhpStack b)
		{
			// Accepts two to four arguments: array, start, optional length, optional key flag.
			// With three arguments, positions 2 and 3 become firstElement and numberOfElements,
			// and the three-parameter Slice is called.
			switch (b.ArgCount)
			{
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_slice");
return null;
}
// The start offset is coerced by ObjectToInteger, so a non-integer value is converted instead of
// reported.
var firstElement = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
b.RemoveFrame();
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Slice(@array, firstElement), PHP.Core.CopyReason.ReturnedByCopy);

					}
				case 3:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_slice");
return null;
}
var firstElement = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
var numberOfElements = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(3));
b.RemoveFrame();
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Slice(@array, firstElement, numberOfElements), PHP.Core.CopyReason.ReturnedByCopy);

					}
				case 4:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_slice");
return null;
}
var firstElement = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
var numberOfElements = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(3));
// The key flag is only read when all four arguments are present; shorter calls use the Slice
// overloads without it.
var preserveKeys = PHP.Core.Convert.ObjectToBoolean(b.PeekValueUnchecked(4));
b.RemoveFrame();
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Slice(@array, firstElement, numberOfElements, preserveKeys), PHP.Core.CopyReason.ReturnedByCopy);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_slice");
return null;

					}
			}
		}

		// array_splice

		/// <exclude/>
		public static object array_splice(object a, PHP.Core.PhpStack b)
		{
			// Two and three arguments call Splice, while four arguments call SpliceDc. Whatever
			// the count, the array at position 1 is checked first.
			switch (b.ArgCount)
			{
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_splice");
return null;
}
var firstElement = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
b.RemoveFrame();
// Unlike the slice and reverse paths, the result of Splice is returned as produced, with no
// PhpVariable.Copy.
return PHP.Library.PhpArrays.Splice(@array, firstElement);

					}
				case 3:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_splice");
return null;
}
var firstElement = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
var numberOfElements = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(3));
b.RemoveFrame();
return PHP.Library.PhpArrays.Splice(@array, firstElement, numberOfElements);

					}
				case 4:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_splice");
return null;
}
var firstElement = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
var numberOfElements = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(3));
// The replacement is passed raw, without conversion or an array check, so SpliceDc receives
// whatever value was supplied.
var replacement = b.PeekValueUnchecked(4);
b.RemoveFrame();
return PHP.Library.PhpArrays.SpliceDc(@array, firstElement, numberOfElements, replacement);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_splice");
return null;

					}
			}
		}

		// shuffle

		/// <exclude/>
		public static object shuffle(object a, PHP.Core.PhpStack b)
		{
			// Takes exactly one argument. A non-array reports the cast and returns false, while a
			// wrong count returns null.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var value = arg as PHP.Core.PhpArray;
if (arg != null && value == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "shuffle");
return false;
}
b.RemoveFrame();
// The array is handed to Shuffle directly, and its return value is passed straight back.
return PHP.Library.PhpArrays.Shuffle(value);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "shuffle");
return null;

					}
			}
		}

		// array_rand

		/// <exclude/>
		public static object array_rand(object a, PHP.Core.PhpStack b)
		{
			// One argument calls RandomKeys with only the array; two arguments add a count
			// converted by ObjectToInteger.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_rand");
return null;
}
b.RemoveFrame();
// Copy's result is returned as object with no PhpArray cast, unlike the reverse and slice paths.
return PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.RandomKeys(@array), PHP.Core.CopyReason.ReturnedByCopy);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_rand");
return null;
}
var noOfRandomElements = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
b.RemoveFrame();
return PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.RandomKeys(@array, noOfRandomElements), PHP.Core.CopyReason.ReturnedByCopy);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_rand");
return null;

					}
			}
		}

		// array_key_exists

		/// <exclude/>
		public static object array_key_exists(object a, PHP.Core.PhpStack b)
		{
			// The key comes first and the array second. So the array check applies to position 2,
			// and position 1 is passed raw as the key.
			switch (b.ArgCount)
			{
				case 2:
					{
var key = b.PeekValueUnchecked(1);
var arg = b.PeekValueUnchecked(2);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_key_exists");
// A non-array at position 2 returns false here, not null as in the array-returning functions.
return false;
}
b.RemoveFrame();
// KeyExists receives the key first and the array second, the same order as the stack positions.
return PHP.Library.PhpArrays.KeyExists(key, @array);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_key_exists");
return null;

					}
			}
		}

		// key_exists

		/// <exclude/>
		public static object key_exists(object a, PHP.Core.PhpStack b)
		{
			// Mirrors array_key_exists in argument order, checking and failure value, but forwards
			// to KeyExistsObsolete.
			switch (b.ArgCount)
			{
				case 2:
					{
var key = b.PeekValueUnchecked(1);
var arg = b.PeekValueUnchecked(2);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "key_exists");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.KeyExistsObsolete(key, @array);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "key_exists");
return null;

					}
			}
		}

		// in_array

		/// <exclude/>
		public static object in_array(object a, PHP.Core.PhpStack b)
		{
			// The needle at position 1 is passed raw, and the array sits at position 2. An
			// optional third argument becomes the strict flag.
			switch (b.ArgCount)
			{
				case 2:
					{
var needle = b.PeekValueUnchecked(1);
var arg = b.PeekValueUnchecked(2);
var @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "in_array");
// A failed array check returns false.
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.InArray(needle, @array);

					}
				case 3:
					{
var needle = b.PeekValueUnchecked(1);
var arg = b.PeekValueUnchecked(2);
var @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "in_array");
return false;
}
var strict = PHP.Core.Convert.ObjectToBoolean(b.PeekValueUnchecked(3));
b.RemoveFrame();
// Strict is passed only in the three-argument case; the two-argument call uses the InArray
// overload without it.
return PHP.Library.PhpArrays.InArray(needle, @array, strict);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "in_array");
return null;

					}
			}
		}

		// array_search

		/// <exclude/>
		public static object array_search(object a, PHP.Core.PhpStack b)
		{
			// Same argument layout as in_array, but a failed array check returns null instead of
			// false.
			switch (b.ArgCount)
			{
				case 2:
					{
var needle = b.PeekValueUnchecked(1);
var arg = b.PeekValueUnchecked(2);
var @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_search");
return null;
}
b.RemoveFrame();
// Search's result is returned directly without a copy.
return PHP.Library.PhpArrays.Search(needle, @array);

					}
				case 3:
					{
var needle = b.PeekValueUnchecked(1);
var arg = b.PeekValueUnchecked(2);
var @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_search");
return null;
}
var strict = PHP.Core.Convert.ObjectToBoolean(b.PeekValueUnchecked(3));
b.RemoveFrame();
return PHP.Library.PhpArrays.Search(needle, @array, strict);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_search");
return null;

					}
			}
		}

		// array_fill

		/// <exclude/>
		public static object array_fill(object a, PHP.Core.PhpStack b)
		{
			// Exactly three arguments are needed. Start index and count are converted to integers
			// and the value is passed raw. No argument is type-checked, so this case always
			// reaches RemoveFrame.
			switch (b.ArgCount)
			{
				case 3:
					{
var startIndex = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(1));
var no_of_elements = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
var value = b.PeekValueUnchecked(3);
b.RemoveFrame();
// The filled array is copied with ReturnedByCopy and cast to PhpArray, like the other
// array-building paths.
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Fill(startIndex, no_of_elements, value), PHP.Core.CopyReason.ReturnedByCopy);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_fill");
return null;

					}
			}
		}

		// array_fill_keys

		/// <exclude/>
		public static object array_fill_keys(object a, PHP.Core.PhpStack b)
		{
			// Position 1 must be an array of keys or null. The fill value at position 2 is passed
			// raw.
			switch (b.ArgCount)
			{
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var keys = arg as PHP.Core.PhpArray;
if (arg != null && keys == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_fill_keys");
return null;
}
var value = b.PeekValueUnchecked(2);
b.RemoveFrame();
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.FillKeys(keys, value), PHP.Core.CopyReason.ReturnedByCopy);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_fill_keys");
return null;

					}
			}
		}

		// array_pad

		/// <exclude/>
		public static object array_pad(object a, PHP.Core.PhpStack b)
		{
			// For example, array_pad with an array, 5 and 0 gives new_size 5 and value 0 to Pad.
			// Only the first argument is checked as an array.
			switch (b.ArgCount)
			{
				case 3:
					{
var arg = b.PeekValueUnchecked(1);
var array1 = arg as PHP.Core.PhpArray;
if (arg != null && array1 == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_pad");
return null;
}
var new_size = PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2));
var value = b.PeekValueUnchecked(3);
b.RemoveFrame();
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Pad(array1, new_size, value), PHP.Core.CopyReason.ReturnedByCopy);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "array_pad");
return null;

					}
			}
		}

		// range

		/// <exclude/>
		public static object range(object a, PHP.Core.PhpStack b)
		{
			// Two or three arguments are passed on without any conversion here. Interpreting low,
			// high and step is left to Range.
			switch (b.ArgCount)
			{
				case 2:
					{
var low = b.PeekValueUnchecked(1);
var high = b.PeekValueUnchecked(2);
b.RemoveFrame();
// Range's result is returned without PhpVariable.Copy.
return PHP.Library.PhpArrays.Range(low, high);

					}
				case 3:
					{
var low = b.PeekValueUnchecked(1);
var high = b.PeekValueUnchecked(2);
var step = b.PeekValueUnchecked(3);
b.RemoveFrame();
return PHP.Library.PhpArrays.Range(low, high, step);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "range");
return null;

					}
			}
		}

		// sort

		/// <exclude/>
		public static object sort(object a, PHP.Core.PhpStack b)
		{
			// One argument sorts with the default comparison. Two arguments cast the integer form
			// of the second to ComparisonMethod.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "sort");
// Sort-family functions return false on a failed array check, but null on a wrong argument count.
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.Sort(@array);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "sort");
return false;
}
// A C# enum cast accepts any integer, so an undefined flag value such as 99 reaches Sort unchanged
// as (ComparisonMethod)99.
var       sortFlags = ((PHP.Library.ComparisonMethod)PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2)));
b.RemoveFrame();
return PHP.Library.PhpArrays.Sort(@array, sortFlags);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "sort");
return null;

					}
			}
		}

		// asort

		/// <exclude/>
		public static object asort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as sort, forwarding to AssocSort with or without a ComparisonMethod.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "asort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.AssocSort(@array);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "asort");
return false;
}
var       sortFlags = ((PHP.Library.ComparisonMethod)PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2)));
b.RemoveFrame();
return PHP.Library.PhpArrays.AssocSort(@array, sortFlags);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "asort");
return null;

					}
			}
		}

		// ksort

		/// <exclude/>
		public static object ksort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as sort, forwarding to KeySort.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "ksort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.KeySort(@array);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "ksort");
return false;
}
var       sortFlags = ((PHP.Library.ComparisonMethod)PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2)));
b.RemoveFrame();
return PHP.Library.PhpArrays.KeySort(@array, sortFlags);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "ksort");
return null;

					}
			}
		}

		// rsort

		/// <exclude/>
		public static object rsort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as sort, forwarding to ReverseSort.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "rsort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.ReverseSort(@array);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "rsort");
return false;
}
var       sortFlags = ((PHP.Library.ComparisonMethod)PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2)));
b.RemoveFrame();
return PHP.Library.PhpArrays.ReverseSort(@array, sortFlags);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "rsort");
return null;

					}
			}
		}

		// arsort

		/// <exclude/>
		public static object arsort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as sort, forwarding to AssocReverseSort.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "arsort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.AssocReverseSort(@array);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "arsort");
return false;
}
var       sortFlags = ((PHP.Library.ComparisonMethod)PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2)));
b.RemoveFrame();
return PHP.Library.PhpArrays.AssocReverseSort(@array, sortFlags);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "arsort");
return null;

					}
			}
		}

		// krsort

		/// <exclude/>
		public static object krsort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as sort, forwarding to KeyReverseSort.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "krsort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.KeyReverseSort(@array);

					}
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var       @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "krsort");
return false;
}
var       sortFlags = ((PHP.Library.ComparisonMethod)PHP.Core.Convert.ObjectToInteger(b.PeekValueUnchecked(2)));
b.RemoveFrame();
return PHP.Library.PhpArrays.KeyReverseSort(@array, sortFlags);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "krsort");
return null;

					}
			}
		}

		// usort

		/// <exclude/>
		public static object usort(object a, PHP.Core.PhpStack b)
		{
			// Takes exactly the array and a comparison callback. The callback is converted only
			// after the array check passes.
			switch (b.ArgCount)
			{
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var array = arg as PHP.Core.PhpArray;
if (arg != null && array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "usort");
return false;
}
// ObjectToCallback runs before RemoveFrame, while the frame still holds the callback value.
var compareFunction = PHP.Core.Convert.ObjectToCallback(b.PeekValueUnchecked(2));
b.RemoveFrame();
return PHP.Library.PhpArrays.UserSort(array, compareFunction);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "usort");
return null;

					}
			}
		}

		// uasort

		/// <exclude/>
		public static object uasort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as usort, forwarding to UserAssocSort.
			switch (b.ArgCount)
			{
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var @array = arg as PHP.Core.PhpArray;
if (arg != null && @array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "uasort");
return false;
}
var compareFunction = PHP.Core.Convert.ObjectToCallback(b.PeekValueUnchecked(2));
b.RemoveFrame();
return PHP.Library.PhpArrays.UserAssocSort(@array, compareFunction);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "uasort");
return null;

					}
			}
		}

		// uksort

		/// <exclude/>
		public static object uksort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as usort, forwarding to UserKeySort.
			switch (b.ArgCount)
			{
				case 2:
					{
var arg = b.PeekValueUnchecked(1);
var array = arg as PHP.Core.PhpArray;
if (arg != null && array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "uksort");
return false;
}
var compareFunction = PHP.Core.Convert.ObjectToCallback(b.PeekValueUnchecked(2));
b.RemoveFrame();
return PHP.Library.PhpArrays.UserKeySort(array, compareFunction);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "uksort");
return null;

					}
			}
		}

		// natsort

		/// <exclude/>
		public static object natsort(object a, PHP.Core.PhpStack b)
		{
			// Takes exactly one array argument and forwards it to NaturalSort.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var array = arg as PHP.Core.PhpArray;
if (arg != null && array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "natsort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.NaturalSort(array);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "natsort");
return null;

					}
			}
		}

		// natcasesort

		/// <exclude/>
		public static object natcasesort(object a, PHP.Core.PhpStack b)
		{
			// Same shape as natsort, forwarding to NaturalCaseInsensitiveSort.
			switch (b.ArgCount)
			{
				case 1:
					{
var arg = b.PeekValueUnchecked(1);
var array = arg as PHP.Core.PhpArray;
if (arg != null && array == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "natcasesort");
return false;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.NaturalCaseInsensitiveSort(array);

					}
				default:
					{
PHP.Core.PhpException.InvalidArgumentCount(null, "natcasesort");
return null;

					}
			}
		}

		// array_multisort

		/// <exclude/>
		public static object array_multisort(object a, PHP.Core.PhpStack b)
		{
			// opsCount counts the arguments after the first. ArgCount 0 gives -1 and falls through
			// to InvalidArgumentCount, and ArgCount 1 gives an empty ops array. ArgCount 3 stores
			// positions 2 and 3 in ops[0] and ops[1].
			var opsCount = b.ArgCount - 1;
			if (opsCount >= 0)
			{
var arg = b.PeekValueUnchecked(1);
var array1 = arg as PHP.Core.PhpArray;
if (arg != null && array1 == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_multisort");
return false;
}
// The trailing arguments are stored raw, with no array check, so MultiSort receives them as plain
// objects.
var ops = new object[opsCount];
for (int i = 0; i < opsCount; i++)
{
// The offset 2 + i skips the first argument, which was already read as array1.
var item = b.PeekValueUnchecked(2 + i);
ops[i] = item;
}
b.RemoveFrame();
return PHP.Library.PhpArrays.MultiSort(array1, ops);

			}
			PHP.Core.PhpException.InvalidArgumentCount(null, "array_multisort");
			return null;
		}

		// array_diff

		/// <exclude/>
		public static object array_diff(object a, PHP.Core.PhpStack b)
		{
			// Uses the same counting as array_multisort: ArgCount 1 yields zero comparison arrays,
			// and ArgCount 0 reports the count.
			var toCompareArraysCount = b.ArgCount - 1;
			if (toCompareArraysCount >= 0)
			{
var arg = b.PeekValueUnchecked(1);
var originalArray = arg as PHP.Core.PhpArray;
if (arg != null && originalArray == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_diff");
return null;
}
var toCompareArrays = new PHP.Core.PhpArray[toCompareArraysCount];
// Each comparison argument is checked the same way as the first. The first non-array stops the
// loop, reports that value and returns null before RemoveFrame. A null argument is stored as a
// null entry.
for (int i = 0; i < toCompareArraysCount; i++)
{
var itemArg = b.PeekValueUnchecked(2 + i);
var item = itemArg as PHP.Core.PhpArray;
if (itemArg != null && item == null)
{
PHP.Core.PhpException.InvalidImplicitCast(itemArg, "array", "array_diff");
return null;
}
toCompareArrays[i] = item;
}
b.RemoveFrame();
// Diff receives the first array and the comparison arrays in their argument order, and its result
// is copied with ReturnedByCopy.
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Diff(originalArray, toCompareArrays), PHP.Core.CopyReason.ReturnedByCopy);

			}
			PHP.Core.PhpException.InvalidArgumentCount(null, "array_diff");
			return null;
		}

		// array_intersect

		/// <exclude/>
		public static object array_intersect(object a, PHP.Core.PhpStack b)
		{
			// Same argument handling as array_diff: one required array followed by any number of
			// arrays or nulls.
			var toCompareArraysCount = b.ArgCount - 1;
			if (toCompareArraysCount >= 0)
			{
var arg = b.PeekValueUnchecked(1);
var originalArray = arg as PHP.Core.PhpArray;
if (arg != null && originalArray == null)
{
PHP.Core.PhpException.InvalidImplicitCast(arg, "array", "array_intersect");
return null;
}
var toCompareArrays = new PHP.Core.PhpArray[toCompareArraysCount];
for (int i = 0; i < toCompareArraysCount; i++)
{
var itemArg = b.PeekValueUnchecked(2 + i);
var item = itemArg as PHP.Core.PhpArray;
if (itemArg != null && item == null)
{
PHP.Core.PhpException.InvalidImplicitCast(itemArg, "array", "array_intersect");
return null;
}
toCompareArrays[i] = item;
}
b.RemoveFrame();
// Intersect's result is copied with ReturnedByCopy and cast to PhpArray, as in array_diff.
return (PHP.Core.PhpArray)PHP.Core.PhpVariable.Copy(PHP.Library.PhpArrays.Intersect(originalArray, toCompareArrays), PHP.Core.CopyReason.ReturnedByCopy);

			}
			PHP.Core.PhpException.InvalidArgumentCount(null, "array_intersect");
			return null;
		}

	}
	#endregion
}
