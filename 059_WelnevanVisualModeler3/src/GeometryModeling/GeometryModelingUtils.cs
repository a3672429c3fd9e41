using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using System;
using System.Collections.Generic;
using Welnevan.MathF.Utils.Collections;
using Welnevan.ProductModeling;
using Welnevan.MathF.Utils;
using System.Runtime.InteropServices;

namespace Welnevan.VisualModeler3.GeometryModeling {
    public static class GeometryModelingUtils {

        //size of the buffer used when constructing the Opposite container
        const int MaxOppBufferSize = 2048;

		/// <summary>
		/// 	2D Mesh:
		/// 		The next halfedge of halfedge 'i' withing the same triangle
		///		(face)
		/// </summary>
		/// <param name="halfedge"></param>
		/// <returns></returns>
		public static int NextHalfedge(this int halfedge) {
            // Assumes three consecutive halfedges per triangle, e.g. halfedge 5 is in triangle 1,
            // so its next is 3 + 6 % 3 = 3.
            return 3 * TriangleIdx(halfedge) + (halfedge + 1) % 3;
        }

        /// <summary>
        /// 2D Mesh:
        /// 	The previous halfedge of halfedge 'i' withing the same triangle
        ///		(face)
        /// </summary>
        /// <param name="halfedge"></param>
        /// <returns></returns>
        public static int PrevHalfedge(this int halfedge) {
            // Adding 2 modulo 3 steps back within the triangle, e.g. halfedge 3 gives 3 + 5 % 3 =
            // 5.
            return 3 * TriangleIdx(halfedge) + (halfedge + 2) % 3;
		}

        /// <summary>
        /// In case of 2D mesh (if all faces are triangles):
		/// 	Index of the first halfedge of a halfedge's triangle
		/// </summary>
		/// <param name="halfedge"></param>
		/// <returns></returns>
		public static int TriangleStartHalfedge(this int halfedge) {
            return 3 * TriangleIdx(halfedge);
		}

        /// <summary>
        /// In case of 2D mesh (if all faces are triangles):
        ///		Triangle index of the face to which the halfedge belongs to
        /// </summary>
		/// <param name="halfedge"></param>
		/// <returns></returns>
		public static int TriangleIdx(this int halfedge) {
            return halfedge / 3;
		}

        
        //returns incoming vertex index
        static int VertexIdx(this int[] halfedges, int halfedgeIdx) {
            return halfedges[halfedgeIdx];
        }

        //returns outgoing vertex "reference" index
        static int NextVertexIdx(this int[] halfedges, int halfedgeIdx) {
			// The vertex stored at the next halfedge is the far end of this one.
			return halfedges[halfedgeIdx.NextHalfedge()];
        }


        /// <summary>
        /// An alternative (faster) algorithm for constructing the opposite container in a Manifold polyhedron.
        /// </summary>
		/// <param name="halfedges"></param>
		/// <param name="vertexCount"></param>
		/// <param name="oppositeHalfedges"></param>
		/// <returns>
		///		<c>true</c> if the algorithm suceeded and 'oppositeHalfedges' contains a valid container;
		///		</c>false</c> if the algorithm has failed due to limited memory constraints -
        ///		in such cases 'oppositeHalfedges' is set to <c>null</c>
        /// </returns>
		internal static bool TryConstructOppositeContainerFast(int[] halfedges, int vertexCount, out int[] oppositeHalfedges) {
			// The lookup table is vertexCount squared ushorts and stores halfedge + 1, so both
			// limits bound memory and keep the stored values in ushort range.
			if (vertexCount >= MaxOppBufferSize || halfedges.Length >= ushort.MaxValue) {
                oppositeHalfedges = null;
                return false;
            }

            oppositeHalfedges = Arrays.Fill(halfedges.Length, -1);
			// Zero in the table means no halfedge yet, which is why halfedge i is stored as i + 1.
			ushort[] temp = new ushort[vertexCount * vertexCount];

			for (int i = 0; i < halfedges.Length; i++) {
                int v0 = halfedges.VertexIdx(i), v1 = halfedges.NextVertexIdx(i);
                ushort opp = temp[v0 * vertexCount + v1];

				if (opp != 0) {
                    int j = opp - 1;
					oppositeHalfedges[i] = j;
                    oppositeHalfedges[j] = i;
				} else {
                    opp = (ushort) (i + 1);
					// Both directions are written so the reverse halfedge finds this one whichever
					// way it runs.
					temp[v0 * vertexCount + v1] = opp;
                    temp[v1 * vertexCount + v0] = opp;
				}
			}
            return true;
		}

		public static int[] ConstuctOppositeContainer(int[] halfedges) {
            return ConstuctOppositeContainer(halfedges, out var dummy);
        }
        /// <summary>
        /// The algorithm returns a collection that contains set opposite information
        /// to chekc, simply do:
        /// a = (i can be opposite of j)
        /// b = opposite[i] == j
        /// assert(a == b)
        /// </summary>
        /// <param name="halfedges"></param>
        /// <param name="adjacencyData">
		/// 	a collection that has the same information as the container, but in a form
        /// 	'int2' -> 'int' where
        ///		key is ordered vertex index that the halfedge points to
		/// 	value is index of the halfedge
		/// </param>
		/// <returns></returns>
        internal static int[] ConstuctOppositeContainer(int[] halfedges, out Dictionary<Int32PairC, int> adjacencyData) {
            // Halfedges with no partner keep -1.
            int[] oppContainer = Arrays.Fill(halfedges.Length, -1);
            adjacencyData = new Dictionary<Int32PairC, int>(halfedges.Length / 2);

            for (int i = 0; i < halfedges.Length; i++) {
                //h0 = halfedge.i, h1 = halfedge.i.next
                int v0 = halfedges.VertexIdx(i), v1 = halfedges.NextVertexIdx(i);
                // The ordered key makes v0->v1 and v1->v0 the same edge; a third halfedge on the
                // same edge pairs with the first one again and overwrites its earlier partner.
                Int32PairC key = Int32PairC.Ordered(v0, v1);
                if (adjacencyData.TryGetValue(key, out int j)) {
                    //i and j are opposite
                    oppContainer[i] = j;
                    oppContainer[j] = i;
                } else {
                    //add the pair (ordered v0, ordered v1) --> i
                    //to the data container
                    adjacencyData.Add(key, i);
                }
            }

            return oppContainer;
        }

		internal static void NormalizeOppositeData(int[] opposite) {
			//ensure that it contains both i = opposite[j] and j = opposite[i]
			for (int i = 0; i < opposite.Length; i++) {
				int op = opposite[i];
				if (op >= 0) {
					// Makes the mapping symmetric; if two entries claim the same halfedge, the
					// later one wins.
					opposite[op] = i;
				}
			}
		}
        

		/// <summary>
		/// 	Rebuilds the opposite container of the polyhedron and compares it with the previous one.
		/// </summary>
		/// <returns>true if both containers match</returns>
		public static bool TestOppositeContainer(Polyhedron polyhedron, bool dbgPrint = false, bool throwException = false) {
            // The container is rebuilt in place, so the polyhedron keeps the new container even
            // when the check fails.
            int[] oppositeCpy = (int[]) polyhedron.OppositeHalfedges.Clone();
            polyhedron.ConstructOppositeContainer();
            if (dbgPrint) {
                oppositeCpy.DbgPrint();
                polyhedron.OppositeHalfedges.DbgPrint();
            }

            for (int i = 0; i < oppositeCpy.Length; i++) {
                if (polyhedron.OppositeHalfedges[i] != oppositeCpy[i]) {
                    if (throwException) {
                        throw new Exception("Halfedge mismatch!");
                    } else {
                        return false;
                    }
                }
            }
            return true;
        }


        internal static bool EvaluatePolyhedron(this ModelElements options) {
			return (options & ModelElements.Polyhedrons) == ModelElements.Polyhedrons;
		}

		internal static bool EvaluateMeshes(this ModelElements options) {
			return (options & ModelElements.Meshes) == ModelElements.Meshes;
		}

		internal static bool EvaluateEdges(this ModelElements options) {
			return (options & ModelElements.Edges) == ModelElements.Edges;
		}

		internal static bool EvaluateFaces(this ModelElements options) {
			return (options & ModelElements.Faces) == ModelElements.Faces;
		}

		/// <summary>
		/// An empty reference always returns true, while HasAny with an empty reference always
		/// returns false.
		/// </summary>
		public static bool HasAll(this ModelElements e, ModelElements reference) {
            return (e & reference) == reference;
		}

		public static bool HasAny(this ModelElements e, ModelElements reference) {
			return (e & reference) != 0;
		}
	}

}
