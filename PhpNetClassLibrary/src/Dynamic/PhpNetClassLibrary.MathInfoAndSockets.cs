/*
 * Adapts PHP-callable math, runtime-information, socket and DNS functions to one calling form:
 * each public static method takes a callee object and a PhpStack holding the PHP call's arguments,
 * and returns the PHP result boxed as object. A method switches on stack.ArgCount to choose an
 * overload (max and min instead collect every argument). It reads arguments by 1-based position
 * with PeekValueUnchecked, or with PeekReferenceUnchecked for by-reference outputs, and converts
 * them with Core.Convert. On the normal path it then calls stack.RemoveFrame and delegates to
 * PhpMath, Misc, Sockets or Dns, copying any out values back into the caller's PhpReference
 * objects afterwards. A switched method reports an unsupported argument count through
 * PhpException.InvalidArgumentCount and returns null.
 */
using System;
using PHP.Core;
using PHP.Core.Emit;
using PHP.Core.Reflection;
using PHP.Library;
namespace PHP.Dynamic {
    public sealed partial class PhpNetClassLibrary {
        /// <summary>
        /// Accepts exactly one argument: position 1 is converted to double, the frame is removed,
        /// and the double from PhpMath.Acos is returned boxed as object. Zero arguments, or two or
        /// more, fall to the default branch.
        /// </summary>
        public static object acos(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Acos(double x)
                    {
                        // Arguments are numbered from 1 in call order. The value is read and
                        // converted while its frame is still on the stack, before RemoveFrame
                        // discards that frame.
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        // The frame is dropped before the library call, so PhpMath.Acos runs with
                        // the caller's arguments already unwound. Every branch in this class that
                        // reads arguments does so before its RemoveFrame.
                        stack.RemoveFrame();
                        // The double result is boxed here because each wrapper's return type is
                        // object.
                        return PhpMath.Acos(x);
                    }
                default:
                    // Passes null as the first argument and the PHP-visible function name as text
                    // for the report, then returns null as the call's result.
                    PhpException.InvalidArgumentCount(null, "acos");
                    return null;
            }
        }
        /// <summary>
        /// Uses the same one-argument shape as acos, delegating to PhpMath.Asin. For example,
        /// asin(0.5) converts 0.5 from position 1 and passes it unchanged.
        /// </summary>
        public static object asin(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Asin(double x)
                    {
                        // Any PHP value is accepted here and goes through
                        // Core.Convert.ObjectToDouble; no type check comes before the conversion.
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Asin(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "asin");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument wrapper around PhpMath.Atan with the same conversion, frame removal and
        /// count check as acos.
        /// </summary>
        public static object atan(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Atan(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Atan(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "atan");
                    return null;
            }
        }
        /// <summary>
        /// Takes exactly two arguments in PHP order, with y first and x second. Swapping the two
        /// peeks would swap the operands, so the peek positions must stay matched to the
        /// PhpMath.Atan2 parameters.
        /// </summary>
        public static object atan2(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // double PhpMath.Atan2(double y, double x)
                    {
                        // Position 1 is y: atan2(1, 2) reads y = 1 here and x = 2 on the next
                        // line, then calls PhpMath.Atan2(1, 2).
                        double y = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return PhpMath.Atan2(y, x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "atan2");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument cosine wrapper; the argument is converted to double before the frame is
        /// removed.
        /// </summary>
        public static object cos(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Cos(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Cos(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "cos");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument sine wrapper built the same way as cos, delegating to PhpMath.Sin.
        /// </summary>
        public static object sin(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Sin(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Sin(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "sin");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument tangent wrapper built the same way as cos, delegating to PhpMath.Tan.
        /// </summary>
        public static object tan(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Tan(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Tan(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "tan");
                    return null;
            }
        }
        /// <summary>
        /// The hyperbolic wrappers cosh, sinh and tanh, and their inverses further down, follow the
        /// one-argument pattern. Their parameter is named d, but it is handled exactly like x in
        /// the trigonometric wrappers.
        /// </summary>
        public static object cosh(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Cosh(double d)
                    {
                        // Conversion to double happens here, so PhpMath.Cosh only ever receives a
                        // double, whatever PHP type the caller passed.
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Cosh(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "cosh");
                    return null;
            }
        }
        public static object sinh(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Sinh(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Sinh(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "sinh");
                    return null;
            }
        }
        public static object tanh(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Tanh(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Tanh(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "tanh");
                    return null;
            }
        }
        /// <summary>
        /// An inverse hyperbolic cosine wrapper; any argument count other than one is reported and
        /// yields null.
        /// </summary>
        public static object acosh(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Acosh(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Acosh(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "acosh");
                    return null;
            }
        }
        /// <summary>
        /// An inverse hyperbolic sine wrapper with the single-argument layout shared by the math
        /// wrappers above.
        /// </summary>
        public static object asinh(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Asinh(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Asinh(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "asinh");
                    return null;
            }
        }
        /// <summary>
        /// An inverse hyperbolic tangent wrapper; the argument at position 1 is converted to double
        /// and passed to PhpMath.Atanh.
        /// </summary>
        public static object atanh(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Atanh(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Atanh(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "atanh");
                    return null;
            }
        }
        /// <summary>
        /// An exponential wrapper taking one argument converted to double and delegating to
        /// PhpMath.Exp.
        /// </summary>
        public static object exp(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Exp(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Exp(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "exp");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument wrapper delegating to PhpMath.ExpM1 after double conversion.
        /// </summary>
        public static object expm1(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.ExpM1(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.ExpM1(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "expm1");
                    return null;
            }
        }
        /// <summary>
        /// A base-10 logarithm wrapper with one double argument.
        /// </summary>
        public static object log10(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Log10(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Log10(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "log10");
                    return null;
            }
        }
        /// <summary>
        /// Chooses between two PhpMath.Log overloads by argument count. log(8) calls Log(8) with d
        /// = 8, while log(8, 2) reads d = 8 from position 1 and newbase = 2 from position 2 and
        /// calls Log(8, 2). Three or more arguments go to the default branch.
        /// </summary>
        public static object log(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Log(double d)
                    {
                        // In the one-argument form, only the value is read and no base is
                        // supplied; PhpMath.Log(double) is used unchanged.
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Log(d);
                    }
                case 2:
                    // double PhpMath.Log(double d, double newbase)
                    {
                        // The value comes from position 1 and the base from position 2; both
                        // operands become doubles before the frame is dropped.
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        double newbase = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        // The two-parameter overload is called with the base second, matching the
                        // order in which the arguments were peeked.
                        return PhpMath.Log(d, newbase);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "log");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument wrapper delegating to PhpMath.Log1P after double conversion.
        /// </summary>
        public static object log1p(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Log1P(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Log1P(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "log1p");
                    return null;
            }
        }
        /// <summary>
        /// Unlike the other math wrappers, pow does no conversion: both raw values go to
        /// PhpMath.Power(object, object). That method returns object, so the result type is
        /// whatever PhpMath.Power returns rather than a double forced here.
        /// </summary>
        public static object pow(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // object PhpMath.Power(object x, object y)
                    {
                        // x and y keep their original PHP types. For pow(2, 10), x = 2 comes from
                        // position 1 and y = 10 from position 2, both passed as they are.
                        object x = (stack.PeekValueUnchecked(1));
                        object y = (stack.PeekValueUnchecked(2));
                        stack.RemoveFrame();
                        // The object result is returned directly, with no boxing step as in the
                        // double wrappers.
                        return PhpMath.Power(x, y);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "pow");
                    return null;
            }
        }
        /// <summary>
        /// A square-root wrapper taking one argument converted to double.
        /// </summary>
        public static object sqrt(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Sqrt(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Sqrt(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "sqrt");
                    return null;
            }
        }
        /// <summary>
        /// Takes two sides, both converted to double. hypot(3, 4) reads side1 = 3 and side2 = 4 and
        /// calls PhpMath.Hypotenuse(3, 4).
        /// </summary>
        public static object hypot(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // double PhpMath.Hypotenuse(double side1, double side2)
                    {
                        // Both sides are read before RemoveFrame; reading position 2 after the
                        // frame was removed would no longer address this call's arguments.
                        double side1 = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        double side2 = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return PhpMath.Hypotenuse(side1, side2);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "hypot");
                    return null;
            }
        }
        /// <summary>
        /// A ceiling wrapper taking one argument converted to double, delegating to
        /// PhpMath.Ceiling.
        /// </summary>
        public static object ceil(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Ceiling(double d)
                    {
                        double d = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Ceiling(d);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "ceil");
                    return null;
            }
        }
        /// <summary>
        /// A floor wrapper taking one argument converted to double, delegating to PhpMath.Floor.
        /// </summary>
        public static object floor(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Floor(double x)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Floor(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "floor");
                    return null;
            }
        }
        /// <summary>
        /// With one argument, PhpMath.Round(double) is called. With two, the second argument is a
        /// precision converted to int, so round(3.14159, 2) passes x = 3.14159 and digits = 2.
        /// </summary>
        public static object round(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // double PhpMath.Round(double x)
                    {
                        // The single-argument form supplies no precision and uses the
                        // Round(double) overload.
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return PhpMath.Round(x);
                    }
                case 2:
                    // double PhpMath.Round(double x, int digits)
                    {
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        // The precision goes through ObjectToInteger rather than ObjectToDouble,
                        // so PhpMath.Round receives an int count of digits.
                        int digits = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return PhpMath.Round(x, digits);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "round");
                    return null;
            }
        }
        /// <summary>
        /// Like pow, abs forwards the raw argument to PhpMath.Abs(object). No double conversion is
        /// applied here, and the result type is whatever PhpMath.Abs returns.
        /// </summary>
        public static object abs(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // object PhpMath.Abs(object x)
                    {
                        // The argument keeps its PHP type; only PhpStack access and frame removal
                        // happen in this wrapper.
                        object x = (stack.PeekValueUnchecked(1));
                        stack.RemoveFrame();
                        return PhpMath.Abs(x);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "abs");
                    return null;
            }
        }
        /// <summary>
        /// A floating-point remainder over two doubles. fmod(10, 3) reads x = 10 as the dividend
        /// from position 1 and y = 3 as the divisor from position 2.
        /// </summary>
        public static object fmod(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // double PhpMath.Fmod(double x, double y)
                    {
                        // Both operands are converted with ObjectToDouble, so integer arguments
                        // reach PhpMath.Fmod as doubles.
                        double x = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(1)));
                        double y = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return PhpMath.Fmod(x, y);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "fmod");
                    return null;
            }
        }
        /// <summary>
        /// A variadic wrapper with no switch: every argument on the frame is copied, unconverted
        /// and in call order, into an object array. The array goes to PhpMath.Max after the frame
        /// is removed.
        /// </summary>
        public static object max(object/*!*/ self, PhpStack /*!*/ stack)
        {
            // object PhpMath.Max(object[] vals)
            {
                // Nothing is subtracted, so the array length equals ArgCount. max() with no
                // arguments builds an empty array and still calls PhpMath.Max.
                int number_of_variable_args = stack.ArgCount - 0;
                if (number_of_variable_args >= 0)
                {
                    // The array is sized once to the argument count, so each slot is filled
                    // exactly once by the loop.
                    object[] vals = new object[number_of_variable_args];
                    // Stack positions are 1-based while the array is 0-based, hence i + 1. For
                    // max(3, 7, 5): vals[0] = 3 from position 1, vals[1] = 7 and vals[2] = 5.
                    for (int i = 0; i < number_of_variable_args; ++i)
                    {
                        object arg = (stack.PeekValueUnchecked(i+1));
                        vals[i] = arg;
                    }
                    // vals holds its own references to the argument values, so discarding the
                    // frame here leaves the array intact for the call below.
                    stack.RemoveFrame();
                    // The whole array is passed as the single vals parameter, and its result is
                    // returned as object.
                    return PhpMath.Max(vals);
                }
                PhpException.InvalidArgumentCount(null, "max");
                return null;
            }
        }
        /// <summary>
        /// Mirrors max: it builds the same argument array from all positions but calls PhpMath.Min.
        /// </summary>
        public static object min(object/*!*/ self, PhpStack /*!*/ stack)
        {
            // object PhpMath.Min(object[] vals)
            {
                int number_of_variable_args = stack.ArgCount - 0;
                if (number_of_variable_args >= 0)
                {
                    object[] vals = new object[number_of_variable_args];
                    for (int i = 0; i < number_of_variable_args; ++i)
                    {
                        // Values are stored unconverted, so arguments of mixed PHP types reach
                        // PhpMath.Min side by side.
                        object arg = (stack.PeekValueUnchecked(i+1));
                        vals[i] = arg;
                    }
                    stack.RemoveFrame();
                    return PhpMath.Min(vals);
                }
                PhpException.InvalidArgumentCount(null, "min");
                return null;
            }
        }
        /// <summary>
        /// With no argument, the parameterless Misc.PhpInfo() is called. With one, the argument is
        /// converted to int and cast to PhpInfoSections to pick the overload that takes a section
        /// selector.
        /// </summary>
        public static object phpinfo(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // System.String Misc.PhpInfo()
                    {
                        stack.RemoveFrame();
                        return Misc.PhpInfo();
                    }
                case 1:
                    // System.String Misc.PhpInfo(PhpInfoSections what)
                    {
                        // The selector is read as an integer first because PHP passes it as a
                        // number, not as the enum type.
                        int what = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        // A C# enum cast accepts any int, so an integer that does not match a
                        // named PhpInfoSections member still reaches Misc.PhpInfo unchanged.
                        return Misc.PhpInfo((PhpInfoSections) what);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "phpinfo");
                    return null;
            }
        }
        /// <summary>
        /// Built like phpinfo: no argument calls Misc.PhpCredits(), and one argument is converted
        /// to int and cast to PhpCreditsSections.
        /// </summary>
        public static object phpcredits(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // System.String Misc.PhpCredits()
                    {
                        stack.RemoveFrame();
                        return Misc.PhpCredits();
                    }
                case 1:
                    // System.String Misc.PhpCredits(PhpCreditsSections flag)
                    {
                        // As in phpinfo, the integer is cast to the enum without a range check, so
                        // any int value is forwarded.
                        int flag = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Misc.PhpCredits((PhpCreditsSections) flag);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "phpcredits");
                    return null;
            }
        }
        /// <summary>
        /// The zero-argument form returns Misc.PhpVersion()'s string directly. The one-argument
        /// form asks about a named extension and returns object.
        /// </summary>
        public static object phpversion(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // System.String Misc.PhpVersion()
                    {
                        stack.RemoveFrame();
                        return Misc.PhpVersion();
                    }
                case 1:
                    // object Misc.PhpVersion(System.String extension)
                    {
                        // The extension name is converted with ObjectToString, so any PHP value is
                        // turned into text before the lookup.
                        string extension = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        // A null from Misc.PhpVersion(extension) becomes PHP false; any non-null
                        // result is returned as it is.
                        return (Misc.PhpVersion(extension)) ?? ((object) false);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "phpversion");
                    return null;
            }
        }
        /// <summary>
        /// All arguments are converted with ObjectToString. version_compare("1.0", "1.1", "&lt;")
        /// reads version1 = "1.0", version2 = "1.1" and cmp = "&lt;".
        /// </summary>
        public static object version_compare(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // int Misc.VersionCompare(System.String version1, System.String version2)
                    {
                        string version1 = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        string version2 = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        // The two-argument overload returns an int, which is boxed as the PHP
                        // result.
                        return Misc.VersionCompare(version1, version2);
                    }
                case 3:
                    // object Misc.VersionCompare(System.String version1, System.String version2, System.String cmp)
                    {
                        string version1 = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        string version2 = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(2)));
                        string cmp = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(3)));
                        stack.RemoveFrame();
                        // Supplying the comparison text selects the overload that returns object
                        // instead of int.
                        return Misc.VersionCompare(version1, version2, cmp);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "version_compare");
                    return null;
            }
        }
        /// <summary>
        /// Accepts only zero arguments; any argument at all is reported as a wrong count and yields
        /// null.
        /// </summary>
        public static object zend_version(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // System.String Misc.ZendVersion()
                    {
                        stack.RemoveFrame();
                        return Misc.ZendVersion();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "zend_version");
                    return null;
            }
        }
        /// <summary>
        /// Takes no arguments and returns the host name obtained from Misc.GetHostName.
        /// </summary>
        public static object gethostname(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // object Misc.GetHostName()
                    {
                        stack.RemoveFrame();
                        // A null host name becomes PHP false, so the caller never sees null on the
                        // zero-argument path.
                        return (Misc.GetHostName()) ?? ((object) false);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "gethostname");
                    return null;
            }
        }
        /// <summary>
        /// With no argument, the parameterless Misc.PhpUName overload is used. With one, the mode
        /// argument is converted to a string and passed on.
        /// </summary>
        public static object php_uname(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // System.String Misc.PhpUName()
                    {
                        stack.RemoveFrame();
                        return Misc.PhpUName();
                    }
                case 1:
                    // System.String Misc.PhpUName(System.String mode)
                    {
                        // The mode is read as text even if the caller passed another PHP type.
                        string mode = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Misc.PhpUName(mode);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "php_uname");
                    return null;
            }
        }
        /// <summary>
        /// Zero arguments call Misc.MemoryGetUsage(). One argument selects the overload taking a
        /// bool flag.
        /// </summary>
        public static object memory_get_usage(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // int Misc.MemoryGetUsage()
                    {
                        stack.RemoveFrame();
                        return Misc.MemoryGetUsage();
                    }
                case 1:
                    // int Misc.MemoryGetUsage(bool real_usage)
                    {
                        // The flag goes through ObjectToBoolean, so any PHP value is reduced to
                        // true or false before the call.
                        bool real_usage = (bool) Core.Convert.ObjectToBoolean((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Misc.MemoryGetUsage(real_usage);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "memory_get_usage");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper whose object result from Misc.PhpSapiName is returned without a
        /// null-to-false mapping.
        /// </summary>
        public static object php_sapi_name(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // object Misc.PhpSapiName()
                    {
                        stack.RemoveFrame();
                        return Misc.PhpSapiName();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "php_sapi_name");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning Misc.GetCurrentProcessId()'s value boxed as object.
        /// </summary>
        public static object getmypid(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    {
                        stack.RemoveFrame();
                        return Misc.GetCurrentProcessId();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "getmypid");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the int from Misc.GetLastModification boxed as object.
        /// </summary>
        public static object getlastmod(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // int Misc.GetLastModification()
                    {
                        stack.RemoveFrame();
                        return Misc.GetLastModification();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "getlastmod");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the string from Misc.GetCurrentUser.
        /// </summary>
        public static object get_current_user(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // System.String Misc.GetCurrentUser()
                    {
                        stack.RemoveFrame();
                        return Misc.GetCurrentUser();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "get_current_user");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning Misc.GetCurrentUserId()'s value boxed as object.
        /// </summary>
        public static object getmyuid(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    {
                        stack.RemoveFrame();
                        return Misc.GetCurrentUserId();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "getmyuid");
                    return null;
            }
        }
        /// <summary>
        /// Converts the seconds argument to int and maps a -1 result from Misc.sleep to PHP false.
        /// Any other int, such as 0, is returned boxed.
        /// </summary>
        public static object sleep(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // int Misc.sleep(int seconds)
                    {
                        int seconds = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        // The result is held in a local so it can be tested against -1 before it
                        // is returned.
                        int result = Misc.sleep(seconds);
                        // The (object) cast gives both arms of the conditional the type object.
                        // Without it the expression would not compile, since bool and int have no
                        // common type.
                        return (result == -1 ? (object) false : result);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "sleep");
                    return null;
            }
        }
        /// <summary>
        /// Misc.usleep returns nothing, so this wrapper returns null as the PHP result after the
        /// call. The microsecond count is converted to int first.
        /// </summary>
        public static object usleep(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // void Misc.usleep(int micro_seconds)
                    {
                        int micro_seconds = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        Misc.usleep(micro_seconds);
                        // This null is the normal result of a successful call, not the error
                        // signal used in the default branch.
                        return null;
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "usleep");
                    return null;
            }
        }
        /// <summary>
        /// Converts the extension name to a string and returns the bool from Misc.LoadExtension
        /// boxed as object.
        /// </summary>
        public static object dl(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // bool Misc.LoadExtension(System.String extension)
                    {
                        string extension = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Misc.LoadExtension(extension);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "dl");
                    return null;
            }
        }
        /// <summary>
        /// A one-argument check: the extension name is converted to a string and
        /// Misc.ExtensionLoaded's bool is returned.
        /// </summary>
        public static object extension_loaded(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // bool Misc.ExtensionLoaded(System.String extension)
                    {
                        string extension = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Misc.ExtensionLoaded(extension);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "extension_loaded");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the PhpArray built by Misc.GetLoadedExtensions.
        /// </summary>
        public static object get_loaded_extensions(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // PhpArray Misc.GetLoadedExtensions()
                    {
                        stack.RemoveFrame();
                        return Misc.GetLoadedExtensions();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "get_loaded_extensions");
                    return null;
            }
        }
        /// <summary>
        /// Converts the extension name to a string and returns the PhpArray from
        /// Misc.GetExtensionFunctions without changing it.
        /// </summary>
        public static object get_extension_funcs(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // PhpArray Misc.GetExtensionFunctions(System.String extension)
                    {
                        string extension = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Misc.GetExtensionFunctions(extension);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "get_extension_funcs");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the PhpArray from Misc.GetRequiredFiles.
        /// </summary>
        public static object get_required_files(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // PhpArray Misc.GetRequiredFiles()
                    {
                        stack.RemoveFrame();
                        return Misc.GetRequiredFiles();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "get_required_files");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the PhpArray from Misc.GetIncludedFiles.
        /// </summary>
        public static object get_included_files(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // PhpArray Misc.GetIncludedFiles()
                    {
                        stack.RemoveFrame();
                        return Misc.GetIncludedFiles();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "get_included_files");
                    return null;
            }
        }
        /// <summary>
        /// The filename is converted to a string before the lookup.
        /// </summary>
        public static object _mime_content_type(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // object Misc.GetMimeContentType(string filename)
                    {
                        string filename = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        // The object from Misc.GetMimeContentType is returned as is, with no
                        // null-to-false mapping, unlike gethostname.
                        return Misc.GetMimeContentType(filename);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "_mime_content_type");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the string from Misc.ZendLogoGuid.
        /// </summary>
        public static object zend_logo_guid(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // string Misc.ZendLogoGuid()
                    {
                        stack.RemoveFrame();
                        return Misc.ZendLogoGuid();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "zend_logo_guid");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the string from Misc.PhpLogoGuid.
        /// </summary>
        public static object php_logo_guid(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // string Misc.PhpLogoGuid()
                    {
                        stack.RemoveFrame();
                        return Misc.PhpLogoGuid();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "php_logo_guid");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the int from Misc.GetMyGid boxed as object.
        /// </summary>
        public static object getmygid(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // int Misc.GetMyGid()
                    {
                        stack.RemoveFrame();
                        return Misc.GetMyGid();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "getmygid");
                    return null;
            }
        }
        /// <summary>
        /// A zero-argument wrapper returning the int from Misc.GetMyINode boxed as object.
        /// </summary>
        public static object getmyinode(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 0:
                    // int Misc.GetMyINode()
                    {
                        stack.RemoveFrame();
                        return Misc.GetMyINode();
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "getmyinode");
                    return null;
            }
        }
        /// <summary>
        /// Accepts two to five arguments. The third and fourth are PHP by-reference outputs that
        /// receive the error number and message, and the fifth is a timeout. In every branch, a
        /// null result from Sockets.OpenPersistent becomes PHP false.
        /// </summary>
        public static object pfsockopen(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // object Sockets.OpenPersistent(string domainName, int port)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        // The host is read as a string and the port as an int; a null connection
                        // result is replaced by false.
                        return (Sockets.OpenPersistent(domainName, port)) ?? ((object) false);
                    }
                case 3:
                    // object Sockets.OpenPersistent(string domainName, int port, out int errno)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        // The reference for errno is fetched before RemoveFrame so it stays usable
                        // once the frame is gone. The library writes into the local scope_errno,
                        // which is copied into the reference after the call returns.
                        PhpReference scope_errno_ref = stack.PeekReferenceUnchecked(3);
                        stack.RemoveFrame();
                        int scope_errno;
                        // The result is kept in a local so the out value can be written back
                        // before the null-to-false mapping is returned.
                        object tmp_result = (Sockets.OpenPersistent(domainName, port, out scope_errno));
                        // The caller's variable is overwritten whenever the call returns, whether
                        // or not a connection was made.
                        scope_errno_ref.value = scope_errno;
                        return (tmp_result) ?? ((object) false);
                    }
                case 4:
                    // object Sockets.OpenPersistent(string domainName, int port, out int errno, out string errstr)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        PhpReference scope_errno_ref = stack.PeekReferenceUnchecked(3);
                        int scope_errno;
                        // Both references are peeked before the frame is removed; the locals
                        // scope_errno and scope_errstr collect the out values for copying.
                        PhpReference scope_errstr_ref = stack.PeekReferenceUnchecked(4);
                        stack.RemoveFrame();
                        string scope_errstr;
                        // The error number and message are passed as separate out parameters and
                        // copied into the two references below.
                        object tmp_result = (Sockets.OpenPersistent(domainName, port, out scope_errno, out scope_errstr));
                        scope_errno_ref.value = scope_errno;
                        scope_errstr_ref.value = scope_errstr;
                        return (tmp_result) ?? ((object) false);
                    }
                case 5:
                    // object Sockets.OpenPersistent(string domainName, int port, out int errno, out string errstr, double timeout)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        PhpReference scope_errno_ref = stack.PeekReferenceUnchecked(3);
                        int scope_errno;
                        PhpReference scope_errstr_ref = stack.PeekReferenceUnchecked(4);
                        // Position 5 is the timeout, converted to double. pfsockopen("host", 80,
                        // $no, $str, 2.5) passes domainName = "host", port = 80 and timeout = 2.5.
                        double timeout = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(5)));
                        stack.RemoveFrame();
                        string scope_errstr;
                        // The five-argument overload takes the timeout last, after both out
                        // parameters, matching the PHP argument order.
                        object tmp_result = (Sockets.OpenPersistent(domainName, port, out scope_errno, out scope_errstr, timeout));
                        scope_errno_ref.value = scope_errno;
                        scope_errstr_ref.value = scope_errstr;
                        return (tmp_result) ?? ((object) false);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "pfsockopen");
                    return null;
            }
        }
        /// <summary>
        /// Same layout as pfsockopen, plus a sixth argument for blocking mode, calling
        /// Sockets.Open. The PhpResource result is returned directly, so a null from Sockets.Open
        /// reaches PHP as null rather than false.
        /// </summary>
        public static object fsockopen(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // PhpResource Sockets.Open(string domainName, int port)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        // In the two-argument form, no error outputs are requested, so only the
                        // host and port reach Sockets.Open.
                        return Sockets.Open(domainName, port);
                    }
                case 3:
                    // PhpResource Sockets.Open(string domainName, int port, out int errno)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        // Position 3 is read as a reference, not as a value, so the error number
                        // lands in the caller's variable.
                        PhpReference errno_ref = stack.PeekReferenceUnchecked(3);
                        stack.RemoveFrame();
                        int errno;
                        // The result is typed PhpResource here and returned unchanged after the
                        // out value is copied.
                        PhpResource tmp_result = (Sockets.Open(domainName, port, out errno));
                        // The error number is written back after the call, overwriting the
                        // caller's variable whenever Sockets.Open returns.
                        errno_ref.value = errno;
                        return tmp_result;
                    }
                case 4:
                    // PhpResource Sockets.Open(string domainName, int port, out int errno, out string errstr)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        PhpReference errno_ref = stack.PeekReferenceUnchecked(3);
                        int errno;
                        // The errstr reference at position 4 is taken before RemoveFrame, like
                        // errno at position 3.
                        PhpReference errstr_ref = stack.PeekReferenceUnchecked(4);
                        stack.RemoveFrame();
                        string errstr;
                        PhpResource tmp_result = (Sockets.Open(domainName, port, out errno, out errstr));
                        errno_ref.value = errno;
                        errstr_ref.value = errstr;
                        return tmp_result;
                    }
                case 5:
                    // PhpResource Sockets.Open(string domainName, int port, out int errno, out string errstr, double timeout)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        PhpReference errno_ref = stack.PeekReferenceUnchecked(3);
                        int errno;
                        PhpReference errstr_ref = stack.PeekReferenceUnchecked(4);
                        // The timeout is converted to double; the error reference slots at
                        // positions 3 and 4 are skipped for value reads.
                        double timeout = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(5)));
                        stack.RemoveFrame();
                        string errstr;
                        PhpResource tmp_result = (Sockets.Open(domainName, port, out errno, out errstr, timeout));
                        errno_ref.value = errno;
                        errstr_ref.value = errstr;
                        return tmp_result;
                    }
                case 6:
                    // PhpResource Sockets.Open(string domainName, int port, out int errno, out string errstr, double timeout, bool blockingMode)
                    {
                        string domainName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        int port = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        PhpReference errno_ref = stack.PeekReferenceUnchecked(3);
                        int errno;
                        PhpReference errstr_ref = stack.PeekReferenceUnchecked(4);
                        double timeout = (double) Core.Convert.ObjectToDouble((stack.PeekValueUnchecked(5)));
                        // blockingMode comes from position 6 through ObjectToBoolean, and only
                        // this branch passes it to Sockets.Open.
                        bool blockingMode = (bool) Core.Convert.ObjectToBoolean((stack.PeekValueUnchecked(6)));
                        stack.RemoveFrame();
                        string errstr;
                        // Both out values are copied into their references after this call, as in
                        // the shorter branches.
                        PhpResource tmp_result = (Sockets.Open(domainName, port, out errno, out errstr, timeout, blockingMode));
                        errno_ref.value = errno;
                        errstr_ref.value = errstr;
                        return tmp_result;
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "fsockopen");
                    return null;
            }
        }
        /// <summary>
        /// Requires one argument that is either null or a PhpResource. A non-null value of another
        /// type is reported through PhpException.InvalidImplicitCast, and null is returned instead
        /// of calling Sockets.GetStatus.
        /// </summary>
        public static object socket_get_status(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // PhpArray Sockets.GetStatus(PhpResource socket)
                    {
                        object socket_arg = stack.PeekValueUnchecked(1);
                        PhpResource socket = socket_arg as PhpResource;
                        // The as-cast yields null both for a null argument and for a wrong type,
                        // so the original object is tested too. Only a non-null argument that
                        // failed the cast is rejected; a null argument reaches Sockets.GetStatus
                        // as a null socket.
                        if (socket_arg != null && socket == null)
                        {
                            // The report names the offending value, the expected type "resource"
                            // and the PHP function name.
                            PhpException.InvalidImplicitCast(socket_arg, "resource", "socket_get_status");
                            return null;
                        }
                        stack.RemoveFrame();
                        return Sockets.GetStatus(socket);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "socket_get_status");
                    return null;
            }
        }
        /// <summary>
        /// Uses the same resource check as socket_get_status, but on a type mismatch this wrapper
        /// returns false rather than null.
        /// </summary>
        public static object socket_set_blocking(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // bool Sockets.SetBlocking(PhpResource socket, int mode)
                    {
                        object socket_arg = stack.PeekValueUnchecked(1);
                        PhpResource socket = socket_arg as PhpResource;
                        if (socket_arg != null && socket == null)
                        {
                            // The report names the offending value, the expected type "resource"
                            // and this function's name.
                            PhpException.InvalidImplicitCast(socket_arg, "resource", "socket_set_blocking");
                            // false is returned as the PHP result, the same type as a normal bool
                            // from Sockets.SetBlocking.
                            return false;
                        }
                        // The mode is converted to int only after the socket check has passed.
                        int mode = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return Sockets.SetBlocking(socket, mode);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "socket_set_blocking");
                    return null;
            }
        }
        /// <summary>
        /// Takes two or three arguments, and each branch repeats the resource check, returning
        /// false on a mismatch. socket_set_timeout($s, 1, 500000) passes seconds = 1 and
        /// microseconds = 500000.
        /// </summary>
        public static object socket_set_timeout(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 2:
                    // bool Sockets.SetTimeout(PhpResource socket, int seconds)
                    {
                        // A null socket argument passes this check and is forwarded to
                        // Sockets.SetTimeout as null.
                        object socket_arg = stack.PeekValueUnchecked(1);
                        PhpResource socket = socket_arg as PhpResource;
                        if (socket_arg != null && socket == null)
                        {
                            PhpException.InvalidImplicitCast(socket_arg, "resource", "socket_set_timeout");
                            return false;
                        }
                        int seconds = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return Sockets.SetTimeout(socket, seconds);
                    }
                case 3:
                    // bool Sockets.SetTimeout(PhpResource socket, int seconds, int microseconds)
                    {
                        object socket_arg = stack.PeekValueUnchecked(1);
                        PhpResource socket = socket_arg as PhpResource;
                        if (socket_arg != null && socket == null)
                        {
                            PhpException.InvalidImplicitCast(socket_arg, "resource", "socket_set_timeout");
                            return false;
                        }
                        // seconds and microseconds are converted to int separately, so each keeps
                        // its own value rather than being combined here.
                        int seconds = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(2)));
                        int microseconds = (int) Core.Convert.ObjectToInteger((stack.PeekValueUnchecked(3)));
                        stack.RemoveFrame();
                        return Sockets.SetTimeout(socket, seconds, microseconds);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "socket_set_timeout");
                    return null;
            }
        }
        /// <summary>
        /// One argument calls the single-string Dns.CheckRecordRows overload. A second argument
        /// names the record type as a string.
        /// </summary>
        public static object checkdnsrr(object/*!*/ self, PhpStack /*!*/ stack)
        {
            switch (stack.ArgCount)
            {
                case 1:
                    // bool Dns.CheckRecordRows(string hostName)
                    {
                        string hostName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        stack.RemoveFrame();
                        return Dns.CheckRecordRows(hostName);
                    }
                case 2:
                    // bool Dns.CheckRecordRows(string hostName, string recordType)
                    {
                        string hostName = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(1)));
                        // The record type is converted with ObjectToString, so any PHP value is
                        // passed as text to the two-parameter overload.
                        string recordType = (string) Core.Convert.ObjectToString((stack.PeekValueUnchecked(2)));
                        stack.RemoveFrame();
                        return Dns.CheckRecordRows(hostName, recordType);
                    }
                default:
                    PhpException.InvalidArgumentCount(null, "checkdnsrr");
                    return null;
            }
        }
    }
}
