namespace Welnevan.Math
{
    /// <summary>
    /// Constants the geometry code reads under this name.
    /// </summary>
    public static class IntrinsicMath
    {
        public const double PI = System.Math.PI;
    }
}
