/*
 * Holds one planar cross-section of a tube: an outer contour and its holes as position, normal and
 * texture arrays with smoothing flags, plus the profile's plane normal. The constructor lifts a 2D
 * shape into the z = 0 plane with reversed vertex order and radial normals. Callers then move it
 * with Transform, may slide it onto a cutting plane with ProjectToPlane, and may replace the
 * normals with the plane normal or flip the orientation with Reverse. Radial normals come from
 * neighbouring positions, so they match only the positions they were computed from.
 */
using System;

using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives
{
	internal class TubeProfile
	{
		/// <summary>
		/// Plane normal of the profile: starts as +Z, follows Transform, is negated by Reverse and
		/// orients every radial normal.
		/// </summary>
		public Vect3F Normal;
		public VertexPNT[] Contour;
		public bool[] ContourSmoothing;
		public VertexPNT[][] Holes;
		public bool[][] HolesSmoothing;

		#region Static helper methods
		static void GetPolygonVerticesAndSmoothing (Loop p, bool isContour, out VertexPNT[] vertices, out bool[] smoothing)
		{
			Vect2[] vects = p.Vertices;
			vertices = new VertexPNT[vects.Length];
			smoothing = new bool[vertices.Length];
			// Walks the loop backwards: with 4 points, source 3 lands at 0 and source 0 at 3, and
			// each smoothing flag moves with its point. Texture coordinates equal the 2D
			// positions.
			for (int i = vects.Length-1; i >= 0; i--) {
				int j = vects.Length-1 - i;
				vertices[j] = new VertexPNT(new Vect3F((Vect2F) vects[i],0),Vect3F.Zero,(Vect2F) vects[i]);
				smoothing[j] = p.SmoothMask[i];
			}
			Vect3F normal = Vect3F.UnitZ;
			SetRadial(vertices,isContour,ref normal);
		}
		#endregion

		public TubeProfile (ProfileShape profileData)
		{
			this.Normal = Vect3F.UnitZ;
			GetPolygonVerticesAndSmoothing(profileData.Contour,true,out Contour,out ContourSmoothing);
			Loop[] profileHoles = profileData.Holes;
			Holes = new VertexPNT[profileHoles.Length][];
			HolesSmoothing = new bool[profileHoles.Length][];
			for (int i = 0; i < profileHoles.Length; i++) {
				GetPolygonVerticesAndSmoothing(profileHoles[i],false,out Holes[i],out HolesSmoothing[i]);
			}
		}

		public void Transform (ref Matrix4F transformation)
		{
			this.Normal = Matrix4F.TransformNormalVector(this.Normal,ref transformation);
			for (int i = 0; i < Contour.Length; i++)
				TransformVertexPNT(ref Contour[i],ref transformation);
			for (int i = 0; i < Holes.Length; i++) {
				VertexPNT[] hole = Holes[i];
				for (int j = 0; j < hole.Length; j++)
					TransformVertexPNT(ref hole[j],ref transformation);
			}
		}

		static void TransformVertexPNT (ref VertexPNT vertex, ref Matrix4F transformation)
		{
			// Transforms the tip point position + normal and subtracts the transformed position,
			// so any translation in the matrix cancels before renormalizing.
			Vect3F n = Matrix4F.HomogeneTransform(vertex.Normal+vertex.Position,ref transformation);
			vertex.Position = Matrix4F.HomogeneTransform(vertex.Position,ref transformation);
			n -= vertex.Position;
			n.Normalize();
			vertex.Normal = n;
		}

		public void ProjectToPlane (PlaneF plane, RayF ray, bool normal)
		{
			// With normal false, the radial normals come from the shape before projection and are
			// not recomputed afterwards.
			if (!normal) {
				SetRadial();
			}
			Vect3F temp1, temp2;
			float dn = Vect3F.Dot(ref plane.Normal,ref ray.Direction);
			for (int i = 0; i < Contour.Length; i++) {
				temp1 = Contour[i].Position;
				// Moves p along direction d by t = (n·p + D)/(n·d): for plane z = 0 and d =
				// (0,0,1), the point (1,2,5) gets t = 5 and lands at (1,2,0).
				temp2 = temp1 - (Vect3F.Dot(ref plane.Normal,ref temp1)+plane.D)/dn*ray.Direction;
				Contour[i].Position = temp2;
			}
			for (int i = 0; i < Holes.Length; i++) {
				for (int j = 0; j < Holes[i].Length; j++) {
					temp1 = Holes[i][j].Position;
					temp2 = temp1 - (Vect3F.Dot(ref plane.Normal,ref temp1)+plane.D)/dn*ray.Direction;
					Holes[i][j].Position = temp2;
				}
			}
			if (normal) {
				SetRadial();
			}
		}

		void SetRadial ()
		{
			SetRadial(Contour,true,ref Normal);
			for (int i = 0; i < Holes.Length; i++) {
				SetRadial(Holes[i],false,ref Normal);
			}
		}

		static void SetRadial (VertexPNT[] array, bool isContour, ref Vect3F profileNormal)
		{
			for (int i = 0; i < array.Length; i++) {
				int t0 = (i == 0? array.Length-1 : i-1);
				int t1 = (i == array.Length-1? 0 : i+1);
				Vect3F locNormal = Vect3F.Cross(array[t0].Position-array[i].Position,array[t1].Position-array[i].Position).Normalized;
				// Collinear neighbours give a zero cross product, which normalizes to NaN. For the
				// contour the normal then lies in the plane: around (1,0) with neighbours (0,0)
				// and (2,0) and normal +Z, it becomes (0,1,0).
				if (isContour && Double.IsNaN(locNormal.x)) {
					array[i].Normal = Vect3F.Cross(array[t0].Position-array[i].Position,profileNormal).Normalized;
				}
				else {
					// Half-sum of the two edge vectors; its sign depends on whether the corner's
					// local normal is acute to the profile normal, so the direction follows the
					// turn of the corner.
					Vect3F bisector = ((array[t1].Position-array[i].Position)+(array[t0].Position-array[i].Position))/2;
					bisector.Normalize();
					if (Vect3F.AcuteAngle(ref profileNormal,ref locNormal))
						array[i].Normal = bisector;
					else array[i].Normal = -bisector;
				}
			}
		}

		public void AutoNormal ()
		{
			// Gives every vertex the same plane normal, discarding the radial normals.
			SetNormal(this.Normal);
		}

		internal void SetNormal (Vect3F normal)
		{
			for (int i = 0; i < Contour.Length; i++) {
				Contour[i].Normal = normal;
			}
			for (int i = 0; i < Holes.Length; i++) {
				for (int j = 0; j < Holes[i].Length; j++) {
					Holes[i][j].Normal = normal;
				}
			}
		}

		public void Reverse ()
		{
			this.Normal = -Normal;
			TubeManager.Reverse(Contour,ContourSmoothing);
			for (int i = 0; i < Holes.Length; i++) {
				TubeManager.Reverse(Holes[i],HolesSmoothing[i]);
			}
		}
	}
}
