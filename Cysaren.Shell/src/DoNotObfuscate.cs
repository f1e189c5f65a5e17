/*
 * Declares an empty marker attribute that applies to any target, at most once per target, and is
 * not inherited.
 */
using System;
using System.Linq;

namespace Cysaren.Shell
{
    [global::System.AttributeUsage(global::System.AttributeTargets.All,
      Inherited = false, AllowMultiple = false)]
    public class DoNotObfuscate : System.Attribute
    {
    }
}
