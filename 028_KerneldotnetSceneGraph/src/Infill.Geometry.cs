using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    public partial class Infill
    {
        public unsafe Infill(global::SceneGraph.Infill* pointer)
            : base((global::SceneGraph.Mesh*)pointer)
        {
        }

        /// <summary>
        /// The infill of the wireframe face, with its outline in the face's plane.
        /// </summary>
        public unsafe Infill(object face, List<vec2> polygon)
            : this(Module1.Infill_New())
        {
            mWireframeRef = face;
            Polygon = polygon;
        }

        public unsafe List<vec2> Polygon
        {
            set
            {
                vec2[] points = value.ToArray();
                fixed (vec2* p = points)
                {
                    Module1.Infill_SetPolygon((global::SceneGraph.Infill*)pointer, p, points.Length);
                }
            }
        }

        /// <summary>
        /// The symbol lines drawn on the infill, each with its line style.
        /// </summary>
        public unsafe void SetSymbolLines(List<List<vec2>> lines, List<int> styles)
        {
            global::SceneGraph.Infill* infill = (global::SceneGraph.Infill*)pointer;
            Module1.Infill_ClearSymbolLines(infill);
            for (int i = 0; i < lines.Count; i++)
            {
                vec2[] points = lines[i].ToArray();
                fixed (vec2* p = points)
                {
                    Module1.Infill_AddSymbolLine(infill, p, points.Length, styles[i]);
                }
            }
        }
    }
}
