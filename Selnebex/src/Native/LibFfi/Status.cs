/*
 * Status codes for libffi results: Ok is 0, and each failure code follows in order.
 */
namespace Selnebex.Native.LibFfi;

internal enum Status
{
    Ok,
    BadType,
    BadAbi,
    BadArgType,
}
