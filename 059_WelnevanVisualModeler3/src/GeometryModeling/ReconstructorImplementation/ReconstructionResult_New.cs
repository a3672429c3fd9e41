/*
 * Drives the retries between reconstruction passes and compares their outcomes. Next builds the
 * input for the following pass: a serious error first triggers a translation of the mesh to the
 * origin and a fresh start. A later degenerate-triangle result removes those triangles from both
 * mesh and polyhedron. IsStrongerThan ranks two results.
 */
using System;
using Welnevan.Collections;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.Math.LinearAlgebra;
using System.Linq;


namespace Welnevan.VisualModeler3.GeometryModeling.ReconstructorImplementation
{
    partial class ReconstructionResult
    {
		#region Iteráció
		public bool HasSeriousTopologyError { get { return Type == ResultType.SeriousTopologyError || Type == ResultType.DegenerateTriangles; } }


		public ReconstructionResult Next(int iterationCounter, ref ApproximateComparer currentDistApx)
		{
			// A result that was never reconstructed is passed on unchanged.
			if (Type == ResultType.Undefined) return Clone();

			ReconstructionResult next;
			// Example: the first DegenerateTriangles result, still untranslated, is moved so its
			// bounding box center sits at the origin and restarts at the same level with no
			// polyhedron. Only a second such result reaches the removal below.
			if (HasSeriousTopologyError && (Transform2Origo.HasValue == false))
			{
				Matrix4F t2o = Matrix4F.CreateTranslation(-Mesh.BoundingBox.Center);
				Mesh transformed = Mesh.Transform(ref t2o, true);
				ReconstructionResult t2oNext = new ReconstructionResult
				{
					Mesh = transformed,
					Polyhedron = null,
					IterationLevel = iterationCounter,
					Transform2Origo = t2o,
					Type = ResultType.Undefined
				};

				return t2oNext;
			}
			next = PartialClone();

			if(Type == ResultType.DegenerateTriangles)
			{
				if (TrianglesFixed) throw new Exception(":(");

				next.IterationLevel = iterationCounter;

				// Minden elfajult harmoszög törlődik
				next.RemoveDegenerateTriangles(currentDistApx);
			}
			else
			{
				// Other outcomes move on to the next level, while triangle removal retries at the
				// same level.
				next.IterationLevel = iterationCounter + 1;
			}
			return next;
		}

		/// <summary>
		/// A <see cref="Polyhedron"/>-ból és <see cref="Mesh"/>-ből is elvesznek háromszögek!
		/// </summary>
		void RemoveDegenerateTriangles(ApproximateComparer distApx)
		{
			Vect3[] vertices = Polyhedron.Vertices;
			int[] prevHe2V = Polyhedron.Halfedge2Vertex;
			int[] indices = Mesh.Indices;


			LimitedFastList<int> he2VecList = new LimitedFastList<int>(prevHe2V.Length);
			LimitedFastList<int> indexList = new LimitedFastList<int>(prevHe2V.Length);
			// The groups are copied so their counts and starts can shift while the old polyhedron
			// is still used for lookups; FirstTriangleIndex counts halfedges, hence the shifts of
			// 3. Triangles past the last group's SupremumTriIndex are not copied.
			TriangleList[] tls = Polyhedron.SurfaceGroups.Select(sfg => new TriangleList(sfg.FirstTriangleIndex, sfg.TriangleCount)).ToArray();

			// Minden háromszögre...
            for (int end = System.Math.Min(prevHe2V.Length, tls.Last().SupremumTriIndex), i = 0; i < end; i += 3)
            {
                int head = prevHe2V[i];
                int tail1 = prevHe2V[i + 1];
                int tail2 = prevHe2V[i + 2];
                Vect3 v0 = vertices[head];
                Vect3 v1 = vertices[tail1];
                Vect3 v2 = vertices[tail2];

                // Looked up on the unchanged polyhedron, so i stays in the old numbering.
                int tlIndex = Polyhedron.IndexOfContainingTriangleList(i);
                TriangleList tl = tls[tlIndex];

                // A triangle is kept only with three distinct vertices and a plane buildable
                // within distApx. Its mesh indices are copied in the same step, so mesh and
                // polyhedron stay aligned.
                if (head != tail1 && tail1 != tail2 && tail2 != head && Plane3.CreateRobust(ref v0, ref v1, ref v2, ref distApx, out _))
                {
                    he2VecList.Add(head);
                    he2VecList.Add(tail1);
                    he2VecList.Add(tail2);
                    head = indices[i];
                    tail1 = indices[i + 1];
                    tail2 = indices[i + 2];

                    indexList.Add(head);
                    indexList.Add(tail1);
                    indexList.Add(tail2);
                }
                else
                {
                    tl.TriangleCount--;

                    for (int k = tlIndex + 1; k < tls.Length; ++k)
                    {
                        tls[k].FirstTriangleIndex -= 3;
                    }
                }
            }

			Polyhedron = new Polyhedron(Polyhedron.Vertices, he2VecList.ToArray()) { SurfaceGroups = tls };
			Polyhedron.ConstructOppositeContainer();
			Polyhedron.ConstructVertex2HalfedgeContainer(false);

			// The mesh gets its own copy of the groups instead of sharing the polyhedron's.
			Mesh = new Mesh(Mesh.Vertices, indexList.ToArray(), TriangleList.DeepCopy(tls), Mesh.BoundingBox);
		}
		#endregion

		#region Ereédenyek összehasonlítása
		public bool IsStrongerThan(ReconstructionResult other)
		{
			// Example: an untranslated SimpleTopologyError against a SeriousTopologyError gives
			// true; two SimpleTopologyErrors give false. A Success always counts as stronger, and
			// so does a translated result against an untranslated or Undefined other.
			if (Type != ResultType.Success && (!Transform2Origo.HasValue || other.Transform2Origo.HasValue) && other.Type != ResultType.Undefined)
				return !HasSeriousTopologyError && other.HasSeriousTopologyError;

			return true;
		}
        #endregion
    }
}
