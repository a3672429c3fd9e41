/*
 * Draws balustrade slab faces for every covering plane of an unfolding as filled, outlined shapes
 * on one new layer with colour 1. For each plane, GetSlabFacesToDrawFor picks the slab faces that
 * sit in and near that plane. Each chosen face is flattened to a 2D polygon, moved by the plane's
 * unfolding transform and then by a fixed vertical shift, and outlined with lines. Face selection
 * applies four geometric filters in order, each dropping a face as soon as it fails.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks.Balustrading;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Tools.GridManager.CPMultiselection;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace RenviRen.Tools.GridManager {
    public static class SlabVisualizer {
        public static void DrawSlab(Unfolding unfolding, VisualDrawingDatabase drawing, VisualGraphicsResource rsc) {
            Guid layer = drawing.CreateEmptyLayer();
            int colour = 1;

            foreach (CoveringPlane cp in unfolding.CoveringPlanes) {
                var transf = unfolding.GetTransform(cp);
                foreach (var slabFace in GetSlabFacesToDrawFor(cp)) {
                    int widh;
                    SimplePolygon2 slabPoly = slabFace.GetPolygon2DLeftBottomOrigin(out widh);
                    slabPoly.Transform(ref transf);
                    // Applied after the unfolding transform, so the shift of −450 in y is in
                    // drawing coordinates.
                    Matrix3x3 woodenFrameOffset = Matrix3x3.CreateTranslation(new Vect2(0, -450.0));
                    slabPoly.Transform(ref woodenFrameOffset);
                    VisualShape shape = drawing.Factory.GetVisualShape(layer, colour, null, Matrix3x3.Identity, rsc);
                    shape.Filled = true;
                    shape.ShowContour = true;
                    List<VisualCurve> contour = new List<VisualCurve>();
                    // Lines join consecutive vertices only, so n vertices give n − 1 lines for the
                    // contour.
                    for (int i = 0; i < slabPoly.Vertices.Count - 1; i++) {
                        VisualLine line = drawing.Factory.GetVisualLine(layer, colour, shape, Matrix3x3.Identity, rsc, slabPoly.Vertices[i], slabPoly.Vertices[i + 1]);
                        contour.Add(line);
                    }
                    shape.SetMainContour(contour);
                    drawing.AddElement(shape);
                }

            }
        }

        /// <summary>
        /// Filters a copy of the slab group's faces in place. After each RemoveAt, i is decremented
        /// so the next face, now at the same index, is still checked.
        /// </summary>
        private static IEnumerable<WireframeFace> GetSlabFacesToDrawFor(CoveringPlane cp) {
            BalustradingSlabBodyGroup slabGroup = cp.Group.GetContainerBalustradingWireframeObject().SlabBodyGroup;
            List<WireframeFace> faces = new List<WireframeFace>(slabGroup.AllFaces);
            for (int i = 0; i < faces.Count; i++) {
                var face = faces[i];
                // Filter out faces which are not parallel to the cp normal
                if (!face.Normal.ApproximateEquals(cp.Normal)) {
                    faces.RemoveAt(i);
                    i--;
                    continue;
                }
                // Filter out faces which do not lie within the plane 
                Vect3 v1 = cp.Faces.First().Verts.First().Coords;
                // Picks a face vertex that differs from the plane's reference vertex, falling back
                // to the first face vertex. The offset along cp.Normal decides the distance test:
                // for example, an offset of (0, 0, 350) with a normal of (0, 0, 1) gives 350 >
                // 300, so the face is dropped.
                Vect3 v2 = face.Verts.First().Coords;
                foreach (var v in face.Verts) {
                    if (!v.Coords.ApproximateEquals(ref v1)) {
                        v2 = v.Coords;
                        break;
                    }
                }
                if (Math.Abs(Vect3.Dot(v2 - v1, cp.Normal)) > 300.0) {
                    faces.RemoveAt(i);
                    i--;
                    continue;
                }
                // Filter out faces which are too low or too high off the cp
                AABB3 bb = face.BoundingBox;
                double slabFaceMinZ = bb.Min.z;
                // Drops a face if any vertex of the covering plane lies below the face's lowest z.
                if (cp.Faces.Any(f => f.Verts.Any(v => v.Coords.z < slabFaceMinZ))) {
                    faces.RemoveAt(i);
                    i--;
                    continue;
                }
                AABB3 cpBB = new AABB3(cp.Faces.Select(f => f.BoundingBox.Min));
                // Gap from the face's lowest z up to the plane's lowest corner: a plane minimum of
                // 1200 and a face minimum of 100 give 1100 > 1000, so the face is dropped.
                double slabFaceMaxZOffset = cpBB.Min.z - slabFaceMinZ;
                if (slabFaceMaxZOffset > 1000.0) {
                    faces.RemoveAt(i);
                    i--;
                    continue;
                }

                // Filter out faces which reach beyond the horizontal extent of the cp
                Vect3 xAxis = Vect3.Cross(Vect3.UnitZ, cp.Normal);
                var transf = Matrix4x4.CreateTransform(xAxis, Vect3.UnitZ, cp.Normal, (cp.Faces.First().Verts.First().Coords));
                var inversedTransf = Matrix4x4.Invert(transf);
                AABB2 cpBB2 = new AABB2(cp.Faces.SelectMany(f => f.Verts).Select(vx => Vect3.Transform(vx.Coords, inversedTransf).XY));
                if (face.Verts.Any(vx => {
                    var x = Vect3.Transform(vx.Coords, inversedTransf).XY.x;
                    return x < cpBB2.Min.x || x > cpBB2.Max.x;
                })) {
                    faces.RemoveAt(i);
                    i--;
                    continue;
                }
            }
            return faces;
        }

    }
}
