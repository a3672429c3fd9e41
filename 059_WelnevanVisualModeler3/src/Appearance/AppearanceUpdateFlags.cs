namespace Welnevan.VisualModeler3.Appearance
{
    /// <summary>
    /// The modifier priority of a material reference, which modifies nothing itself.
    /// </summary>
    public static class AppearanceUpdateFlags
    {
        public const int None = 0;
    }
}
