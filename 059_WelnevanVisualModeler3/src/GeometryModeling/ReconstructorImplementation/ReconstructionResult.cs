/*
 * Holds the state of one reconstruction attempt: the mesh, the polyhedron, the face and edge data
 * derived from them, the outcome, and the optional origin translation applied beforehand. Clone
 * copies everything for reuse. PartialClone keeps only the geometry, so the derived data will be
 * rebuilt. GetGeometry undoes the translation before packaging the result.
 */
using System;
using Welnevan.Math;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
	partial class ReconstructionResult
	{
		public Mesh Mesh { get; set; }
		public Polyhedron Polyhedron { get; set; }
		public FaceData FaceData { get; set; }
		public EdgeData EdgeData { get; set; }

		public ResultType Type { get; set; }

		/// <summary>
		/// Ha nem null, akkor a Mesh-t és a Polyhderont érvényes <see cref="Matrix4F"/>-es mátrixszal transzformáltuk
		/// a Mesh-ből származó Boundingbox középpontjával való eltolással
		/// </summary>
		public Matrix4F? Transform2Origo { get; set; }

        public bool TrianglesFixed { get; set; }

		public int IterationLevel { get; set; }

		/// <summary>
		/// Only Success counts as manifold; every other type maps to Nonmanifold.
		/// </summary>
		public ManifoldInfo ManifoldInfo { get { return this.Type == ResultType.Success ? ManifoldInfo.Manifold : ManifoldInfo.Nonmanifold; } }

		/// <summary>
		/// Mélyen klónoz az adatokon
		/// </summary>
		public ReconstructionResult Clone()
		{
			Polyhedron polyhedronClone = Polyhedron == null ? null : Polyhedron.DeepCopy();

			var result = new ReconstructionResult
							{
								Mesh = Mesh == null ? null : Mesh.DeepCopy(),
								Polyhedron = polyhedronClone,
								Type = Type,
								Transform2Origo = Transform2Origo,
                                TrianglesFixed = TrianglesFixed,
								IterationLevel = IterationLevel,
							};

			if (FaceData != null) result.FaceData = new FaceData(FaceData.Faces, FaceData.FirstNonmanifoldFaceIndex);

			// Edge data is only recreated with a copied polyhedron, so it refers to the copy's
			// opposite array.
			if (polyhedronClone != null && EdgeData != null)
				result.EdgeData = new EdgeData(EdgeData.EdgeTypes, polyhedronClone.OppositeHalfedges);

			return result;
		}

		/// <summary>
		/// Used by the object initializers in Clone, PartialClone and Next.
		/// </summary>
		private ReconstructionResult() { }
		public ReconstructionResult(Mesh initialMesh, Polyhedron initialPolyhedron, FaceData initialFaceData, EdgeData initialEdgeData)
		{
			Mesh = initialMesh;
			Polyhedron = initialPolyhedron;
			FaceData = initialFaceData;
			EdgeData = initialEdgeData;
		}

		public ReconstructionResult PartialClone()
		{
			// FaceData, EdgeData, Type and IterationLevel stay at their defaults; Mesh must not be
			// null here.
			var clone = new ReconstructionResult
			{
				Mesh = Mesh.DeepCopy(),
				Polyhedron = Polyhedron == null ? null : Polyhedron.DeepCopy(),
				Transform2Origo = Transform2Origo,
				TrianglesFixed = TrianglesFixed,
			};

			return clone;
		}

		public Geometry GetGeometry()
		{
			Mesh mesh = Mesh;
			Polyhedron polyhedron = Polyhedron;

			// Ha Transzformálva volt a Mesh és a Polyhedron
			if (Transform2Origo.HasValue)
			{
				// The inverse of the stored translation brings the returned geometry back to the
				// input's coordinates; the polyhedron uses a double-precision copy of the matrix.
				Matrix4F inverse = Transform2Origo.Value.Inverse;
				Matrix4x4 doubleInverse = (Matrix4x4)inverse;

				mesh = mesh.Transform(ref inverse, false);
				polyhedron = polyhedron == null ? null : polyhedron.Transform(ref doubleInverse, false);
			}

			return new Geometry(mesh, polyhedron, EdgeData, FaceData, ManifoldInfo);
		}
	}
}
