namespace Selnebex;

/// <summary>
/// A managed object that stands for a native Objective-C object; the pointer is the native object.
/// </summary>
public interface IManagedWrapper
{
    IntPtr NativePointer { get; }
}
