/*
 * Wraps an already-read LibraryGeometry as a parametric primitive. ImportedPrimitiveParameters
 * holds the geometry and routes evaluation to ImportedPrimitiveManager, which turns it into a Mesh
 * when meshes are requested. The generic ImportedPrimitive node carries these parameters with a
 * chosen transform type. Two subclasses fix that type to CompositeTransform3D or
 * MatrixTransform3D. Each node class has a protected cloning constructor that its CreateClone
 * calls to create a new instance of its own type.
 */
using Welnevan.MathF.Geometry;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ImportExport.Import
{
    public class ImportedPrimitiveParameters
      : PrimitiveParameters
    {
        /// <summary>
        /// Publicly readable field behind Geometry. It is set only in the constructor and shared,
        /// not copied, by DuplicateCore.
        /// </summary>
        public readonly LibraryGeometry _geometry;

        public LibraryGeometry Geometry
        {
            get { return _geometry; }
        }

        public ImportedPrimitiveParameters(LibraryGeometry geometry)
        {
            _geometry = geometry;
        }

        public override IObjectManager Manager => ImportedPrimitiveManager.Instance;

        protected override PrimitiveParameters DuplicateCore()
        {
            return new ImportedPrimitiveParameters(_geometry);
        }

        protected override object CreateExtendedParameters(PrimitiveEvaluationContext ctx)
        {
            return new _ExtendedPrimitiveParameters<ImportedPrimitiveParameters>(this, ctx);
        }

        /// <summary>
        /// Equality is by geometry reference: two parameter objects match only when they wrap the
        /// same LibraryGeometry instance, even if another instance has identical contents.
        /// GetHashCode uses the geometry's own hash. LibraryGeometry does not override it, so that
        /// is the reference hash, which keeps the two consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            ImportedPrimitiveParameters p = obj as ImportedPrimitiveParameters;
            if (p == null) return false;
            return object.ReferenceEquals(_geometry, p._geometry);
        }

        public override int GetHashCode()
        {
            return _geometry.GetHashCode();
        }
    }

    internal class ImportedPrimitiveManager
      : PrimitiveManager<ImportedPrimitiveParameters>
    {
        public static readonly ImportedPrimitiveManager Instance = new ImportedPrimitiveManager();

        /// <summary>
        /// Builds only the mesh, and only when the context asks for meshes; the polyhedron, edge
        /// data and face definition are left as passed in. Unlike ImportManager.CreateMesh, it
        /// reads normals from NormalCoordinates at the vertex's own index, so it expects one normal
        /// per position. No line indices are produced.
        /// </summary>
        protected override void CreateGeometry(ImportedPrimitiveParameters parameters, PrimitiveEvaluationContext provider, ref Polyhedron polyhedron, ref Mesh mesh, ref EdgeData edgeData, ref IFaceGroupDefinition faceDefinition)
        {

            LibraryGeometry geom = parameters.Geometry;
            if (provider.EvaluateMeshes)
            {

                int vCnt = geom.PositionCoordinates.Count;
                int tCnt = geom.TriangleIndices.Count;
                VertexPNT[] vertices = new VertexPNT[vCnt];
                int[] indices = new int[tCnt * 3];

                for (int i = 0; i < geom.PositionCoordinates.Count; i++)
                {
                    // Texture coordinates also follow the vertex index. They are zero when the
                    // list is missing or shorter than the positions.
                    vertices[i] = new VertexPNT(geom.PositionCoordinates[i], geom.NormalCoordinates[i], (geom.TextureCoordinates != null) ? (geom.TextureCoordinates.Count > i) ? geom.TextureCoordinates[i] : Vect2F.Zero : Vect2F.Zero);
                }

                for (int i = 0; i < geom.TriangleIndices.Count; i++)
                {
                    TriangleIndex t = geom.TriangleIndices[i];
                    // Only each triangle's position indices are used; its Normal and Texture
                    // indices are ignored here.
                    indices[i * 3] = (int)t.Position.x;
                    indices[i * 3 + 1] = (int)t.Position.y;
                    indices[i * 3 + 2] = (int)t.Position.z;
                }


                // A single triangle list covers all triangles from index 0.
                TriangleList[] triList = new TriangleList[] { new TriangleList(0, tCnt) };

                mesh = new Mesh(vertices, indices, triList, new AABB3F(vertices));
            }
        }

        /// <summary>
        /// Materials pass through unchanged, whatever totalMPCount is.
        /// </summary>
        public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
        {
            return givenParameters;
        }
    }

    /// <summary>
    /// Primitive node representing a triangular import geometry.
    /// </summary>
    public class ImportedPrimitive<TTransform>
      : ParametricPrimitive<ImportedPrimitiveParameters, TTransform>
      where TTransform : Transform3D, new()
    {
        public ImportedPrimitive(ImportedPrimitiveParameters parameters, params IVisualMaterial[] materialParameters)
            : base(parameters, materialParameters)
        {
        }

        public ImportedPrimitive(LibraryGeometry geometry, params IVisualMaterial[] materialParameters)
            : this(new ImportedPrimitiveParameters(geometry), materialParameters)
        {
        }

        /// <summary>
        /// Cloning constructor called by CreateClone; it passes the flag straight to the base
        /// class.
        /// </summary>
        protected ImportedPrimitive(bool areYouSureThatYouAreCloning)
            : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            return new ImportedPrimitive<TTransform>(true);
        }
    }

    /// <inheritdoc />
    public class ImportedPrimitive
      : ImportedPrimitive<CompositeTransform3D>
    {
        public ImportedPrimitive(ImportedPrimitiveParameters parameters, params IVisualMaterial[] materialParameters)
            : base(parameters, materialParameters)
        {
        }

        public ImportedPrimitive(LibraryGeometry geometry, params IVisualMaterial[] materialParameters)
            : base(new ImportedPrimitiveParameters(geometry), materialParameters)
        {
        }

        protected ImportedPrimitive(bool areYouSureThatYouAreCloning)
            : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            return new ImportedPrimitive(true);
        }
    }

    /// <inheritdoc />
    public class ImportedPrimitiveM
      : ImportedPrimitive<MatrixTransform3D>
    {
        public ImportedPrimitiveM(ImportedPrimitiveParameters parameters, params IVisualMaterial[] materialParameters)
            : base(parameters, materialParameters)
        {
        }

        public ImportedPrimitiveM(LibraryGeometry geometry, params IVisualMaterial[] materialParameters)
            : base(new ImportedPrimitiveParameters(geometry), materialParameters)
        {
        }

        /// <summary>
        /// Passes null rather than an empty array as the materials.
        /// </summary>
        public ImportedPrimitiveM(LibraryGeometry geometry)
            : base(new ImportedPrimitiveParameters(geometry), null)
        {
            
        }

        protected ImportedPrimitiveM(bool areYouSureThatYouAreCloning)
            : base(areYouSureThatYouAreCloning)
        {
        }

        protected override VisualNode CreateClone()
        {
            return new ImportedPrimitiveM(true);
        }
    }
}
