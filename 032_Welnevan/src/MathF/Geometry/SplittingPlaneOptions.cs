namespace Welnevan.MathF.Geometry
{
   public enum SplittingPlaneOptions
   {
      Column1,
      Column2,
      Column3,
      Random,
      Random2
   }
}
