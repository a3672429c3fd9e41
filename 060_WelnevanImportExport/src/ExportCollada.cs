/*
 * Builds a COLLADA 1.4.1 XML document from the section libraries held by the base class and saves
 * it as a .dae file in the texture directory. The constructor creates the document, its
 * declaration and the COLLADA root, then sets the output paths. WriteToStream appends the asset,
 * visual scenes, geometries, materials, effects, images and scene sections in that order and saves
 * the file. If mCreateZip is set, CreateKmz then moves the images and the .dae under a "models"
 * folder, writes doc.kml beside it and packs them into a .kmz. WriteToDirectory clears mCreateZip
 * and moves the files into an export directory instead. mDaeDocument and mRootNode last for the
 * life of the instance, and every section writer appends to them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.VisualModeler3.Presentation;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using Welnevan.Math.LinearAlgebra;


namespace Welnevan.ImportExport
{
    /// <summary>
    /// Each WriteToFile overload turns one library object into one child of mRootNode. The .dae
    /// references its images by a path relative to itself, and the kmz and folder layouts keep that
    /// path valid.
    /// </summary>
    public class ExportCollada : ModelerExport, IModelerExport
    {
        #region Variables

        /// <summary>
        /// The document and root are created once in the constructor. Every section writer appends
        /// to them, so the order of the calls in WriteDaeToFile is the order of the elements in the
        /// file.
        /// </summary>
        private XmlDocument mDaeDocument;

        private XmlElement mRootNode;

        private Asset mAsset = new Asset();


        #endregion

        #region c'tor

        /// <summary>
        /// The order matters: the XML declaration must be the first node of the document, and the
        /// root element is appended after it. SetDirectoryPaths runs last, once the document
        /// exists.
        /// </summary>
        public ExportCollada( TextureCache textureCache )
            : base( textureCache )
        {
            mDaeDocument = new XmlDocument();

            // UTF8.BodyName is "utf-8", and standalone is declared as "no".
            mDaeDocument.AppendChild(mDaeDocument.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.BodyName, "no"));

            // The root and every later element are created with an empty namespace URI. The
            // COLLADA namespace and version are added only as ordinary attributes on the root.
            mRootNode = mDaeDocument.CreateElement( "", "COLLADA", "" );

            XmlAttribute newAttribute = mDaeDocument.CreateAttribute("xmlns");
            newAttribute.Value = "http://www.collada.org/2005/11/COLLADASchema";
            XmlAttribute newVersionAttribute = mDaeDocument.CreateAttribute( "version" );
            newVersionAttribute.Value = "1.4.1";
            mRootNode.SetAttributeNode( newAttribute );
            mRootNode.SetAttributeNode( newVersionAttribute );
            mDaeDocument.AppendChild( mRootNode );

            SetDirectoryPaths();
        }

        #endregion

        #region IModelerExport Members

        /// <summary>
        /// With mCreateZip cleared, WriteToStream writes only the .dae and skips CreateKmz.
        /// CreateFilesInFolder then moves the .dae and the images out of the texture directory.
        /// </summary>
        public void WriteToDirectory( string pPath )
        {
            mSavedFileName = pPath;
            mCreateZip = false;
            WriteToStream();
            CreateFilesInFolder();
        }

        /// <summary>
        /// Unlike WriteToDirectory, this leaves mCreateZip as it is. The .kmz is built by
        /// WriteToStream only when that flag is already true.
        /// </summary>
        public void WriteToFile( string pPath )
        {
            mSavedFileName = pPath;
            WriteToStream();
            WriteOutputStreamToFile(".kmz", false);
        }

        /// <summary>
        /// The .dae is always saved to disk first, because CreateKmz and CreateFilesInFolder both
        /// move that file.
        /// </summary>
        public MemoryStream WriteToStream()
        {
            WriteDaeToFile();
            if (mCreateZip)
                CreateKmz();
            return mOutputStream;
        }

        #endregion

        #region Write To File

        /// <summary>
        /// Sections are appended in a fixed sequence: asset, library_visual_scenes,
        /// library_geometries, library_materials, library_effects, library_images (only when
        /// non-empty), then scene. The document is then saved to mOutputFileName.
        /// </summary>
        private void WriteDaeToFile()
        {
            WriteToFile( mAsset );
            WriteToFile( mLibraryVisualScenes );
            WriteToFile( mLibraryGeometries );
            WriteToFile( mLibraryMaterials );
            WriteToFile( mLibraryEffects );
            WriteToFile( mLibraryImages );
            WriteToFile( mScene );

            mDaeDocument.Save(mOutputFileName);
        }

        /// <summary>
        /// Writes the asset element with these children: contributor/authoring_tool, created,
        /// modified, unit, and up_axis when set. The values come straight from the Asset fields.
        /// </summary>
        private void WriteToFile( Asset asset )
        {
            XmlElement assetNode = mDaeDocument.CreateElement( "asset" );
            mRootNode.AppendChild( assetNode );

            //add contributor
            XmlElement contributorNode = mDaeDocument.CreateElement( "contributor" );
            XmlElement authoringToolNode = mDaeDocument.CreateElement( "authoring_tool" );
            XmlNode authoringToolTextNode = mDaeDocument.CreateTextNode( asset.m_Contributor.mAuthoringTool );
            authoringToolNode.AppendChild( authoringToolTextNode );
            contributorNode.AppendChild( authoringToolNode );
            assetNode.AppendChild( contributorNode );

            //add time stamps
            XmlElement createdNode = mDaeDocument.CreateElement( "created" );
            // The same variable is reused for each new text node. Every CreateTextNode call
            // returns a separate node, so the earlier nodes are not affected.
            authoringToolTextNode = mDaeDocument.CreateTextNode( asset.m_Created );
            createdNode.AppendChild( authoringToolTextNode );
            assetNode.AppendChild( createdNode );

            XmlElement modifiedNode = mDaeDocument.CreateElement( "modified" );
            authoringToolTextNode = mDaeDocument.CreateTextNode( asset.m_Modified );
            modifiedNode.AppendChild( authoringToolTextNode );
            assetNode.AppendChild( modifiedNode );

            //add unit declarations
            XmlElement unitNode = mDaeDocument.CreateElement( "unit" );
            unitNode.SetAttribute( "name", asset.m_Unit.m_Name );
            unitNode.SetAttribute( "meter", asset.m_Unit.m_Meter);
            assetNode.AppendChild( unitNode );

            // An empty or null up axis leaves out the up_axis element entirely.
            if(!string.IsNullOrEmpty(asset.m_UpAxis))
            {
                XmlElement axisNode = mDaeDocument.CreateElement("up_axis");
                authoringToolTextNode = mDaeDocument.CreateTextNode( asset.m_UpAxis);
                axisNode.AppendChild( authoringToolTextNode );
                assetNode.AppendChild( axisNode );
            }
        }

        private void WriteToFile( LibraryVisualScenes pLibraryVisualScenes )
        {
            // CreateNode with XmlNodeType.Element and an empty namespace creates the same kind of
            // element as CreateElement. It is attached to the root only after all of its
            // visual_scene children are built.
            XmlNode libraryVisualScenesNode = mDaeDocument.CreateNode( XmlNodeType.Element, "library_visual_scenes", "" );

            //foreach visual scenes
            foreach (LibraryVisualScene visualScene in pLibraryVisualScenes.VisualScenes)
            {
                XmlElement visualSceneNode = mDaeDocument.CreateElement( "visual_scene" );

                // Optional attributes follow one pattern throughout the file: id and name are
                // written only when they are non-empty.
                if (!string.IsNullOrEmpty( visualScene.ID ))
                {
                    visualSceneNode.SetAttribute( "id", visualScene.ID );
                }

                if (!string.IsNullOrEmpty( visualScene.Name ))
                {
                    visualSceneNode.SetAttribute( "name", visualScene.Name );
                }

                foreach (VisualSceneNode node in visualScene.Nodes)
                {
                    XmlElement topNode = mDaeDocument.CreateElement( "node" );
                    if (!string.IsNullOrEmpty(node.ID))
                    {
                        topNode.SetAttribute( "id", node.ID );
                    }

                    if (!string.IsNullOrEmpty(node.Name))
                    {
                        topNode.SetAttribute( "name", node.Name );
                    }

                    // A top node with children gets one nested node per child, and each child is
                    // filled by WriteVisualSceneNode. That method does not recurse, so the
                    // children's own child nodes are not visited.
                    if (node.HasChildNodes)
                    {
                        foreach (VisualSceneNode childNode in node.Nodes)
                        {
                            topNode.AppendChild( WriteVisualSceneNode( childNode ) );
                        }
                    }
                    else
                    {
                        // A leaf node is rebuilt completely by WriteVisualSceneNode, which sets id
                        // and name itself and adds the instance geometries. This replaces the
                        // element created above.
                        topNode = WriteVisualSceneNode(node);
                    }

                    //append all nodes beloning to visual scene
                    visualSceneNode.AppendChild( topNode);
                }

                //append all visual scene nodes to library node
                libraryVisualScenesNode.AppendChild(visualSceneNode);
            }

            mRootNode.AppendChild(libraryVisualScenesNode);
        }

        /// <summary>
        /// Returns a detached node element that the caller appends. For each instance geometry it
        /// writes a matrix element followed by an instance_geometry element. A node with two
        /// instances therefore gets matrix, instance_geometry, matrix, instance_geometry.
        /// </summary>
        private XmlElement WriteVisualSceneNode( VisualSceneNode pNode )
        {
            XmlElement nodeNode = mDaeDocument.CreateElement( "node" );
            if (!string.IsNullOrEmpty( pNode.ID ))
            {
                nodeNode.SetAttribute( "id", pNode.ID );
            }

            if (!string.IsNullOrEmpty( pNode.Name ))
            {
                nodeNode.SetAttribute( "name", pNode.Name );
            }

            //add instance geometries to nodes
            foreach (InstanceGeometry geometry in pNode.InstanceGeometries)
            {
                //add transformation
                XmlElement transformation = mDaeDocument.CreateElement( "matrix" );
                // ColladaString supplies the text of the matrix exactly as it is written. It is
                // not formatted here.
                XmlNode textNodeMatrix = mDaeDocument.CreateTextNode( geometry.Transformation.ColladaString );
                transformation.AppendChild( textNodeMatrix );

                nodeNode.AppendChild( transformation );

                XmlElement instanceGeometryNode = mDaeDocument.CreateElement( "instance_geometry" );
                instanceGeometryNode.SetAttribute( "url", geometry.URL );
                XmlElement bindMaterialNode = mDaeDocument.CreateElement( "bind_material" );
                XmlElement techniqueCommonNode = mDaeDocument.CreateElement( "technique_common" );
                XmlElement instanceMaterialNode = mDaeDocument.CreateElement( "instance_material" );
                // symbol and target are always written. bind_vertex_input is added only when the
                // instance material has one.
                instanceMaterialNode.SetAttribute( "symbol", geometry.BindMaterial.TechniqueCommon.InstanceMaterial.mSymbol );
                instanceMaterialNode.SetAttribute( "target", geometry.BindMaterial.TechniqueCommon.InstanceMaterial.mTarget );

                BindVertexInput bindVertexInput = geometry.BindMaterial.TechniqueCommon.InstanceMaterial.mBindVertexInput;
                if (bindVertexInput != null)
                {
                    XmlElement bindVertexInputNode = mDaeDocument.CreateElement( "bind_vertex_input" );
                    bindVertexInputNode.SetAttribute( "semantic", bindVertexInput.Semantic );
                    bindVertexInputNode.SetAttribute( "input_semantic", bindVertexInput.InputSemantic );
                    // An InputSet of -1 or below means the set is not given, so the input_set
                    // attribute is left out.
                    if (bindVertexInput.InputSet > -1)
                    {
                        bindVertexInputNode.SetAttribute( "input_set", bindVertexInput.InputSet.ToString() );
                    }

                    instanceMaterialNode.AppendChild(bindVertexInputNode);
                }

                techniqueCommonNode.AppendChild(instanceMaterialNode);

                bindMaterialNode.AppendChild(techniqueCommonNode);

                instanceGeometryNode.AppendChild(bindMaterialNode);
                nodeNode.AppendChild( instanceGeometryNode );
            }

            return nodeNode;
        }

        /// <summary>
        /// Writes one geometry element per library geometry. WriteToFile(LibraryMesh) fills each
        /// one before it is attached to library_geometries.
        /// </summary>
        private void WriteToFile( LibraryGeometries pGeomLib)
        {
            XmlNode libraryGeometriesNode = mDaeDocument.CreateNode( XmlNodeType.Element, "library_geometries", "" );

            foreach (LibraryGeometry geometry in pGeomLib.Geometries)
            {
                XmlElement libraryGeometryNode = mDaeDocument.CreateElement( "geometry" );
                if (!string.IsNullOrEmpty( geometry.ID ))
                {
                    libraryGeometryNode.SetAttribute( "id", geometry.ID );
                }

                if (!string.IsNullOrEmpty( geometry.Name ))
                {
                    libraryGeometryNode.SetAttribute( "name", geometry.Name );
                }

                // The geometry element is passed by ref, but the callee only appends to it and
                // never replaces it.
                WriteToFile(geometry.Mesh, ref libraryGeometryNode );
                libraryGeometriesNode.AppendChild(libraryGeometryNode);
            }

            mRootNode.AppendChild(libraryGeometriesNode);
        }

        /// <summary>
        /// Mesh children are written in a fixed order: all sources first, then vertices, then
        /// triangle groups.
        /// </summary>
        private void WriteToFile( LibraryMesh pMesh, ref XmlElement pGeometryNode)
        {
            XmlNode meshNode = mDaeDocument.CreateNode(XmlNodeType.Element, "mesh", "");

            //foreach sources
            foreach (MeshSource meshSource in pMesh.MeshSources)
            {
                WriteMeshSource(meshSource, ref meshNode);
            }

            //foreach vertices
            foreach (MeshVertices meshVertices in pMesh.VerticesNode)
            {
                WriteMeshVertices(meshVertices, ref meshNode);
            }
            

            //foreach triangle groups
            foreach (MeshTriangles meshTriangles in pMesh.TriangleGroups)
            {
                WriteMeshTriangles(meshTriangles, ref meshNode);
            }

            pGeometryNode.AppendChild(meshNode);
        }

        /// <summary>
        /// Each source contains a float_array and a technique_common accessor. The count attribute
        /// comes from FloatArray.Count, not from the number of floats written.
        /// </summary>
        private void WriteMeshSource(MeshSource pMeshSource, ref XmlNode pParentNode)
        {
            XmlElement sourceNode = mDaeDocument.CreateElement( "source" );
            sourceNode.SetAttribute( "id", pMeshSource.ID );

            XmlElement floatArrayNode = mDaeDocument.CreateElement( "float_array" );
            floatArrayNode.SetAttribute( "id", pMeshSource.FloatArray.ID );
            floatArrayNode.SetAttribute( "count", pMeshSource.FloatArray.Count.ToString() );
            System.Text.StringBuilder floatValues = new System.Text.StringBuilder();
            foreach (float value in pMeshSource.FloatArray.Floats)
            {
                // Each value is written with two decimals and a dot as separator, whatever the
                // current culture. For example, 1.236 becomes "1.24" and 0.5 becomes "0.50". Each
                // value is followed by a space.
                floatValues.AppendFormat( System.Globalization.CultureInfo.InvariantCulture, "{0:0.00} ", value );
            }

            // Trimming removes the trailing space after the last value. An empty array gives an
            // empty text node.
            XmlNode textNode = mDaeDocument.CreateTextNode( floatValues.ToString().TrimEnd( ' ' ) );
            floatArrayNode.AppendChild( textNode );
            sourceNode.AppendChild( floatArrayNode );

            XmlElement techniqueCommonNode = mDaeDocument.CreateElement( "technique_common" );
            XmlElement accessorNode = mDaeDocument.CreateElement( "accessor" );
            accessorNode.SetAttribute( "source", pMeshSource.TechniqueCommon.Accessor.Source );
            accessorNode.SetAttribute( "count", pMeshSource.TechniqueCommon.Accessor.Count.ToString() );
            accessorNode.SetAttribute( "stride", pMeshSource.TechniqueCommon.Accessor.Stride.ToString() );

            foreach (Param param in pMeshSource.TechniqueCommon.Accessor.ParamsArray)
            {
                XmlElement paramNode = mDaeDocument.CreateElement( "", "param", "" );
                // Each param attribute is written only when its value is non-empty.
                if (!string.IsNullOrEmpty( param.Name ))
                {
                    paramNode.SetAttribute( "name", param.Name );
                }
                if (!string.IsNullOrEmpty( param.Type ))
                {
                    paramNode.SetAttribute( "type", param.Type );
                }
                if (!string.IsNullOrEmpty( param.SId ))
                {
                    paramNode.SetAttribute( "sid", param.SId );
                }
                if (!string.IsNullOrEmpty( param.Semantic ))
                {
                    paramNode.SetAttribute( "semantic", param.Semantic );
                }

                accessorNode.AppendChild( paramNode );
            }

            techniqueCommonNode.AppendChild( accessorNode );
            sourceNode.AppendChild( techniqueCommonNode );

            pParentNode.AppendChild(sourceNode);
        }

        private void WriteMeshVertices(MeshVertices pMeshVertices, ref XmlNode pParentNode)
        {
            XmlElement verticesNode = mDaeDocument.CreateElement( "vertices" );
            verticesNode.SetAttribute( "id", pMeshVertices.ID );

            foreach (Input input in pMeshVertices.Inputs)
            {
                XmlElement inputNode = mDaeDocument.CreateElement( "input" );
                inputNode.SetAttribute( "semantic", input.Semantic );
                inputNode.SetAttribute( "source", input.Source );
                // An Offset or Set of -1 or below means the value is not given, so that attribute
                // is left out. The triangles inputs follow the same rule.
                if (input.Offset > -1)
                {
                    inputNode.SetAttribute( "offset", input.Offset.ToString() );
                }

                if (input.Set > -1)
                {
                    inputNode.SetAttribute( "set", input.Set.ToString() );
                }

                verticesNode.AppendChild( inputNode );
            }

            pParentNode.AppendChild( verticesNode );
        }

        /// <summary>
        /// Writes one triangles element with its material, count and inputs. All index lists of the
        /// group are then joined into a single p element.
        /// </summary>
        private void WriteMeshTriangles(MeshTriangles pMeshTriangles, ref XmlNode pParentNode)
        {
            XmlElement trianglesNode = mDaeDocument.CreateElement( "triangles" );
            trianglesNode.SetAttribute( "material", pMeshTriangles.Material );
            trianglesNode.SetAttribute( "count", pMeshTriangles.Count.ToString() );

            foreach (Input input in pMeshTriangles.Inputs)
            {
                XmlElement inputNode = mDaeDocument.CreateElement( "input" );
                inputNode.SetAttribute( "semantic", input.Semantic );
                inputNode.SetAttribute( "source", input.Source );
                if (input.Offset > -1)
                {
                    inputNode.SetAttribute( "offset", input.Offset.ToString() );
                }

                if (input.Set > -1)
                {
                    inputNode.SetAttribute( "set", input.Set.ToString() );
                }

                trianglesNode.AppendChild( inputNode );
            }

            System.Text.StringBuilder indexValues = new System.Text.StringBuilder();
            XmlElement pNode = mDaeDocument.CreateElement( "p" );

            foreach (P p in pMeshTriangles.P)
            {
                foreach (uint value in p.Indices)
                {
                    // Every index is written twice in a row. For example, indices 0 1 2 become "0
                    // 0 1 1 2 2", so each vertex in p lists the same index at two consecutive
                    // offsets.
                    indexValues.Append( value );
                    indexValues.Append( " " );
                    indexValues.Append( value );
                    indexValues.Append( " " );
                }
            }

            // This strips the final separator. A group with no indices gets an empty p element.
            XmlNode textNode = mDaeDocument.CreateTextNode( indexValues.ToString().TrimEnd( ' ' ) );
            pNode.AppendChild( textNode );
            trianglesNode.AppendChild( pNode );

            pParentNode.AppendChild(trianglesNode);
        }

        /// <summary>
        /// Writes one material element per library material. Each has an instance_effect element
        /// that points at its effect through InstanceEffect.URL.
        /// </summary>
        private void WriteToFile( LibraryMaterials pLibraryMaterials )
        {
            XmlNode libraryMaterialsNode = mDaeDocument.CreateNode( XmlNodeType.Element, "library_materials", "" );
            foreach (LibraryMaterial material in pLibraryMaterials.Materials)
            {
                XmlElement libraryMaterialNode = mDaeDocument.CreateElement( "material" );

                if (!string.IsNullOrEmpty( material.ID ))
                {
                    libraryMaterialNode.SetAttribute( "id", material.ID );
                }

                if (!string.IsNullOrEmpty( material.Name ))
                {
                    libraryMaterialNode.SetAttribute( "name", material.Name );
                }

                XmlElement instanceEffect = mDaeDocument.CreateElement( "instance_effect" );
                instanceEffect.SetAttribute( "url", material.InstanceEffect.URL );
                libraryMaterialNode.AppendChild( instanceEffect );
                libraryMaterialsNode.AppendChild( libraryMaterialNode );
            }

            mRootNode.AppendChild( libraryMaterialsNode );
        }

        /// <summary>
        /// Each profile_COMMON becomes a list of newparam elements followed by a technique element.
        /// A technique can hold a phong block, a lambert block, or both.
        /// </summary>
        private void WriteToFile( LibraryEffects pLibraryEffects )
        {
            XmlNode libraryEffectsNode = mDaeDocument.CreateNode( XmlNodeType.Element, "library_effects", "" );

            foreach (LibraryEffect effect in pLibraryEffects.Effects)
            {
                XmlElement libraryEffectNode = mDaeDocument.CreateElement( "effect" );

                if (!string.IsNullOrEmpty( effect.ID ))
                {
                    libraryEffectNode.SetAttribute( "id", effect.ID );
                }

                if (!string.IsNullOrEmpty( effect.Name ))
                {
                    libraryEffectNode.SetAttribute( "name", effect.Name );
                }

                foreach (ProfileCommon profileCommon in effect.ProfileCommon)
                {
                    XmlElement profileCOMMONNode = mDaeDocument.CreateElement( "profile_COMMON" );
                    libraryEffectNode.AppendChild( profileCOMMONNode );
                    foreach (NewParam newParam in profileCommon.NewParams)
                    {
                        XmlElement newParamNode = mDaeDocument.CreateElement( "newparam" );
                        newParamNode.SetAttribute( "sid", newParam.SID );
                        // A newparam element holds either a surface with init_from or a sampler2D
                        // with source, checked in that order. A newparam with neither is written
                        // with only its sid.
                        if (newParam.Surface != null)
                        {
                            XmlElement surfaceNode = mDaeDocument.CreateElement( "surface" );
                            surfaceNode.SetAttribute( "type", newParam.Surface.Type );
                            XmlElement initFromNode = mDaeDocument.CreateElement( "init_from" );
                            XmlText initTextNode = mDaeDocument.CreateTextNode( newParam.Surface.InitFrom );
                            initFromNode.AppendChild( initTextNode );
                            surfaceNode.AppendChild( initFromNode );

                            newParamNode.AppendChild( surfaceNode );
                        }
                        else if (newParam.Sampler2D != null)
                        {
                            XmlElement sampler2DNode = mDaeDocument.CreateElement( "sampler2D" );
                            XmlElement sourceNode = mDaeDocument.CreateElement( "source" );
                            XmlText initTextNode = mDaeDocument.CreateTextNode( newParam.Sampler2D.Source );
                            sourceNode.AppendChild( initTextNode );
                            sampler2DNode.AppendChild( sourceNode );

                            newParamNode.AppendChild( sampler2DNode );
                        }

                        profileCOMMONNode.AppendChild( newParamNode );
                    }

                    XmlElement techniqueNode = mDaeDocument.CreateElement( "technique" );
                    techniqueNode.SetAttribute( "sid", profileCommon.Technique.Sid );
                    profileCOMMONNode.AppendChild( techniqueNode );

                    if (profileCommon.Technique.Phong != null)
                    {
                        XmlElement phongNode = mDaeDocument.CreateElement( "phong" );
                        techniqueNode.AppendChild( phongNode );

                        AddChildNode( phongNode, "emission", profileCommon.Technique.Phong.Emission );
                        AddChildNode( phongNode, "ambient", profileCommon.Technique.Phong.Ambient );
                        AddChildNode( phongNode, "diffuse", profileCommon.Technique.Phong.Diffuse );
                        AddChildNode( phongNode, "specular", profileCommon.Technique.Phong.Specular );
                        // Shininess, reflectivity and transparency go through the float overload
                        // of AddChildNode. The colour entries go through the TechniqueBase
                        // overload.
                        AddChildNode( phongNode, "shininess", profileCommon.Technique.Phong.Shininess.Value );
                        AddChildNode( phongNode, "reflective", profileCommon.Technique.Phong.Reflective );
                        AddChildNode( phongNode, "reflectivity", profileCommon.Technique.Phong.Reflectivity.Value );
                        AddChildNode( phongNode, "transparent", profileCommon.Technique.Phong.Transparent );
                        AddChildNode( phongNode, "transparency", profileCommon.Technique.Phong.Transparency.Value );
                    }

                    if (profileCommon.Technique.Lambert != null)
                    {
                        XmlElement lambertNode = mDaeDocument.CreateElement( "lambert" );
                        techniqueNode.AppendChild( lambertNode );

                        Diffuse diffuse = profileCommon.Technique.Lambert.Diffuse;
                        if (diffuse != null)
                        {
                            XmlElement diffuseNode = mDaeDocument.CreateElement( "diffuse" );
                            lambertNode.AppendChild( diffuseNode );

                            // A diffuse texture takes precedence over a colour. When there is
                            // neither a texture nor a non-empty colour, an empty diffuse element
                            // remains.
                            if (diffuse.Texture != null)
                            {
                                XmlElement textureNode = mDaeDocument.CreateElement( "texture" );
                                diffuseNode.AppendChild( textureNode );
                                textureNode.SetAttribute( "texture", diffuse.Texture.TextureRef );
                                textureNode.SetAttribute( "texcoord", diffuse.Texture.TexCoord );
                            }
                            else if (diffuse.Color != System.Drawing.Color.Empty)
                            {
                                AddNode( diffuseNode, "color", diffuse );
                            }
                        }

                        Transparent transparent = profileCommon.Technique.Lambert.Transparent;
                        if (transparent != null)
                        {
                            XmlElement transparentNode = mDaeDocument.CreateElement( "transparent" );
                            lambertNode.AppendChild( transparentNode );
                            // The opaque mode is written as an attribute. The transparent colour
                            // goes directly into a color element.
                            transparentNode.SetAttribute( "opaque", transparent.Opaque );
                            AddNode( transparentNode, "color", transparent );
                        }

                        Transparency transparency = profileCommon.Technique.Lambert.Transparency;
                        if (transparency != null)
                        {
                            AddChildNode( lambertNode, "transparency", transparency.Value );
                        }
                    }

                    // The effect element is appended inside the profile loop, so an effect with no
                    // profiles is never written. With several profiles, appending the same element
                    // again moves it, so it still appears once.
                    libraryEffectsNode.AppendChild( libraryEffectNode );
                }
            }

            mRootNode.AppendChild( libraryEffectsNode );
        }

        /// <summary>
        /// Writes a child element containing a color element. The color text comes from
        /// TechniqueBase.ToString, for example "1.0 0.0 0.0 1.0" for opaque red.
        /// </summary>
        private void AddChildNode( XmlElement pElement, string pChildNodeName, TechniqueBase techniqueBase )
        {
            XmlElement childNode = mDaeDocument.CreateElement( pChildNodeName );
            XmlElement colorNode = mDaeDocument.CreateElement( "color" );
            string color = techniqueBase.ToString();
            XmlNode textNode = mDaeDocument.CreateTextNode( color );
            colorNode.AppendChild( textNode );
            childNode.AppendChild( colorNode );
            pElement.AppendChild( childNode );
        }

        /// <summary>
        /// Writes a child element containing a float element with one decimal and a dot as
        /// separator. For example, 0.87 becomes "0.9" and 20 becomes "20.0".
        /// </summary>
        private void AddChildNode( XmlElement pElement, string pChildNodeName, float value )
        {
            XmlElement childNode = mDaeDocument.CreateElement( pChildNodeName );
            XmlElement colorNode = mDaeDocument.CreateElement( "float" );
            XmlNode textNode = mDaeDocument.CreateTextNode( string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", value ) );
            colorNode.AppendChild( textNode );
            childNode.AppendChild( colorNode );
            pElement.AppendChild( childNode );
        }

        /// <summary>
        /// Unlike AddChildNode, this writes the colour text directly into the named element, with
        /// no color element in between.
        /// </summary>
        private void AddNode( XmlElement parentElement, string pChildNodeName, TechniqueBase pTechniqueBase )
        {
            XmlElement childNode = mDaeDocument.CreateElement( pChildNodeName );
            string color = pTechniqueBase.ToString();
            XmlNode textNode = mDaeDocument.CreateTextNode( color );
            childNode.AppendChild( textNode );
            parentElement.AppendChild( childNode );
        }

        private void WriteToFile( LibraryImages pLibraryImages )
        {
            // When there are no images, the library_images section is left out of the document.
            if (pLibraryImages.Images.Count == 0)
            {
                return;
            }

            XmlNode libraryImageNode = mDaeDocument.CreateNode( XmlNodeType.Element, "library_images", "" );

            foreach (LibraryImage image in pLibraryImages.Images)
            {
                XmlElement imageNode = mDaeDocument.CreateElement( "image" );
                imageNode.SetAttribute( "id", image.ID );
                XmlElement initNode = mDaeDocument.CreateElement( "init_from" );

                // The path is relative: the subfolder named after mFileName, then the image
                // source. For example, "house" and "wall.png" give "house/wall.png". This matches
                // where CreateKmz and CreateFilesInFolder place the images, next to the .dae.
                XmlText initNodeText = mDaeDocument.CreateTextNode( mFileName + "/" + image.ImageSource );
                initNode.AppendChild( initNodeText );
                imageNode.AppendChild( initNode );

                libraryImageNode.AppendChild( imageNode );
            }

            mRootNode.AppendChild( libraryImageNode );
        }

        /// <summary>
        /// The scene element holds a single instance_visual_scene element pointing at
        /// InstanceVisualScene.URL.
        /// </summary>
        private void WriteToFile( Scene pScene )
        {
            XmlNode sceneNode = mDaeDocument.CreateNode( XmlNodeType.Element, "scene", "" );
            XmlElement instanceVisualSceneNode = mDaeDocument.CreateElement( "instance_visual_scene" );
            instanceVisualSceneNode.SetAttribute( "url", pScene.InstanceVisualScene.URL );

            sceneNode.AppendChild( instanceVisualSceneNode );

            mRootNode.AppendChild( sceneNode );
        }

        #endregion

        #region Paths

        /// <summary>
        /// Adds a subfolder named after mFileName under the base export directory, so that the
        /// relative image paths written into the .dae resolve after the move.
        /// </summary>
        protected override string CreateExportDirectory()
        {
            //create a temp directory to collect all files

            string tmpDirectoryPath = base.CreateExportDirectory();

            Directory.CreateDirectory(System.IO.Path.Combine(tmpDirectoryPath, mFileName));

            return tmpDirectoryPath;
        }

        /// <summary>
        /// When no file name was given, the temp path combined with a new GUID is used. After the
        /// base method runs, the .dae path is set to mFileName plus ".dae" inside
        /// mTextureDirectory.
        /// </summary>
        protected override void SetDirectoryPaths()
        {
            if (string.IsNullOrEmpty( mSavedFileName ))
            {
                mSavedFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString());
            }

            base.SetDirectoryPaths();

            mOutputFileName = System.IO.Path.Combine(mTextureDirectory, mFileName + ".dae");
        }

        /// <summary>
        /// Builds a KML 2.2 document and saves it as doc.kml in the same folder as the .dae. The
        /// document has a named folder, fixed view values, a Tour folder with one placemark, and a
        /// Model placemark. The model is placed relative to the ground with zero orientation and a
        /// scale of 1, and it links to the .dae. Returns the saved path.
        /// </summary>
        private string CreateKml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.BodyName, "no"));
            XmlElement kmlNode = xmlDocument.CreateElement("kml");
            kmlNode.SetAttribute("xmlns", "http://www.opengis.net/kml/2.2");
            kmlNode.SetAttribute("xmlns:gx", "http://www.google.com/kml/ext/2.2");

            XmlNode folderNode = xmlDocument.CreateElement("Folder");

            CreateTextNode(folderNode, "name", mFileName, xmlDocument);
            CreateTextNode(folderNode, "description", "", xmlDocument);
            CreateTextNode(folderNode, "visibility", "1", xmlDocument);

            XmlNode lookAtNode = xmlDocument.CreateElement("LookAt");
            folderNode.AppendChild(lookAtNode);

            // These view values are fixed strings, and the inner placemark below repeats the same
            // set.
            CreateTextNode(lookAtNode, "heading", "325.5042981296", xmlDocument);
            CreateTextNode(lookAtNode, "tilt", "49.84694394209", xmlDocument);
            CreateTextNode(lookAtNode, "latitude", "40.01700242737", xmlDocument);
            CreateTextNode(lookAtNode, "longitude", "-105.2829932679", xmlDocument);
            CreateTextNode(lookAtNode, "range", "4.664524731254", xmlDocument);
            CreateTextNode(lookAtNode, "altitude", "3.612829865278", xmlDocument);

            XmlNode innerFolderNode = xmlDocument.CreateElement("Folder");
            folderNode.AppendChild(innerFolderNode);

            CreateTextNode(innerFolderNode, "name", "Tour", xmlDocument);

            XmlNode placemarkNode = xmlDocument.CreateElement("Placemark");
            innerFolderNode.AppendChild(placemarkNode);

            CreateTextNode(placemarkNode, "name", "Scene 1", xmlDocument);
            CreateTextNode(placemarkNode, "visibility", "1", xmlDocument);

            XmlNode innerlookAtNode = xmlDocument.CreateElement("LookAt");
            placemarkNode.AppendChild(innerlookAtNode);

            CreateTextNode(innerlookAtNode, "heading", "325.5042981296", xmlDocument);
            CreateTextNode(innerlookAtNode, "tilt", "49.84694394209", xmlDocument);
            CreateTextNode(innerlookAtNode, "latitude", "40.01700242737", xmlDocument);
            CreateTextNode(innerlookAtNode, "longitude", "-105.2829932679", xmlDocument);
            CreateTextNode(innerlookAtNode, "range", "4.664524731254", xmlDocument);
            CreateTextNode(innerlookAtNode, "altitude", "3.612829865278", xmlDocument);

            XmlNode placemarkNode1 = xmlDocument.CreateElement("Placemark");
            folderNode.AppendChild(placemarkNode1);

            CreateTextNode(placemarkNode1, "name", "Model", xmlDocument);
            CreateTextNode(placemarkNode1, "description", "", xmlDocument);

            XmlElement styleNode = xmlDocument.CreateElement("Style");
            styleNode.SetAttribute("id", "default");
            placemarkNode1.AppendChild(styleNode);

            XmlNode modelNode = xmlDocument.CreateElement("Model");
            placemarkNode1.AppendChild(modelNode);

            CreateTextNode(modelNode, "altitudeMode", "relativeToGround", xmlDocument);
            XmlNode locationNode = xmlDocument.CreateElement("Location");
            modelNode.AppendChild(locationNode);

            CreateTextNode(locationNode, "latitude", "47", xmlDocument);
            CreateTextNode(locationNode, "longitude", "20", xmlDocument);
            CreateTextNode(locationNode, "altitude", "0", xmlDocument);

            XmlElement orientationNode = xmlDocument.CreateElement("Orientation");
            modelNode.AppendChild(orientationNode);

            CreateTextNode(orientationNode, "heading", "0", xmlDocument);
            CreateTextNode(orientationNode, "tilt", "0", xmlDocument);
            CreateTextNode(orientationNode, "roll", "0", xmlDocument);

            XmlElement scaleNode = xmlDocument.CreateElement("Scale");
            modelNode.AppendChild(scaleNode);

            CreateTextNode(scaleNode, "x", "1", xmlDocument);
            CreateTextNode(scaleNode, "y", "1", xmlDocument);
            CreateTextNode(scaleNode, "z", "1", xmlDocument);

            XmlNode linkNode = xmlDocument.CreateElement("Link");
            modelNode.AppendChild(linkNode);

            // The link "models/<mFileName>.dae" matches where CreateKmz moves the .dae: into the
            // models folder, under its own file name.
            CreateTextNode(linkNode, "href", "models/" + mFileName + ".dae", xmlDocument);

            // The folder is attached only after it is fully built. The kml element follows the
            // declaration, so the declaration stays the first node.
            kmlNode.AppendChild(folderNode);

            xmlDocument.AppendChild(kmlNode);

            string pathKml = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(mOutputFileName), "doc.kml");
            xmlDocument.Save(pathKml);

            return pathKml;
        }

        /// <summary>
        /// Appends an element named pName to pNode, with pValue as its only text. An empty value
        /// still creates the element.
        /// </summary>
        private void CreateTextNode(XmlNode pNode, string pName, string pValue, XmlDocument pDoc)
        {
            XmlNode elementNode = pDoc.CreateElement(pName);
            XmlText txt = pDoc.CreateTextNode(pValue);
            elementNode.AppendChild(txt);
            pNode.AppendChild(elementNode);
        }

        /// <summary>
        /// The steps run in order: move files into models, write the kml, zip, then delete the
        /// texture directory. If a move fails, the exception is passed on to the caller.
        /// </summary>
        private void CreateKmz()
        {
            //combine all necessary pieces to create a google earth kmz archive

            string pathModels = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(mOutputFileName),"models");

            try
            {
                // A models folder left from an earlier run is removed first, so its files are not
                // packed into the new archive.
                if (Directory.Exists( pathModels ))
                {
                    Directory.Delete( pathModels, true );
                }

                //create a temp directory to collect all files

                Directory.CreateDirectory(pathModels);

                // Images are moved only when the texture directory exists. They go to
                // models/<mFileName>, matching the relative init_from paths. The .dae itself is
                // then moved to the models root in every case.
                if (Directory.Exists(mTextureDirectory))
                {
                    Directory.CreateDirectory(System.IO.Path.Combine(pathModels, mFileName));

                    //copy all images to models dir
                    foreach (string file in Directory.GetFiles(mTextureDirectory, "*.*"))
                    {
                        // The extension check ignores case, so a file ending in ".DAE" is also
                        // skipped here. The .dae is moved separately into the models root.
                        if(string.Compare(System.IO.Path.GetExtension(file), ".dae", true) != 0)
                            File.Move(file, System.IO.Path.Combine(System.IO.Path.Combine(pathModels, mFileName), System.IO.Path.GetFileName(file)));
                    }
                }
                //copy dae to models dir
                File.Move(mOutputFileName, System.IO.Path.Combine(pathModels, System.IO.Path.GetFileName(mOutputFileName)));
            }
            catch (Exception)
            {
                throw;
            }

            // The KML is written only after the moves, and it is saved beside the original .dae
            // path, outside the models folder.
            string pathToKml = CreateKml();

            CreateZippedColladaOnStream(pathToKml, pathModels);

            //cleanup
            try
            {
                // By now only files that were not moved remain. A failure to delete the directory
                // is ignored.
                if (Directory.Exists(mTextureDirectory))
                    Directory.Delete(mTextureDirectory, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any existing archive at the target path is deleted first. Errors are written to the
        /// console and then rethrown to the caller.
        /// </summary>
        private void CreateZippedColladaOnStream(string pKmlNameWithPath, string pModelDirPath)
        {
            // The archive is named after mFileName with a .kmz extension and sits in the same
            // folder as the original .dae path.
            string pathKmz = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(mOutputFileName), mFileName + ".kmz");

            List<string> fileNamesToZip = new List<string>();

            // The KML path comes first in the list. Every file under the models folder, including
            // subfolders, is added after it.
            fileNamesToZip.Add(pKmlNameWithPath);

            // The kmz path and the collected file list are passed to ZipFilesToStream. Any failure
            // in deleting the old archive, listing the files or zipping goes to the handler below.
            try
            {
                if (File.Exists(pathKmz))
                    File.Delete(pathKmz);

                //load all files and zip them
                fileNamesToZip.AddRange(Directory.GetFiles( pModelDirPath, "*.*", System.IO.SearchOption.AllDirectories ));

                ZipFilesToStream(pathKmz, fileNamesToZip);
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Moves the .dae into the export directory and every other file into its mFileName
        /// subfolder. This gives the same relative layout as the kmz, without the archive.
        /// </summary>
        private void CreateFilesInFolder()
        {
            string tmpPath = CreateExportDirectory();

            List<string> fileNamesToZip = new List<string>();

            // When the texture directory does not exist, nothing is moved. The cleanup delete
            // below then fails, and that failure is ignored.
            if (Directory.Exists(mTextureDirectory))
                fileNamesToZip.AddRange(Directory.GetFiles(mTextureDirectory, "*.*", System.IO.SearchOption.AllDirectories));

            //move the dae and all images to the export dir
            try
            {
                // Files found in any subfolder end up flattened into this one images folder, keyed
                // only by file name.
                string pathImages = System.IO.Path.Combine(tmpPath, mFileName);

                foreach (string file in fileNamesToZip)
                {
                    // Here the extension check is case-sensitive, so only ".dae" goes to the root.
                    // For example, "house.dae" goes to tmpPath/house.dae, while "wall.png" and
                    // "x.DAE" go to tmpPath/house/.
                    string target = string.Compare(System.IO.Path.GetExtension(file), ".dae") == 0
                        ? System.IO.Path.Combine(tmpPath, System.IO.Path.GetFileName(file))
                        : System.IO.Path.Combine(pathImages, System.IO.Path.GetFileName(file));
                    // An existing file of the same name in the target is replaced.
                    if (File.Exists(target))
                        File.Delete(target);
                    // A failed move stops the remaining moves and is passed on to the caller, so
                    // the cleanup step is not reached.
                    File.Move(file, target);
                }
            }
            catch (Exception)
            {
                throw;
            }

            //cleanup
            try
            {
                // The texture directory is deleted only after all of the moves have succeeded.
                Directory.Delete(mTextureDirectory, true);
            }
            catch (Exception)
            {
            }
        }



        #endregion
    }

    /// <summary>
    /// The single field is written as the authoring_tool text of the asset contributor.
    /// </summary>
    class Contributor
    {
        public string mAuthoringTool = "Welnevan GmbH";
    }

    /// <summary>
    /// Holds the unit name and the meter attribute as strings. Under the COLLADA unit rule, a meter
    /// of "0.001" means one model unit is 0.001 metres.
    /// </summary>
    class Unit
    {
        public string m_Name = "";
        public string m_Meter = "";
        /// <summary>
        /// The values set here replace the empty field initialisers.
        /// </summary>
        public Unit()
        {
            //new milimeter unit
            m_Name = "milimeters";
            m_Meter = "0.001";
        }
    }

    /// <summary>
    /// Fixed values for the asset section. The created and modified times are constant strings, not
    /// the current time.
    /// </summary>
    class Asset
    {

        public Unit m_Unit;
        public Contributor m_Contributor;
        public string m_Created = "2007-09-01T16:52:49Z";
        public string m_Modified = "2007-09-01T16:52:49Z";
        /// <summary>
        /// Because this is non-empty, WriteToFile(Asset) always writes an up_axis element with this
        /// value.
        /// </summary>
        public string m_UpAxis = "Z_UP";

        public Asset()
        {
            m_Unit = new Unit();
            m_Contributor = new Contributor();
        }
    }

    //baseclass for lambert
    class TechniqueBase
    {
        /// <summary>
        /// Returns the stored colour. Color.Empty means no colour was given, which is how the
        /// lambert diffuse writer decides whether to leave out the color element.
        /// </summary>
        public System.Drawing.Color Color
        {
            get { return mColor; }
        }
        protected System.Drawing.Color mColor = System.Drawing.Color.Empty;
        public TechniqueBase( System.Drawing.Color pColor )
        {
            mColor = pColor;
        }
        /// <summary>
        /// Scales each component to 0 to 255 using Convert.ToInt32, which rounds halves to the even
        /// number. For example, 0.5 gives 127.5, which becomes 128. Alpha is always 255. A
        /// component outside 0 to 1 produces a value that Color.FromArgb rejects with an exception.
        /// </summary>
        public TechniqueBase(Vect3 pColor)
        {
            int red = Convert.ToInt32( pColor.x * 255 );
            int green = Convert.ToInt32( pColor.y * 255 );
            int blue = Convert.ToInt32( pColor.z * 255 );
            int alpha = 255;

            mColor = System.Drawing.Color.FromArgb( alpha, red, green, blue );
        }

        public override string ToString()
        {
            string ret = string.Empty;
            // Each channel, including alpha, is divided by 255 and later written with one decimal.
            // For example, R=200 gives 0.784, written as "0.8", so nearby byte values produce the
            // same text.
            float red = Color.R / (float)255;
            float gre = Color.G / (float)255;
            float blu = Color.B / (float)255;
            float alp = Color.A / (float)255;

            // The four values are joined with single spaces and formatted with a dot as separator,
            // regardless of the current culture.
            ret += string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", red ) + " ";
            ret += string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", gre ) + " ";
            ret += string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", blu ) + " ";
            ret += string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:0.0}", alp );

            return ret;
        }
    }
}
