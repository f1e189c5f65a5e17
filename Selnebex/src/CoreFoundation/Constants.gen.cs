/*
 * Holds the CoreFoundation framework path that this namespace's DllImport declarations load.
 */
namespace Selnebex.CoreFoundation;

internal static class Constants
{
    internal const string LIBRARY_COREFOUNDATION = @"/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation";
}
