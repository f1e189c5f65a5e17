/*
 * Prepares and performs Objective-C message sends through libffi. PrepareCall reads the method's
 * runtime type encodings and gets a descriptor from Marshal.GetDescriptor for the return type and
 * for each argument's runtime type. It then builds the call interface and uses GetMessage to pick
 * the normal and super send entry points, producing a SelnebexNativeCall, the value type of
 * Cache's call table. InvokeCall takes a prepared call with a target, selector and argument
 * values, converts and marshals each argument through its descriptor, sends through the chosen
 * entry point, converts the return value back, and frees descriptor-owned native storage before
 * returning or rethrowing.
 */
using System.Runtime.InteropServices;
using Selnebex.Native.ICalls.Runtime;
using Selnebex.Native.LibFfi;

namespace Selnebex.Native.Implementations;

internal static class Messaging
{
    // --- CALLS ---

    internal static SelnebexNativeCall PrepareCall(Type returnType, nint method, object[] parameters,
        int fixedNumberOfParameters)
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Messaging",
                $"Preparing native call for '{NativeMethods.PointerToStringAnsi(NativeMethods.sel_getName(NativeMethods.method_getName(method)))}'");
        }

        var defaultNumberOfParameters = parameters.Length;
        // A negative fixed count means every argument is fixed, which later selects the
        // non-variadic call interface.
        if (fixedNumberOfParameters < 0)
        {
            fixedNumberOfParameters = defaultNumberOfParameters;
        }

        // Two is added for the implicit self and selector. For example, 3 parameters with
        // fixedNumberOfParameters 1 give allArgCount 5 and fixedArgCount 3.
        var allArgCount = (uint)defaultNumberOfParameters + 2;
        var allArgCountAsInt = defaultNumberOfParameters + 2;
        var fixedArgCount = fixedNumberOfParameters + 2;

        var call = new SelnebexNativeCall();
        // Return Descriptor
        var cReturnType = NativeMethods.method_copyReturnType(method);
        var returnEncoding = cReturnType != IntPtr.Zero ? NativeMethods.PointerToStringAnsi(cReturnType) : null;
        NativeMethods.Free(cReturnType);
        call.ReturnDescriptor = Marshal.GetDescriptor(returnType, returnEncoding);
        var returnForeignType = call.ReturnDescriptor.ForeignType;
        // Message Pointers
        call.Message = GetMessage(call.ReturnDescriptor, false);
        call.MessageSuper = GetMessage(call.ReturnDescriptor, true);
        call.ParameterDescriptors = new SelnebexTypeDescriptor[allArgCountAsInt];
        var argumentTypes = new FfiType[allArgCountAsInt];
        // First: self
        call.ParameterDescriptors[0] = SelnebexTypeDescriptor.Empty;
        argumentTypes[0] = FfiType.Pointer;
        // Second: selector
        call.ParameterDescriptors[1] = SelnebexTypeDescriptor.Empty;
        argumentTypes[1] = FfiType.Pointer;
        // Other
        for (var i = 2u; i < allArgCount; i++)
        {
            // The descriptor comes from the runtime type of the value passed at preparation time,
            // not a declared type, so an int argument and a long argument prepare different calls.
            // A null value is described as Id.
            var parameterType = parameters[(int)i - 2]?.GetType() ?? typeof(Id);
            // The runtime numbers self as 0 and _cmd as 1, so index i already matches the libffi
            // argument slot.
            var cArgumentType = NativeMethods.method_copyArgumentType(method, i);
            var argEncoding = cArgumentType != IntPtr.Zero ? NativeMethods.PointerToStringAnsi(cArgumentType) : null;
            call.ParameterDescriptors[i] = Marshal.GetDescriptor(parameterType, argEncoding);
            if (cArgumentType != IntPtr.Zero)
                NativeMethods.Free(cArgumentType);
            argumentTypes[i] = call.ParameterDescriptors[i].ForeignType;
        }

        // Equal counts give a plain call interface. Otherwise a variadic one is built with
        // fixedArgCount fixed arguments, 3 of 5 in the example above.
        if (allArgCountAsInt == fixedArgCount)
        {
            call.Cif = new CallInterface(Abi.Default, returnForeignType, argumentTypes);
        }
        else
        {
            call.Cif = new CallInterface(Abi.Default, fixedArgCount, returnForeignType, argumentTypes);
        }

        return call;
    }

    internal static object InvokeCall(SelnebexNativeCall call, nint target, nint selector, object[] parameters,
        bool isSuper)
    {
        if (Logger.DebugEnabled)
        {
            Logger.Debug("Messaging",
                $"Invoking call: selector = '{NativeMethods.PointerToStringAnsi(NativeMethods.sel_getName(selector))}'");
        }

        object result = null;
        // Equals 2 plus the parameter count the call was prepared with, so the parameters array
        // must have that many entries in the same positions.
        var argCount = call.Cif.ArgumentTypes.Count;
        var returnDescriptor = call.ReturnDescriptor;

        // WARNING: An array is allocated on the heap at the beginning of every call to InvokeNative
        var args = new object[argCount];

        // Self & Selector
        args[0] = target;
        args[1] = selector;

        // full range from user input
        for (var i = 2; i < argCount; i++)
        {
            var parameter = parameters[i - 2];
            var parameterDescriptor = call.ParameterDescriptors[i];

            // ConvertFromManaged runs first, for example turning an enum or struct into its
            // underlying type. MarshalToNative then receives the converted value.
            var convertFromManaged = parameterDescriptor.ConvertFromManaged;
            if (convertFromManaged != null)
            {
                parameter = convertFromManaged(parameter);
            }

            var marshalToNative = parameterDescriptor.MarshalToNative;
            object marshalledParameter;
            if (marshalToNative != null)
            {
                marshalledParameter = marshalToNative(parameterDescriptor, parameter);
            }
            else
            {
                // Fallback when no marshaller is set: an enum is turned into its underlying
                // integral value with Convert.ChangeType, for example an enum based on byte
                // becomes a byte. Any other value is passed as it is.
                var parameterType = parameter.GetType();
                if (parameterType.IsEnum)
                {
                    var underlyingType = Enum.GetUnderlyingType(parameterType);
                    marshalledParameter = Convert.ChangeType(parameter, underlyingType);
                }
                else
                {
                    marshalledParameter = parameter;
                }
            }

            args[i] = marshalledParameter;
        }

        Exception exception = null;
        object nativeReturnValue = null;
        try
        {
            // Now invoke the native function through libffi
            var native = isSuper ? call.MessageSuper : call.Message;
            // The libffi call receives the chosen entry point and the boxed arguments, with target
            // and selector first.
            nativeReturnValue = call.Invoke(native, args);

            // Prepare the result 
            var convertToManaged = returnDescriptor.ConvertToManaged;
            // ConvertToManaged takes precedence; when it is set, MarshalFromNative is not applied
            // and the raw native value goes straight to the converter.
            if (convertToManaged != null)
            {
                result = convertToManaged(nativeReturnValue);
            }
            else
            {
                var marshalFromNative = returnDescriptor.MarshalFromNative;
                if (marshalFromNative != null)
                {
                    result = marshalFromNative(returnDescriptor, nativeReturnValue);
                }
                else
                {
                    result = nativeReturnValue;
                }
            }
        }
        catch (Exception e)
        {
            if (Logger.DebugEnabled)
            {
                Logger.Debug("Messaging", "Exception caught: " + e.ToString());
            }

            // The exception is held rather than thrown so the cleanup in finally runs before it
            // propagates.
            exception = e;
        }
        finally
        {
            // Free Native Storage                
            for (var i = 2; i < argCount; i++)
            {
                var parameterDescriptor = call.ParameterDescriptors[i];
                parameterDescriptor.FreeNativeStorage?.Invoke(parameterDescriptor, args[i]);
            }

            returnDescriptor.FreeNativeStorage?.Invoke(returnDescriptor, nativeReturnValue);
        }

        if (exception != null)
        {
            if (Logger.DebugEnabled)
            {
                Logger.Debug("Messaging", "Throwing exception");
            }

            // Rethrown only after every descriptor has had the chance to free its native storage.
            throw exception;
        }

        return result;
    }

    /// <summary>
    /// Picks the message-send entry point from the return type. Structs of 1 to 16 bytes
    /// use the plain entry points. Larger structs use the _stret variants on x64 and
    /// the plain ones on Arm64. Non-struct, non-floating returns always use the plain entry points.
    /// </summary>
    private static nint GetMessage(SelnebexTypeDescriptor descriptor, bool isSuper)
    {
        nint msgPtr;

        var foreignType = descriptor.ForeignType;
        // A struct of size 0 or over 16 bytes falls through to the default case below.
        if (foreignType.Kind == TypeKind.Struct)
        {
            switch (descriptor.Size)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    if (isSuper)
                    {
                        msgPtr = NativeMethods.PointerToObjCMsgSendSuper.Value;
                        if (Logger.DebugEnabled)
                            Logger.Debug("Messaging", $"Message is \"objc_msgSendSuper\"");
                    }
                    else
                    {
                        msgPtr = NativeMethods.PointerToObjCMsgSend.Value;
                        if (Logger.DebugEnabled)
                            Logger.Debug("Messaging", $"Message is \"objc_msgSend\"");
                    }

                    break;

                default:
                    // For example, a 24-byte struct returned without super uses objc_msgSend_stret
                    // on X64 and objc_msgSend on Arm64. Any other architecture throws, but only
                    // for these larger structs and for floating-point returns.
                    var architecture = RuntimeInformation.ProcessArchitecture;
                    if (architecture == Architecture.Arm64)
                    {
                        if (isSuper)
                        {
                            msgPtr = NativeMethods.PointerToObjCMsgSendSuper.Value;
                            if (Logger.DebugEnabled)
                                Logger.Debug("Messaging", $"Message is \"objc_msgSendSuper\"");
                        }
                        else
                        {
                            msgPtr = NativeMethods.PointerToObjCMsgSend.Value;
                            if (Logger.DebugEnabled)
                                Logger.Debug("Messaging", $"Message is \"objc_msgSend\"");
                        }
                    }
                    else if (architecture == Architecture.X64)
                    {
                        if (isSuper)
                        {
                            msgPtr = NativeMethods.PointerToObjCMsgSendSuperStret.Value;

                            if (Logger.DebugEnabled)
                                Logger.Debug("Messaging", $"Message is \"objc_msgSendSuper_stret\"");
                        }
                        else
                        {
                            msgPtr = NativeMethods.PointerToObjCMsgSendStret.Value;

                            if (Logger.DebugEnabled)
                                Logger.Debug("Messaging", $"Message is \"objc_msgSend_stret\"");
                        }
                    }
                    else
                    {
                        throw new NotSupportedException($"Unsupported CPU Architecture: {architecture}");
                    }

                    break;
            }
        }
        else if (foreignType.Kind == TypeKind.Float || foreignType.Kind == TypeKind.Double)
        {
            // On X64 a float or double return without super uses objc_msgSend_fpret, while a super
            // send uses plain objc_msgSendSuper. Arm64 uses the plain entry points for both.
            var architecture = RuntimeInformation.ProcessArchitecture;
            if (architecture == Architecture.Arm64)
            {
                if (isSuper)
                {
                    msgPtr = NativeMethods.PointerToObjCMsgSendSuper.Value;
                    if (Logger.DebugEnabled)
                        Logger.Debug("Messaging", $"Message is \"objc_msgSendSuper\"");
                }
                else
                {
                    msgPtr = NativeMethods.PointerToObjCMsgSend.Value;
                    if (Logger.DebugEnabled)
                        Logger.Debug("Messaging", $"Message is \"objc_msgSend\"");
                }
            }
            else if (architecture == Architecture.X64)
            {
                if (isSuper)
                {
                    msgPtr = NativeMethods.PointerToObjCMsgSendSuper.Value;

                    if (Logger.DebugEnabled)
                        Logger.Debug("Messaging", $"Message is \"objc_msgSendSuper\"");
                }
                else
                {
                    msgPtr = NativeMethods.PointerToObjCMsgSendFpret.Value;

                    if (Logger.DebugEnabled)
                        Logger.Debug("Messaging", "Message is \"objc_msgSend_fpret\"");
                }
            }
            else
            {
                throw new NotSupportedException($"Unsupported CPU Architecture: {architecture}");
            }
        }
        else
        {
            // Integers, pointers, void and other non-struct, non-floating kinds take the plain
            // entry points with no architecture check.
            if (isSuper)
            {
                msgPtr = NativeMethods.PointerToObjCMsgSendSuper.Value;
                if (Logger.DebugEnabled)
                    Logger.Debug("Messaging", $"Message is \"objc_msgSendSuper\"");
            }
            else
            {
                msgPtr = NativeMethods.PointerToObjCMsgSend.Value;
                if (Logger.DebugEnabled)
                    Logger.Debug("Messaging", $"Message is \"objc_msgSend\"");
            }
        }

        return msgPtr;
    }
}
