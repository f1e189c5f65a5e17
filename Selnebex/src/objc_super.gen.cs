/*
 * Mirrors the runtime objc_super struct, so the field order must stay receiver then class.
 */
namespace Selnebex;

internal struct objc_super
{
    internal nint receiver;
    internal nint super_class;
}
