/*
 * Describes how triangulated geometry is grouped into polygonal faces. TriangleList marks a run of
 * triangles by its first halfedge index and its triangle count, at three halfedges per triangle.
 * PolygonalFace gives its outline and holes as halfedge loops, together with the triangle run that
 * fills it. FaceData holds an array of faces with the manifold ones placed before the nonmanifold
 * ones. The face-group definitions build face arrays for shapes whose faces are single triangles
 * or consecutive triangle pairs, and the composite one joins the other definitions' results in
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Utils;

namespace Welnevan.VisualModeler3.GeometryModeling {
	[Serializable]
	public class TriangleList {
		/// <summary>
		/// Despite the name, this is a halfedge index: CreateRange advances it by three per
		/// triangle.
		/// </summary>
		public int FirstTriangleIndex { get; set; }
		public int TriangleCount { get; set; }
		/// <summary>
		/// Exclusive end, in halfedges: a list starting at 6 with 2 triangles ends at 12, so
		/// ContainsTriangle accepts 6 through 11.
		/// </summary>
		public int SupremumTriIndex => FirstTriangleIndex + 3 * TriangleCount;

		public TriangleList(int firstTriangleIndex, int triangleCount) {
            FirstTriangleIndex = firstTriangleIndex;
            TriangleCount = triangleCount;
		}

        public bool ContainsTriangle(int tri) {
            return tri >= FirstTriangleIndex && tri < SupremumTriIndex;
        }

        /// <summary>
        /// Lays the lists back to back from zero: counts {2, 1} give 0-&gt;6 and 6-&gt;9.
        /// </summary>
        public static TriangleList[] CreateRange(params int[] triangleCounts) {
            TriangleList[] res = new TriangleList[triangleCounts.Length];
            int firstTri = 0;
            for (int i = 0; i < triangleCounts.Length; i++) {
                res[i] = new TriangleList(firstTri, triangleCounts[i]);
                firstTri += 3 * triangleCounts[i];
            }
            return res;
        }

        /// <summary>
        /// Returns the first list that matches. Throws when no list contains the index, which
        /// includes an empty array.
        /// </summary>
        public static int IndexOfContainingTriangleList(TriangleList[] lists, int tri) {
            for (int i = 0; i < lists.Length; i++) {
                if (lists[i].ContainsTriangle(tri)) {
                    return i;
                }
            }

            throw new Exception($"None of the provided {nameof(TriangleList)}s contain the index: {tri}");
        }

		/// <summary>
		/// Builds new TriangleList objects, so later edits to the input lists do not show up in the
		/// result.
		/// </summary>
		public static TriangleList[] DeepCopy(IList<TriangleList> lists) {
			TriangleList[] res = new TriangleList[lists.Count];
			for(int i=0; i<lists.Count; i++) {
				res[i] = new TriangleList(lists[i].FirstTriangleIndex, lists[i].TriangleCount);
			}
			return res;
		}

        public override string ToString() {
            if (TriangleCount == 0) return "EMPTY";

            return $"{FirstTriangleIndex}->{SupremumTriIndex} (tc:{TriangleCount})";
        }
    }

    [Serializable]
	public class PolygonalFace {
        //The contour and all the holes (if present) of a PolygonalFace can be interpreted as a set of loops (chains) of halfedges.
        //halfedge -> halfedge.opposite -> next --> next.opposite -> ...
        //Since the halfedge.opposite.opposite == halfedge.next.opposite.next == halfedge
        //
        //When connecting with polygon that lays on a certain plane with some other polygon - you
        //cannot create edges from the contour, or any of the holes to any halfedge within the holes:
        //this causes geometry errors.
        //One should only extethe halfedge strip ("chain") form any of the loops, but not from the 
        //chain's halfedges (i.e. at least one different loop in between must be present).

        public int[] Contour;
        /// <summary>
        /// The face definitions in this file set this to an empty array, not null; AllLoops
        /// enumerates it, so it must not be null.
        /// </summary>
        public int[][] Holes;

		/// <summary>
		/// Yields the contour first, then each hole in array order.
		/// </summary>
		public IEnumerable<int[]> AllLoops {
            get {
                yield return Contour;
                foreach(int[] hole in Holes) {
                    yield return hole;
                }
            }
        }

        //IMPORTANT: this property can only be used with manifold polyhedrons!
        public int FirstTriangleStartHalfedge;
        public int TriangleCount;
        /// <summary>
        /// Exclusive end of the face's halfedge range: start plus three per triangle.
        /// </summary>
        public int SupremumTriIndex => FirstTriangleStartHalfedge + 3 * TriangleCount;


        public override string ToString() {
            return $"s:{FirstTriangleStartHalfedge} tc:{TriangleCount} | {Arrays.ToString(Contour)}";
        }
    }

	[Serializable]
	public class FaceData : IDisposable {
		public PolygonalFace[] Faces;
		/// <summary>
		/// Faces before this index are manifold, and faces from it on are nonmanifold. It equals
		/// Faces.Length when there are none of the latter.
		/// </summary>
		public int FirstNonmanifoldFaceIndex;
		public bool ContainsNonmanifoldFaces => FirstNonmanifoldFaceIndex < Faces.Length;

		public IEnumerable<PolygonalFace> ManifoldFaces {
			get {
				for (int i = 0; i < FirstNonmanifoldFaceIndex; i++) {
					yield return Faces[i];
				}
			}
		}

		public IEnumerable<PolygonalFace> NonmanifoldFaces {
			get {
				for (int i = FirstNonmanifoldFaceIndex; i < Faces.Length; i++) {
					yield return Faces[i];
				}
			}
		}

        /// <summary>
        /// Treats every face as manifold.
        /// </summary>
        public FaceData(PolygonalFace[] faces) : this(faces, faces.Length) {
        }
        
		public FaceData(PolygonalFace[] faces, int firstNonmanifoldFaceIndex) {
			Faces = faces;
			FirstNonmanifoldFaceIndex = firstNonmanifoldFaceIndex;
		}

		/// <summary>
		/// Manifold faces come first, so their count marks the split. The manifold sequence is
		/// enumerated twice, once by Concat and once by Count.
		/// </summary>
		public FaceData(IEnumerable<PolygonalFace> manifoldFaces, IEnumerable<PolygonalFace> nonmanifoldFaces) : this(
			manifoldFaces.Concat(nonmanifoldFaces).ToArray(), manifoldFaces.Count()) {
        }

        public void Dispose() {
            Faces = null;
        }
    }


    //There are always shape-specific, hence internal:
	internal class TriangularFaceGroupDefinition : IFaceGroupDefinition {
        private readonly int _firstTriangle;
        private readonly int _faceCount;

        /// <summary>
        /// firstTriangle is a halfedge index, as the stride of 3 in GetAllFaces shows.
        /// </summary>
        public TriangularFaceGroupDefinition(int firstTriangle, int faceCount) {
            _firstTriangle = firstTriangle;
            _faceCount = faceCount;
        }

        /// <summary>
        /// Face i is the one triangle starting at f = first + 3i, with a three-halfedge contour.
        /// With first 0, face 2 gets contour {6, 7, 8}.
        /// </summary>
        public PolygonalFace[] GetAllFaces() {
            PolygonalFace[] res = new PolygonalFace[_faceCount];
            for(int i=0; i<res.Length; i++) {
                int f = _firstTriangle + 3 * i;
                int[] contour = new[] { f, f + 1, f + 2 };
                res[i] = new PolygonalFace {
                    FirstTriangleStartHalfedge = f,
                    TriangleCount = 1,
                    Contour = contour,
                    Holes = new int[0][]
                };
            }
            return res;
        }
    }


	internal class RectangularFaceGroupDefinition : IFaceGroupDefinition {
		private readonly int _firstTriangle;
		private readonly int _faceCount;

		public RectangularFaceGroupDefinition(int firstTriangle, int faceCount) {
			_firstTriangle = firstTriangle;
			_faceCount = faceCount;
		}

		/// <summary>
		/// Face i spans two triangles, or six halfedges, from f = first + 6i. The contour leaves
		/// out f+2 and f+5. With first 0, face 1 gets {6, 7, 9, 10}.
		/// </summary>
		public PolygonalFace[] GetAllFaces() {
			PolygonalFace[] res = new PolygonalFace[_faceCount];
			for (int i = 0; i < res.Length; i++) {
				int f = _firstTriangle + 6 * i;
				int[] contour = new[] { f, f + 1, f + 3, f + 4 };
				res[i] = new PolygonalFace {
					FirstTriangleStartHalfedge = f,
					TriangleCount = 2,
					Contour = contour,
					Holes = new int[0][]
				};
			}
			return res;
		}
	}


    internal class CompositeFaceGroupDefinition : IFaceGroupDefinition {
        private readonly IFaceGroupDefinition[] _partialDefinitions;

        public CompositeFaceGroupDefinition(params IFaceGroupDefinition[] partialDefinitions) {
            _partialDefinitions = partialDefinitions;
        }

        /// <summary>
        /// Results follow the order of the parts, and faces keep the halfedge indices their parts
        /// gave them, with no offset.
        /// </summary>
        public PolygonalFace[] GetAllFaces() {
            List<PolygonalFace> res = new List<PolygonalFace>();
            foreach (IFaceGroupDefinition def in _partialDefinitions) {
				res.AddRange(def.GetAllFaces());
            }
            return res.ToArray();
        }
    }
}
