using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    public unsafe partial class Pyramid
    {
        /// <summary>
        /// A pyramid over the base outline, of the given height.
        /// </summary>
        public Pyramid(List<vec2> baseOutline, int height)
            : this(NewPyramid(baseOutline, height))
        {
        }

        /// <summary>
        /// A pyramid over the base outline, of the given height (rounded to whole units).
        /// </summary>
        public Pyramid(List<vec2> baseOutline, float height)
            : this(baseOutline, (int)System.Math.Round(height))
        {
        }

        private static global::SceneGraph.Pyramid* NewPyramid(List<vec2> baseOutline, int height)
        {
            vec2[] points = baseOutline.ToArray();
            fixed (vec2* p = points)
            {
                return Module1.Pyramid_New(p, points.Length, height);
            }
        }
    }
}
