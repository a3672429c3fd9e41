/*
 * Classifies covering planes and grid polygons as ground, roof or wall. A grid polygon keeps its
 * classification in its Data store under the key "Classification", which SetClassification writes
 * and GetClassifiaction reads back. TryGetPVR picks the proxy vertex resource out of a resource
 * collection.
 */
using Welnevan.Wireframe;
using Welnevan.GridManager;
using Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation;
using System.Linq;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
   public static class RenviRenGridManagerUtils
   {
      public static CPClassification GetClassificaiton(this CoveringPlane cp)
      {
         // Order matters: Ground is tested first, so a plane on the ground is Ground whatever its
         // orientation. Only non-vertical planes become Roof; the rest are Wall.
         if (cp.LiesOnGround)
         {
            return CPClassification.Ground;
         }
         else if (!cp.IsVertical)
         {
            return CPClassification.Roof;
         }
         else
         {
            return CPClassification.Wall;
         }
      }

      public static CPClassification GetClassifiaction(this GridPolygon gp)
      {
         var val = gp.Data["Classification"];
         if (val == null)
         {
            return CPClassification.Undefined;
         }
         else
         {
            // The cast works only for values written by SetClassification.
            return (CPClassification)val;
         }
      }

      public static void SetClassification(this GridPolygon gp, CPClassification classification)
      {
         gp.Data["Classification"] = classification;
      }

      internal static ProxyVertexResource TryGetPVR(this WireframeResourceCollection wrc)
      {
         // Returns the first match when there are several, and null when there is none.
         return wrc.FirstOrDefault(r => r is ProxyVertexResource) as ProxyVertexResource;
      }
   }
}
