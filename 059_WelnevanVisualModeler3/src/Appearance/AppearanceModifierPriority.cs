namespace Welnevan.VisualModeler3.Appearance
{
    /// <summary>
    /// Priorities of appearance modifiers; lower ones are applied first.
    /// </summary>
    public static class AppearanceModifierPriority
    {
        public const int Lowest = 0;
    }
}
