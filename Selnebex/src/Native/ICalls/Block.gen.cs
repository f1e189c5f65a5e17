/*
 * Builds Objective-C block structures in unmanaged memory whose invoke pointer calls back into
 * managed code. CreateBlock fills a BlockLayout with the given thunk function, Normal GC handles
 * that keep the thunk and target delegates alive, and one descriptor shared by every block it
 * makes. The cdecl helpers give each copy of a block its own handles and free a block's handles
 * again. DestroyBlock frees both the handles and the layout memory of a block created here.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Selnebex.Generators;

namespace Selnebex.Native.ICalls;

internal static partial class Block
{
    static readonly GCHandleType _gcHandleType = GCHandleType.Normal;

    /// <summary>
    /// The lambda reads _sharedDescriptor only when Value is first used, so that later-declared
    /// field is already initialized by then. The allocated memory is reused by every block and is
    /// not freed here.
    /// </summary>
    static readonly unsafe Lazy<nint> _sharedDescriptorPtr = new(() =>
    {
        var descriptor = _sharedDescriptor.Value;
        var ptr = (nint)NativeMethods.Alloc((nuint)NativeMethods.SizeOf<BlockDescriptor>());
        NativeMethods.StructureToPointer(descriptor, ptr, false);
        return ptr;
    });

    static readonly Lazy<BlockDescriptor> _sharedDescriptor = new(CreateSharedDescriptor);

    internal static unsafe nint CreateBlock(object thunkDelegate,
                                            object targetDelegate,
                                            nint thunkFunction)
    {
        var descriptorPtr = _sharedDescriptorPtr.Value;

        // Isa is the stack block class and the flags announce copy/dispose support, so a runtime
        // copy of the block goes through the descriptor's helpers. A null delegate is stored as a
        // zero handle, which the helpers skip.
        var block = new BlockLayout
        {
            Isa = NativeMethods.PointerToStackBlockClass.Value,
            Flags = BlockFlags.HasCopyDispose | BlockFlags.HasDescriptor,
            Reserved = 0,
            Invoke = thunkFunction,
            Descriptor = (BlockDescriptor*)descriptorPtr,
            GcHandleThunk = thunkDelegate is not null ? GCHandle.ToIntPtr(GCHandle.Alloc(thunkDelegate, _gcHandleType)) : IntPtr.Zero,
            GcHandleTarget = targetDelegate is not null ? GCHandle.ToIntPtr(GCHandle.Alloc(targetDelegate, _gcHandleType)) : IntPtr.Zero
        };

        // The layout is written into freshly allocated native memory. The returned pointer owns
        // the two handles until DestroyBlock is called on it.
        var ptr = NativeMethods.Alloc((nuint)NativeMethods.SizeOf<BlockLayout>());
        NativeMethods.StructureToPointer(block, (nint)ptr, false);
        return (nint)ptr;
    }

    internal static unsafe void DestroyBlock(nint layoutPtr)
    {
        var layoutPointer = (BlockLayout*)layoutPtr;
        // The handles are freed first because they are read out of the layout, which must still be
        // valid at that point.
        _BlockDisposeHelper(*layoutPointer);
        NativeMethods.Free(layoutPointer);
    }

    /// <summary>
    /// Native-callable form of the dispose step: it frees the handles stored in the layout at src
    /// but leaves that memory alone.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    unsafe static void BlockDisposeHelper(void* src)
    {
        var srcLayout = (BlockLayout*)src;
        _BlockDisposeHelper(*srcLayout);
    }

    static void _BlockDisposeHelper(BlockLayout srcLayout)
    {
        // A zero handle stands for a null delegate and is skipped; any other value is turned back
        // into a GCHandle and freed.
        var thunkHandle = srcLayout.GcHandleThunk;
        if (thunkHandle != IntPtr.Zero)
        {
            var gcHandle = GCHandle.FromIntPtr(thunkHandle);
            if (gcHandle.IsAllocated)
            {
                gcHandle.Free();
            }
        }

        var targetHandle = srcLayout.GcHandleTarget;
        if (targetHandle != IntPtr.Zero)
        {
            var gcHandle = GCHandle.FromIntPtr(targetHandle);
            if (gcHandle.IsAllocated)
            {
                gcHandle.Free();
            }
        }
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    unsafe static void BlockCopyHelper(void* dst, void* src)
    {
        // Each copy gets new Normal handles to the same delegates instead of sharing the source's,
        // so disposing one copy leaves the other copy's delegates reachable. Only the two handle
        // fields of dst are written here.
        var dstLayout = (BlockLayout*)dst;
        var srcLayout = (BlockLayout*)src;

        var thunkHandle = srcLayout->GcHandleThunk;
        if (thunkHandle != IntPtr.Zero)
        {
            var gcHandle = GCHandle.FromIntPtr(thunkHandle);
            var thunkDelegate = gcHandle.Target;
            dstLayout->GcHandleThunk = GCHandle.ToIntPtr(GCHandle.Alloc(thunkDelegate, _gcHandleType));
        }
        else
        {
            dstLayout->GcHandleThunk = IntPtr.Zero;
        }

        var targetHandle = srcLayout->GcHandleTarget;
        if (targetHandle != IntPtr.Zero)
        {
            var gcHandle = GCHandle.FromIntPtr(targetHandle);
            var targetDelegate = gcHandle.Target;
            dstLayout->GcHandleTarget = GCHandle.ToIntPtr(GCHandle.Alloc(targetDelegate, _gcHandleType));
        }
        else
        {
            dstLayout->GcHandleTarget = IntPtr.Zero;
        }
    }
}
