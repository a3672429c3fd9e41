namespace Welnevan.MathF
{
    /// <summary>
    /// Float angle constants.
    /// </summary>
    public static class MathHelper
    {
        public const float PiOver2 = MathX.PI_OVER_2;
    }
}
