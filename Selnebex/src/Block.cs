using Selnebex.Native.Implementations;

namespace Selnebex;

/// <summary>
/// An Objective-C block calling a managed delegate. Native code may keep a copy of it; the block
/// itself must be disposed once the call that takes it no longer needs it.
/// </summary>
public class Block : IDisposable
{
    protected Block(IntPtr nativePointer)
    {
        NativePointer = nativePointer;
    }

    public IntPtr NativePointer { get; private set; }

    /// <summary>
    /// A block whose invoke function marshals the native arguments to the delegate's parameters.
    /// </summary>
    public static Block Create(Delegate target)
    {
        var thunk = NativeEntryPoint.ForBlock(target);
        return new Block(Native.ICalls.Block.CreateBlock(thunk, target, thunk.Pointer));
    }

    public void Dispose()
    {
        if (NativePointer != IntPtr.Zero)
        {
            Native.ICalls.Block.DestroyBlock(NativePointer);
            NativePointer = IntPtr.Zero;
        }
    }
}
