/*
 * Draws a wireframe face as a flat, semi-transparent polygon with holes. The outer boundary and
 * every hole are mapped into the face's 2D plane with its inverse transform, then clipped. The
 * largest resulting polygon becomes the outline and the others become holes, and the face
 * transform places the result back in 3D. Material and SelectedMaterial are virtual, and the
 * colour fields are protected, so subclasses can change the look. The nested Factory makes one
 * view per WireframeFace.
 */
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.Wireframe;

namespace Welnevan.CustomGeometry
{
    public class WireframeFaceView : WireframeModelView
    {
        #region Constructor & Properties

        protected WireframeFace Face { get { return (WireframeFace)ProjectElement; } }

        public WireframeFaceView(WireframeFace pFace)
            : base(pFace)
        {}

        protected double _magicConstant   = 1 ;
        /// <summary>
        /// The RGB values 181, 224, 228 on a 0–255 scale are divided by 255 into the 0–1 range.
        /// </summary>
        protected Vect3F _color = (Vect3F)(new Vect3(181, 224, 228) / 255.0);
        protected float _alpha = 0.35f;

        protected virtual VisualMaterial SelectedMaterial
        {
            get
            {
                VisualMaterial mat = Materials.Default;
                // Hidden faces select as yellow (200,200,0) and others as (140,0,1), each over 255
                // and times _magicConstant. That factor is 1 here.
                mat.DiffuseColor = (Vect3F)(Face.IsHidden ? new Vect3(200, 200, 0) / 255.0 * _magicConstant: new Vect3(140, 0, 1) / 255.0 * _magicConstant);
                mat.Alpha = 0.5f;
                return mat;
            }
        }

        protected virtual VisualMaterial Material
        {
            get
            {
                VisualMaterial mat = Materials.Default;
                mat.DiffuseColor = _color;
                mat.SpecularColor = (Vect3F)new Vect3(1, 1, 1);
                mat.SpecularPower = 2.0f;
                mat.EmissiveColor = (Vect3F)new Vect3(0.0, 0.0, 0.0);
                // Hidden faces get alpha 0, so they stay in the scene but cannot be seen.
                mat.Alpha = Face.IsHidden ? 0.0f : _alpha;
                return mat;
            }
        }

        #endregion Constructor & Properties

        protected override VisualObjectX<MatrixTransform3D> CreateObject()
        {
            // Material and SelectedMaterial are read on each call. They therefore reflect
            // Face.IsHidden at the time the object is created.
            VisualObjectX<MatrixTransform3D> wfFace = CreateFaceObjectImpl(Material);
            wfFace.SelectedMaterial = SelectedMaterial;
            wfFace.ParticipatesInEdgeDetection = false;
            return wfFace;
        }

        private VisualObjectX<MatrixTransform3D> CreateFaceObjectImpl(VisualMaterial material)
        {
            var wfFace = new VisualObjectX<MatrixTransform3D>(false);
            // Mapping through the inverse transform flattens the face into its own plane, so the
            // polygon code can work in 2D.
            var it = Face.InverseTransform;

            SimplePolygon2 outer = Face.GetPolygon2D(it);
            var inners = new List<SimplePolygon2>();
            foreach (var hole in Face.Holes)
            {
                inners.Add(hole.GetPolygon2D(it));
            }

            // If ClipPoly returns an empty list, polys[0] throws ArgumentOutOfRangeException.
            List<SimplePolygon2> polys = SimplePolygon2.ClipPoly(outer, inners);
            // A linear scan records the index of the largest Area, and ties keep the earlier
            // index. For example, areas 4, 9, 9 select index 1.
            int maxArea = 0;
            double mv = polys[0].Area;
            for (int i = 1; i < polys.Count; ++i)
            {
                double area = polys[i].Area;
                if (area > mv)
                {
                    maxArea = i;
                    mv = area;
                }
            }

            outer = polys[maxArea];
            // Removing the chosen outline leaves only hole polygons in polys.
            polys.RemoveAt(maxArea);

            Vect2[] v = new Vect2[outer.Vertices.Count];
            for (int i = 0; i < outer.Vertices.Count; ++i)
            {
                v[i] = outer.Vertices[i];
            }

            Loop loop = new Loop(v , SmoothingTechniques.Rude );
            // The holes array has one entry for each remaining clipped polygon, and may have none.
            Loop[] holes = new Loop[polys.Count];

            for (int i = 0; i < polys.Count; ++i)
            {
                var inn_v = new Vect2[polys[i].Vertices.Count];
                for (int j = 0; j < polys[i].Vertices.Count; ++j)
                {
                    inn_v[j] = polys[i].Vertices[j];
                }

                var inner = new Loop(inn_v, SmoothingTechniques.Rude);
                holes[i] = inner;
            }

            var sh = new ProfileShape(loop, holes);
            var des = new FaceParameters(sh, true);
            
            var face= new Face(des , material);
            wfFace.Add(face);

            // The face transform maps the 2D-built geometry back to where the face lies in 3D.
            wfFace.Transform.Value = Face.Transform;

            return wfFace;
        }

        public class Factory : IViewFactory
        {
            #region IViewFactory Members

            public ProjectElementView CreateView(ProjectElement element)
            {
                // The cast throws if the element is not a WireframeFace.
                return new WireframeFaceView((WireframeFace)element);
            }

            #endregion
        }
    }
}
