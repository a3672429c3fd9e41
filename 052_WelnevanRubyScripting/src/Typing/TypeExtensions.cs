/*
 * Tells whether a CLR type is one of the eight built-in integer types, signed or unsigned, or a
 * numeric type, which adds double, float and decimal to those.
 */
using System;

namespace Welnevan.RubyScripting.Typing
{
    /// <summary>
    /// Which CLR types the primitive script types take as numbers.
    /// </summary>
    public static class TypeExtensions
    {
        public static bool IsIntegerType(this Type type)
        {
            // Nullable forms such as int? fail these exact type comparisons.
            return type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(sbyte)
                || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort) || type == typeof(byte);
        }

        public static bool IsNumericType(this Type type)
        {
            return type.IsIntegerType() || type == typeof(double) || type == typeof(float) || type == typeof(decimal);
        }
    }
}
