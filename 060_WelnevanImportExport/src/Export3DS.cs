using System.IO;
using System.Collections;
using System.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;

using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.VisualModeler3.Appearance;
using M = Welnevan.VisualModeler3.Appearance.VisualMaterial;
using M4 = Welnevan.MathF.LinearAlgebra.Matrix4F;

using ICSharpCode.SharpZipLib.Zip;



namespace Welnevan.ImportExport
{
    public class Export3DS : ModelerExport, IModelerExport
    {
        #region Internal used types

        internal enum ChunkType
        {
            MAIN3DS = 0x4D4D,

            EDIT3DS = 0x3D3D,
            KEYF3DS = 0xB000,

            EDIT_MATERIAL = 0xAFFF,

            EDIT_CONFIG1 = 0x0100,
            EDIT_CONFIG2 = 0x3E3D,

            EDIT_VIEW_P1 = 0x7012,
            EDIT_VIEW_P2 = 0x7011,
            EDIT_VIEW_P3 = 0x7020,
            EDIT_VIEW1 = 0x7001,

            EDIT_BACKGR = 0x1200,
            EDIT_AMBIENT = 0x2100,

            EDIT_OBJECT = 0x4000,

            OBJ_TRIMESH = 0x4100,
            TRI_VERTEXL = 0x4110,
            TRI_FACEL2 = 0x4111,
            TRI_FACEL1 = 0x4120,
            TRI_MATERIAL = 0x4130,
            TRI_TEXCOORDS = 0x4140,
            TRI_SMOOTH = 0x4150,
            TRI_LOCAL = 0x4160,
            TRI_VISIBLE = 0x4165,

            EDIT_MATERIAL_NAME = 0xA000,
            EDIT_MATERIAL_AMBIENT = 0xA010,
            EDIT_MATERIAL_DIFFUSE = 0xA020,
            EDIT_MATERIAL_SPECULAR = 0xA030,
            EDIT_MATERIAL_TRANSPARENCY = 0xA050,
            EDIT_MATERIAL_TEXTURE_MAP = 0xA200,
            EDIT_MATERIAL_BUMP_MAP = 0xA230,
            EDIT_MATERIAL_REFLECTION_MAP = 0xA220,

            EDIT_MATERIAL_MAPPING_FILENAME = 0xA300,
            EDIT_MATERIAL_MAPPING_PARAMETERS = 0xA351,

            ANIM_HEADER = 0xB00A,
            ANIM_OBJ = 0xB002,
            ANIM_S_E_TIME = 0xB008,
            ANIM_HIERARCHY = 0xB030,
            ANIM_NAME = 0xB010,
            ANIM_PIVOT = 0xB013,
            ANIM_POS = 0xB020,
            ANIM_ROT = 0xB021,
            ANIM_SCALE = 0xB022,

            COL_RGB = 0x0010,
            COL_TRU = 0x0011,
            COL_UNK = 0x0013,

            INT_PERCENTAGE = 0x0030
        }
        #endregion

        #region Fields

        private Chunk mMainChunk = new Chunk(ChunkType.MAIN3DS);

        private Chunk mEditorChunk = new Chunk(ChunkType.EDIT3DS);

        private ChunkWithText mObjectBlockChunk = new ChunkWithText(ChunkType.EDIT_OBJECT, "Box01");

        private Chunk mMaterialChunk = new Chunk(ChunkType.EDIT_MATERIAL);
        private ChunkWithText chunkMaterialName = new ChunkWithText(ChunkType.EDIT_MATERIAL_NAME, "Default");

        private Chunk mKeyFrameChunk = new Chunk(ChunkType.KEYF3DS);

        private List<ChunkFaceMaterial> mFaceMaterials = new List<ChunkFaceMaterial>();
        private Dictionary<string, string> mMaterialIDs = new Dictionary<string, string>();

        /// <summary>
        /// base part of an unique id
        /// </summary>
        private string mObjectID = "ID";
        /// <summary>
        /// number part of an unique id
        /// </summary>
        private uint mIDCounter = 1;

        private string mMaterialID = "M";
        private uint mMaterialIDCounter = 1;

        #endregion

        #region Properties

        /// <summary>
        /// combines objectID and number to an unique object id
        /// </summary>
        private string ObjectID
        {
            // Each read returns a new ID and increments the counter, e.g. "ID1", then "ID2", so it
            // must not be read more than once per object.
            get { return mObjectID + mIDCounter++; }
        }

        private string MaterialID
        {
            get { return mMaterialID + mMaterialIDCounter++; }
        }

        #endregion


        #region Constructor

        public Export3DS(TextureCache textureCache) : base(textureCache)
        {
            SetDirectoryPaths();
        }
        #endregion

        #region Interface IUModelerExport
        /// <summary>
        /// Create an output file, if not the given folder holds no output files 
        /// </summary>
        /// <param name="pPath"></param>
        public void WriteToDirectory(string pPath)
        {
            mSavedFileName = pPath;
            // Turns off zipping so the loose files stay in the texture directory and can be moved
            // by CreateFilesInFolder.
            mCreateZip = false;
            WriteToStream();
            CreateFilesInFolder();
        }

        public void WriteToFile(string pPath)
        {
            mSavedFileName = pPath;
            WriteToStream();
            // Writes the current output stream under a .zip extension; it holds zip data only when
            // mCreateZip is still set.
            WriteOutputStreamToFile(".zip", false);
        }

        public MemoryStream WriteToStream()
        {
            Create3DSFileOnStream();
            // The 3ds data is also written to disk as a file so that it lands next to the textures
            // and is included in the zip or the folder move.
            WriteOutputStreamToFile(".3ds", true);
            if (mCreateZip)
            {
                // Zipping replaces mOutputStream with the archive, so the returned stream is
                // either the 3ds bytes or the zip, depending on mCreateZip.
                CreateZipFileOnStream();
            }
            return mOutputStream;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Sets a default file name if none is given and the path of the 3ds file inside the texture directory.
        /// </summary>
        private void SetDirectoryPaths()
        {
            if (string.IsNullOrEmpty(mSavedFileName))
            {
                // Without a file name the model goes to a "model" folder in the temp directory.
                mSavedFileName = Path.Combine(Path.Combine(Path.GetTempPath(), "model"), "model.3ds");
            }

            base.SetDirectoryPaths();

            // The 3ds file is placed inside the texture directory so textures and model can be
            // collected from one folder.
            mOutputFileName = Path.Combine(mTextureDirectory, mFileName + ".3ds");
        }
        /// <summary>
        /// writes the 3ds file
        /// </summary>
        /// <param name="pWriter"></param>
        private void Write(BinaryWriter pWriter)
        {
            // Build up tree and get last leaf for 3DObject info
            #region Build up tree
            //MaterialChunks

            List<Chunk> materialChunks = CreateMaterialChunks();
            mMainChunk.AddChild(mEditorChunk);

            // first material
            mMaterialChunk = materialChunks[0];

            mEditorChunk.AddChild(mMaterialChunk);

            for (int i = 1; i < materialChunks.Count; i++)
            {
                // Materials are chained as siblings of the first material under the editor chunk,
                // so all of them are written as children of EDIT3DS.
                materialChunks[i - 1].AddSibling(materialChunks[i]);
            }

            // Build Mesh
            IList<ChunkWithText> objectChunks = FillMeshChunk(ref mFaceMaterials);

            // Requires at least one geometry; object chunks follow the last material as siblings
            // so meshes come after the materials they reference.
            mObjectBlockChunk = objectChunks[0];
            (materialChunks[materialChunks.Count - 1]).AddSibling(mObjectBlockChunk);

            for (int i = 1; i < objectChunks.Count; i++)
            {
                objectChunks[i - 1].AddSibling(objectChunks[i]);
            }

            // Keyframer info
            mEditorChunk.AddSibling(mKeyFrameChunk);
            // The keyframer chunk holds only a start and end frame entry.
            FillKeyFrameChunk();

            #endregion

            // Build file on current tree
            mMainChunk.Write(pWriter);
            // Closing the writer also closes the memory stream, so Create3DSFileOnStream copies
            // the bytes with ToArray, which still works on a closed MemoryStream.
            pWriter.Flush();
            pWriter.Close();
        }

        /// <summary>
        /// Create a list of material chunks for all effects
        /// </summary>
        /// <returns></returns>
        private List<Chunk> CreateMaterialChunks()
        {
            List<Chunk> materialChunks = new List<Chunk>();
            // For each effect in library, with the key the scene's materials are grouped by
            foreach (var libEffect in _libraryEffects)
            {
                // For every profile common in effect
                foreach (ProfileCommon pc in libEffect.Value.ProfileCommon)
                {
                    if (pc.Technique.Lambert.Diffuse.Texture == null) // no texture to handle
                    {
                        // Create MaterialChunk
                        Chunk chunkMaterial = new Chunk(ChunkType.EDIT_MATERIAL);
                        materialChunks.Add(chunkMaterial);

                        FillChunkMaterialWithColor(ref chunkMaterial, pc.Technique.Lambert, string.Empty, libEffect.Key);
                    }
                    else // handle the texture
                    {
                        // Create MaterialChunk
                        Chunk chunkMaterial = new Chunk(ChunkType.EDIT_MATERIAL);
                        materialChunks.Add(chunkMaterial);

                        FillChunkMaterialWithTexture(ref chunkMaterial, pc.NewParams, pc.Technique.Lambert, libEffect.Key);
                    }
                }
            }
            return materialChunks;
        }

        /// <summary>
        /// Create dummy data for keyFrameChunk
        /// </summary>
        private void FillKeyFrameChunk()
        {
            ChunkStartEndFrames keyFrameChunk = new ChunkStartEndFrames(ChunkType.ANIM_S_E_TIME);
            mKeyFrameChunk.AddChild(keyFrameChunk);
        }

        /// <summary>
        /// fill a MaterialChunk with color information
        /// </summary>
        /// <param name="chunkMaterial"></param>
        /// <param name="lambert"></param>
        /// <param name="name"></param>
        /// <param name="key">the material's key in the library (its colour string when untextured)</param>
        /// <returns></returns>
        private Chunk FillChunkMaterialWithColor(ref Chunk chunkMaterial, Lambert lambert, string name, string key)
        {
            string materialName = string.Empty;
            if (string.IsNullOrEmpty(name))
            {
                // Materials without a name are keyed by their library key, the key CreateChunkObject
                // looks up, so identical colours share one generated ID, e.g. two red materials
                // both become "M1" and the second lookup reuses it.
                materialName = key;
                if (!mMaterialIDs.ContainsKey(materialName))
                {
                    // Reading MaterialID increments the counter, so it is read exactly once per
                    // new colour.
                    string materialID = MaterialID;
                    mMaterialIDs.Add(materialName, materialID);
                    materialName = materialID;
                }
                else
                {
                    materialName = mMaterialIDs[materialName];
                }
            }
            else
            {
                materialName = name;
            }

            ChunkWithText chunkMaterialName = new ChunkWithText(ChunkType.EDIT_MATERIAL_NAME, materialName);
            chunkMaterial.AddChild(chunkMaterialName);

            // MaterialAmbient
            Chunk chunkMaterialAmbient = new Chunk(ChunkType.EDIT_MATERIAL_AMBIENT);
            chunkMaterialName.AddSibling(chunkMaterialAmbient);
            ChunkColor24Bit chunkAmbientColor = new ChunkColor24Bit(ChunkType.COL_TRU);
            // The ambient colour is written with the diffuse colour.
            chunkAmbientColor.Color = lambert.Diffuse.Color;
            chunkMaterialAmbient.AddChild(chunkAmbientColor);

            // MaterialDiffuse
            Chunk chunkMaterialDiffuse = new Chunk(ChunkType.EDIT_MATERIAL_DIFFUSE);
            chunkMaterialAmbient.AddSibling(chunkMaterialDiffuse);
            // _color24BitChunk should contain color of the diffuse material 
            ChunkColor24Bit chunkDiffuseColor = new ChunkColor24Bit(ChunkType.COL_TRU);
            chunkDiffuseColor.Color = lambert.Diffuse.Color; 
            chunkMaterialDiffuse.AddChild(chunkDiffuseColor);

            // MaterialTransparency
            Chunk chunkMaterialTransparency = new Chunk(ChunkType.EDIT_MATERIAL_TRANSPARENCY);
            ChunkIntPercentage chunkTransparencyPercentage = new ChunkIntPercentage(ChunkType.INT_PERCENTAGE);
            // Transparency is a 0..1 factor scaled to a whole percent, e.g. 0.25 becomes 25;
            // Convert.ToUInt16 rounds and throws on values below zero or above 65535.
            chunkTransparencyPercentage.Percentage = Convert.ToUInt16(lambert.Tranparency3DS * 100d);
            chunkMaterialTransparency.AddChild(chunkTransparencyPercentage);
            chunkMaterialDiffuse.AddSibling(chunkMaterialTransparency);
            // The transparency chunk is returned as the last child so a caller can append further
            // siblings such as the texture map.
            return chunkMaterialTransparency;
        }

        /// <summary>
        /// fill a MaterialChunk with texture information
        /// </summary>
        /// <param name="chunkMaterial"></param>
        /// <param name="pNewParams"></param>
        /// <param name="pLambert"></param>
        /// <param name="pKey"></param>
        private void FillChunkMaterialWithTexture(ref Chunk chunkMaterial, IList<NewParam> pNewParams, Lambert pLambert, string pKey)
        {
            string sourceName = "";
            // The image source of the last surface parameter whose InitFrom matches a library
            // image ID wins; with no match the name stays empty and the material falls back to a
            // generated colour ID.
            foreach (var param in pNewParams)
            {
                if (param.Surface != null)
                {
                    string initFrom = param.Surface.InitFrom;
                    foreach (LibraryImage libImage in mLibraryImages.Images)
                    {
                        if (libImage.ID.Equals(initFrom))
                        {
                            sourceName = libImage.ImageSource;
                            break;
                        }
                    }
                }
            }
            Chunk chunkMaterialTransparency = FillChunkMaterialWithColor(ref chunkMaterial, pLambert, sourceName, pKey);

            // MaterialTexture
            Chunk chunkMaterialTexture = new Chunk(ChunkType.EDIT_MATERIAL_TEXTURE_MAP);
            chunkMaterialTransparency.AddSibling(chunkMaterialTexture);
            ChunkWithText textureName = new ChunkWithText(ChunkType.EDIT_MATERIAL_MAPPING_FILENAME, sourceName);
            chunkMaterialTexture.AddChild(textureName);
        }
        
        /// <summary>
        /// creates one object chunk for each geometry, grouped by material
        /// </summary>
        /// <param name="pFaceMaterials"></param>
        /// <returns></returns>
        private IList<ChunkWithText> FillMeshChunk(ref List<ChunkFaceMaterial> pFaceMaterials)
        {
            List<ChunkWithText> chunkMeshes = new List<ChunkWithText>();
            foreach (var entry in mGeometriesByMaterial)
            {
                chunkMeshes.Add(CreateChunkObject(entry.Value, _libraryMaterialNames[entry.Key], ref pFaceMaterials));
            }
            return chunkMeshes;
        }

        /// <summary>
        /// creates a 3ds object chunk from a geometry and sets its vertices, faces, material and texture coordinates
        /// </summary>
        /// <param name="geometry"></param>
        /// <param name="materialName"></param>
        /// <param name="pFaceMaterials"></param>
        /// <returns></returns>
        private ChunkWithText CreateChunkObject(LibraryGeometry geometry, string materialName, ref List<ChunkFaceMaterial> pFaceMaterials)
        {
            ChunkWithText chunkObject = new ChunkWithText(ChunkType.EDIT_OBJECT, ObjectID);
            Chunk chunkMesh = new Chunk(ChunkType.OBJ_TRIMESH);
            ChunkMeshVertices chunkVertices = new ChunkMeshVertices(ChunkType.TRI_VERTEXL);
            ChunkMeshFaces chunkFaces = new ChunkMeshFaces(ChunkType.TRI_FACEL1);
            string currentMaterialName = materialName;
            // Colour materials are registered under their colour string and written under a
            // generated ID, so the geometry's material key is translated to that ID; texture
            // materials keep their name unchanged.
            if (mMaterialIDs.ContainsKey(currentMaterialName))
            {
                currentMaterialName = mMaterialIDs[currentMaterialName];
            }
            ChunkFaceMaterial chunkFaceMaterial = new ChunkFaceMaterial(ChunkType.TRI_MATERIAL, currentMaterialName);

            ChunkMeshTexCoords texCoords = new ChunkMeshTexCoords(ChunkType.TRI_TEXCOORDS);

            chunkObject.AddChild(chunkMesh);
            chunkMesh.AddChild(chunkVertices);
            chunkVertices.AddSibling(chunkFaces);
            chunkFaces.AddChild(chunkFaceMaterial);
            chunkFaces.AddSibling(texCoords);

            List<Face3ds> faceIndexList = CreateFaceIndexList(geometry.Mesh);

            List<int> indexList = new List<int>();
            // Every face of this object is assigned the one material, so the face list is simply
            // 0..faceCount-1.
            for (int i = 0; i < faceIndexList.Count; i++)
            {
                indexList.Add(i);
            }

            chunkFaceMaterial.AddIndices(indexList );

            // Vertex positions come from the first mesh source; faces index into this array.
            chunkVertices.AddVertices(geometry.Mesh.MeshSources[0].FloatArray.Floats);
            // Texture coordinates are written only when the material name has a file extension,
            // which is the case when FillChunkMaterialWithTexture named the material after its
            // image source; colour materials get generated IDs without an extension.
            if (!string.IsNullOrEmpty(Path.GetExtension(currentMaterialName)))
            {
                // Takes the texture coordinates from the third mesh source, so a textured mesh
                // must have at least three sources with UVs at index 2.
                texCoords.AddVertices(geometry.Mesh.MeshSources[2].FloatArray.Floats);
            }

            chunkFaces.Indices = faceIndexList;
            return chunkObject;
        }

        private List<Face3ds> CreateFaceIndexList(LibraryMesh libraryMesh)
        {
            // Dreiecks- und Viereckgeometrie enthält nur einen Index pro Ecke
            // Tristrip, Trifan und Linestrip enthalten einen Index Block pro Ecke
            // also indizie extrahieren und in eine Liste legen

            // temporary list of uints (one uint defines the index to one vertex) 
            // 3ds index list would be compatible
            List<uint> indizieList = new List<uint>();

            // triangles and triangle strips are input primitives nearly all triangle group collada files
            // get every index of every polygroup (mTriangles.P.Indizies) in the index list
            foreach (MeshTriangles mTriangles in libraryMesh.TriangleGroups)
            {
                foreach (P primitve in mTriangles.P)
                {
                    indizieList.AddRange(primitve.Indices);
                }
            }

            // transform temporary uint list to Face3DS list
            var faceIndexList = new List<Face3ds>();
            // fc1 and fc2 hold the first two corners until the third index arrives; i counts the
            // position 0..2 inside the current triangle.
            uint fc1 = 0, fc2 = 0;
            int i = 0;
            // every uint defines one index, every 3 indices are one triangle
            foreach (uint fc in indizieList)
            {
                // Groups the flat index list into triangles of three consecutive indices, e.g.
                // 0,1,2,2,1,3 gives faces (0,1,2) and (2,1,3). A trailing one or two indices that
                // do not complete a triangle are dropped.
                if (i == 0)
                {
                    fc1 = fc;
                    i++;
                }
                else if (i == 1)
                {
                    fc2 = fc;
                    i++;
                }
                else if (i == 2)
                {
                    faceIndexList.Add(new Face3ds(fc1, fc2, fc));
                    i = 0;
                }
            }

            return faceIndexList;
        }

        #endregion

        #region CreateFolder

        /// <summary>
        /// move all files to the directory
        /// </summary>
        private void CreateFilesInFolder()
        {
            string targetPath = CreateExportDirectory();

            // Texturdateien mit vollständigem Pfad im Array oder List sammeln
            List<string> files = new List<string>();
            // Only the top level of the texture directory is moved, whereas the zip takes
            // subdirectories too.
            if (Directory.Exists(mTextureDirectory))
            {
                files.AddRange(Directory.GetFiles(mTextureDirectory, "*.*", SearchOption.TopDirectoryOnly));
            }

            // bewegen der Exportdateien in den gleichen Ordner wie die 3ds Datei im targetPath
            try
            {
                foreach (string file in files)
                {
                    // An existing file of the same name in the target is replaced; any other
                    // failure stops the remaining moves and is passed on to the caller.
                    string target = Path.Combine(targetPath, Path.GetFileName(file));
                    if (File.Exists(target))
                    {
                        File.Delete(target);
                    }
                    File.Move(file, target);
                }
            }
            catch (Exception)
            {
                throw;
            }

            // löschen des Texturverzeichnisses
            try
            {
                // The texture directory is removed once every file is moved; failures are ignored.
                Directory.Delete(mTextureDirectory, true);
            }
            catch (Exception)
            {
            }
        }

        #endregion
        /// <summary>
        /// Create an *.3ds file on a standard .Net memory stream 
        /// </summary>
        private void Create3DSFileOnStream()
        {
            MemoryStream stream = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
            {
                Write(writer);
                writer.Close();
            }
            // The output stream is a fresh copy because the original stream was closed together
            // with the writer.
            mOutputStream = new MemoryStream(stream.ToArray());
            stream = null;
        }
        /// <summary>
        /// Create a zip archive , which contains the *.3ds file and all related texture files.
        /// </summary>
        private void CreateZipFileOnStream()
        {
            string archivePath = Path.Combine(Path.GetDirectoryName(mOutputFileName), mFileName + ".zip");
            List<string> filenames = new List<string>();
            try
            {
                // An existing archive is deleted first so the zip is built from scratch.
                if (File.Exists(archivePath))
                {
                    File.Delete(archivePath);
                }
                // Texturdateien mit vollständigem Pfad im Array oder List sammeln
                if (Directory.Exists(mTextureDirectory))
                {
                    filenames.AddRange(Directory.GetFiles(mTextureDirectory, "*.*", SearchOption.AllDirectories));
                }
                // Build the output stream from the Zip archive
                ZipFilesToStream (archivePath , filenames);
                if (Directory.Exists(mTextureDirectory))
                {
                    // Textures are removed once they are in the archive; a failure to remove them
                    // is ignored.
                    try
                    {
                        Directory.Delete(mTextureDirectory, true);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
