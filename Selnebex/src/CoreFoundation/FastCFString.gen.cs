using System;

namespace Selnebex.CoreFoundation;

/// <summary>
/// Allows to create some NSString to be used when invoking Obj-C method.
/// </summary>
public struct FastCFString
{
    /// <summary>
    /// Gets the native pointer.
    /// </summary>
    /// <value>The native pointer.</value>
    public IntPtr NativePointer { get; }


    /// <summary>
    /// Initializes a new instance of the <see cref="FastCFString"/> struct.
    /// </summary>
    /// <param name="str">The string.</param>
    public unsafe FastCFString(string str)
    {
        IntPtr p;
        // The chars are pinned only while CoreFoundation copies them into the new string.
        fixed (char* ptr = str)
        {
            p = CFString.CFStringCreateWithCharacters(IntPtr.Zero, (IntPtr)ptr, str.Length);
        }
        if (p == IntPtr.Zero)
        {
            throw new Exception("Failed to create CFString");
        }
        NativePointer = p;
    }

    /// <summary>
    /// Releases this instance.
    /// </summary>
    public void Release()
    {
        // A default struct has a zero pointer, and it is skipped because CFRelease must not
        // receive null. Copies of this struct share one pointer, so only one of them may call
        // Release.
        if (NativePointer == IntPtr.Zero)
        {
            return;
        }

        CFTypeRef.CFRelease(NativePointer);
    }
}
