using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A chain of dimensions through the points, drawn at the offset level along the direction:
    /// one dimension between each two following points.
    /// </summary>
    public class DimensionList : GraphElement
    {
        public DimensionList(vec3 direction, int offsetLevel, List<vec3> points)
        {
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Children.Add(new Dimension(null, points[i], points[i + 1], direction, offsetLevel));
            }
        }
    }
}
