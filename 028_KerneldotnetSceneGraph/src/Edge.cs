using System;
using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// An edge of a 3D framework: its cross section extruded along its length, cut at both ends.
    /// </summary>
    public class Edge : Mesh
    {
        public unsafe Edge(global::SceneGraph.Mesh* pointer)
            : base(pointer)
        {
        }

        /// <summary>
        /// The edge of the wireframe edge: the cross section outlines placed by the matrix and
        /// extruded over the length, cut by the planes (point, normal) at its start and end unless
        /// the edge runs through there.
        /// </summary>
        public unsafe Edge(object edge, List<List<vec2>> crossSection, mat4 matrix, float length,
            List<Tuple<vec3, vec3>> startCutPlanes, List<Tuple<vec3, vec3>> endCutPlanes,
            bool isStartRunningThrough, bool isEndRunningThrough)
            : this(Module1.Edge_New(matrix, length, isStartRunningThrough, isEndRunningThrough))
        {
            mWireframeRef = edge;
            global::SceneGraph.Mesh* native = (global::SceneGraph.Mesh*)ToPointer();
            foreach (List<vec2> outline in crossSection)
            {
                vec2[] points = outline.ToArray();
                fixed (vec2* p = points)
                {
                    Module1.Edge_AddCrossSection(native, p, points.Length);
                }
            }
            foreach (Tuple<vec3, vec3> plane in startCutPlanes)
            {
                Module1.Edge_AddCutPlane(native, true, plane.Item1, plane.Item2);
            }
            foreach (Tuple<vec3, vec3> plane in endCutPlanes)
            {
                Module1.Edge_AddCutPlane(native, false, plane.Item1, plane.Item2);
            }
        }

        /// <summary>
        /// Draws the edge plain, without its cross section.
        /// </summary>
        public unsafe void Basic(bool basic)
        {
            Module1.Edge_SetBasic((global::SceneGraph.Mesh*)ToPointer(), basic);
        }

        /// <summary>
        /// Shows the edge's direction.
        /// </summary>
        public unsafe void DisplayDir(bool display)
        {
            Module1.Edge_SetDisplayDir((global::SceneGraph.Mesh*)ToPointer(), display);
        }

        /// <summary>
        /// The middle of the edge in the scene.
        /// </summary>
        public unsafe vec3 Center()
        {
            return Module1.Edge_Center((global::SceneGraph.Mesh*)ToPointer());
        }
    }
}
