/*
 * Bit flags, so one license can grant several products together.
 */
using System;

namespace ValviRex.Licensing;

[Flags]
public enum LicensedProduct : byte {
    Desktop = 1 << 0,
    Server = 1 << 1,
}
