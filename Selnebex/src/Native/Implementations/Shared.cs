using System.Runtime.CompilerServices;
using Selnebex.Native.ICalls;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

/// <summary>
/// Delegate signature for the InvokeCall method.
/// </summary>
/// <param name="descriptor">The descriptor.</param>
/// <param name="callInterface">The call interface.</param>
/// <param name="functionPointer">The function pointer.</param>
/// <param name="args">The args.</param>
/// <returns>An object.</returns>
internal delegate object InvokeCallDelegate(
    SelnebexTypeDescriptor descriptor,
    CallInterface callInterface,
    nint functionPointer,
    object[] args
);

/// <summary>
/// Delegate signature for the FreeNativeStorage method.
/// </summary>
/// <param name="descriptor">The descriptor.</param>
/// <param name="target">The target.</param>
internal delegate void FreeNativeStorageDelegate(
    SelnebexTypeDescriptor descriptor,
    object target
);

/// <summary>
/// Delegate signature for the MarshalToNative method.
/// </summary>
/// <param name="descriptor">The Selnebex type descriptor.</param>
/// <param name="target">The target.</param>
/// <returns>An object.</returns>
internal delegate object MarshalToNativeDelegate(
    SelnebexTypeDescriptor descriptor,
    object target
);

/// <summary>
/// Delegate signature for the MarshalFromNative method.
/// </summary>
/// <param name="descriptor">The Selnebex type descriptor.</param>
/// <param name="target">The target.</param>
/// <returns>An object.</returns>
internal delegate object MarshalFromNativeDelegate(
    SelnebexTypeDescriptor descriptor,
    object target
);

/// <summary>
/// Delegate signature for the ConvertToManaged method.
/// </summary>
/// <param name="target">The target.</param>
/// <returns>An object.</returns>
internal delegate object ConvertToManagedDelegate(object target);

/// <summary>
/// Delegate signature for the ConvertFromManaged method.
/// </summary>
/// <param name="target">The target.</param>
/// <returns>An object.</returns>
internal delegate object ConvertFromManagedDelegate(object target);
