namespace Presentation.StaticConstruction.Utilities
{
    /// <summary>
    /// The names of the sections of a wind load settings string ("NAME:value" sections joined by
    /// '$') that hold the construction's sizes.
    /// </summary>
    public static class WindLoadResultSections
    {
        public const string WIDTH = "WIDTH";
        public const string HEIGHT = "HEIGHT";
        public const string DEPTH = "DEPTH";
        public const string ALTITUDE = "ALTITUDE";
    }
}
