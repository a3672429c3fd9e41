/*
 * Draws a wireframe edge as a triangular prism from its start vertex to its end vertex.
 * CreateObject builds a triangle profile sized by the shared static Thickness and extrudes it by
 * the edge length. It places the prism with a matrix whose third axis follows the edge and whose
 * origin is the start vertex. The colour depends on whether the edge's group is a WireframeObject,
 * and a separate selection material is set. The nested Factory makes one view per WireframeEdge.
 */
using System;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.Utils;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Welnevan.MathF.Extrusion;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math;

namespace Welnevan.CustomGeometry
{
    public class WireframeEdgeView : WireframeModelView
    {
        /// <summary>
        /// This is static, so a change affects every edge view built afterwards. Existing prisms
        /// are not rebuilt.
        /// </summary>
        public static double Thickness = 30;

        WireframeEdge _edge { get { return (WireframeEdge)ProjectElement; } }

        private const int _magicConstant = 5;

        public WireframeEdgeView(WireframeEdge pEdge) : base(pEdge) {}

        #region CreateObject
        /// <summary>
        /// Creates a triangular prism along the edge,
        /// sets the transform and the materials.
        /// </summary>
        protected override VisualObjectX<MatrixTransform3D> CreateObject()
        {
            ProfileShape profileShape;
            var p = new Vect2[3];
            // The triangle is Thickness wide and Thickness tall, centred on the origin. With 30
            // the corners are (-15,-15), (15,-15) and apex (0,15).
            p[0] = new Vect2(-Thickness * 0.5, -Thickness * 0.5);
            p[1] = new Vect2(Thickness * 0.5, -Thickness * 0.5);
            p[2] = new Vect2(0, Thickness * 0.5);

            profileShape = new ProfileShape(new Loop(p, SmoothingTechniques.Rude));

            float l;
            // The length is taken before normalizing, because the prism must span the full edge.
            var zAr = _edge.EndVertex.Coords-_edge.StartVertex.Coords;
            l=(float)zAr.Length;
            zAr.Normalize();

            Vect3 yAr;
            Vect3 xAr;
            
            var axis1Proposal = new Vect3(0, 1, 0);
            // Crossing with a vector parallel to the edge would give zero. So when the edge runs
            // approximately along +Y or -Y, +Z is used as the helper axis instead.
            if (!ApproximateComparer.LegacyEpsilonApx.Equals(zAr, axis1Proposal) && !ApproximateComparer.LegacyEpsilonApx.IsZero(zAr + axis1Proposal))
                yAr = Vect3.Normalize(Vect3.Cross(zAr, axis1Proposal));
            else
            {
                axis1Proposal = new Vect3(0, 0, 1);
                yAr = Vect3.Normalize(Vect3.Cross(zAr, axis1Proposal));
            }
            // Crossing the two perpendicular unit axes completes a right-angled frame around the
            // edge direction.
            xAr = Vect3.Normalize(Vect3.Cross(yAr, zAr));

            // The first three rows hold the frame axes and the last row holds the start vertex.
            // This puts the profile's origin at the start vertex, with its third axis along the
            // edge.
            var m = new Matrix4x4(
                yAr.x, yAr.y, yAr.z, 0,
                xAr.x, xAr.y, xAr.z, 0, 
                zAr.x, zAr.y, zAr.z, 0,
                _edge.StartVertex.Coords.x, _edge.StartVertex.Coords.y, _edge.StartVertex.Coords.z, 1);

            var mat = Materials.Default;
            var lod = _edge.Group;
            if(lod is WireframeObject)
            {
                // Edges of a WireframeObject get a blue scaled by 5, giving a blue channel of
                // 140/255*5 ≈ 2.75.
                mat.DiffuseColor = (Vect3F)(new Vect3(0, 0, 140.0 / 255.0) * _magicConstant);
            }
            else
                mat.DiffuseColor=Vect3F.Zero;

            var prim = new Prism(profileShape, l, new IVisualMaterial[] { mat });

            var wfEdge = new VisualObjectX<MatrixTransform3D>(false);
            wfEdge.Add(prim);
            wfEdge.Transform.Value = m;

            var selectedMat = Materials.Default;
            // The selection colour is (140/255, 0, 1/255), scaled by the same factor of 5.
            selectedMat.DiffuseColor = (Vect3F)(new Vect3(140.0 / 255.0, 0.0, 1.0 / 255.0) * _magicConstant); ;

            wfEdge.SelectedMaterial = selectedMat;

            wfEdge.ParticipatesInEdgeDetection = false;
            
            return wfEdge;
        }
        #endregion CreateObject

        public class Factory : IViewFactory
        {
            #region IViewFactory Members

            public ProjectElementView CreateView(ProjectElement element)
            {
               // The cast throws if the element is not a WireframeEdge.
               return new WireframeEdgeView((WireframeEdge)element);
            }

            #endregion
        }
    }
}
