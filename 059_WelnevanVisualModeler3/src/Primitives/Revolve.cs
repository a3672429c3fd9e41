using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Represents a set of parameters for a revolved profile: the profile, drawn in the XY plane, is
	/// turned about the X axis by Angle (radians) in Resolution steps; a point (x, y) goes to
	/// (x, y cos a, y sin a).
	/// </summary>
	public sealed class RevolveParameters : PrimitiveParameters
	{
		public readonly IProfileShape Shape;
		public readonly double Angle;
		public readonly int Resolution;
		/// <summary>
		/// Closes the start of a partial revolution with the profile's face.
		/// </summary>
		public readonly bool HasStarter;
		/// <summary>
		/// Closes the end of a partial revolution with the profile's face.
		/// </summary>
		public readonly bool HasCloser;
		/// <summary>
		/// Smooth normals around the axis instead of one normal per step.
		/// </summary>
		public readonly bool LateralSmooth;

		public RevolveParameters(IProfileShape shape, double angle, int resolution, bool hasStarter, bool hasCloser, bool lateralSmooth)
		{
			Shape = shape;
			Angle = angle;
			Resolution = resolution;
			HasStarter = hasStarter;
			HasCloser = hasCloser;
			LateralSmooth = lateralSmooth;
		}

		public override IObjectManager Manager
		{
			get { return RevolveManager.Instance; }
		}

		protected internal override PrimitiveParameters DuplicateCore()
		{
			return new RevolveParameters((IProfileShape)Shape.Duplicate(new DuplicationContext()), Angle, Resolution, HasStarter, HasCloser, LateralSmooth);
		}

		protected internal override object CreateExtendedParameters(PrimitiveEvaluationContext ctx)
		{
			return new _ExtendedPrimitiveParameters<RevolveParameters>(this, ctx);
		}

		public override bool Equals(object obj)
		{
			var op = obj as RevolveParameters;
			return op != null && Shape.Equals(op.Shape) && Angle == op.Angle && Resolution == op.Resolution
				&& HasStarter == op.HasStarter && HasCloser == op.HasCloser && LateralSmooth == op.LateralSmooth;
		}

		public override int GetHashCode()
		{
			return HashCodeUtil.Hash(Shape, Angle, Resolution, HasStarter, HasCloser, LateralSmooth);
		}

		public override string ToString()
		{
			return $"(Shape={Shape}, Angle={Angle}, Resolution={Resolution})";
		}
	}

	/// <summary>
	/// Makes the mesh of a revolved profile: the lateral surface (material 0), then the starter and
	/// closer faces (material 1) of a partial revolution. A full turn has no caps.
	/// </summary>
	sealed class RevolveManager : PrimitiveManager<RevolveParameters>
	{
		public static readonly RevolveManager Instance = new RevolveManager();

		protected override void CreateGeometry(RevolveParameters parameters, PrimitiveEvaluationContext context,
			ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
		{
			ProfileShape profile = parameters.Shape.EvaluateProfile(context);
			profile.OrientCounterClockwise();
			int steps = System.Math.Max(parameters.Resolution, 3);
			bool fullTurn = System.Math.Abs(parameters.Angle) >= 2 * System.Math.PI - 1e-9;
			double angle = fullTurn ? 2 * System.Math.PI : parameters.Angle;

			var vertices = new List<VertexPNT>();
			var indices = new List<int>();
			var loops = new[] { profile.Contour }.Concat(profile.Holes).Select(l => l.Vertices).ToArray();
			foreach (var loop in loops)
				AddLateral(loop, angle, steps, parameters.LateralSmooth, vertices, indices);
			var parts = new List<TriangleList> { new TriangleList(0, indices.Count / 3) };

			if (!fullTurn && (parameters.HasStarter || parameters.HasCloser))
			{
				int capStart = indices.Count;
				var points = loops.SelectMany(l => l).ToArray();
				var triangles = profile.Triangulation;
				if (parameters.HasStarter)
					AddCap(points, triangles, 0, angle > 0, vertices, indices);
				if (parameters.HasCloser)
					AddCap(points, triangles, angle, angle < 0, vertices, indices);
				parts.Add(new TriangleList(capStart, (indices.Count - capStart) / 3));
			}

			mesh = new Mesh(vertices.ToArray(), indices.ToArray(), parts.ToArray(),
				new AABB3F(vertices.Select(v => v.Position)));
		}

		private static Vect3F Turn(Vect2 p, double a)
		{
			return new Vect3F(p.x, p.y * System.Math.Cos(a), p.y * System.Math.Sin(a));
		}

		/// <summary>
		/// One quad per profile edge and step; the loop runs counter-clockwise, so the outside of
		/// the swept solid is on the right of each edge.
		/// </summary>
		private static void AddLateral(Vect2[] loop, double angle, int steps, bool smooth, List<VertexPNT> vertices, List<int> indices)
		{
			int n = loop.Length;
			for (int i = 0; i < n; i++)
			{
				Vect2 p0 = loop[i], p1 = loop[(i + 1) % n];
				var edge = p1 - p0;
				// In-plane normal of the edge, pointing out of a counter-clockwise loop.
				var n2 = new Vect2(edge.y, -edge.x).Normalized;
				for (int s = 0; s < steps; s++)
				{
					double a0 = angle * s / steps, a1 = angle * (s + 1) / steps;
					int b = vertices.Count;
					var quad = new[] { Turn(p0, a0), Turn(p1, a0), Turn(p1, a1), Turn(p0, a1) };
					var angles = new[] { a0, a0, a1, a1 };
					double mid = (a0 + a1) / 2;
					for (int k = 0; k < 4; k++)
					{
						var normal = Turn(n2, smooth ? angles[k] : mid).Normalized;
						vertices.Add(new VertexPNT(quad[k], normal, new Vect2F(k == 1 || k == 2 ? 1 : 0, (float)(angles[k] / angle))));
					}
					// The winding makes the normal of each triangle match the outward normal.
					bool flip = angle < 0;
					indices.AddRange(flip ? new[] { b, b + 2, b + 1, b, b + 3, b + 2 } : new[] { b, b + 1, b + 2, b, b + 2, b + 3 });
				}
			}
		}

		/// <summary>
		/// The profile's face turned to the given angle, facing against the revolution at the start
		/// and along it at the end; reversed, it faces against the turning direction.
		/// </summary>
		private static void AddCap(Vect2[] points, int[] triangles, double a, bool reversed, List<VertexPNT> vertices, List<int> indices)
		{
			int b = vertices.Count;
			var normal = new Vect3F(0, -System.Math.Sin(a), System.Math.Cos(a));
			if (reversed)
				normal = -normal;
			foreach (var p in points)
				vertices.Add(new VertexPNT(Turn(p, a), normal, new Vect2F((float)p.x, (float)p.y)));
			for (int t = 0; t < triangles.Length; t += 3)
			{
				if (reversed)
					indices.AddRange(new[] { b + triangles[t], b + triangles[t + 2], b + triangles[t + 1] });
				else
					indices.AddRange(new[] { b + triangles[t], b + triangles[t + 1], b + triangles[t + 2] });
			}
		}

		public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
		{
			return RepeatLastMaterialMapping.Instance.MapMaterials(givenParameters, totalMPCount);
		}
	}

	public class MRevolve : ParametricPrimitive<RevolveParameters, MatrixTransform3D>
	{
		public MRevolve(IProfileShape shape, double angle, int resolution, bool hasStarter, bool hasCloser, bool lateralSmooth, params IVisualMaterial[] materialParameters)
			: base(new RevolveParameters(shape, angle, resolution, hasStarter, hasCloser, lateralSmooth), materialParameters)
		{
		}

		protected MRevolve(bool areYouSureThatYouAreCloning) : base(areYouSureThatYouAreCloning)
		{
		}

		protected override VisualNode CreateClone()
		{
			return new MRevolve(true);
		}
	}
}
