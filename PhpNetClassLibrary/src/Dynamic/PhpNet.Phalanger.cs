/*
 * Exposes PhpStrings and StreamSocket library methods to dynamic PHP calls, one public static
 * method per PHP function name. Each method receives the call's arguments on a PhpStack and picks
 * an overload by ArgCount. It reads each argument by 1-based position, converts it with
 * PHP.Core.Convert (or a manual type check) to the library parameter type, removes the stack
 * frame, and calls the library. Several wrappers turn a library result of -1 or null into PHP
 * false, and by-reference arguments are written back through PhpReference. An argument count with
 * no matching case is reported through PhpException.InvalidArgumentCount and yields null.
 */
using System;
using PHP.Core;
using PHP.Library;
namespace PHP.Dynamic {
///<summary>
/// Auto-generated class containing wrappers.
///</summary>
public sealed partial class PhpNetClassLibrary {

/// <summary>
/// Wraps StreamSocket.SendTo for two, three or four arguments. The socket is type-checked by hand
/// instead of converted, while data, flags and address go through Convert. The same socket check is
/// repeated in each case because each case block reads the stack on its own.
/// </summary>
public static object stream_socket_sendto(object instance, PhpStack stack)
	{
		// ArgCount alone selects the overload; counts of 0, 1, or 5 and more fall to the default
		// branch and produce an argument-count error.
		switch (stack.ArgCount) {
		case 2:
			// stream_socket_sendto(resource $socket, string $data): int
			{
				PhpResource _socket; {
				// Stack positions are 1-based: position 1 is the first PHP argument, here the
				// socket.
				object _arg = stack.PeekValueUnchecked(1);
				// A PHP null is accepted and becomes a null PhpResource passed on to SendTo. Any
				// other value that is not a PhpResource triggers the implicit-cast warning naming
				// the expected type "resource".
				if (_arg != null) { _socket = _arg as PhpResource; if (_socket == null) {
					PhpException.InvalidImplicitCast(_arg, "resource", "stream_socket_sendto");
					// Leaves with 0 right after the warning, so neither RemoveFrame nor SendTo is
					// reached on this path.
					return 0; } }
				else _socket = (PHP.Core.PhpResource)null;
				}
				// Data is converted to a string whatever its PHP type, so an int 42 arrives as
				// "42".
				string _data = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				// All arguments are read into locals before RemoveFrame, so the library call only
				// uses values already taken from the frame.
				stack.RemoveFrame();
				// SendTo's int result is boxed into the object return.
				return PHP.Library.StreamSocket.SendTo(_socket, _data);
			}
		case 3:
			// stream_socket_sendto(resource $socket, string $data, int $flags): int
			{
				// Same resource check as the two-argument case; it must run before the flags are
				// read so a bad socket stops the call early.
				PhpResource _socket; {
				object _arg = stack.PeekValueUnchecked(1);
				if (_arg != null) { _socket = _arg as PhpResource; if (_socket == null) {
					PhpException.InvalidImplicitCast(_arg, "resource", "stream_socket_sendto");
					return 0; } }
				else _socket = (PHP.Core.PhpResource)null;
				}
				string _data = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				// The integer from ObjectToInteger is cast straight to SendReceiveOptions. A C#
				// enum cast keeps any int value, so a number that names no defined member still
				// reaches SendTo unchanged.
				PHP.Library.StreamSocket.SendReceiveOptions _flags = (PHP.Library.StreamSocket.SendReceiveOptions)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				return PHP.Library.StreamSocket.SendTo(_socket, _data, _flags);
			}
		case 4:
			// stream_socket_sendto(resource $socket, string $data, int $flags, string $address): int
			{
				PhpResource _socket; {
				object _arg = stack.PeekValueUnchecked(1);
				if (_arg != null) { _socket = _arg as PhpResource; if (_socket == null) {
					PhpException.InvalidImplicitCast(_arg, "resource", "stream_socket_sendto");
					return 0; } }
				else _socket = (PHP.Core.PhpResource)null;
				}
				string _data = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				PHP.Library.StreamSocket.SendReceiveOptions _flags = (PHP.Library.StreamSocket.SendReceiveOptions)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
				// The fourth argument, the target address, is converted to a string and handed to
				// the four-parameter SendTo overload.
				string _address = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(4));
				stack.RemoveFrame();
				return PHP.Library.StreamSocket.SendTo(_socket, _data, _flags, _address);
			}
        // Reached for every unsupported count; null is returned after the error is reported, and
        // the frame is not removed here.
        default: PhpException.InvalidArgumentCount(null, "stream_socket_sendto"); return null;}
	}

/// <summary>
/// Wraps case-insensitive position search. The haystack is converted to a string but the needle is
/// passed as a raw object, so PhpStrings.Stripos decides how non-string needles are handled.
/// </summary>
public static object stripos(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// stripos(string $haystack, mixed $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// The cast to System.Object only fixes the static type; the value is passed on
				// without conversion.
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				stack.RemoveFrame();
				int index = PHP.Library.PhpStrings.Stripos(_haystack, _needle);
				// Stripos signals "not found" with -1, which is mapped to PHP false. Any other
				// index is boxed as an int, so a match at index 0 returns 0, which stays distinct
				// from false. For example, -1 gives false, 4 gives 4.
				return index == -1 ?  (object)false : (object)index;
			}
		case 3:
			// stripos(string $haystack, mixed $needle, int $offset): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				// The offset is converted to int before the frame is removed; its sign and range
				// are left for Stripos to interpret.
				int _offset = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				int index = PHP.Library.PhpStrings.Stripos(_haystack, _needle, _offset);
				return index == -1 ? (object)false : (object)index;
			}
        default: PhpException.InvalidArgumentCount(null, "stripos"); return null;}
	}

/// <summary>
/// Wraps last-occurrence position search with the same -1 to false mapping as stripos, for two or
/// three arguments.
/// </summary>
public static object strrpos(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// strrpos(string $haystack, mixed $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				stack.RemoveFrame();
				int index = PHP.Library.PhpStrings.Strrpos(_haystack, _needle);
				// -1 from Strrpos becomes false; any non-negative index, including 0, is returned
				// as a boxed int.
				return index == -1 ?  (object)false : (object)index;
			}
		case 3:
			// strrpos(string $haystack, mixed $needle, int $offset): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				int _offset = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				// Offset form of the search; the result still goes through the same -1 test on the
				// next line.
				int index = PHP.Library.PhpStrings.Strrpos(_haystack, _needle, _offset);
				return index == -1 ? (object)false : (object)index;
			}
        default: PhpException.InvalidArgumentCount(null, "strrpos"); return null;}
	}

/// <summary>
/// Wraps case-insensitive last-occurrence search. The two-argument form converts the needle to a
/// string while the three-argument form passes it as a raw object, so the two counts reach
/// different Strripos overloads.
/// </summary>
public static object strripos(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// strripos(string $haystack, string $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// ObjectToString here means a numeric needle such as 5 is searched for as the text
				// "5".
				string _needle = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				int index = PHP.Library.PhpStrings.Strripos(_haystack, _needle);
				// -1 maps to false, other indices are returned as boxed ints.
				return index == -1 ?  (object)false : (object)index;
			}
		case 3:
			// strripos(string $haystack, mixed $needle, int $offset): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// The needle stays an object in this overload, unlike the two-argument case above.
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				int _offset = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				int index = PHP.Library.PhpStrings.Strripos(_haystack, _needle, _offset);
				return index == -1 ? (object)false : (object)index;
			}
        default: PhpException.InvalidArgumentCount(null, "strripos"); return null;}
	}

/// <summary>
/// Wraps substring extraction. A null from Strstr means no match and becomes PHP false, while any
/// non-null value is returned unchanged.
/// </summary>
public static object strstr(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// strstr(string $haystack, mixed $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Strstr(_haystack, _needle);
				// The null test is needed because PHP expects false, not null, when the needle is
				// absent.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
		case 3:
			// strstr(string $haystack, mixed $needle, bool $before_needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				// before_needle goes through ObjectToBoolean, so PHP truthy values such as 1 or
				// "yes" select the part before the needle.
				bool _before_needle = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				{
				// The three-argument Strstr overload receives the flag; its result is mapped
				// null-to-false like the two-argument case.
				object __tmp_val = PHP.Library.PhpStrings.Strstr(_haystack, _needle, _before_needle);
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        default: PhpException.InvalidArgumentCount(null, "strstr"); return null;}
	}

/// <summary>
/// Only the two-argument form is accepted; any other count goes to default.
/// </summary>
public static object strchr(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// strchr(string $haystack, mixed $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				stack.RemoveFrame();
				// Null from Strchr becomes false, the same as in strstr.
				return PHP.Library.PhpStrings.Strchr(_haystack, _needle) ?? (object)false;
			}
        default: PhpException.InvalidArgumentCount(null, "strchr"); return null;}
	}

/// <summary>
/// Case-insensitive counterpart of strstr, with the same argument handling and null-to-false
/// mapping for two or three arguments.
/// </summary>
public static object stristr(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// stristr(string $haystack, mixed $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Stristr(_haystack, _needle);
				// Null from Stristr becomes false; a found substring is returned as given.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
		case 3:
			// stristr(string $haystack, mixed $needle, bool $before_needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				bool _before_needle = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Stristr(_haystack, _needle, _before_needle);
				// Null-to-false mapping for the three-argument form.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        default: PhpException.InvalidArgumentCount(null, "stristr"); return null;}
	}

/// <summary>
/// Accepts exactly two arguments; the needle is passed unconverted and a null result becomes false.
/// </summary>
public static object strrchr(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// strrchr(string $haystack, mixed $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object _needle = (System.Object)stack.PeekValueUnchecked(2);
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Strrchr(_haystack, _needle);
				// False replaces null, so callers see PHP false when Strrchr finds nothing.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        default: PhpException.InvalidArgumentCount(null, "strrchr"); return null;}
	}

/// <summary>
/// Both haystack and needle are converted to strings before Strpbrk runs; a null result becomes
/// false.
/// </summary>
public static object strpbrk(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// strpbrk(string $haystack, string $needle): mixed
			{
				string _haystack = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _needle = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Strpbrk(_haystack, _needle);
				// Null from Strpbrk becomes false.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        default: PhpException.InvalidArgumentCount(null, "strpbrk"); return null;}
	}

/// <summary>
/// One argument only; the value is converted to a string, so a number is lowercased as its text
/// form.
/// </summary>
public static object strtolower(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// strtolower(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.ToLower(_str);
			}
        default: PhpException.InvalidArgumentCount(null, "strtolower"); return null;}
	}

/// <summary>
/// One argument only; the value is converted to a string before ToUpper.
/// </summary>
public static object strtoupper(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// strtoupper(string $string): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.ToUpper(_string);
			}
        default: PhpException.InvalidArgumentCount(null, "strtoupper"); return null;}
	}

/// <summary>
/// The argument is passed as a raw object without ObjectToString, so PhpStrings.Length receives the
/// original PHP value and decides how to measure it.
/// </summary>
public static object strlen(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// strlen(mixed $string): int
			{
				object _string = (System.Object)stack.PeekValueUnchecked(1);
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Length(_string);
			}
        default: PhpException.InvalidArgumentCount(null, "strlen"); return null;}
	}

/// <summary>
/// Accepts one to four arguments; each extra argument adds one parameter to the
/// HtmlSpecialCharsEncode overload called, so omitted ones are left to the library's shorter
/// overloads.
/// </summary>
public static object htmlspecialchars(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// htmlspecialchars(string $string): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.HtmlSpecialCharsEncode(_string);
			}
		case 2:
			// htmlspecialchars(string $string, int $quote_style): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// quote_style is converted to int and cast to QuoteStyle; the enum cast does not
				// reject values outside the defined members.
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.HtmlSpecialCharsEncode(_string, _quote_style);
			}
		case 3:
			// htmlspecialchars(string $string, int $quote_style, string $encoding): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				// The encoding name is converted to a string and passed on unvalidated.
				string _encoding = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.HtmlSpecialCharsEncode(_string, _quote_style, _encoding);
			}
		case 4:
			// htmlspecialchars(string $string, int $quote_style, string $encoding, bool $double_encode): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _encoding = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				// double_encode uses PHP truthiness via ObjectToBoolean.
				bool _double_encode = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(4));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.HtmlSpecialCharsEncode(_string, _quote_style, _encoding, _double_encode);
			}
        default: PhpException.InvalidArgumentCount(null, "htmlspecialchars"); return null;}
	}

/// <summary>
/// Reverses htmlspecialchars for one or two arguments; a third argument is not accepted here.
/// </summary>
public static object htmlspecialchars_decode(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// htmlspecialchars_decode(string $string): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.HtmlSpecialCharsDecode(_string);
			}
		case 2:
			// htmlspecialchars_decode(string $string, int $quote_style): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// Same int-to-QuoteStyle cast as the encoding wrappers.
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.HtmlSpecialCharsDecode(_string, _quote_style);
			}
        default: PhpException.InvalidArgumentCount(null, "htmlspecialchars_decode"); return null;}
	}

/// <summary>
/// Same argument pattern as htmlspecialchars, one to four arguments, but calls EncodeHtmlEntities.
/// </summary>
public static object htmlentities(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// htmlentities(string $string): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.EncodeHtmlEntities(_string);
			}
		case 2:
			// htmlentities(string $string, int $quote_style): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// quote_style is cast to QuoteStyle without range checks.
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.EncodeHtmlEntities(_string, _quote_style);
			}
		case 3:
			// htmlentities(string $string, int $quote_style, string $encoding): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _encoding = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.EncodeHtmlEntities(_string, _quote_style, _encoding);
			}
		case 4:
			// htmlentities(string $string, int $quote_style, string $encoding, bool $double_encode): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _encoding = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				// ObjectToBoolean turns the fourth argument into the double_encode flag.
				bool _double_encode = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(4));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.EncodeHtmlEntities(_string, _quote_style, _encoding, _double_encode);
			}
        default: PhpException.InvalidArgumentCount(null, "htmlentities"); return null;}
	}

/// <summary>
/// The table selector is converted to int and cast to HtmlEntitiesTable; an optional second
/// argument picks the quote style.
/// </summary>
public static object get_html_translation_table(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// get_html_translation_table(int $table): array
			{
				// Any integer passes the enum cast, so unknown table numbers reach
				// GetHtmlTranslationTable as they are.
				PHP.Library.HtmlEntitiesTable _table = (PHP.Library.HtmlEntitiesTable)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.GetHtmlTranslationTable(_table);
			}
		case 2:
			// get_html_translation_table(int $table, int $quote_style): array
			{
				PHP.Library.HtmlEntitiesTable _table = (PHP.Library.HtmlEntitiesTable)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(1));
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.GetHtmlTranslationTable(_table, _quote_style);
			}
        default: PhpException.InvalidArgumentCount(null, "get_html_translation_table"); return null;}
	}

/// <summary>
/// Decodes entities for one to three arguments; four arguments go to default.
/// </summary>
public static object html_entity_decode(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// html_entity_decode(string $string): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.DecodeHtmlEntities(_string);
			}
		case 2:
			// html_entity_decode(string $string, int $quote_style): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// quote_style cast matches the other HTML wrappers.
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.DecodeHtmlEntities(_string, _quote_style);
			}
		case 3:
			// html_entity_decode(string $string, int $quote_style, string $encoding): string
			{
				string _string = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				PHP.Library.QuoteStyle _quote_style = (PHP.Library.QuoteStyle)PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _encoding = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.DecodeHtmlEntities(_string, _quote_style, _encoding);
			}
        default: PhpException.InvalidArgumentCount(null, "html_entity_decode"); return null;}
	}

/// <summary>
/// One or two arguments; the optional allow_tags string is passed through after string conversion.
/// </summary>
public static object strip_tags(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// strip_tags(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.StripTags(_str);
			}
		case 2:
			// strip_tags(string $str, string $allow_tags): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _allow_tags = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.StripTags(_str, _allow_tags);
			}
        default: PhpException.InvalidArgumentCount(null, "strip_tags"); return null;}
	}

/// <summary>
/// The optional second argument is converted with ObjectToBoolean and selects the is_xhtml
/// overload.
/// </summary>
public static object nl2br(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// nl2br(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.NewLinesToBreaks(_str);
			}
		case 2:
			// nl2br(string $str, bool $is_xhtml): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				bool _is_xhtml = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.NewLinesToBreaks(_str, _is_xhtml);
			}
        default: PhpException.InvalidArgumentCount(null, "nl2br"); return null;}
	}

/// <summary>
/// Splits into chunks for one to three arguments; a null result from ChunkSplit is returned as
/// false.
/// </summary>
public static object chunk_split(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// chunk_split(string $body): string
			{
				string _body = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.ChunkSplit(_body);
				// Null-to-false mapping, so a failure inside ChunkSplit surfaces as PHP false.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
		case 2:
			// chunk_split(string $body, int $chunklen): string
			{
				string _body = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// chunklen is converted to int without a range check here; zero or negative values
				// are left to ChunkSplit.
				int _chunklen = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.ChunkSplit(_body, _chunklen);
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
		case 3:
			// chunk_split(string $body, int $chunklen, string $end): string
			{
				string _body = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				int _chunklen = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _end = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.ChunkSplit(_body, _chunklen, _end);
				// Null-to-false mapping for the three-argument form.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        default: PhpException.InvalidArgumentCount(null, "chunk_split"); return null;}
	}

/// <summary>
/// Exactly one argument, converted to a string before Soundex.
/// </summary>
public static object soundex(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// soundex(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Soundex(_str);
			}
        default: PhpException.InvalidArgumentCount(null, "soundex"); return null;}
	}

/// <summary>
/// Exactly one argument, converted to a string before Metaphone.
/// </summary>
public static object metaphone(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// metaphone(string $text): string
			{
				string _text = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Metaphone(_text);
			}
        default: PhpException.InvalidArgumentCount(null, "metaphone"); return null;}
	}

/// <summary>
/// Only two or five arguments are accepted: either plain distance or distance with all three costs.
/// A call with three or four arguments reaches default.
/// </summary>
public static object levenshtein(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// levenshtein(string $string1, string $string2): int
			{
				string _string1 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _string2 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Levenshtein(_string1, _string2);
			}
		case 5:
			// levenshtein(string $string1, string $string2, int $cost_ins, int $cost_rep, int $cost_del): int
			{
				string _string1 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _string2 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				// The three costs are read from positions 3, 4 and 5 in the order insert, replace,
				// delete, matching the library parameter order.
				int _cost_ins = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
				int _cost_rep = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(4));
				int _cost_del = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(5));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Levenshtein(_string1, _string2, _cost_ins, _cost_rep, _cost_del);
			}
        default: PhpException.InvalidArgumentCount(null, "levenshtein"); return null;}
	}

/// <summary>
/// Two arguments return the similarity count; a third argument receives the percentage by
/// reference.
/// </summary>
public static object similar_text(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// similar_text(string $str1, string $str2): int
			{
				string _str1 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _str2 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.SimilarText(_str1, _str2);
			}
		case 3:
			// similar_text(string $str1, string $str2, double& $percent): int
			{
				string _str1 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _str2 = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				// Position 3 is read with PeekReferenceUnchecked rather than PeekValueUnchecked,
				// so the caller's variable itself is obtained and can be written back.
				PHP.Core.PhpReference _percent = (PHP.Core.PhpReference)stack.PeekReferenceUnchecked(3);
				stack.RemoveFrame();
				double percent;
				// SimilarText fills percent through an out parameter while returning the count.
				int sim_text = PHP.Library.PhpStrings.SimilarText(_str1, _str2, out percent);
				// Writing to the reference's value field makes the percentage visible in the
				// caller's variable after the call.
				_percent.value = percent;
				return sim_text;
			}
        default: PhpException.InvalidArgumentCount(null, "similar_text"); return null;}
	}

/// <summary>
/// One argument continues tokenizing, two arguments start with a new token set; either way a null
/// result becomes false.
/// </summary>
public static object strtok(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// strtok(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Tokenize(_str);
				// Null from Tokenize is mapped to false, the PHP signal that no tokens remain.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
		case 2:
			// strtok(string $str, string $token): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _token = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				{
				object __tmp_val = PHP.Library.PhpStrings.Tokenize(_str, _token);
				// Null-to-false mapping for the two-argument form.
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        default: PhpException.InvalidArgumentCount(null, "strtok"); return null;}
	}

/// <summary>
/// Trims both ends; the optional second argument supplies the characters to strip.
/// </summary>
public static object trim(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// trim(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Trim(_str);
			}
		case 2:
			// trim(string $str, string $charlist): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _charlist = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Trim(_str, _charlist);
			}
        default: PhpException.InvalidArgumentCount(null, "trim"); return null;}
	}

/// <summary>
/// Trims the start through TrimStart, with an optional character list.
/// </summary>
public static object ltrim(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// ltrim(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.TrimStart(_str);
			}
		case 2:
			// ltrim(string $str, string $charlist): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _charlist = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.TrimStart(_str, _charlist);
			}
        default: PhpException.InvalidArgumentCount(null, "ltrim"); return null;}
	}

/// <summary>
/// Trims the end through TrimEnd, with an optional character list.
/// </summary>
public static object rtrim(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// rtrim(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.TrimEnd(_str);
			}
		case 2:
			// rtrim(string $str, string $charlist): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _charlist = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.TrimEnd(_str, _charlist);
			}
        default: PhpException.InvalidArgumentCount(null, "rtrim"); return null;}
	}

/// <summary>
/// Calls PhpStrings.Chop with the same one- or two-argument shape as rtrim.
/// </summary>
public static object chop(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// chop(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Chop(_str);
			}
		case 2:
			// chop(string $str, string $charlist): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _charlist = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.Chop(_str, _charlist);
			}
        default: PhpException.InvalidArgumentCount(null, "chop"); return null;}
	}

/// <summary>
/// Exactly one argument, converted to a string before UpperCaseFirst.
/// </summary>
public static object ucfirst(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// ucfirst(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.UpperCaseFirst(_str);
			}
        default: PhpException.InvalidArgumentCount(null, "ucfirst"); return null;}
	}

/// <summary>
/// Exactly one argument, converted to a string before LowerCaseFirst.
/// </summary>
public static object lcfirst(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// lcfirst(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.LowerCaseFirst(_str);
			}
        default: PhpException.InvalidArgumentCount(null, "lcfirst"); return null;}
	}

/// <summary>
/// Exactly one argument, converted to a string before UpperCaseWords.
/// </summary>
public static object ucwords(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// ucwords(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.UpperCaseWords(_str);
			}
        default: PhpException.InvalidArgumentCount(null, "ucwords"); return null;}
	}

/// <summary>
/// Accepts a format plus any number of values, so every count goes through the single default
/// branch and is validated there.
/// </summary>
public static object sprintf(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		default:
			// sprintf(string $format, mixed ...$args): string
			{
				// The count of values after the format. For example, sprintf("%d-%d", 1, 2) has
				// ArgCount 3, giving 2.
				int __args_length = stack.ArgCount - 1;
				// With no arguments at all the length is -1, which is reported as an
				// argument-count error.
				if (__args_length < 0) { PhpException.InvalidArgumentCount(null, "sprintf"); return null; }
				string _format = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				object[]  __args = new object[__args_length];
				// Index i maps to stack position i + 2 because position 1 holds the format; values
				// are copied unconverted.
				for (int i = 0; i < __args_length; ++i) __args[i] = stack.PeekValueUnchecked(i + 2);
				object[] _args = __args;
				stack.RemoveFrame();
				{
				// A null from Format becomes false.
				object __tmp_val = PHP.Library.PhpStrings.Format(_format, _args);
				return  __tmp_val != null ?  __tmp_val : (object)false; }
			}
        }
	}

/// <summary>
/// Takes exactly two arguments: a format and an array of values.
/// </summary>
public static object vsprintf(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// vsprintf(string $format, array $args): string
			{
				string _format = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				PHP.Core.PhpArray _args; {
				object _arg = stack.PeekValueUnchecked(2);
				// A PHP null passes as a null PhpArray; any other non-array value triggers the
				// implicit-cast warning.
				if (_arg != null) { _args = _arg as PhpArray; if (_args == null) {
					PhpException.InvalidImplicitCast(_arg, "array", "vsprintf");
					// Returns null here without reaching RemoveFrame or Format.
					return null; } }
				else _args = (PHP.Core.PhpArray)null;
				}
				stack.RemoveFrame();
				// A null from Format is turned into false.
				return PHP.Library.PhpStrings.Format(_format, _args) ?? (object)false;
			}
        default: PhpException.InvalidArgumentCount(null, "vsprintf"); return null;}
	}

/// <summary>
/// Two arguments return the parsed values; more arguments write them into reference variables
/// instead.
/// </summary>
public static object sscanf(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 2:
			// sscanf(string $str, string $format): array|null
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _format = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				// ScanFormat's two-argument overload builds the result itself, with no reference
				// targets.
				return PHP.Library.PhpStrings.ScanFormat(_str, _format);
			}
		default:
			// sscanf(string $str, string $format, mixed& ...$vars): int|null
			{
				// Counts variables beyond the first one at position 3. ArgCount 3 gives 0 extras,
				// ArgCount 5 gives 2 at positions 4 and 5; ArgCount 0 or 1 goes negative and
				// errors (ArgCount 2 is taken by the case above).
				int __vars_length = stack.ArgCount - 3;
				if (__vars_length < 0) { PhpException.InvalidArgumentCount(null, "sscanf"); return null; }
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				string _format = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
				// The first reference target is always read separately, so at least one variable
				// must be present in this branch.
				PHP.Core.PhpReference _vars0 = (PHP.Core.PhpReference)stack.PeekReferenceUnchecked(3);
				PHP.Core.PhpReference[]  __vars = new PHP.Core.PhpReference[__vars_length];
				// Each extra target is read as a reference from position i + 4.
				for (int i = 0; i < __vars_length; ++i) __vars[i] = stack.PeekReferenceUnchecked(i + 4);
				PHP.Core.PhpReference[] _vars = __vars;
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.ScanFormat(_str, _format, _vars0, _vars);
			}
        }
	}

/// <summary>
/// One to four arguments; each count calls the matching WordWrap overload, and a null result
/// becomes false.
/// </summary>
public static object wordwrap(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// wordwrap(string $str): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.WordWrap(_str) ?? (object)false;
			}
		case 2:
			// wordwrap(string $str, int $width): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				// Width is converted to int and passed on without a range check here.
				int _width = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.WordWrap(_str, _width) ?? (object)false;
			}
		case 3:
			// wordwrap(string $str, int $width, string $break): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				int _width = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _break = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.WordWrap(_str, _width, _break) ?? (object)false;
			}
		case 4:
			// wordwrap(string $str, int $width, string $break, bool $cut): string
			{
				string _str = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
				int _width = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _break = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				// cut uses PHP truthiness via ObjectToBoolean.
				bool _cut = PHP.Core.Convert.ObjectToBoolean(stack.PeekValueUnchecked(4));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.WordWrap(_str, _width, _break, _cut) ?? (object)false;
			}
        default: PhpException.InvalidArgumentCount(null, "wordwrap"); return null;}
	}

/// <summary>
/// Formats a number for one, two or four arguments. The number is converted with ObjectToDouble, so
/// integers and numeric strings arrive as double.
/// </summary>
public static object number_format(object instance, PhpStack stack)
	{
		switch (stack.ArgCount) {
		case 1:
			// number_format(double $number): string
			{
				double _number = PHP.Core.Convert.ObjectToDouble(stack.PeekValueUnchecked(1));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.FormatNumber(_number);
			}
		case 2:
			// number_format(double $number, int $decimals): string
			{
				double _number = PHP.Core.Convert.ObjectToDouble(stack.PeekValueUnchecked(1));
				int _decimals = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.FormatNumber(_number, _decimals);
			}
		// Both separators must be given together; there is no three-argument case.
		case 4:
			// number_format(double $number, int $decimals, string $decimal_separator, string $thousands_separator): string
			{
				double _number = PHP.Core.Convert.ObjectToDouble(stack.PeekValueUnchecked(1));
				int _decimals = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(2));
				string _decimal_separator = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(3));
				string _thousands_separator = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(4));
				stack.RemoveFrame();
				return PHP.Library.PhpStrings.FormatNumber(_number, _decimals, _decimal_separator, _thousands_separator);
			}
        // Also reached for exactly three arguments, since only 1, 2 and 4 have cases.
        default: PhpException.InvalidArgumentCount(null, "number_format"); return null;}
	}

}

// end of class PhpNetClassLibrary
} // end of namespace PHP.Dynamic
