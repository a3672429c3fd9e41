/*
 * Single-precision versions of the intersection records, built on Vect3F, Vect2F and PlaneF: a
 * segment, a point and a three-vertex triangle, each tied to a target triangle index with integer
 * topology values. Segment and point constructors accept spatial vertices, projected ones or both,
 * zero the part left out, and record the choice in StoredVertices. Project methods derive 2D
 * coordinates by dropping an axis. Unproject methods compute 3D vertices from those 2D coordinates
 * with a PlaneF, writing into the fields in place.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;


namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
	public struct IntersectionLineF
	{
		public int TargetTriangleIdx;
		public Vect3F Vertex1;
		public Vect3F Vertex2;
		public Vect2F ProjVertex1;
		public Vect2F ProjVertex2;
		public int TopologyInfo1;
		public int TopologyInfo2;

		/// <summary>
		/// Only the constructors set this flag; a later ProjectXZ or UnprojectXZ fills the missing
		/// form, but the flag keeps its constructor value.
		/// </summary>
		public StoredVertexKind StoredVertices;
		public TriangleIntersectionKind IntersectionKind;

		public IntersectionLineF(
			TriangleIntersectionKind intersectionKind,
			int targetTriIdx,
			ref Vect3F vertex1,
			ref Vect3F vertex2,
			int topologyInfo1,
			int topologyInfo2)
		{
			this.IntersectionKind = intersectionKind;
			this.TargetTriangleIdx = targetTriIdx;
			this.Vertex1 = vertex1;
			this.Vertex2 = vertex2;
			this.TopologyInfo1 = topologyInfo1;
			this.TopologyInfo2 = topologyInfo2;
			this.StoredVertices = StoredVertexKind.Spatial;
			this.ProjVertex1 = Vect2F.Zero;
			this.ProjVertex2 = Vect2F.Zero;
		}

		public IntersectionLineF(
			TriangleIntersectionKind intersectionKind,
			int targetTriIdx,
			Vect2F projVertex1,
			Vect2F projVertex2,
			int topologyInfo1,
			int topologyInfo2)
		{
			this.IntersectionKind = intersectionKind;
			this.TargetTriangleIdx = targetTriIdx;
			this.ProjVertex1 = projVertex1;
			this.ProjVertex2 = projVertex2;
			this.TopologyInfo1 = topologyInfo1;
			this.TopologyInfo2 = topologyInfo2;
			this.StoredVertices = StoredVertexKind.Projected;
			this.Vertex1 = Vect3F.Zero;
			this.Vertex2 = Vect3F.Zero;
		}

		public IntersectionLineF(
			TriangleIntersectionKind intersectionKind,
			int targetTriIdx,
			ref Vect3F vertex1,
			ref Vect3F vertex2,
			Vect2F projVertex1,
			Vect2F projVertex2,
			int topologyInfo1,
			int topologyInfo2)
		{
			this.IntersectionKind = intersectionKind;
			this.TargetTriangleIdx = targetTriIdx;
			this.ProjVertex1 = projVertex1;
			this.ProjVertex2 = projVertex2;
			this.Vertex1 = vertex1;
			this.Vertex2 = vertex2;
			this.TopologyInfo1 = topologyInfo1;
			this.TopologyInfo2 = topologyInfo2;
			this.StoredVertices = StoredVertexKind.Both;
		}

		/// <summary>
		/// The format shows Vertex1 and Vertex2 but not the projections, so for a Projected line
		/// both vertices appear as zero.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[tri: {0}, line: {1} -> {2}, i1: {3}, i2: {4}]",
				new object[]{this.TargetTriangleIdx,
							 this.Vertex1, this.Vertex2,
							 this.TopologyInfo1, this.TopologyInfo2});
		}

		/// <summary>
		/// Both endpoints are recomputed through the plane from their projections, replacing
		/// whatever Vertex1 and Vertex2 held.
		/// </summary>
		internal void UnprojectYZ(ref PlaneF plane)
		{
			plane.UnprojectYZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectYZ(this.ProjVertex2, ref this.Vertex2);
		}

		internal void ProjectYZ()
		{
			this.ProjVertex1 = this.Vertex1.YZ;
			this.ProjVertex2 = this.Vertex2.YZ;
		}

		internal void UnprojectXZ(ref PlaneF plane)
		{
			plane.UnprojectXZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXZ(this.ProjVertex2, ref this.Vertex2);
		}

		/// <summary>
		/// Keeps x and z, so (4, 5, 6) yields (4, 6). These methods change the struct, so they take
		/// effect on a variable or an array element, not on a copy.
		/// </summary>
		internal void ProjectXZ()
		{
			this.ProjVertex1 = this.Vertex1.XZ;
			this.ProjVertex2 = this.Vertex2.XZ;
		}

		internal void UnprojectXY(ref PlaneF plane)
		{
			plane.UnprojectXY(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXY(this.ProjVertex2, ref this.Vertex2);
		}

		internal void ProjectXY()
		{
			this.ProjVertex1 = this.Vertex1.XY;
			this.ProjVertex2 = this.Vertex2.XY;
		}
	}

	/// <summary>
	/// This point record has no intersection kind and no projection helpers, so ProjPosition comes
	/// from the constructor or a direct field write.
	/// </summary>
	public struct IntersectionPointF
	{
		public int TargetTriangleIdx;
		public Vect3F Position;
		public Vect2F ProjPosition;
		public int TopologyInfo;

		public StoredVertexKind StoredVertices;

		public IntersectionPointF(
			int targetTriIdx,
			ref Vect3F point,
			Vect2F projPoint,
			int topologyInfo)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Position = point;
			this.ProjPosition = projPoint;
			this.TopologyInfo = topologyInfo;
			this.StoredVertices = StoredVertexKind.Both;
		}

		public IntersectionPointF(
			int targetTriIdx,
			ref Vect3F point,
			int topologyInfo)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Position = point;
			this.ProjPosition = Vect2F.Zero;
			this.TopologyInfo = topologyInfo;
			this.StoredVertices = StoredVertexKind.Spatial;
		}

		/// <summary>
		/// In this projected-only form, Position stays zero until something writes it.
		/// </summary>
		public IntersectionPointF(
			int targetTriIdx,
			Vect2F projPoint,
			int topologyInfo)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Position = Vect3F.Zero;
			this.ProjPosition = projPoint;
			this.TopologyInfo = topologyInfo;
			this.StoredVertices = StoredVertexKind.Projected;
		}

		/// <summary>
		/// Prints Position, not ProjPosition, so a point built from a projection alone shows as
		/// zero.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[tri: {0}, point: {1}, i: {2}]",
								 this.TargetTriangleIdx, this.Position, this.TopologyInfo);
		}
	}

	/// <summary>
	/// This float triangle has no StoredVertices flag; its constructor takes all three spatial
	/// vertices and all three projections together.
	/// </summary>
	public struct InnerTriangleF
	{
		public int TargetTriangleIdx;
		public Vect3F Vertex0;
		public Vect3F Vertex1;
		public Vect3F Vertex2;
		public Vect2F ProjVertex0;
		public Vect2F ProjVertex1;
		public Vect2F ProjVertex2;
		public int TopologyInfo0;
		public int TopologyInfo1;
		public int TopologyInfo2;

		public InnerTriangleF(
			int targetTriIdx,
			ref Vect3F p0,
			ref Vect3F p1,
			ref Vect3F p2,
			Vect2F projP0,
			Vect2F projP1,
			Vect2F projP2,
			int ti0,
			int ti1,
			int ti2)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Vertex0 = p0;
			this.Vertex1 = p1;
			this.Vertex2 = p2;
			this.ProjVertex0 = projP0;
			this.ProjVertex1 = projP1;
			this.ProjVertex2 = projP2;
			this.TopologyInfo0 = ti0;
			this.TopologyInfo1 = ti1;
			this.TopologyInfo2 = ti2;
		}

		/// <summary>
		/// Unprojects each of the three vertices in turn through the same plane; no vertex depends
		/// on another, so the order does not change the result.
		/// </summary>
		internal void UnprojectYZ(ref PlaneF plane)
		{
			plane.UnprojectYZ(this.ProjVertex0, ref this.Vertex0);
			plane.UnprojectYZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectYZ(this.ProjVertex2, ref this.Vertex2);
		}

		internal void ProjectYZ()
		{
			this.ProjVertex0 = this.Vertex0.YZ;
			this.ProjVertex1 = this.Vertex1.YZ;
			this.ProjVertex2 = this.Vertex2.YZ;
		}

		internal void UnprojectXZ(ref PlaneF plane)
		{
			plane.UnprojectXZ(this.ProjVertex0, ref this.Vertex0);
			plane.UnprojectXZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXZ(this.ProjVertex2, ref this.Vertex2);
		}

		/// <summary>
		/// Overwrites all three projections with the x and z coordinates of the current spatial
		/// vertices.
		/// </summary>
		internal void ProjectXZ()
		{
			this.ProjVertex0 = this.Vertex0.XZ;
			this.ProjVertex1 = this.Vertex1.XZ;
			this.ProjVertex2 = this.Vertex2.XZ;
		}

		internal void UnprojectXY(ref PlaneF plane)
		{
			plane.UnprojectXY(this.ProjVertex0, ref this.Vertex0);
			plane.UnprojectXY(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXY(this.ProjVertex2, ref this.Vertex2);
		}

		/// <summary>
		/// Drops z of each vertex; for example, (7, 8, 9) projects to (7, 8).
		/// </summary>
		internal void ProjectXY()
		{
			this.ProjVertex0 = this.Vertex0.XY;
			this.ProjVertex1 = this.Vertex1.XY;
			this.ProjVertex2 = this.Vertex2.XY;
		}
	}
}
