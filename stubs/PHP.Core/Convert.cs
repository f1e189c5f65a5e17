// Stands in for PHP.Core.Convert of the PHP runtime: PHP's conversion of a script value to an integer.
namespace PHP.Core {
    public static class Convert {
        /// <summary>
        /// Converts as PHP's (int) cast does: null is 0, false/true are 0/1, a double is truncated toward zero
        /// (0 when it is not finite or does not fit), a string gives its leading integer digits after optional
        /// white space and sign (0 when there are none), an array is 0 when empty and 1 otherwise, any other
        /// object is 1. Values beyond the range of int saturate.
        /// </summary>
        public static int ObjectToInteger(object obj) {
            if (obj == null)
                return 0;
            if (obj is int)
                return (int)obj;
            if (obj is bool)
                return (bool)obj ? 1 : 0;
            if (obj is long)
                return Saturate((long)obj);
            if (obj is double) {
                double d = (double)obj;
                return d > int.MinValue - 1.0 && d < int.MaxValue + 1.0 ? (int)d : 0;
            }
            string s = obj as string;
            if (s != null)
                return StringToInteger(s);
            PhpArray array = obj as PhpArray;
            if (array != null)
                return array.Count == 0 ? 0 : 1;
            return 1;
        }

        static int StringToInteger(string s) {
            int i = 0;
            while (i < s.Length && (s[i] == ' ' || s[i] == '\t' || s[i] == '\n' || s[i] == '\r' || s[i] == '\v' || s[i] == '\f'))
                i++;
            bool negative = false;
            if (i < s.Length && (s[i] == '-' || s[i] == '+'))
                negative = s[i++] == '-';
            long result = 0;
            for (; i < s.Length && s[i] >= '0' && s[i] <= '9'; i++) {
                if (result <= int.MaxValue)
                    result = result * 10 + (s[i] - '0');
            }
            return Saturate(negative ? -result : result);
        }

        static int Saturate(long value) {
            return value > int.MaxValue ? int.MaxValue : value < int.MinValue ? int.MinValue : (int)value;
        }
    }
}
