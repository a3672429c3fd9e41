/*
 * Builds the scene object for a wireframe face. The face outline and its holes are flattened into
 * 2D with the face's inverse transform and clipped together. The result is rebuilt as one Face
 * primitive whose outline is the largest clipped polygon, then placed back in 3D with the face
 * transform. Hidden faces get alpha 0 and visible ones 0.35, and the selection color is chosen by
 * the same hidden flag. With showNormal set, a prism built from a shrunken copy of the outline is
 * added as a debug marker.
 */
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace Presentation.Winforms.Framework.Tools
{
    public class FaceObject : VisualObjectX<MatrixTransform3D>
    {
        /// <summary>
        /// Multiplier for the selection colors; at 1 it leaves them unchanged.
        /// </summary>
        private const int magicConstant = 1;
        private readonly WireframeFace _face;
        private readonly bool _showNormal;

        /// <summary>
        /// Virtual and read from the constructor, so an override runs before a derived class's
        /// constructor body and must not rely on fields that body sets.
        /// </summary>
        protected virtual Vect3F SpecularColor
        {
            get
            {
                return new Vect3F(1f, 1f, 1f);
            }
        }

        protected virtual float SpecularPower
        {
            get
            {
                return 2f;
            }
        }

        public FaceObject(WireframeFace face, bool showNormal = false) : base(false)
        {
            _face = face;
            _showNormal = showNormal;
            var material = Materials.Default;
            material.DiffuseColor = new Vect3(.7098039215686275, .8784313725490196, .8941176470588236);
            material.SpecularColor = this.SpecularColor;
            material.SpecularPower = this.SpecularPower;
            material.EmissiveColor = new Vect3(0, 0, 0);
            material.Alpha = _face.IsHidden ? 0.0f : 0.35f;
            // CreatePrimitives reads _face and _showNormal, so both are assigned before this call.
            this.CreatePrimitives(material);

            var sel_material = Materials.Default;
            sel_material.DiffuseColor = _face.IsHidden ? new Vect3(.7843137254901961, .7843137254901961, .0) * magicConstant : new Vect3(.5490196078431373, 0.0, .00392156862745098) * magicConstant;
            sel_material.Alpha = 0.5f;
            SelectedMaterial = sel_material;
        }

        private void CreatePrimitives(IVisualMaterial material)
        {
            var im = _face.InverseTransform;
            var poly = _face.GetPolygon2D(im);
            var holes = _face.Holes.Select(hole => hole.GetPolygon2D(im)).ToList();

            // cliped must hold at least one polygon, because cliped[0] is read next.
            var cliped = SimplePolygon2.ClipPoly(poly, holes);

            //in cliped max area is outline in cliped other holes
            var outlineIndex = 0;
            var maxArea = cliped[0].Area;
            // The strict comparison keeps the earlier polygon when two areas tie.
            for (int i = 1; i < cliped.Count; i++)
            {
                var area = cliped[i].Area;
                if (area > maxArea)
                {
                    outlineIndex = i;
                    maxArea = area;
                }
            }

            // The chosen outline is removed from the list so that the remaining entries become the
            // holes.
            poly = cliped[outlineIndex];
            cliped.RemoveAt(outlineIndex);

            var verts = new Vect2[poly.Vertices.Count];
            for (int i = 0; i < poly.Vertices.Count; i++)
            {
                verts[i] = poly.Vertices[i];
            }

            var outline = new Loop(verts, SmoothingTechniques.Rude);

            var loops = new Loop[cliped.Count];
            for (int j = 0; j < cliped.Count; j++)
            {
                var verts2 = new Vect2[cliped[j].Vertices.Count];
                for (int i = 0; i < cliped[j].Vertices.Count; i++)
                {
                    verts2[i] = cliped[j].Vertices[i];
                }
                var loop2 = new Loop(verts2, SmoothingTechniques.Rude);
                loops[j] = loop2;
            }

            var shape = new ProfileShape(outline, loops);

            var mainPart = new Face(new FaceParameters(shape, true), material);

            Add(mainPart);

            if (_showNormal)
            {
                var debugMaterial = new VisualMaterial
                                        {
                                            DiffuseColor = new Vect3(0, 0, 1)
                                        };
                
                // The polygon is taken from the face again, and each vertex is pulled toward the
                // face center to 1/19 of its distance. For example, vertex (20,0) with center
                // (1,0) becomes (19,0)/19 + (1,0) = (2,0).
                var poly_ = _face.GetPolygon2D(_face.InverseTransform);

                var center = Vect3.Transform(_face.Center, _face.InverseTransform).XY;
                for (int i = 0; i < poly_.Vertices.Count; i++)
                {
                    poly_.Vertices[i] = (poly_.Vertices[i] - center) / 19 + center;
                }

                // The shrunken outline is extruded with height 300 so it stands out as a marker.
                var debugOutline = new Prism(new ProfileShape(new Loop(poly_, false)), 300, new IVisualMaterial[] { debugMaterial });

                Add(debugOutline);
            }

            // Set last, after all primitives are added; it maps the flattened 2D geometry back
            // onto the face's position in 3D.
            Transform.Value = _face.Transform;
        }
    }
}
