/*
 * Abstract view of a 3D model used for documentation: callers toggle transparency and ground
 * display and read the model's edges, covering planes, gap size and bounding box.
 */
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;

namespace RenviRen.Common.Documentation
{
    public abstract class DocumentationContext
    {
        public abstract void DisableTransparency();
        public abstract void EnableTransparency();
        public abstract void ShowGround();
        public abstract void HideGround();
        public abstract IEnumerable<LineSegment3> GetEdges();
        public abstract IEnumerable<CoveringPlane> GetCoveringPlanes();
        public abstract double GetGapSize();
        public abstract AABB3 GetModelBBox();
    }
}
