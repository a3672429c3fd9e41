/*
 * Extension helpers for the grid manager. They classify covering planes, store and read a
 * classification in a grid polygon's Data under "Classification", and find the first
 * ProxyVertexResource in a resource collection.
 */
namespace RenviRen.Tools.GridManager
{
    using System.Linq;
    using Welnevan.GridManager;
    using Welnevan.Wireframe;
    using RenviRen.Tools.GridManager.ResourcePreservation;

    public static class RenviRenGridManagerUtils
    {
        public static CPClassification GetClassificaiton(this CoveringPlane cp)
        {
            // Ground is checked first, so a plane lying on ground is Ground whatever its
            // orientation.
            if (cp.LiesOnGround) return CPClassification.Ground;
            return cp.IsVertical ? CPClassification.Vertical : CPClassification.Horizontal;
        }

        public static CPClassification GetClassifiaction(this GridPolygon gp)
        {
            var storedValue = gp.Data["Classification"];
            // A null stored value gives Unknown. Otherwise the value is cast back to
            // CPClassification.
            return storedValue != null ? (CPClassification)storedValue : CPClassification.Unknown;
        }

        public static void SetClassification(this GridPolygon gp, CPClassification classification)
        {
            gp.Data["Classification"] = classification;
        }

        internal static ProxyVertexResource TryGetPVR(this WireframeResourceCollection wrc)
        {
            // Returns the first ProxyVertexResource, or null when none is present.
            return wrc.FirstOrDefault(r => r is ProxyVertexResource) as ProxyVertexResource;
        }
    }
}
