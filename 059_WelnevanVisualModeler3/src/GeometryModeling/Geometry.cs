/*
 * Holds triangle geometry in two layers. Mesh stores a vertex array, a flat index array with three
 * entries per triangle, a list of triangle ranges and a bounding box. Geometry bundles such a mesh
 * with an optional halfedge polyhedron and with edge, face and manifold data. Mesh answers picking
 * queries in two ways: it tests a local-space ray against each triangle, or it projects all
 * vertices into the viewport and tests them against a screen rectangle. New meshes come from
 * transforming or copying an existing one, or from a polyhedron, where each halfedge becomes one
 * flat-shaded vertex; both classes can turn into H3D proxies. Several Geometry methods read Mesh
 * and Polyhedron without null checks.
 */
using System.Linq;
using Welnevan.H3D;
using Welnevan.Math;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.NativeUtils;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.GeometryModeling.IntersectionHandling;
using Welnevan.VisualModeler3.Presentation;
using Math = System.Math;
using Matrix4x4 = Welnevan.Math.LinearAlgebra.Matrix4x4;
using Serializer = Welnevan.VisualModeler3.Utils.ArraySerializer;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;

namespace Welnevan.VisualModeler3.GeometryModeling
{
	#region Mesh

	/// <summary>
	/// Dreieckslisten-Container mit mehreren Modellelementen.
	/// </summary>
	[System.Serializable]
	public class Mesh : ProductModeling.Utils.DisposableBase, System.Runtime.Serialization.ISerializable, H3D.IH3DSerializable {
		/// <summary>
		/// Set from IdGenerator when a mesh is built, but taken from the stored value when one is
		/// deserialized.
		/// </summary>
		public int Id { get; }

		//Indizeileiste für die Dreiecke des Objekts
		public int[] Indices { get; internal set; }

		//Vertizenliste für das Objekt
		public MathF.LinearAlgebra.VertexPNT[] Vertices { get; private set; }

		//Für die Teilobjekte des Objekts
		public TriangleList[] MeshParts { get; private set; }

		//Boundingbox  vom Objekt
		public AABB3F BoundingBox { get; internal set; }

		//Liste aller Indexpaare für die Trennunsgkanten im Netz
		public System.Tuple<int, int>[] SeparationLines { get; private set; }

		/// <summary>
		/// Builds a mesh with no separation lines by passing an empty array.
		/// </summary>
		public Mesh(MathF.LinearAlgebra.VertexPNT[] vertices, int[] indices, TriangleList[] meshParts, AABB3F boundingBox)
			: this(vertices, indices, meshParts, boundingBox, new System.Tuple<int, int>[0]) { }

		/// <summary>
		/// Stores the given arrays by reference, so later changes the caller makes to them show
		/// through in this mesh.
		/// </summary>
		public Mesh(MathF.LinearAlgebra.VertexPNT[] vertices, int[] indices, TriangleList[] meshParts, AABB3F boundingBox, System.Tuple<int, int>[] separationLines) {
			this.Id = IdGenerator.GenerateId();
			this.Vertices = vertices;

			this.Indices = indices;

			this.MeshParts = meshParts;

			this.BoundingBox = boundingBox;

			this.SeparationLines = separationLines;
		}

		/// <summary>
		/// Copies the vertices, indices and mesh parts but goes through the four-argument
		/// constructor, so the copy gets a new Id and no separation lines.
		/// </summary>
		public Mesh DeepCopy() {
			var verticesCopy = MathF.Utils.Arrays.Copy(this.Vertices);
			var indicesCopy = MathF.Utils.Arrays.Copy(this.Indices);
			var meshPartsCopy = TriangleList.DeepCopy(this.MeshParts);

			var m = new Mesh(
				verticesCopy,
				indicesCopy,
				meshPartsCopy,
				this.BoundingBox);

			return m;
		}

		/// <summary>
		/// Without deepCopy the result shares the Indices and MeshParts arrays with this mesh.
		/// Either way it gets a new Id and no separation lines.
		/// </summary>
		public Mesh Transform(ref Matrix4F t, bool deepCopy = false) {
			var vertices = Matrix4F.AffineTransformAll(Vertices, ref t);

			// The box is transformed directly rather than recomputed from the transformed
			// vertices.
			var box = BoundingBox.Transform(ref t);

			int[] indices = this.Indices;
			TriangleList[] meshParts = this.MeshParts;

			if (deepCopy) {
				indices = MathF.Utils.Arrays.Copy(indices);
				meshParts = TriangleList.DeepCopy(meshParts);
			}

			var m = new Mesh(vertices, indices, meshParts, box);
			return m;
		}

		/// <summary>
		/// Ermittelt ob der angegebene Strahl das Netz schneidet.
		/// </summary>
		/// <param name="rayInLocal"></param>
		/// <param name="ipoint"></param>
		/// <returns></returns>
		internal bool Instersect(RayF rayInLocal, out MathF.LinearAlgebra.Vect3F ipoint) {
			// Stays NaN when no triangle is hit.
			ipoint = MathF.LinearAlgebra.Vect3F.NaN;

			// A cheap bounding box test comes first, so rays that miss the box skip the
			// per-triangle loop.
			if (!rayInLocal.Intersects(BoundingBox, ref ApproximateComparerF.Default)) {
				return false;
			}

			bool result = false;
			float mind2 = float.PositiveInfinity;

			//alle Dreiecke des Netzes durchgehen
			for (int i1 = 0; i1 < Indices.Length; i1 += 3) {
				//Ecken des Dreiecks
				var p1 = Vertices[Indices[i1 + 0]].Position;
				var p2 = Vertices[Indices[i1 + 1]].Position;
				var p3 = Vertices[Indices[i1 + 2]].Position;

				//Dreiecks-Strahlenschnitt ermitteln
				var res2 = IntersectionHandling
					.Intersection
					.Ray2Triangle(ref rayInLocal, ref p1, ref p2, ref p3, out var ipoint2);

				//Schnitt ermittelt?

				if (res2 == RayTriangleIntersectionKind.Point) {
					// Only a single-point hit counts; other intersection kinds are ignored.
					result = true;

					//Abstand vom Startpunkt berechnen 
					var d2 = MathF.LinearAlgebra.Vect3F.SquaredDistance(ref ipoint2, ref rayInLocal.Start);

					//nur der nähere Punkt interessiert
					if (d2 < mind2) {
						// Squared distances sort in the same order as real distances, so the
						// closest hit wins. For example, hits at squared distances 9 and 4 leave
						// the one at 4.
						ipoint = ipoint2;
						mind2 = d2;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Ermittelt ob der angegebene Rahmen (oder ein Teil von ihm) vom Netz geschnitten wird.
		/// </summary>
		/// <param name="box">Rahmen in Bildkoordinaten.</param>
		/// <param name="worldTransform"></param>
		/// <param name="canvas"></param>
		/// <param name="apx">Näherungsgenauigkeit für int-Rechnungen.</param>
		/// <returns></returns>
		internal bool Intersect(AABB2F box, Matrix4F worldTransform, IRenderData canvas, ref ApproximateComparerF apx) {
			// Projects every vertex position into viewport coordinates with the world transform
			// before any triangle is tested.
			var v = Vertices.Select(iv => iv.Position).ToArray();
			var v2 = PresentationUtils.ProjectAllToViewport(canvas, v, ref worldTransform);
			var bf = new TriangleToRectangleIntersectorF(box, ref apx);

			//alle Dreiecke durchlaufen
			for (var j = 0; j < Indices.Length; j += 3) {
				var t1 = v2[Indices[j]];
				var t2 = v2[Indices[j + 1]];
				var t3 = v2[Indices[j + 2]];

				var triangle2 = new Triangle2F(t1, t2, t3);

				//das taucht im Rahmen auf
				if (bf.Overlap(triangle2)) {
					// Returns on the first overlapping triangle; a mesh without triangles gives
					// false.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Ermittelt ob der angegebene Rahmen vollständig vom Netz geschnitten wird.
		/// </summary>
		/// <param name="box">Rahmen in Bildkoordinaten.</param>
		/// <param name="worldTransform"></param>
		/// <param name="canvas"></param>
		/// <param name="apx">Näherungsgenauigkeit für int-Rechnungen.</param>
		/// <returns></returns>
		internal bool IncludedIn(AABB2F box, Matrix4F worldTransform, IRenderData canvas, ref ApproximateComparerF apx) {
			var v = Vertices.Select(iv => iv.Position).ToArray();
			var v2 = PresentationUtils.ProjectAllToViewport(canvas, v, ref worldTransform);

			//alle Dreiecke durchlaufen
			for (var j = 0; j < Indices.Length; j += 3) {
				var t1 = v2[Indices[j]];
				var t2 = v2[Indices[j + 1]];
				var t3 = v2[Indices[j + 2]];

				var triangle2 = new Triangle2F(t1, t2, t3);

				//das taucht nicht im Rahmen auf
				if (!box.Contains(triangle2.BoundingBox)) {
					// Uses the triangle's 2D bounding box, so a triangle counts as outside as soon
					// as its box leaves the rectangle.
					return false;
				}
			}

			// Reached only when every triangle fits, which includes an empty index array.
			return true;
		}

		/// <summary>
		/// Builds one vertex per halfedge, all three vertices of a triangle carrying its face
		/// normal, which gives flat shading. The polyhedron's surface groups become the mesh parts.
		/// </summary>
		public static Mesh CreateRudeMeshForPolyhedron(Polyhedron polyhedron) {
			var vertices = new VertexPNT[polyhedron.Halfedge2Vertex.Length];

			// The index array comes from Arrays.Range over the vertex count, matching vertices
			// stored in halfedge order.
			var triangles = MathF.Utils.Arrays.Range(vertices.Length);

			for (var h = 0; h < polyhedron.Halfedge2Vertex.Length; h += 3) {
				// Halfedges h, h+1 and h+2 form one triangle; for example, h = 3 fills vertices 3
				// to 5 with that triangle's normal.
				var n = (Vect3F)polyhedron.NormalOfTriangle(h);

				vertices[h] = GetVPNT(polyhedron, h, n);
				vertices[h + 1] = GetVPNT(polyhedron, h + 1, n);
				vertices[h + 2] = GetVPNT(polyhedron, h + 2, n);
			}

			return new Mesh(vertices, triangles, polyhedron.SurfaceGroups, (AABB3F)polyhedron.CalculateAABB());
		}

		/// <summary>
		/// Uses the halfedge's start vertex as the position and a zero texture coordinate.
		/// </summary>
		private static VertexPNT GetVPNT(Polyhedron polyhedron, int he, Vect3F n) {
			return new VertexPNT(
				(Vect3F)polyhedron.StartVertexOf(he),
				n,
				Vect2F.Zero
			);
		}

		#region Serialisierung

		/// <summary>
		/// SeparationLines is not written, so a deserialized mesh leaves it null.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("Id", this.Id);

			info.AddValue("Indices", this.Indices);

			Serializer.Serialize(info, "Vertices", this.Vertices);

			info.AddValue("MeshParts", this.MeshParts);

			info.AddValue("BoundingBox", this.BoundingBox);
		}

		public Mesh(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			this.Id = info.GetInt32("Id");

			this.Indices = (int[])info.GetValue("Indices", typeof(int[]));

			// Vertices go through ArraySerializer on both sides, so the key and element type must
			// match GetObjectData.
			this.Vertices = Serializer.Deserialize<MathF.LinearAlgebra.VertexPNT>(info, "Vertices");

			this.MeshParts = (TriangleList[])info.GetValue("MeshParts", typeof(TriangleList[]));

			this.BoundingBox = (AABB3F)info.GetValue("BoundingBox", typeof(AABB3F));
		}

		public IH3DProxy ToProxy(H3DSerializationContextBase context) {
			// Flattens each mesh part into a pair of first triangle and triangle count. For
			// example, parts (0, 4) and (4, 2) give 0, 4, 4, 2.
			var meshPartData = new int[this.MeshParts.Length * 2];

			for (int i = 0; i < this.MeshParts.Length; i++) {
				int ind = 2 * i;

				meshPartData[ind] = this.MeshParts[i].FirstTriangleIndex;
				meshPartData[ind + 1] = this.MeshParts[i].TriangleCount;
			}

			return new MeshProxy() {
				Vertices = ArrayUtils.ToByteArray(this.Vertices),

				Indices = this.Indices,
				
				BoundingBoxMin = this.BoundingBox.Min,
				BoundingBoxMax = this.BoundingBox.Max,

				MeshPartData = meshPartData
			};
		}

		#endregion

		/// <summary>
		/// Drops the array references before the base class finishes disposal.
		/// </summary>
		protected override void DisposeManaged() {
			this.Indices = null;
			this.Vertices = null;
			this.MeshParts = null;

			base.DisposeManaged();
		}
	}

	/// <summary>
	/// Marked obsolete as an error, so any use of this type fails to compile.
	/// </summary>
	[System.Obsolete("Replaced by TriangleList", true)]
	public class MeshPart {
		public MeshPart() {
		}
	}
	#endregion

	#region Geometry

	/// <summary>
	/// Containerklasse für Geometriefunktionen
	/// </summary>
	[System.Serializable]
	public class Geometry : System.IDisposable, IDuplicatable, H3D.IH3DSerializable {
		/// <summary>
		/// Percomputed mesh representation of the polyhedron.
		/// </summary>
		public Mesh Mesh { get; private set; }

		/// <summary>
		/// Optional topology information.
		/// </summary>
		public Polyhedron Polyhedron { get; private set; }

		/// <summary>
		/// Optional edge data.
		/// </summary>
		public EdgeData EdgeData { get; private set; }

		/// <summary>
		/// Optional face data.
		/// </summary>
		public FaceData FaceData { get; private set; }

		/// <summary>
		/// Optional manifold info filled.
		/// </summary>
		public ManifoldInfo ManifoldInfo { get; }

		/// <summary>
		/// Number of surface groups in the corresponding meshs.
		/// </summary>
		public int MaterialParameterCount => Polyhedron?.SurfaceGroups.Length ?? Mesh.MeshParts.Length;

		/// <summary>
		/// Number of triangles in the mesh.
		/// </summary>
		public int TriangleCount {
			// Counts from the polyhedron's halfedges when one is present, else from the mesh
			// indices; three entries make one triangle.
			get {
				var p = this.Polyhedron;

				if (p == null) {
					return Mesh.Indices.Length / 3;
				}

				return p.Halfedge2Vertex.Length / 3;
			}
		}

		public ModelElements ElementsPresent {
			get {
				// Starts from all flags and clears the flag of each member that is null;
				// ManifoldInfo plays no part.
				var elements = ModelElements.All;

				if (Mesh == null) {
					elements = elements & ~ModelElements.Meshes;
				}

				if (Polyhedron == null) {
					elements = elements & ~ModelElements.Polyhedrons;
				}

				if (FaceData == null) {
					elements = elements & ~ModelElements.Faces;
				}

				if (EdgeData == null) {
					elements = elements & ~ModelElements.Edges;
				}

				return elements;
			}
		}

		public Geometry(Mesh mesh, Polyhedron polyhedron = null, EdgeData edgeData = null, FaceData faceData = null, ManifoldInfo manifoldInfo = VisualModeler3.GeometryModeling.ManifoldInfo.Unknown) {
			this.Polyhedron = polyhedron;
			this.Mesh = mesh;
			this.EdgeData = edgeData;
			this.FaceData = faceData;
			this.ManifoldInfo = manifoldInfo;
		}

		/// <summary>
		/// The duplicate shares every member with the original; nothing is copied.
		/// </summary>
		public object Duplicate(DuplicationContext context) {
			return new Geometry(this.Mesh, this.Polyhedron, this.EdgeData, this.FaceData, this.ManifoldInfo);
		}

		public Mesh CreatePolyhedronDebugMesh() {
			// Requires both Mesh and Polyhedron. Each vertex normal is that vertex's offset from
			// the mesh box center, and the polyhedron's halfedge-to-vertex array serves as the
			// index array.
			var center = Mesh.BoundingBox.Center;
			var p = Vect3F.ToVect3FArray(Polyhedron.Vertices);

			var verts = new MathF.LinearAlgebra.VertexPNT[p.Length];
			for (var i = 0; i < p.Length; i++) {
				verts[i] = new MathF.LinearAlgebra.VertexPNT(p[i], p[i] - center, Vect2F.Zero);
			}

			return new Mesh(verts, this.Polyhedron.Halfedge2Vertex, this.Mesh.MeshParts, this.Mesh.BoundingBox);
		}

		public Geometry Transform(ref MathF.LinearAlgebra.Matrix4F t) {
			// Without deepCopy the transformed mesh shares its index and part arrays with this
			// one.
			var mesh = this.Mesh.Transform(ref t);

			// The polyhedron takes the double-precision matrix type, so the float matrix is
			// converted first.
			var mt = (Matrix4x4)t;
			var poly = this.Polyhedron?.Transform(ref mt);

			// Edge and face data are passed on unchanged.
			var g = new Geometry(mesh, poly, this.EdgeData, this.FaceData, this.ManifoldInfo);

			return g;
		}

		/// <summary>
		/// Creates a partial geometry only consisting of the selected triangles.
		/// </summary>
		/// <param name="triangles"></param>
		/// <returns></returns>
		public Geometry GetPartialGeometry(params int[] triangles) {
			var h2vTris = new int[triangles.Length * 3];

			var meshTris = new int[triangles.Length * 3];
			for (var i = 0; i < triangles.Length; i++) {
				// Triangle numbers become offsets into the flat index array; for example,
				// triangles 2 and 5 read Indices 6 to 8 and 15 to 17.
				var t = triangles[i] * 3;

				if (Polyhedron != null) {
					h2vTris[i * 3 + 0] = Polyhedron.Halfedge2Vertex[t];
					h2vTris[i * 3 + 1] = Polyhedron.Halfedge2Vertex[t + 1];
					h2vTris[i * 3 + 2] = Polyhedron.Halfedge2Vertex[t + 2];
				}

				meshTris[i * 3 + 0] = Mesh.Indices[t];
				meshTris[i * 3 + 1] = Mesh.Indices[t + 1];
				meshTris[i * 3 + 2] = Mesh.Indices[t + 2];
			}

			// All picked triangles form one part starting at zero.
			var meshParts = new[] {
				new TriangleList(0, triangles.Length)
			};

			// Keeps the full vertex array and the original bounding box; polyhedron, edge and face
			// data are dropped.
			return new Geometry(
				new Mesh(Mesh.Vertices, meshTris, meshParts, Mesh.BoundingBox),
				null,
				null,
				null,
				ManifoldInfo.Unknown);
		}

		/// <summary>
		/// Prüft ob die angegebene Halbkante natürlich glatt ausgerichtet ist, d.h. die Flächennormalen zu beiden angrenzenden
		/// Flächen stimmen weitestgehend überein.
		/// </summary>
		/// <param name="he"></param>
		/// <returns></returns>
		public bool IsHalfedgeSmooth(int he) {
			var opHE = Polyhedron.OppositeHalfedges[he];
			// A negative opposite halfedge marks a boundary edge, which is never treated as
			// smooth.
			if (opHE < 0) {
				return false;
			}

			var nextHE = GeometryModelingUtils.NextHalfedge(he);
			var nextOP = GeometryModelingUtils.NextHalfedge(opHE);
			var h2v = Mesh.Indices;
			// Compares mesh vertex indices across the edge. The vertex at the next halfedge must
			// equal the opposite's vertex, and this halfedge's vertex must equal the one after the
			// opposite, so both faces use the same vertex entries.
			return h2v[nextHE] == h2v[opHE] && h2v[he] == h2v[nextOP];
		}

		#region IH3DSerializable Member

		/// <summary>
		/// Only the mesh is written; polyhedron, edge and face data are not part of the proxy.
		/// </summary>
		public IH3DProxy ToProxy(H3DSerializationContextBase context) {
			return new GeometryProxy() {
				Mesh = context.ToProxy<MeshProxy>(this.Mesh)
			};
		}

		#endregion

		#region IDisposable Member

		/// <summary>
		/// Only drops references; the mesh itself is not disposed here.
		/// </summary>
		public void Dispose() {
			this.Mesh = null;
			Polyhedron = null;
			EdgeData = null;
			FaceData = null;
		}

		#endregion
	}

	#endregion
}
