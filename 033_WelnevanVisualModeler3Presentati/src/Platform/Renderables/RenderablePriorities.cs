/*
 * Maps each renderable type to a fixed rank used when sorting renderables, from 1 for meshes
 * through 9 for labels; any type not listed throws.
 */
using System;
using Welnevan.VisualModeler3.Presentation.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    public static class RenderablePriorities
    {
        public static int GetPriority(RenderableType type)
        {
            switch (type)
            {
                case RenderableType.Mesh: return 1;
                case RenderableType.Shape: return 2;
                case RenderableType.Polyline3D: return 3;
                case RenderableType.Line3D: return 4;
                case RenderableType.Line2D: return 5;
                case RenderableType.OverlayShape: return 6;
                case RenderableType.Dimension: return 7;
                case RenderableType.Workplane: return 8;
                case RenderableType.Label: return 9;
                // Reached by any RenderableType value without a rank, so a new type needs an entry
                // here before it can be sorted.
                default: throw new ArgumentOutOfRangeException("type", type, "Invalid renderable type found when attempting to sort renderables.");
            }
        }
    }
}
