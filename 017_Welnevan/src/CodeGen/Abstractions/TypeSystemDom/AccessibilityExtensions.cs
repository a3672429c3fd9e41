/*
 * HasAll needs every bit of flags set, while HasAny needs at least one; with empty flags, HasAll
 * is true and HasAny is false.
 */
namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    public static class AccessibilityExtensions
    {
        public static bool HasAll(this TsdAccessibility accessibility, TsdAccessibility flags)
        {
            return (accessibility & flags) == flags;
        }

        public static bool HasAny(this TsdAccessibility accessibility, TsdAccessibility flags)
        {
            return (accessibility & flags) != 0;
        }
    }
}
