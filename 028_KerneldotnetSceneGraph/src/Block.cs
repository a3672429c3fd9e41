using System.Collections.Generic;
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A building block drawn as its faces: each face outline (in the face's plane) placed by its
    /// transformation. WireframeRef is the block.
    /// </summary>
    public class Block : GraphElement
    {
        public unsafe Block(object block, List<List<vec2>> faces, List<mat4> transformations)
            : base(Module1.Block_New())
        {
            mWireframeRef = block;
            for (int i = 0; i < faces.Count; i++)
            {
                vec2[] outline = faces[i].ToArray();
                fixed (vec2* points = outline)
                {
                    Module1.Block_AddFace((global::SceneGraph.GraphElement*)ToPointer(), points, outline.Length, transformations[i]);
                }
            }
        }
    }
}
