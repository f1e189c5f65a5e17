using Selnebex.Native;

namespace Selnebex.Utils;

public static class SelectorExtensions
{
    /// <summary>
    /// Registers the selector name with the runtime, or returns the one already registered.
    /// </summary>
    public static IntPtr ToSelector(string selector)
    {
        return NativeMethods.sel_registerName(selector);
    }
}
