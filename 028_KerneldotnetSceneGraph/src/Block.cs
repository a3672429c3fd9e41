using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A building block of the scene: its faces, each an outline in its own plane placed by its
    /// matrix.
    /// </summary>
    public class Block : Mesh
    {
        public unsafe Block(object block, List<List<vec2>> faces, List<mat4> transforms)
            : base(Module1.Block_New())
        {
            mWireframeRef = block;
            for (int i = 0; i < faces.Count; i++)
            {
                vec2[] points = faces[i].ToArray();
                fixed (vec2* p = points)
                {
                    Module1.Block_AddFace((global::SceneGraph.Mesh*)ToPointer(), p, points.Length, transforms[i]);
                }
            }
        }
    }
}
