using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;

namespace Welnevan.Math.Geometry
{
	/// <summary>
	/// Represents a planar polygon object in 3D.
	/// </summary>
	public class PlanarSimplePolygon3 : GeometricObject3
	{
		Vect3[] _vertices3D;

		/// <summary>
		/// Gets the 3D vertices of the polygon.
		/// </summary>
		/// <value>The 3D vertices.</value>
		public IEnumerable<Vect3> Vertices3D
		{
			get
			{
				// Polygons built from a 2D outline and a plane compute their 3D vertices lazily on
				// first access.
				if (_vertices3D == null)
					Calculate3DVertices();
				return _vertices3D;
			}
		}

		/// <summary>
		/// Gets the 2D polygon.
		/// </summary>
		/// <value>The 2D polygon.</value>
		public SimplePolygon2 Polygon2D { get; private set; }
		/// <summary>
		/// Gets the base plane of the 3D polygon.
		/// </summary>
		/// <value>The base plane.</value>
		public Plane3 BasePlane { get; private set; }
		/// <summary>
		/// Gets the geometric center of the polygon.
		/// </summary>
		/// <value>The center.</value>
		public Vect3 Center
		{
			get { return BasePlane.FromXY.HomogeneTransform(Polygon2D.Centroid.ToVect3()); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlanarSimplePolygon3"/> class.
		/// </summary>
		public PlanarSimplePolygon3()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlanarSimplePolygon3"/> class.
		/// </summary>
		/// <param name="polygon2D">The 2D polygon.</param>
		/// <param name="basePlane">Base plane.</param>
		public PlanarSimplePolygon3(SimplePolygon2 polygon2D, Plane3 basePlane)
		{
			Polygon2D = polygon2D;
			BasePlane = basePlane;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlanarSimplePolygon3"/> class.
		/// </summary>
		/// <param name="vertices">Vertices.</param>
		public PlanarSimplePolygon3(IList<Vect3> vertices)
			: this(vertices, vertices[0])
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PlanarSimplePolygon3"/> class.
		/// </summary>
		/// <param name="vertices">Vertices.</param>
		/// <param name="origin">Origin.</param>
		public PlanarSimplePolygon3(IEnumerable<Vect3> vertices, Vect3 origin)
		{
			var verts = vertices.ToArray();
			Vect3 v1;
			Vect3 v2;
			Vect3 v3;
			// Needs three non-collinear vertices; they define the plane used to check that every
			// vertex is coplanar. Fewer than 3 vertices, or all on one line, throws.
			if (!TryGetThreeNonCollinearVertices(verts, ref _collinearityApx, out v1, out v2, out v3))
				throw new System.ArgumentException("You must provide at least 3 non-collinear vertices to form a polygon!", "vertices");

			// A closing vertex equal to the first is dropped so the 3D array holds each corner
			// once; the 2D outline gets its own closing vertex further down.
			if (verts[0].ApproximateEquals(verts[verts.Length - 1]))
				System.Array.Resize(ref verts, verts.Length - 1);

			var plane = new Plane3(v1, v2, v3); // Checks are complete, v1, v2 and v3 are non-collinear
			if (!plane.ContainsPoint(origin))
				throw new System.ArgumentException("You must provide an origo that lies on the polygon's plane!", "vertices");
			// The origin becomes the origin of the 2D frame, while the normal comes from all the
			// vertices rather than only v1, v2 and v3.
			var basePlane = new Plane3(origin, TopologyUtils.CalculateNormal(verts));
			var transOp = basePlane.ToXY;

			// One extra slot holds the repeated first vertex, so four corners give five 2D points.
			var vec2s = new Vect2[verts.Length + 1];
			// The coplanarity test uses a tolerance of 1.0, which is far wider than the default
			// comparer used for the origin check.
			var apx = new ApproximateComparer(1.0); // Approximation is set wide, since segments can come from arbitrary tight high precision locations
			for (var i = 0; i < verts.Length; i++)
			{
				var vert = verts[i];
				if (!plane.ContainsPoint(vert, ref apx))
					throw new System.ArgumentException("The provided vertices are not co-planar! Outlying vertex: " + vert, "vertices");
				vec2s[i] = transOp.HomogeneTransform(vert).XY;
			}
			vec2s[vec2s.Length - 1] = vec2s[0];
			// Caching the deduplicated input means Vertices3D returns it without transforming the
			// 2D outline back into 3D.
			_vertices3D = verts;
			BasePlane = basePlane;
			Polygon2D = new SimplePolygon2(vec2s, true);
		}

		bool isBBCalculated;
		AABB3 _boundingBox;
		public override Welnevan.Math.Geometry.AABB3 BoundingBox
		{
			get
			{
				// The box is computed once; later changes to the vertices will not update it.
				if (!isBBCalculated)
				{
					_boundingBox = new AABB3(Vertices3D);
					isBBCalculated = true;
				}
				return _boundingBox;
			}
		}

		/// <summary>
		/// Calculates the distance from the polygon to the specified point.
		/// </summary>
		/// <returns>The distance.</returns>
		/// <param name="point">Point.</param>
		public override double Distance(Vect3 point)
		{
			var planeDistance = BasePlane.Distance(point);
			var p2d = BasePlane.ToXY.HomogeneTransform(point).XY;
			var distToPoly = Polygon2D.Distance(p2d);
			// A point on the plane needs no combining, so the in-plane distance is returned
			// directly.
			if (ApproximateComparer.Default.IsZero(planeDistance))
				return distToPoly;
			// The offset from the plane and the in-plane distance are perpendicular, so they
			// combine as legs of a right triangle: 3 and 4 give 5.
			return System.Math.Sqrt(planeDistance * planeDistance + distToPoly * distToPoly);
		}

		/// <summary>
		/// Snap the specified point from the given distance.
		/// </summary>
		/// <returns>True if the points were snapped, false otherwise</returns>
		/// <param name="point">Point.</param>
		/// <param name="eps">Distance.</param>
		/// <param name="snapPoint"></param>
		public override bool Snap(Vect3 point, double eps, out Vect3 snapPoint)
		{
			var p2d = BasePlane.ToXY.HomogeneTransform(point).XY;
			Vect2 snapPoint2D;
			if (Distance(point) <= eps && Polygon2D.Snap(p2d, eps, out snapPoint2D))
			{
				snapPoint = BasePlane.FromXY.HomogeneTransform(snapPoint2D.ToVect3());
				return true;
			}
			// If nothing is snapped, the caller gets back the input point unchanged.
			snapPoint = point;
			return false;
		}

		public override bool ContainsPoint(Vect3 point)
		{
			// A point off the plane is rejected before projecting, since projecting would flatten
			// it onto the polygon.
			if (!BasePlane.ContainsPoint(point))
				return false;
			var p2d = BasePlane.ToXY.HomogeneTransform(point).XY;
			return Polygon2D.ContainsPoint(p2d);
		}

		public override GeometricObject3 Clone()
		{
			return new PlanarSimplePolygon3((SimplePolygon2)Polygon2D.Clone(), (Plane3)BasePlane.Clone());
		}

		private static ApproximateComparer _collinearityApx = ApproximateComparer.Default;
		/// <summary>
		/// Try find 3 non collinear vertices in a vertex collection. Expects as input a simple polygon, that is without
		/// repeated vertices.
		/// </summary>
		/// <param name="vertices">The list of vertices.</param>
		/// <param name="apx">The approximate comparer object that performs approximate comparing of vertices.</param>
		/// <param name="v1">Returns first vertex found, or NaN.</param>
		/// <param name="v2">Returns second vertex found, or NaN.</param>
		/// <param name="v3">Returns third vertex found, or NaN.</param>
		/// <returns>True if 3 non collinear vertices are found; otherwise, false.</returns>
		public static bool TryGetThreeNonCollinearVertices(IList<Vect3> vertices, ref ApproximateComparer apx,
														   out Vect3 v1, out Vect3 v2, out Vect3 v3)
		{
			// All three outputs start as NaN, so on failure any that were not found stay NaN.
			v1 = v2 = v3 = Vect3.NaN;
			if (vertices.Count < 3)
				return false;
			v1 = vertices[0];
			v2 = vertices[1];
			var line = Line3.From2Points(v1, v2);
			// v1 and v2 are always the first two vertices; if they coincide, the line through them
			// is degenerate.
			for (var i = 2; i < vertices.Count; ++i)
			{
				var vert3 = vertices[i];
				if (!line.ContainsPoint(ref vert3, ref apx)) // i. e. vert3 is not collinear with v1 and v2 
				{
					v3 = vert3;
					return true;
				}
			}
			return false;
		}

		void Calculate3DVertices()
		{
			// Only the vertices before the repeated closing one are converted.
			var verts = new Vect3[Polygon2D.VertexCountFirstNotRepeated];
			for (var i = 0; i < verts.Length; i++)
			{
				var vert2d = Polygon2D.Vertices[i];
				verts[i] = vert2d.ToVect3();
			}
			BasePlane.FromXY.HomogeneTransformAllInplace(verts);
			_vertices3D = verts;
		}
	}
}
