/*
 * Double-precision records for triangle intersection results: a segment, a point and a
 * three-vertex triangle, each tied to a target triangle index with an integer topology value per
 * vertex. The segment and point types record in StoredVertices whether 3D coordinates, 2D
 * projections or both were supplied, and their constructors zero the form not given. Project
 * methods fill the 2D fields by dropping one coordinate. Unproject methods rebuild the 3D fields
 * from the 2D ones through a Plane3, so each needs the other form already set.
 */
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;


namespace Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling
{
	public struct IntersectionLine
	{
		public int TargetTriangleIdx;
		public Vect3 Vertex1;
		public Vect3 Vertex2;
		public Vect2 ProjVertex1;
		public Vect2 ProjVertex2;
		public int TopologyInfo1;
		public int TopologyInfo2;

		/// <summary>
		/// Only the constructors set this flag; Project and Unproject fill the other form without
		/// updating it, so a Spatial line still reads Spatial after ProjectXY.
		/// </summary>
		public StoredVertexKind StoredVertices;
		public TriangleIntersectionKind IntersectionKind;

		public IntersectionLine(
			TriangleIntersectionKind intersectionKind,
			int targetTriIdx,
			ref Vect3 vertex1,
			ref Vect3 vertex2,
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
			this.ProjVertex1 = Vect2.Zero;
			this.ProjVertex2 = Vect2.Zero;
		}

		public IntersectionLine(
			TriangleIntersectionKind intersectionKind,
			int targetTriIdx,
			Vect2 projVertex1,
			Vect2 projVertex2,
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
			this.Vertex1 = Vect3.Zero;
			this.Vertex2 = Vect3.Zero;
		}

		public IntersectionLine(
			TriangleIntersectionKind intersectionKind,
			int targetTriIdx,
			ref Vect3 vertex1,
			ref Vect3 vertex2,
			Vect2 projVertex1,
			Vect2 projVertex2,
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
		/// Prints only the 3D vertices and topology values, so a line built from projections alone
		/// shows zero vectors.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[tri: {0}, line: {1} -> {2}, i1: {3}, i2: {4}]",
								 new object[]{this.TargetTriangleIdx,
									 this.Vertex1, this.Vertex2,
									 this.TopologyInfo1, this.TopologyInfo2});
		}

		/// <summary>
		/// The plane writes each 3D vertex in place from its (y, z) projection, overwriting any
		/// earlier Vertex values, so ProjVertex1 and ProjVertex2 must already hold real points.
		/// </summary>
		internal void UnprojectYZ(ref Plane3 plane)
		{
			plane.UnprojectYZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectYZ(this.ProjVertex2, ref this.Vertex2);
		}

		/// <summary>
		/// Keeps y and z and drops x: a vertex (1, 2, 3) projects to (2, 3). Because this changes
		/// the struct, calling it on a copy, such as a list indexer's result, leaves the stored
		/// element unchanged.
		/// </summary>
		internal void ProjectYZ()
		{
			this.ProjVertex1 = this.Vertex1.YZ;
			this.ProjVertex2 = this.Vertex2.YZ;
		}

		internal void UnprojectXZ(ref Plane3 plane)
		{
			plane.UnprojectXZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXZ(this.ProjVertex2, ref this.Vertex2);
		}

		internal void ProjectXZ()
		{
			this.ProjVertex1 = this.Vertex1.XZ;
			this.ProjVertex2 = this.Vertex2.XZ;
			
		}

		internal void UnprojectXY(ref Plane3 plane)
		{
			plane.UnprojectXY(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXY(this.ProjVertex2, ref this.Vertex2);
			
		}

		/// <summary>
		/// Drops z, so (1, 2, 3) becomes (1, 2).
		/// </summary>
		internal void ProjectXY()
		{
			this.ProjVertex1 = this.Vertex1.XY;
			this.ProjVertex2 = this.Vertex2.XY;
		}
	}

	/// <summary>
	/// Unlike IntersectionLine, this carries no TriangleIntersectionKind and has no project or
	/// unproject methods.
	/// </summary>
	public struct IntersectionPoint
	{
		public int TargetTriangleIdx;
		public Vect3 Position;
		public Vect2 ProjPosition;
		public int TopologyInfo;

		public StoredVertexKind StoredVertices;

		public IntersectionPoint(
			int targetTriIdx,
			ref Vect3 point,
			Vect2 projPoint,
			int topologyInfo)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Position = point;
			this.ProjPosition = projPoint;
			this.TopologyInfo = topologyInfo;
			this.StoredVertices = StoredVertexKind.Both;
		}

		public IntersectionPoint(
			int targetTriIdx,
			ref Vect3 point,
			int topologyInfo)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Position = point;
			this.ProjPosition = Vect2.Zero;
			this.TopologyInfo = topologyInfo;
			this.StoredVertices = StoredVertexKind.Spatial;
		}

		public IntersectionPoint(
			int targetTriIdx,
			Vect2 projPoint,
			int topologyInfo)
		{
			this.TargetTriangleIdx = targetTriIdx;
			this.Position = Vect3.Zero;
			this.ProjPosition = projPoint;
			this.TopologyInfo = topologyInfo;
			this.StoredVertices = StoredVertexKind.Projected;
		}

		/// <summary>
		/// Shows only Position, so a point built from a projection alone prints as the zero vector.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[tri: {0}, point: {1}, i: {2}]",
								 this.TargetTriangleIdx, this.Position, this.TopologyInfo);
		}
	}

	/// <summary>
	/// This has no StoredVertices flag, and its single constructor takes both the 3D vertices and
	/// their projections.
	/// </summary>
	public struct InnerTriangle
	{
		public int TargetTriangleIdx;
		public Vect3 Vertex0;
		public Vect3 Vertex1;
		public Vect3 Vertex2;
		public Vect2 ProjVertex0;
		public Vect2 ProjVertex1;
		public Vect2 ProjVertex2;
		public int TopologyInfo0;
		public int TopologyInfo1;
		public int TopologyInfo2;

		public InnerTriangle(
			int targetTriIdx,
			ref Vect3 p0,
			ref Vect3 p1,
			ref Vect3 p2,
			Vect2 projP0,
			Vect2 projP1,
			Vect2 projP2,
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

		internal void UnprojectYZ(ref Plane3 plane)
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

		internal void UnprojectXZ(ref Plane3 plane)
		{
			plane.UnprojectXZ(this.ProjVertex0, ref this.Vertex0);
			plane.UnprojectXZ(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXZ(this.ProjVertex2, ref this.Vertex2);
		}

		internal void ProjectXZ()
		{
			this.ProjVertex0 = this.Vertex0.XZ;
			this.ProjVertex1 = this.Vertex1.XZ;
			this.ProjVertex2 = this.Vertex2.XZ;
		}

		/// <summary>
		/// Rebuilds all three 3D vertices in place from their XY projections, in the same way as
		/// the YZ and XZ versions.
		/// </summary>
		internal void UnprojectXY(ref Plane3 plane)
		{
			plane.UnprojectXY(this.ProjVertex0, ref this.Vertex0);
			plane.UnprojectXY(this.ProjVertex1, ref this.Vertex1);
			plane.UnprojectXY(this.ProjVertex2, ref this.Vertex2);
		}

		/// <summary>
		/// Keeps x and y of each vertex and discards z, so rebuilding 3D vertices from the result
		/// needs UnprojectXY and a plane.
		/// </summary>
		internal void ProjectXY()
		{
			this.ProjVertex0 = this.Vertex0.XY;
			this.ProjVertex1 = this.Vertex1.XY;
			this.ProjVertex2 = this.Vertex2.XY;
		}
	}
}
