using System;

namespace Welnevan.Utils
{
    /// <summary>
    /// Name/value conversion of an enum type.
    /// </summary>
    public static class EnumHelper<TEnum> where TEnum : struct
    {
        public static string ToString(TEnum value)
        {
            return value.ToString();
        }

        public static bool TryParse(string text, out TEnum value)
        {
            return Enum.TryParse(text, out value);
        }

        /// <summary>
        /// With fallThruToDefault an unknown text gives default(TEnum) instead of an exception.
        /// </summary>
        public static TEnum Parse(string text, bool ignoreCase, bool fallThruToDefault)
        {
            TEnum value;
            if (Enum.TryParse(text, ignoreCase, out value))
                return value;
            if (fallThruToDefault)
                return default(TEnum);
            throw new ArgumentException(string.Format("'{0}' is not a value of {1}.", text, typeof(TEnum).Name));
        }
    }
}
