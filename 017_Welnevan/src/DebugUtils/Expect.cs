using System;

namespace Welnevan.DebugUtils
{
    /// <summary>
    /// Checks of preconditions and invariants; a failed check throws.
    /// </summary>
    public static class Expect
    {
        public static void ArgShouldNotBeNull(object arg, string argName)
        {
            if (arg == null)
                throw new ArgumentNullException(argName);
        }

        public static void ShouldNotBeNull(object value, string message)
        {
            if (value == null)
                throw new InvalidOperationException(message);
        }

        public static void ShouldBeTrue(bool condition, string message = "")
        {
            if (!condition)
                throw new InvalidOperationException(message);
        }
    }
}
