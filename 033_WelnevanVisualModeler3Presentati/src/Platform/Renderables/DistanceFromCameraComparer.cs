/*
 * Sorts renderables so that between two billboards the one farther from the camera comes first.
 * When either item is not a billboard, or the distances are equal, it falls back to type priority.
 */
using System.Collections.Generic;
using Welnevan.VisualModeler3.Presentation.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal class DistanceFromCameraComparer : IComparer<RenderableItem>
  {
    public int Compare(RenderableItem x, RenderableItem y)
    {
      if (x is BillboardItem xSprite)
      {
        if (y is BillboardItem ySprite)
        {
          int result = xSprite.DistanceFromCamera.CompareTo(ySprite.DistanceFromCamera);
          // The result is negated so larger distances sort first: distances 5 and 2 give CompareTo
          // 1, which is returned as -1.
          if (result != 0)
            return -result;
        }
      }

      return x.CompareTo(y);
    }
  }
}
