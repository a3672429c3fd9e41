/*
 * Draws the slab faces that belong to each covering plane of an unfolding onto a new layer. For
 * every plane, GetSlabFacesToDrawFor filters the balustrading slab faces. Each kept face is
 * flattened to 2D, moved by the plane's unfolding transform, shifted down by 450, and drawn as a
 * filled shape whose contour is made of line segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.ParametricBlocks.Balustrading;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
   public static class SlabVisualizer
   {
      public static void DrawSlab(CPMultiselection.Unfolding unfolding, VisualDrawingDatabase drawing, VisualGraphicsResource rsc)
      {
         var layerGuid = drawing.CreateEmptyLayer();
         // Every shape goes on the one new layer with color id 1.
         var colorId = 1;

         foreach (var cp in unfolding.CoveringPlanes)
         {
            var transf = unfolding.GetTransform(cp);

            // draw the slab faces
            foreach(var face in GetSlabFacesToDrawFor(cp))
            {
               int zIndex;
               var poly2d = face.GetPolygon2DLeftBottomOrigin(out zIndex);
               // The unfolding transform is applied first and the fixed downward shift second.
               poly2d.Transform(ref transf);

               var lowerTransfToMiddle = Matrix3x3.CreateTranslation(new Vect2(0, -450));
               poly2d.Transform(ref lowerTransfToMiddle);

               var faceShape = drawing.Factory.GetVisualShape(layerGuid, colorId, null, Matrix3x3.Identity, rsc);
               faceShape.Filled = true;
               faceShape.ShowContour = true;
               var contour = new List<VisualCurve>();
               // Each vertex is joined to the next one; no segment from the last vertex back to
               // the first is added here.
               for (int i = 0; i < poly2d.Vertices.Count - 1; i++)
               {
                  var line = drawing.Factory.GetVisualLine(layerGuid, colorId, faceShape, Matrix3x3.Identity, rsc, poly2d.Vertices[i], poly2d.Vertices[i + 1]);
                  contour.Add(line);
               }
               faceShape.SetMainContour(contour);
               drawing.AddElement(faceShape);
            }
         }
      }

      // get all the slab faces realted to the cp. Remove the irrelated faces.
      static IEnumerable<WireframeFace> GetSlabFacesToDrawFor(CoveringPlane cp)
      {
         // Faces are filtered in place on a copy. Each RemoveAt is followed by i-- so the face
         // that moves into slot i is not skipped.
         var allSlabFaces = new List<WireframeFace>(cp.Group.GetContainerBalustradingWireframeObject().SlabBodyGroup.AllFaces);
         for (int i = 0; i < allSlabFaces.Count; i++)
         {
            var curSlabFace = allSlabFaces[i];
            // remove faces with different normal to cp
            if (!curSlabFace.Normal.ApproximateEquals(cp.Normal))
            {
               allSlabFaces.RemoveAt(i);
               i--;
               continue;
            }

            var cpVertex = cp.Faces.First().Verts.First().Coords;

            var otherSlabVertex = curSlabFace.Verts.First().Coords;
            // Looks for a slab vertex that differs from the plane's reference vertex; if every
            // vertex coincides with it, the first vertex is kept.
            foreach (var curV in curSlabFace.Verts)
            {
               if (!curV.Coords.ApproximateEquals(ref cpVertex))
               {
                  otherSlabVertex = curV.Coords;
                  break;
               }
            }

            // remove faces that are not on the cp plane
            var distCpToSlabSquared = Vect3.Dot(otherSlabVertex - cpVertex, cp.Normal);
            // The value is the dot product of the offset with the plane normal. Its absolute value
            // is tested, so faces within 300 on either side of the plane are kept.
            if (Math.Abs(distCpToSlabSquared) > 300)
            {
               allSlabFaces.RemoveAt(i);
               i--;
               continue;
            }

            // remove slab face below cp
            var slabBB = curSlabFace.BoundingBox;
            var slabFaceMinZ = slabBB.Min.z;
            // A face is dropped as soon as any vertex of the plane lies below the face's lowest z.
            var isAnotherCPOverSlab = cp.Faces.Any(f => f.Verts.Any(v => v.Coords.z < slabFaceMinZ));
            if (isAnotherCPOverSlab)
            {
               allSlabFaces.RemoveAt(i);
               i--;
               continue;
            }

            // remove slab face not close (1000mm) to cp
            var cpBBox = new AABB3(cp.Faces.Select(f => f.BoundingBox.Min));
            var dzSlabToCPTop = cpBBox.Min.z - slabFaceMinZ;
            // Example: a plane whose lowest face minimum is at z 2800 and a slab face with minimum
            // z 1500 give 1300, so the face is dropped.
            if (dzSlabToCPTop > 1000)
            {
               allSlabFaces.RemoveAt(i);
               i--;
               continue;
            }

            // remove slab face not related to cp
            var cp_Z = Vect3.Cross(Vect3.UnitZ, cp.Normal);
            var invertedTransfToCP = Matrix4x4.Invert(Matrix4x4.CreateTransform(cp_Z, Vect3.UnitZ, cp.Normal, cp.Faces.First().Verts.First().Coords));
            var cpBB = new AABB2(cp.Faces.SelectMany(f => f.Verts).Select(vx => Vect3.Transform(vx.Coords, invertedTransfToCP).XY));
            // True only when every vertex lies outside the plane's horizontal extent.
            var areAllSlabVerticesOutsideOfAABB = curSlabFace.Verts.All(vx =>
            {
               var transformed = Vect3.Transform(vx.Coords, invertedTransfToCP).XY;
               return transformed.x < cpBB.Min.x || transformed.x > cpBB.Max.x;
            });
            if (areAllSlabVerticesOutsideOfAABB)
            {
               allSlabFaces.RemoveAt(i);
               i--;
            }
         }
         return allSlabFaces;
      }
   }
}
