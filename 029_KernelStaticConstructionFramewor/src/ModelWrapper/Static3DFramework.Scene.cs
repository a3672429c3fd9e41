/*
 * Rebuilds the scene group from the wireframe. Through its Data dictionary, under a fixed key,
 * each wireframe edge and face is linked to the scene element that draws it.
 */
using System.Collections.Generic;
using GlmSharp;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using SceneEdge = Kernel.dotnet.SceneGraph.Edge;
using SceneInfill = Kernel.dotnet.SceneGraph.Infill;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class Static3DFramework
    {
        private const string SceneEdgeKey = "SceneEdge";
        private const string InfillKey = "Infill";

        /// <summary>
        /// Draws the wireframe anew into the wireframe scene group: an edge mesh for every edge and
        /// an infill for every face, each referring to its wireframe element; the grid is fitted to
        /// the drawing.
        /// </summary>
        public void Update()
        {
            List<GraphElement> children = _wireframeModelSceneGroup.Children;
            foreach (GraphElement child in children)
            {
                // Postrender runs on every old child before the list is cleared, so none is
                // dropped without it.
                child.Postrender();
            }
            children.Clear();
            foreach (WireframeEdge edge in _wireframe.Edges)
            {
                SceneEdge sceneEdge = new SceneEdge(edge, GetEdgeCrossSection(edge), GetEdgeMatrix(edge), GetEdgeLength(edge),
                    GetEdgeStartCutPlaneList(edge), GetEdgeEndCutPlaneList(edge), false, false);
                sceneEdge.SetMaterial(_matEdge);
                // Storing the scene edge under SceneEdgeKey lets code that holds the wireframe
                // edge reach its drawn mesh; a rebuild overwrites the earlier entry.
                edge.Data[SceneEdgeKey] = sceneEdge;
                children.Add(sceneEdge);
            }
            foreach (WireframeFace face in _wireframe.Faces)
            {
                SceneInfill infill = new SceneInfill(face, GetFaceVertexCoordinates(face));
                infill.SetMaterial(_matInfill);
                Matrix4x4 m = face.Transform;
                // Each of the sixteen double elements is narrowed to float and passed in the order
                // m11 to m44.
                infill.Transform = new mat4((float)m.m11, (float)m.m12, (float)m.m13, (float)m.m14,
                    (float)m.m21, (float)m.m22, (float)m.m23, (float)m.m24,
                    (float)m.m31, (float)m.m32, (float)m.m33, (float)m.m34,
                    (float)m.m41, (float)m.m42, (float)m.m43, (float)m.m44);
                face.Data[InfillKey] = infill;
                children.Add(infill);
            }
            // The grid is updated last, once the group holds all the new children.
            _grid.Update(_wireframeModelSceneGroup);
        }
    }
}
