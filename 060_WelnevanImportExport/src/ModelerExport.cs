/*
 * Builds an in-memory scene description from modeler primitives: libraries of geometries,
 * materials, effects, images and visual scenes, plus the texture files they refer to. Each
 * primitive goes in through ProcessVisualPrimitive, which sends each mesh part with its material
 * to FillGeometryFromMesh. That gets or creates a LibraryMaterial and its LibraryEffect, both
 * cached under the key from GetTextureFileName. All parts with the same material are then merged
 * into one LibraryGeometry by FillGeometryMesh. Every created object takes its name from the ID
 * property, a single counter shared by all of them, so the order of calls fixes the IDs.
 * SetDirectoryPaths must run before textures are written. ZipFilesToStream and
 * WriteOutputStreamToFile move finished output through mOutputStream.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using Welnevan.VisualModeler3.SceneGraph;
using ICSharpCode.SharpZipLib.Zip;

using Matrix3F = Welnevan.MathF.LinearAlgebra.Matrix3F;
using Matrix4F = Welnevan.MathF.LinearAlgebra.Matrix4F;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using Vect2F = Welnevan.MathF.LinearAlgebra.Vect2F;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;
using VertexPNT = Welnevan.MathF.LinearAlgebra.VertexPNT;
using VisualMaterial = Welnevan.VisualModeler3.Appearance.VisualMaterial;

#endregion

namespace Welnevan.ImportExport
{
    public abstract class ModelerExport
    {
        #region Members

        /// <summary>
        /// The libraries this class fills; every geometry, material, image, effect and visual scene
        /// it creates is added to one of these.
        /// </summary>
        internal LibraryGeometries mLibraryGeometries = new LibraryGeometries();
        internal LibraryMaterials mLibraryMaterials = new LibraryMaterials();
        internal LibraryImages mLibraryImages = new LibraryImages();
        internal LibraryEffects mLibraryEffects = new LibraryEffects();
        internal LibraryVisualScenes mLibraryVisualScenes = new LibraryVisualScenes();

        protected bool mCreateZip = true;
        protected bool mIsWritingToStream = false;
        protected string mTextureDirectory = string.Empty;
        protected string mFileName = string.Empty;
        protected string mOutputFileName = string.Empty;
        protected string mSavedFileName = string.Empty;
        protected LibraryGeometry mLibraryGeometry;

        /// <summary>
        /// Texture file names already registered, after any renaming; AddLibraryImageToCollection
        /// counts matches here to avoid name clashes.
        /// </summary>
        private readonly List<string> mTextureFilesToCopy = new List<string>();
        /// <summary>
        /// Backing counter for ID, starting at 1 and growing by one on each read.
        /// </summary>
        private int mColladaEntryID = 1;

        /// <summary>
        /// Caches keyed by GetTextureFileName: materials with the same texture file name, or
        /// untextured materials with the same diffuse color text, share one effect and one
        /// material.
        /// </summary>
        internal Dictionary<string, LibraryEffect> _libraryEffects = new Dictionary<string, LibraryEffect>();
        internal Dictionary<string, LibraryMaterial> _libraryMaterials = new Dictionary<string, LibraryMaterial>();
        /// <summary>
        /// Reverse lookup from a created material back to its cache key.
        /// </summary>
        internal Dictionary<LibraryMaterial, string> _libraryMaterialNames = new Dictionary<LibraryMaterial, string>();
        /// <summary>
        /// One geometry per material; FillGeometryFromMesh appends every later mesh part with that
        /// material to the geometry already stored here.
        /// </summary>
        internal Dictionary<LibraryMaterial, LibraryGeometry> mGeometriesByMaterial = new Dictionary<LibraryMaterial, LibraryGeometry>();

        /// <summary>
        /// Root node of the single visual scene; the three-argument FillVisualSceneNode adds one
        /// child node per geometry below it.
        /// </summary>
        private readonly VisualSceneNode mVisualSceneNode;
        /// <summary>
        /// Child of the root that collects geometry instances added by the two-argument
        /// FillVisualSceneNode.
        /// </summary>
        private readonly VisualSceneNode mVisualSceneEntityNode;

        internal Scene mScene;

        protected MemoryStream mOutputStream;

        private readonly Welnevan.VisualModeler3.Presentation.TextureCache _textureCache;

        #endregion

        #region ID

        /// <summary>
        /// Generates an id that is used when something is created.
        /// </summary>
        private string ID
        {
            // Each read returns a new ID and advances the counter: the first read gives "ID1", the
            // next "ID2". Using ID twice in one statement therefore yields two different values.
            get
            {
                return "ID" + mColladaEntryID++;
            }
        }

        #endregion

        #region Ctor
        #endregion

        #region Method: ModelerExport

        /// <summary>
        /// Builds the scene skeleton before anything else takes an ID: the visual scene gets "ID1"
        /// and the entity node "ID2", and the Scene refers to the visual scene as "#ID1".
        /// </summary>
        protected ModelerExport(Welnevan.VisualModeler3.Presentation.TextureCache textureCache)
        {
            LibraryVisualScene visualScene = new LibraryVisualScene(ID);
            mLibraryVisualScenes.AddVisualScene(visualScene);

            mVisualSceneNode = new VisualSceneNode("", "Sketchup");
            visualScene.AddNode(mVisualSceneNode);
            mVisualSceneEntityNode = new VisualSceneNode(ID);
            mVisualSceneNode.AddNode(mVisualSceneEntityNode);

            mScene = new Scene(new InstanceVisualScene(visualScene.ID));

            // Changes the working directory of the whole process to the folder of the running
            // assembly; relative paths anywhere in the process then resolve there.
            Environment.CurrentDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _textureCache = textureCache;
        }

        #endregion

        #region Method: AddLibraryImageToCollection

        /// <summary>
        /// Counts every registered name that begins with the base name of pFileName. If any exist,
        /// it builds a new name from the base name, "_", that count, a dot and the extension, and
        /// writes it back through the ref parameter. The prefix test also matches longer names, so
        /// with "woodgrain.png" registered, "wood.png" counts 1. The image entry gets the final
        /// name, and the caller must use that same name for the copy.
        /// </summary>
        private LibraryImage AddLibraryImageToCollection(ref string pFileName)
        {
            string fileName = Path.GetFileNameWithoutExtension(pFileName);
            int imageCount = 0;
            foreach (string file in mTextureFilesToCopy)
            {
                if (file.IndexOf(fileName) == 0)
                    imageCount++;
            }

            if (imageCount > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(fileName);
                sb.Append("_");
                sb.Append(imageCount);
                sb.Append(".");
                sb.Append(Path.GetExtension(pFileName));
                pFileName = sb.ToString();
            }

            LibraryImage image = new LibraryImage(ID, pFileName);
            mLibraryImages.AddImage(image);

            return image;
        }

        #endregion

        #region Method: CreateTextureFile

        protected void CreateTextureFile(string pTextureUrl, string pFileName)
        {
            if (pTextureUrl.StartsWith("memory://"))
            {
                var texture = this._textureCache[pTextureUrl];
                File.WriteAllBytes(Path.Combine(mTextureDirectory, pFileName), texture.SerializedData);
            }
            else
            {
                CopyTextureFile(Path.Combine(this._textureCache.TexturesRootDirectory, pTextureUrl), pFileName);
            }
        }

        #endregion

        #region Method: CopyTextureFile

        /// <summary>
        /// Creates the texture directory if needed and overwrites an existing target. Any copy
        /// error is caught and ignored, so a source that cannot be read leaves no file, while its
        /// image entry stays in the library.
        /// </summary>
        protected void CopyTextureFile(string pSourceTextureFile, string pNewTextureFileName)
        {
            if (!Directory.Exists(mTextureDirectory))
            {
                Directory.CreateDirectory(mTextureDirectory);
            }
            try
            {
                File.Copy(pSourceTextureFile, Path.Combine(mTextureDirectory, pNewTextureFileName), true);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Method: FillLibraryEffect

        /// <summary>
        /// Registers the effect and builds profile → technique "COMMON" → lambert. Diffuse color
        /// and alpha become a byte-valued Color; Convert.ToInt32 rounds half to even, so diffuse
        /// (0.5, 1, 0) at alpha 1 gives ARGB (255, 128, 255, 0). With a texture, the diffuse points
        /// at a sampler parameter, which points at a surface parameter, which points at pImageID.
        /// Specular and emission are set only for untextured materials.
        /// </summary>
        private void FillLibraryEffect(ref LibraryEffect pEffect, VisualMaterial pMaterial, string pImageID, bool pHasTexture)
        {
            mLibraryEffects.AddEffect(pEffect);

            ProfileCommon profile = new ProfileCommon();
            pEffect.AddProfile(profile);

            Technique technique = new Technique("COMMON");
            profile.SetTechnique(technique);

            Vect3 vect = (Vect3)pMaterial.DiffuseColor;
            int r = Convert.ToInt32(vect.x * 255);
            int g = Convert.ToInt32(vect.y * 255);
            int b = Convert.ToInt32(vect.z * 255);
            var color = Color.FromArgb(Convert.ToInt32(pMaterial.Alpha * 255), r, g, b);

            Diffuse diffuse = null;
            Lambert lambert = new Lambert();

            if (pHasTexture)
            {
                // The surface parameter and the sampler parameter take IDs in this order, so the
                // sampler's ID is one higher than the surface's.
                NewParam surface = new NewParam(ID, "2D", pImageID);
                profile.AddNewParam(surface);

                NewParam sampler = new NewParam(ID, surface.SID);
                profile.AddNewParam(sampler);

                diffuse = new Diffuse(new Texture(sampler.SID, "UVSET0"), color);
            }
            else
            {
                diffuse = new Diffuse(color);
                lambert.Specular = new Specular((Vect3)pMaterial.SpecularColor);
                lambert.Emission = new Emission((Vect3)pMaterial.EmissiveColor);
            }
            lambert.SetDiffuse(diffuse);
            technique.SetLambert(lambert);

            // Transparency is 1 minus alpha: alpha 0.25 gives 0.75, grey level
            // Convert.ToInt32(191.25) = 191, so the transparent color is (191, 191, 191). The
            // separate Transparency value is always 1.
            if (pMaterial.Alpha < 1.0)
            {
                double transparency = 1.0f - pMaterial.Alpha;
                int transColor = Convert.ToInt32(transparency * 255);
                Transparent trans = new Transparent(Color.FromArgb(255, transColor, transColor, transColor));
                lambert.SetTransparent(trans);
                lambert.SetTransparency3DS(transparency);
                Transparency tr = new Transparency(1f);
                lambert.SetTransparency(tr);
            }
        }

        #endregion

        #region Method: FillGeometryMesh

        /// <summary>
        /// For a new mesh it creates the position, normal and texture sources and the triangle
        /// group. Otherwise it reuses sources 0, 1 and 2 and triangle group 0, which relies on the
        /// order set in InitLibraryMesh. It then appends the vertices used by indices and adds one
        /// triangle list built from them.
        /// </summary>
        internal void FillGeometryMesh(ref LibraryMesh pLibraryMesh,
            Welnevan.VisualModeler3.GeometryModeling.Mesh pMesh, bool pIsNewMesh, int[] indices,
            VisualMaterial material, Matrix4F transformation, bool reverse = false)
        {
            MeshSource meshPosition;
            MeshSource meshNormal;
            MeshSource meshTexCoords;
            MeshTriangles meshTriangles;

            if (pIsNewMesh)
            {
                meshPosition = new MeshSource(ID);
                meshNormal = new MeshSource(ID);
                meshTexCoords = new MeshSource(ID);
                meshTriangles = new MeshTriangles("Material2");
                InitLibraryMesh(ref pLibraryMesh, meshPosition, meshNormal, meshTexCoords, meshTriangles);
            }
            else
            {
                meshPosition = pLibraryMesh.MeshSources[0];
                meshNormal = pLibraryMesh.MeshSources[1];
                meshTexCoords = pLibraryMesh.MeshSources[2];
                meshTriangles = pLibraryMesh.TriangleGroups[0];
            }

            // Transforms every vertex of the whole mesh, not only this part's, because indices
            // point into the full vertex array.
            VertexPNT[] transformedMeshVertices = Matrix4F.AffineTransformAll(pMesh.Vertices, ref transformation);

            // Distinct keeps first-seen order, so each used vertex is appended once: indices {4,
            // 5, 6, 6, 5, 7} append vertices 4, 5, 6 and 7.
            int[] distinctIndices = indices.Distinct().ToArray();

            // The default matrix is only a placeholder; it is applied only inside the branch that
            // also requires TextureData.
            Matrix3F uvTransformation = material.TextureData != null ? material.TextureData.TextureCoordTransform : default(Matrix3F);
            foreach (int index in distinctIndices)
            {
                VertexPNT vertex = transformedMeshVertices[index];
                var textureCoords = (Vect2)new Vect2F(vertex.Texture.x, vertex.Texture.y);
                if (material.TextureData != null)
                    textureCoords = (Vect2)Vect2F.Transform((Vect2F)textureCoords, ref uvTransformation);

                meshPosition.AddVertex(vertex.Position);
                meshNormal.AddVertex(vertex.Normal);
                meshTexCoords.AddVertex((Vect2F)textureCoords);

                pLibraryMesh.AddVertex(vertex);
            }

            // Each accessor count is the number of floats divided by the stride. For example, 12
            // position floats at stride 3 give 4 vertices; texture coordinates use stride 2.
            // Counts are recomputed from the whole array, so on an appended mesh they include
            // earlier parts.
            uint count = (uint)meshPosition.FloatArray.Count / meshPosition.TechniqueCommon.Accessor.Stride;
            meshPosition.TechniqueCommon.Accessor.SetCount(count);
            count = (uint)meshNormal.FloatArray.Count / meshNormal.TechniqueCommon.Accessor.Stride;
            meshNormal.TechniqueCommon.Accessor.SetCount(count);

            count = (uint)meshTexCoords.FloatArray.Count / meshTexCoords.TechniqueCommon.Accessor.Stride;
            meshTexCoords.TechniqueCommon.Accessor.SetCount(count);

            // get the index array
            // these are only triangles and therefore 3 indices per triangle
            P polies = new P();

            // GetTriangleIndices now needs the vertices of contour and mesh, where the latter are indiced by the above index array -
            // just to keep back wards compatibility and have less changes in this class
            List<uint> triangleIndices = GetTriangleIndices(pLibraryMesh.ContourVertices, indices.Select(vertexIndex => transformedMeshVertices[vertexIndex]));

            // Reversing the whole list also reverses each triangle's winding: [0,1,2, 2,1,3]
            // becomes [3,1,2, 2,1,0]. A mirroring transform thus keeps faces pointing outward.
            if (transformation.IsOrientationReversing)
                triangleIndices.Reverse();

            polies.AddIndices(triangleIndices);
            // For see-through materials a second, reversed copy is added so both sides are
            // emitted. If the list was already reversed above, this second pass restores the first
            // order.
            if (reverse)
            {
                triangleIndices.Reverse();
                polies.AddIndices(triangleIndices);
            }

            meshTriangles.AddP(polies);
        }

        #endregion

        #region Method: InitLibraryMesh

        /// <summary>
        /// Gives each source a float array and an accessor: stride 3 with X, Y, Z for positions and
        /// normals, stride 2 with S, T for texture coordinates. The sources are added in the order
        /// position, normal, texture, which FillGeometryMesh relies on when it reuses a mesh by
        /// index.
        /// </summary>
        private void InitLibraryMesh(ref LibraryMesh pLibraryMesh,
            MeshSource meshPosition, MeshSource meshNormal, MeshSource meshTexCoords, MeshTriangles meshTriangles)
        {
            MeshVertices meshVertices = new MeshVertices(ID);

            FloatArray floatArrayPosition = new FloatArray(ID);
            SourceTechniqueCommon techniquePosition = new SourceTechniqueCommon(new Accessor(floatArrayPosition.ID, 3, Create3DefaultParams()));

            FloatArray floatArrayNormal = new FloatArray(ID);
            SourceTechniqueCommon techniqueNormal = new SourceTechniqueCommon(new Accessor(floatArrayNormal.ID, 3, Create3DefaultParams()));

            FloatArray floatArrayTexCoords = new FloatArray(ID);
            SourceTechniqueCommon techniqueTexCoords = new SourceTechniqueCommon(new Accessor(floatArrayTexCoords.ID, 2, Create2DefaultParams()));

            meshPosition.SetFloatArray(floatArrayPosition);
            meshPosition.SetTechniqueCommon(techniquePosition);

            meshNormal.SetFloatArray(floatArrayNormal);
            meshNormal.SetTechniqueCommon(techniqueNormal);

            meshTexCoords.SetFloatArray(floatArrayTexCoords);
            meshTexCoords.SetTechniqueCommon(techniqueTexCoords);

            pLibraryMesh.AddMeshSource(meshPosition);
            pLibraryMesh.AddMeshSource(meshNormal);
            pLibraryMesh.AddMeshSource(meshTexCoords);
            pLibraryMesh.AddMeshVertices(meshVertices);
            pLibraryMesh.AddMeshTriangles(meshTriangles);

            Input input1 = new Input(meshPosition.ID, "POSITION");
            Input input2 = new Input(meshNormal.ID, "NORMAL");
            meshVertices.AddInput(input1);
            meshVertices.AddInput(input2);

            // The triangles read two indices per corner: offset 0 into the vertices input
            // (position and normal) and offset 1 into the texture coordinates.
            Input input3 = new Input(meshVertices.ID, "VERTEX", 0);
            Input input4 = new Input(meshTexCoords.ID, "TEXCOORD", 1);
            meshTriangles.AddInput(input3);
            meshTriangles.AddInput(input4);
        }

        #endregion

        #region Method: GetTriangleIndices

        /// <summary>
        /// For each part vertex it searches the contour vertices from the end and takes the last
        /// one whose position, normal and texture coordinate all match. A vertex with no match adds
        /// no index. Each lookup scans the whole contour list.
        /// </summary>
        private List<uint> GetTriangleIndices(IList<VertexPNT> contourVertices, IEnumerable<VertexPNT> meshPartVertices)
        {
            List<uint> indices = new List<uint>();
            foreach (VertexPNT vertex in meshPartVertices)
            {
                for (int i = contourVertices.Count - 1; i >= 0; i--)
                {
                    if ((contourVertices[i].Position == vertex.Position) && (contourVertices[i].Normal == vertex.Normal) && (contourVertices[i].Texture == vertex.Texture))
                    {
                        indices.Add((uint)i);
                        break;
                    }
                }
            }

            return indices;
        }

        #endregion

        #region Method: FillVisualSceneNode

        /// <summary>
        /// The "Material2" symbol must equal the material name given to MeshTriangles in
        /// FillGeometryMesh for the binding to link triangles and material. This overload puts the
        /// instance on the shared entity node without a transformation.
        /// </summary>
        private void FillVisualSceneNode(string pGeometryID, string pMaterialID)
        {
            BindVertexInput bindVertexInput = new BindVertexInput("UVSET0", "TEXCOORD");
            InstanceMaterial instanceMaterial = new InstanceMaterial("Material2", pMaterialID);
            instanceMaterial.SetBindVertexInput(bindVertexInput);
            BindMaterial bindMaterial = new BindMaterial(new TechniqueCommon(instanceMaterial));
            InstanceGeometry instanceGeometry = new InstanceGeometry(pGeometryID);
            instanceGeometry.SetBindMaterial(bindMaterial);
            mVisualSceneEntityNode.AddInstanceGeometry(instanceGeometry);
        }

        /// <summary>
        /// Creates a separate child node under the root for each geometry, carrying pTransformation
        /// on the geometry instance.
        /// </summary>
        private void FillVisualSceneNode(string pGeometryID, string pMaterialID, Welnevan.Math.LinearAlgebra.Matrix4x4 pTransformation)
        {
            BindVertexInput bindVertexInput = new BindVertexInput("UVSET0", "TEXCOORD");
            InstanceMaterial instanceMaterial = new InstanceMaterial("Material2", pMaterialID);
            instanceMaterial.SetBindVertexInput(bindVertexInput);
            BindMaterial bindMaterial = new BindMaterial(new TechniqueCommon(instanceMaterial));
            InstanceGeometry instanceGeometry = new InstanceGeometry(pGeometryID);
            instanceGeometry.Transformation = pTransformation;
            instanceGeometry.SetBindMaterial(bindMaterial);
            VisualSceneNode node = new VisualSceneNode(ID);
            node.AddInstanceGeometry(instanceGeometry);
            mVisualSceneNode.AddNode(node);
        }

        #endregion

        #region Method: SetDirectoryPaths

        /// <summary>
        /// Needs mSavedFileName to be set first. The texture directory becomes the temp folder plus
        /// the saved file's base name. An existing directory there is deleted with its contents and
        /// recreated, so textures from an earlier export do not remain. Errors are caught and
        /// ignored.
        /// </summary>
        protected virtual void SetDirectoryPaths()
        {
            mFileName = Path.GetFileNameWithoutExtension(mSavedFileName);
            mTextureDirectory = Path.Combine(Path.GetTempPath(), mFileName);

            try
            {
                if (!Directory.Exists(mTextureDirectory))
                {
                    Directory.CreateDirectory(mTextureDirectory);
                }
                else
                {
                    Directory.Delete(mTextureDirectory, true);
                    Directory.CreateDirectory(mTextureDirectory);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Method: ProcessVisualGraph

        /// <summary>
        /// Pairs materials[i] with mesh.MeshParts[i], from the last part to the first, and copies
        /// that part's TriangleCount × 3 indices. A part with 2 triangles and FirstTriangleIndex 6
        /// copies Indices[6..11]. Materials with alpha below 1 are exported double-sided.
        /// </summary>
        public void ProcessVisualPrimitive(VisualPrimitive primitive, Welnevan.VisualModeler3.Appearance.VisualMaterial[] materials, Matrix4F transformation)
        {
            var mesh = primitive.Geometry.Mesh;
            for (int i = materials.Length - 1; i >= 0; i--)
            {
                var material = materials[i];
                var part = mesh.MeshParts[i];
                var indices = new int[part.TriangleCount * 3];
                Array.Copy(mesh.Indices, part.FirstTriangleIndex, indices, 0, indices.Length);

                bool reverse = (material.Alpha < 1d);
                this.FillGeometryFromMesh(primitive.Geometry.Mesh, material, (Welnevan.Math.LinearAlgebra.Matrix4x4)transformation, indices, reverse);
            }
        }

        #endregion

        #region Method: FillGeometryFromMesh

        /// <summary>
        /// The material is resolved first, which may create a new material, effect and image along
        /// with their IDs; the geometry lookup then uses that material.
        /// </summary>
        private void FillGeometryFromMesh(Welnevan.VisualModeler3.GeometryModeling.Mesh mesh, Welnevan.VisualModeler3.Appearance.VisualMaterial pMaterial, Welnevan.Math.LinearAlgebra.Matrix4x4 pTransformation, int[] indices, bool reverse = false)
        {
            // get the library material
            LibraryMaterial libraryMaterial = GetLibraryMaterial(pMaterial);

            LibraryGeometry libraryGeometry;
            // TryGetValue returns true when a geometry for this material already exists, so
            // isNewGeometry is true for a known material and the branch below runs for a material
            // seen for the first time.
            bool isNewGeometry = mGeometriesByMaterial.TryGetValue(libraryMaterial, out libraryGeometry);
            if (!isNewGeometry)
            {
                libraryGeometry = new LibraryGeometry(ID);
                mLibraryGeometries.AddGeometry(libraryGeometry);
                mGeometriesByMaterial.Add(libraryMaterial, libraryGeometry);

                // fill the library mesh
                LibraryMesh libraryMesh = new LibraryMesh();
                // The vertices are already moved into place here by pTransformation, which is why
                // the scene node below gets the identity matrix.
                this.FillGeometryMesh(ref libraryMesh, mesh, true, indices, pMaterial, (Matrix4F)pTransformation, reverse);
                libraryGeometry.SetMesh(libraryMesh);
                
                // fill the visual scene node!!
                this.FillVisualSceneNode(libraryGeometry.ID, libraryMaterial.ID, (Welnevan.Math.LinearAlgebra.Matrix4x4)Matrix4F.Identity);
            }
            else
            {
                // fill the library mesh
                // because the mesh is already created, we simply
                // get it from the library geometry
                LibraryMesh libraryMesh = libraryGeometry.Mesh;
                // A later part with the same material is appended to the existing mesh and adds
                // another triangle list to its triangle group.
                this.FillGeometryMesh(ref libraryMesh, mesh, false, indices, pMaterial, (Matrix4F)pTransformation, reverse);
            }
        }

        #endregion

        #region get the material for a visual material

        /// <summary>
        /// Cached by the texture-file or color key, so the first material with a given key decides
        /// the effect: two untextured materials with the same diffuse color but different alpha
        /// share the first one's effect. On a miss for a textured material, it builds the file name
        /// as GetTextureFileName does, de-duplicates it, registers it for copying, writes the file
        /// and fills a textured effect. Without a texture cache, a textured material gets an
        /// untextured effect.
        /// </summary>
        private LibraryEffect GetLibraryEffect(VisualMaterial material)
        {
            string key = this.GetTextureFileName(material);

            LibraryEffect effect;
            if (!_libraryEffects.TryGetValue(key, out effect))
            {
                effect = new LibraryEffect(ID);
                if (material.TextureData != null && this._textureCache != null)
                {
                    string textureFilename = Path.GetFileName(material.TextureData.TextureUrl);

                    // for images from memory which are serialized into a file
                    // we need to append a proper extension
                    if (material.TextureData.TextureUrl.StartsWith("memory://"))
                    {
                        var texture = _textureCache[material.TextureData.TextureUrl];
                        textureFilename += (texture.Format == Welnevan.VisualModeler3.Presentation.TextureFormat.Jpeg ? ".jpg" : ".png");
                    }

                    LibraryImage image = AddLibraryImageToCollection(ref textureFilename); // in case a file with the same name already exists...
                    this.mTextureFilesToCopy.Add(textureFilename);
                    this.CreateTextureFile(material.TextureData.TextureUrl, textureFilename);
                    FillLibraryEffect(ref effect, material, image.ID, true);
                }
                else
                {
                    FillLibraryEffect(ref effect, material, null, false);
                }
                _libraryEffects.Add(key, effect);
            }

            return effect;
        }

        /// <summary>
        /// On a miss, the material takes its ID before the effect is created, so a new material
        /// gets ID n and its effect a higher number. Both maps are filled together, so every cached
        /// material has a reverse entry.
        /// </summary>
        private LibraryMaterial GetLibraryMaterial(VisualMaterial material)
        {
            string key = GetTextureFileName(material);

            LibraryMaterial libraryMaterial;
            if (!_libraryMaterials.TryGetValue(key, out libraryMaterial))
            {
                libraryMaterial = new LibraryMaterial(ID);
                mLibraryMaterials.AddMaterial(libraryMaterial);

                LibraryEffect effect = this.GetLibraryEffect(material);
                libraryMaterial.SetInstanceEffect(new InstanceEffect(effect.ID));

                _libraryMaterials.Add(key, libraryMaterial);
                _libraryMaterialNames.Add(libraryMaterial, key);
            }

            return libraryMaterial;
        }

        #endregion

        #region Method: WriteOutputStreamToFile

        /// <summary>
        /// Writes mOutputStream to the saved file's base name plus pExtension, either in the
        /// texture directory or next to the saved file. mTextureDirectory is already an absolute
        /// path, so Path.Combine with the temp path returns it unchanged. The stream is closed
        /// afterwards and cannot be read again.
        /// </summary>
        protected void WriteOutputStreamToFile(string pExtension, bool pWriteToTemp)
        {
            string fileName = string.Empty;
            if (pWriteToTemp)
                fileName = Path.Combine(Path.Combine(Path.GetTempPath(), mTextureDirectory), Path.GetFileNameWithoutExtension(mSavedFileName) + pExtension);
            else
                fileName = Path.Combine(Path.GetDirectoryName(mSavedFileName), Path.GetFileNameWithoutExtension(mSavedFileName) + pExtension);

            using (Stream fileStream = System.IO.File.Create(fileName))
            {
                Welnevan.Utils.IOUtils.ReadWriteStream(mOutputStream, fileStream);
            }

            mOutputStream.Close();
        }
        #endregion

        #region Method: ZipFilesToStream

        /// <summary>
        /// Writes the listed files into a zip on disk at the highest compression level. Entry names
        /// drop the zip's folder plus a backslash, so files outside that folder keep their full
        /// path. The zip must be finished and closed before it is read back into a new
        /// mOutputStream, rewound to 0; the zip file is then deleted, and a failed delete is
        /// ignored.
        /// </summary>
        protected void ZipFilesToStream(string pZipFileName, IEnumerable<string> pFiles)
        {
            string path = Path.GetDirectoryName(pZipFileName);
            ZipOutputStream zipStream = new ZipOutputStream(System.IO.File.Create(pZipFileName));
            zipStream.SetLevel(9);
            foreach (string file in pFiles)
            {
                ZipEntry entry = new ZipEntry(file.Replace(path + "\\", ""));
                entry.DateTime = DateTime.Now;
                using (FileStream fileStream = System.IO.File.OpenRead(file))
                {
                    entry.Size = fileStream.Length;
                    zipStream.PutNextEntry(entry);
                    Welnevan.Utils.IOUtils.ReadWriteStream(fileStream, zipStream);
                }
            }
            zipStream.Finish();
            zipStream.Close();

            mOutputStream = new MemoryStream();
            using (FileStream fileStream = System.IO.File.OpenRead(pZipFileName))
            {
                Welnevan.Utils.IOUtils.ReadWriteStream(fileStream, mOutputStream);
            }

            mOutputStream.Position = 0;

            try
            {
                if (System.IO.File.Exists(pZipFileName))
                {
                    System.IO.File.Delete(pZipFileName);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Method: CreateExportDirectory

        /// <summary>
        /// Needs mFileName, which SetDirectoryPaths sets. A saved file "C:\out\house.dae" gives a
        /// newly created "C:\out\house". For "C:\out\house\house.dae" the folder already has the
        /// file's name, so "C:\out\house" is returned as is. The name comparison is case-sensitive,
        /// and errors while creating the folder are ignored.
        /// </summary>
        protected virtual string CreateExportDirectory()
        {
            string destinationPath = String.Empty;
            string path = Path.GetDirectoryName(mSavedFileName);
            destinationPath = Path.Combine(path, mFileName);

            int lastSepPos = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (!path.Substring(lastSepPos + 1).Equals(mFileName))
            {
                if (!Directory.Exists(destinationPath))
                {
                    try
                    {
                        Directory.CreateDirectory(destinationPath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                destinationPath = Path.GetDirectoryName(destinationPath);
            }

            return destinationPath;
        }

        #endregion

        #region Method: GetTextureFileName

        public string GetTextureFileName(VisualMaterial material)
        {
            string fileName = null;
            if (material.TextureData != null)
            {
                fileName = Path.GetFileName(material.TextureData.TextureUrl);

                // for images from memory which are serialized into a file
                // we need to append a proper extension
                if (material.TextureData.TextureUrl.StartsWith("memory://"))
                {
                    var texture = _textureCache[material.TextureData.TextureUrl];
                    fileName += (texture.Format == Welnevan.VisualModeler3.Presentation.TextureFormat.Jpeg ? ".jpg" : ".png");
                }
            }
            else
            {
                fileName = material.DiffuseColor.ToString();
            }

            return fileName;
        }

        #endregion

        #region Method: Create2DefaultParams

        /// <summary>
        /// The two names match stride 2 of the texture-coordinate accessor.
        /// </summary>
        private List<Param> Create2DefaultParams()
        {
            return new List<Param>(2) { new Param("S", "float"), new Param("T", "float") };
        }

        #endregion

        #region Method: Create3DefaultParams

        /// <summary>
        /// The three names match stride 3 of the position and normal accessors.
        /// </summary>
        private List<Param> Create3DefaultParams()
        {
            return new List<Param>(3) { new Param("X", "float"), new Param("Y", "float"), new Param("Z", "float") };
        }

        #endregion

        #region Nested Class: MaterialWithColor

        /// <summary>
        /// Pairs a texture file name with a color; its hash is the XOR of the two parts' hashes.
        /// </summary>
        public struct MaterialWithColor
        {
            public MaterialWithColor(string fileName, Vect3 color)
            {
                this.FileName = fileName;
                this.Color = color;
            }

            public string FileName { get; }

            public Vect3 Color { get; }

            public override int GetHashCode() => this.FileName.GetHashCode() ^ this.Color.GetHashCode();
        }

        #endregion
    }
}
