/*
 * Turns the file named by ImportParameters into meshes inside a VisualObjectData during object
 * evaluation. CreateMeshes reads the file with ModelerImport and walks its library geometries. For
 * Collada files it goes through the transforms that each visual scene node assigns to a geometry;
 * for other files it places each geometry directly. Each geometry and transform pair goes to
 * ProcessLibraryGeometry, which builds a Mesh with CreateMesh and adds it as a scaled primitive.
 * The shared singleton also records the importer's material count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.ImportExport.Import.Collada;
using Welnevan.DebugUtils;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;

namespace Welnevan.ImportExport.Import
{
    /// <summary>
    /// Object manager for ImportExport geometry. 
    /// </summary>
    /// <seealso cref="Mesh"/>
    public class ImportManager
      : ParametricVisualObjectManager<ImportParameters>
    {
        public static readonly ImportManager Instance = new ImportManager();

        /// <summary>
        /// Material count reported by the importer for the most recently evaluated import. Every
        /// evaluation overwrites it on the shared Instance, so it reflects only the last import.
        /// </summary>
        public int MaterialCount
        {
            get;
            private set;
        }

        /// <summary>
        /// This method is called during object evaluation. It creates the <see cref="VisualObjectData" /> 
        /// holding the meshes read from the file named by the parameters.
        /// </summary>
        protected override VisualObjectData CreateObjectData(ImportParameters parameters, IObjectContext provider, EvaluationContext context)
        {
            VisualObjectData data = new VisualObjectData(parameters);
            CreateMeshes(parameters, context, ref data);

            return data;
        }

        private static void CreateMeshes(ImportParameters parameters, EvaluationContext context, ref VisualObjectData result)
        {
            // The importer stores textures in the scene's texture cache at index 0. ReadFile must
            // run before any geometry, material or node list is queried.
            ModelerImport importer = new ModelerImport(parameters.FileName, null) { TextureCache = context.Scene.GetTextureCache(0) };
            importer.ReadFile();

            // Non-Collada files: each geometry is placed once with its own Transformation, and its
            // material is read directly from importer.Materials by geometry ID.
            if (!importer.IsColladaImport)
            {
                foreach (string pId in importer.LibraryGeometryIds)
                {
                    LibraryGeometry geom = importer.GetLibraryGeometry(pId);
                    ProcessLibraryGeometry(geom, importer.Materials[geom.ID], parameters, context, ref result);
                }
            }
            else
            {
                // Collada files: each visual scene node supplies its own transform lists, so a
                // geometry referenced by several nodes yields one primitive for every transform
                // listed.
                foreach (LibraryNode xnode in importer.VisualSceneNodes)
                {
                    global::Welnevan.DebugUtils.Expect.ShouldNotBeNull(xnode, string.Format("Import <{0}> error: there must be at least one node. Invalid format maybe?", parameters.FileName));

                    // The node fills this map with transforms keyed by geometry ID. Geometries
                    // with no entry are skipped for this node.
                    Dictionary<string, List<Matrix4x4>> transformIds = new Dictionary<string, List<Matrix4x4>>();
                    xnode.GetGeometryTransformations(ref transformIds);

                    foreach (string geomId in importer.LibraryGeometryIds)
                    {
                        if (transformIds.ContainsKey(geomId))
                        {
                            LibraryGeometry geom = importer.GetLibraryGeometry(geomId);

                            if (geom.TriangleIndices.Count == 0) continue;

                            // Falls back to the default material when the importer has none for
                            // this geometry ID.
                            IVisualMaterial material = Materials.Default;
                            if (importer.Materials.ContainsKey(geom.ID))
                            {
                                material = importer.Materials[geom.ID];
                            }
                            ProcessLibraryGeometry(geom, transformIds[geomId], material, parameters, context, ref result);



                        }

                    }

                }

            }
            ImportManager.Instance.MaterialCount = importer.ImportedMaterialCount;
        }

        /// <summary>
        /// Non-Collada overload: places the geometry once, using the Transformation stored on the
        /// geometry itself, which is identity unless set.
        /// </summary>
        private static void ProcessLibraryGeometry(LibraryGeometry libGeom, IVisualMaterial material, ImportParameters parameters, EvaluationContext context, ref VisualObjectData result)
        {
            ProcessLibraryGeometry(libGeom, new Matrix4x4[] { libGeom.Transformation }, material, parameters, context, ref result);
        }

        /// <summary>
        /// Adds one primitive per transform, each with a freshly built Mesh, a new GUID string as
        /// its name and the given material. Each transform is combined with a uniform scale by
        /// ModelerImport.ToMilimeter.
        /// </summary>
        private static void ProcessLibraryGeometry(LibraryGeometry libGeom, IEnumerable<Matrix4x4> transformations, IVisualMaterial material, ImportParameters parameters, EvaluationContext context, ref VisualObjectData result)
        {
            if (libGeom.TriangleIndices.Count == 0) return;

            foreach (Matrix4x4 transformMatrix in transformations)
            {
                MatrixTransform3D transform = new MatrixTransform3D();
                transform.Value = transformMatrix * Matrix4x4.CreateUniformScale(ModelerImport.ToMilimeter);


                result.AddPrimitive(CreateMesh(libGeom), System.Guid.NewGuid().ToString(), transform, material);
            }
        }

        /// <summary>
        /// Builds an indexed mesh with one vertex per position coordinate and triangle indices
        /// taken from each TriangleIndex.Position. Normals and texture coordinates are attached to
        /// those shared vertices through the per-corner Normal and Texture indices. A vertex used
        /// by several triangles therefore keeps the values of the last triangle that references it.
        /// </summary>
        private static Mesh CreateMesh(LibraryGeometry geom)
        {
            int vCnt = geom.PositionCoordinates.Count;
            int tCnt = geom.TriangleIndices.Count;
            VertexPNT[] vertices = new VertexPNT[vCnt];
            int[] indices = new int[tCnt * 3];
            Tuple<int, int>[] lineIndices = new Tuple<int, int>[(geom.LineIndices != null) ? geom.LineIndices.Count : 0];

            // Seeds each vertex with a zero normal and the texture coordinate at the same index.
            // It uses zero when that coordinate is missing. The triangle loop below may replace
            // both.
            for (int i = 0; i < geom.PositionCoordinates.Count; i++)
            {
                vertices[i] = new VertexPNT(
                  geom.PositionCoordinates[i],
                  Vect3F.Zero,
                  (geom.TextureCoordinates != null) ? (geom.TextureCoordinates.Count > i) ? geom.TextureCoordinates[i] : Vect2F.Zero : Vect2F.Zero);
            }

            for (int i = 0; i < geom.TriangleIndices.Count; i++)
            {
                // Position, Normal and Texture each hold one index per corner in x, y and z,
                // truncated to int. For example, Position (4, 7, 9) with Normal (2, 2, 2) gives
                // vertices 4, 7 and 9 normal coordinate 2.
                int xPos = (int)geom.TriangleIndices[i].Position.x;
                int yPos = (int)geom.TriangleIndices[i].Position.y;
                int zPos = (int)geom.TriangleIndices[i].Position.z;
                int xNorm = (int)geom.TriangleIndices[i].Normal.x;
                int yNorm = (int)geom.TriangleIndices[i].Normal.y;
                int zNorm = (int)geom.TriangleIndices[i].Normal.z;
                int xTex = (int)geom.TriangleIndices[i].Texture.x;
                int yTex = (int)geom.TriangleIndices[i].Texture.y;
                int zTex = (int)geom.TriangleIndices[i].Texture.z;



                vertices[xPos].Normal = geom.NormalCoordinates[xNorm];
                vertices[yPos].Normal = geom.NormalCoordinates[yNorm];
                vertices[zPos].Normal = geom.NormalCoordinates[zNorm];

                // A missing list or an out-of-range texture index gives a zero texture coordinate.
                vertices[xPos].Texture = (geom.TextureCoordinates != null) ? (geom.TextureCoordinates.Count > xTex) ? geom.TextureCoordinates[xTex] : Vect2F.Zero : Vect2F.Zero;
                vertices[yPos].Texture = (geom.TextureCoordinates != null) ? (geom.TextureCoordinates.Count > yTex) ? geom.TextureCoordinates[yTex] : Vect2F.Zero : Vect2F.Zero;
                vertices[zPos].Texture = (geom.TextureCoordinates != null) ? (geom.TextureCoordinates.Count > zTex) ? geom.TextureCoordinates[zTex] : Vect2F.Zero : Vect2F.Zero;

                indices[i * 3] = (int)geom.TriangleIndices[i].Position.x;
                indices[i * 3 + 1] = (int)geom.TriangleIndices[i].Position.y;
                indices[i * 3 + 2] = (int)geom.TriangleIndices[i].Position.z;
            }

            if (geom.LineIndices != null)
            {
                for (int i = 0; i < geom.LineIndices.Count; i++)
                {
                    // Each line is a pair of vertex indices. Convert.ToInt32 rounds non-integral
                    // values to the nearest integer, while the triangle casts above truncate.
                    lineIndices[i] = new Tuple<int, int>(System.Convert.ToInt32(geom.LineIndices[i].x), System.Convert.ToInt32(geom.LineIndices[i].y));
                }
            }

            // One triangle list starting at 0 with tCnt triangles, covering the whole index array.
            TriangleList[] triList = new TriangleList[] { new TriangleList(0, tCnt) };


            return new Mesh(vertices, indices, triList, new AABB3F(vertices), lineIndices.ToArray());
        }
    }
}
