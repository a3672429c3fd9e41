using System;
using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// Cross sections for the prisms the scene builds its structure symbols from.
    /// </summary>
    public static class StructureHelper
    {
        /// <summary>
        /// A circle of the radius as a polygon of the given number of corners, counter-clockwise
        /// from (radius, 0).
        /// </summary>
        public static List<vec2> CreateCirclePrismBase(int segments, float radius)
        {
            List<vec2> points = new List<vec2>(segments);
            for (int i = 0; i < segments; i++)
            {
                double angle = 2.0 * Math.PI * i / segments;
                points.Add(new vec2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle))));
            }
            return points;
        }
    }
}
