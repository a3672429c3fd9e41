/*
 * Lists ways to pick a splitting plane, with alias names sharing the column values.
 */
namespace Welnevan.MathF.Geometry
{
   public enum SplittingPlaneOptions
   {
      Column1,
      Column2,
      Column3,
      Random,
      Random2,
      // Split across box axis 0, 1 or 2 (the orientation's first, second or third column), as the
      // bounding-volume trees name it.
      ShortestCloserTo0 = Column1,
      /// <summary>
      /// The aliases reuse 0 to 2, so a switch cannot have case labels for both a column and its
      /// alias, and ToString may print either name.
      /// </summary>
      ShortestCloserTo1 = Column2,
      ShortestCloserTo2 = Column3
   }
}
