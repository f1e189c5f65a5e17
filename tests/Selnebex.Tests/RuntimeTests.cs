/*
 * Covers runtime services beyond plain messaging. A managed delegate becomes a block that
 * Foundation calls during enumeration, and a string extern is read from Foundation. A framework
 * that fails to load is logged as a warning and its externs come back null. libffi call interfaces
 * call C functions, fixed and variadic, and an interface type gets a generated wrapper that sends
 * its messages.
 */
using System.Runtime.InteropServices;
using Selnebex.Foundation;
using Selnebex.Native.LibFfi;
using Xunit;

namespace Selnebex.Tests;

/// <summary>
/// An interface standing for a protocol; the bridge generates its wrapper class.
/// </summary>
public interface IUppercasing : IManagedWrapper
{
    [ObjectiveCMessage("uppercaseString")]
    NSString Uppercase();
}

public class RuntimeTests : BridgeTest
{
    [Fact]
    public void FoundationInvokesABlockOfTheBridge()
    {
        // arrayWithObjects:count: takes a C array of object pointers, built here by NewCArray.
        var array = Class.Get("NSArray").SendMessage<Id>("arrayWithObjects:count:", NewCArray("a", "b", "c"), (NSUInteger)3);
        var seen = new List<string>();

        // The delegate matches the block's arguments: object, index and a pointer to the stop
        // flag.
        using (var block = ObjectiveCRuntime.CreateBlock(new Action<NSString, NSUInteger, IntPtr>((item, index, stop) =>
        {
            seen.Add((string)item + index);
            if (index.Value == 1)
            {
                // Writing 1 to the stop flag after index 1 ends the enumeration, so "c" is never
                // seen.
                Marshal.WriteByte(stop, 1);
            }
        })))
        {
            array.SendMessage("enumerateObjectsUsingBlock:", block);
        }

        Assert.Equal(new[] { "a0", "b1" }, seen);
    }

    [Fact]
    public void ExternsOfFoundationAreRead()
    {
        var calendar = ObjectiveCRuntime.GetExtern<NSString>("Foundation", "NSGregorianCalendar");

        Assert.Equal("gregorian", (string)calendar);
    }

    [Fact]
    public void MissingFrameworksAreLoggedAndSkipped()
    {
        // This test setup does not load WebKit. The failure is only logged as a warning, and
        // looking up an extern from it gives null.
        ObjectiveCRuntime.LoadFramework("WebKit");

        Assert.Contains(Log.Warnings, w => w.Contains("Failed to load 'WebKit'"));
        Assert.Null(ObjectiveCRuntime.GetExtern<NSString>("WebKit", "WebElementDOMNodeKey"));
    }

    [Fact]
    public void CallInterfacesCallCFunctions()
    {
        var libc = NativeLibrary.Load("libc.so.6");
        var text = Marshal.StringToHGlobalAnsi("bridge");
        var buffer = Marshal.AllocHGlobal(32);
        try
        {
            // strlen takes one pointer and returns size_t, described as UInt64.
            var strlen = new CallInterface(Abi.Default, FfiType.UInt64, [FfiType.Pointer]);
            strlen.Invoke(NativeLibrary.GetExport(libc, "strlen"), out ulong length, [text]);
            // The 3 is the count of fixed arguments (buffer, size, format). The double and pointer
            // after them are passed as variadic arguments.
            var snprintf = new CallInterface(Abi.Default, 3, FfiType.SInt32, [FfiType.Pointer, FfiType.UInt64, FfiType.Pointer, FfiType.Double, FfiType.Pointer]);
            snprintf.Invoke(NativeLibrary.GetExport(libc, "snprintf"), out int written, [buffer, 32UL, Marshal.StringToHGlobalAnsi("%.1f %s"), 2.5, text]);

            Assert.Equal(6UL, length);
            // "%.1f %s" with 2.5 and "bridge" writes "2.5 bridge", 10 characters, which is also
            // snprintf's return.
            Assert.Equal("2.5 bridge", Marshal.PtrToStringAnsi(buffer));
            Assert.Equal(10, written);
        }
        finally
        {
            Marshal.FreeHGlobal(text);
            Marshal.FreeHGlobal(buffer);
        }
    }

    [Fact]
    public void ProtocolInterfacesGetAGeneratedWrapper()
    {
        NSString text = "abc";

        // Asking for an interface type yields a generated class that is also an Id; its Uppercase
        // sends uppercaseString.
        var wrapper = text.SendMessage<IUppercasing>("self");

        Assert.IsAssignableFrom<Id>(wrapper);
        Assert.Equal("ABC", (string)wrapper.Uppercase());
    }

    private static IntPtr NewCArray(params NSString[] items)
    {
        // One pointer-sized slot per item: three items take 24 bytes on a 64-bit process.
        var array = Marshal.AllocHGlobal(IntPtr.Size * items.Length);
        for (var i = 0; i < items.Length; i++)
        {
            Marshal.WriteIntPtr(array, i * IntPtr.Size, items[i].NativePointer);
        }

        return array;
    }
}
