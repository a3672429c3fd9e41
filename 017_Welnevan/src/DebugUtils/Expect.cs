/*
 * Guards that throw when a value is null or a condition is false, with a stock message used when
 * no message is given.
 */
using System;

namespace Welnevan.DebugUtils
{
    /// <summary>
    /// Checks of what the code expects at a point; a failed one throws.
    /// </summary>
    public static class Expect
    {
        /// <summary>
        /// This is an extension method, so argument.ArgShouldNotBeNull(nameof(argument)) also works
        /// on a null reference, because calling an extension method on null does not throw by
        /// itself.
        /// </summary>
        public static void ArgShouldNotBeNull(this object argument, string name)
        {
            if (argument == null)
                throw new ArgumentNullException(name);
        }

        public static void ShouldNotBeNull(object value, string message = "")
        {
            if (value == null)
                throw new InvalidOperationException(string.IsNullOrEmpty(message) ? "Value should not be null." : message);
        }

        public static void ShouldBeTrue(bool condition, string message = "")
        {
            if (!condition)
                throw new InvalidOperationException(string.IsNullOrEmpty(message) ? "Expectation failed." : message);
        }
    }
}
