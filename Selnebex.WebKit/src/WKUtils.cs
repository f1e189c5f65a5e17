/*
 * Turns a native block pointer into a callable .NET delegate by asking the Objective-C runtime for
 * a function implementation that wraps the block.
 */
using System;
using System.Runtime.InteropServices;

using Selnebex;

namespace Selnebex.WebKit
{
    public static class WKUtils
    {
        [DllImport("/usr/lib/libobjc.dylib")]
        static extern IntPtr imp_implementationWithBlock(IntPtr block);

        /// <summary>
        /// Converts a block to a delegate
        /// </summary>
        public static Delegate GetDelegateForBlock<TDelegate>(IntPtr block)
        {
            // TDelegate alone sets the call signature, so each caller picks the shape it invokes.
            return Marshal.GetDelegateForFunctionPointer(imp_implementationWithBlock(block), typeof(TDelegate));
        }
    }
}
