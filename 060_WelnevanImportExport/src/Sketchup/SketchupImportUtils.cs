/*
 * Converts native SketchUp API handles into the managed Sketchup* objects and turns the resulting
 * faces into a scene graph. SketchupImportUtils reads faces, loops, materials, groups and
 * component instances through Slapi. For each native array it asks for a count, allocates that
 * many handles, fetches them, and then uses the count actually written.
 * SketchupVisualObjectCreator runs a SketchupImporter over a file and flattens the model with
 * SketchupFaceCollector. It then builds one MFace per face, skipping and flagging any face whose
 * conversion throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Welnevan.ImportExport.Sketchup.Slapi;

using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.MathF.Extrusion;
using Welnevan.Math.Geometry;
using Welnevan.ImportExport.Import;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Primitives;
using Vect3F = Welnevan.MathF.LinearAlgebra.Vect3F;

namespace Welnevan.ImportExport.Sketchup
{
    static class SketchupImportUtils
    {
        /// <summary>
        /// The visitor applies this at the model root, so coordinates read in inches come out in
        /// millimetres: a vertex at (10, 0, 0) becomes (254, 0, 0). InchToMmRatio is a const, so
        /// using it here is valid even though it is declared below.
        /// </summary>
        public static Matrix4x4 InchToMmTransform = Matrix4x4.CreateUniformScale(InchToMmRatio);

        private const float InchToMmRatio = 25.4f;

        /// <summary>
        /// Builds a face from a native face handle in this order: normal, front and back materials,
        /// outer loop, then inner loops. A side with no material (SU_ERROR_NO_DATA) gets
        /// defaultSketchupMaterial, and any other material result goes to SlapiUtil.Check first.
        /// </summary>
        public static SketchupFace LoadFace(Ref face, SketchupMaterial defaultSketchupMaterial)
        {
            Vect3 normal;
            var result = Slapi.SUFaceGetNormal(face, out normal);
            SlapiUtil.Check("SUFaceGetNormal", result);

            var convertedFace = new SketchupFace(normal);

            Ref frontMaterial;
            result = Slapi.SUFaceGetFrontMaterial(face, out frontMaterial);
            if (result == SUResult.SU_ERROR_NO_DATA)
            {
                convertedFace.SetFrontMaterial(defaultSketchupMaterial);
            }
            else
            {
                SlapiUtil.Check("SUFaceGetFrontMaterial", result);
                convertedFace.SetFrontMaterial(LoadMaterial(frontMaterial));
            }

            Ref backMaterial;
            result = Slapi.SUFaceGetBackMaterial(face, out backMaterial);
            if (result == SUResult.SU_ERROR_NO_DATA)
            {
                convertedFace.SetBackMaterial(defaultSketchupMaterial);
            }
            else
            {
                SlapiUtil.Check("SUFaceGetBackMaterial", result);
                convertedFace.SetBackMaterial(LoadMaterial(backMaterial));
            }

            Ref outerLoop;
            result = Slapi.SUFaceGetOuterLoop(face, out outerLoop);
            SlapiUtil.Check("SUFaceGetOuterLoop", result);
            convertedFace.SetOuterLoop(LoadSketchupLoop(outerLoop));

            UIntPtr number_of_inner_loops;
            result = Slapi.SUFaceGetNumInnerLoops(face, out number_of_inner_loops);
            SlapiUtil.Check("SUFaceGetNumInnerLoops", result);

            // Taking &innerLoops[0] on an empty array would throw IndexOutOfRangeException, so
            // faces without holes return here.
            if (number_of_inner_loops.ToUInt32() == 0)
            {
                return convertedFace;
            }

            var innerLoops = new Ref[number_of_inner_loops.ToUInt32()];
            UIntPtr actual_number_of_inner_loops;
            unsafe
            {
                // The array is pinned so the native call can write handles into it without the
                // garbage collector moving it.
                fixed (Ref* s = &innerLoops[0])
                {
                    result = Slapi.SUFaceGetInnerLoops(face, number_of_inner_loops, s, out actual_number_of_inner_loops);
                    SlapiUtil.Check("SUFaceGetInnerLoops", result);
                }
            }

            // The loop runs over the count the API reports as written, not over the array length.
            var numberOfInnerLoops = actual_number_of_inner_loops.ToUInt32();
            for (var j = 0; j < numberOfInnerLoops; j++)
            {
                convertedFace.AddInnerLoop(LoadSketchupLoop(innerLoops[j]));
            }
            return convertedFace;
        }

        /// <summary>
        /// Reads only the group's transform. SketchupImporter loads the group's faces and children
        /// through the same native handle.
        /// </summary>
        public static SketchupGroup LoadGroup(Ref group)
        {
            Matrix4x4 transform;
            var result = Slapi.SUGroupGetTransform(group, out transform);
            SlapiUtil.Check("SUGroupGetTransform", result);

            return new SketchupGroup(ref transform);
        }

        /// <summary>
        /// Pairs the instance's own transform with a definition object that already exists and may
        /// be shared with other instances.
        /// </summary>
        public static SketchupComponentInstance LoadComponentInstance(Ref componentInstance, SketchupComponentDefinition importedCompDef)
        {
            Matrix4x4 transform;
            var result = Slapi.SUComponentInstanceGetTransform(componentInstance, out transform);
            SlapiUtil.Check("SUComponentInstanceGetTransform", result);
            
            return new SketchupComponentInstance(importedCompDef, ref transform);
        }

        /// <summary>
        /// Creates an empty definition keyed by id. nativeDef is not read here;
        /// SketchupImporter.VisitComponentDefinition fills in the contents afterwards.
        /// </summary>
        public static SketchupComponentDefinition LoadComponentDefinition(Ref nativeDef, int id)
        {
            return new SketchupComponentDefinition(id);
        }

        /// <summary>
        /// The entity id is the key under which SketchupImporter caches definitions, so all
        /// instances of one definition resolve to the same object.
        /// </summary>
        public static int GetId(Ref componentDefinition)
        {
            int nativeId;
            Slapi.SUEntityGetID(componentDefinition, out nativeId);

            return nativeId;
        }

        /// <summary>
        /// Fetches the face handles of an entity collection and returns the count actually written.
        /// When there are none, faces is null and 0 is returned, rather than an empty array.
        /// </summary>
        public static int LoadFacesFromEntities(Ref entityCollection, out Ref[] faces)
        {
            UIntPtr num_faces;
            var result = Slapi.SUEntitiesGetNumFaces(entityCollection, out num_faces);
            if (num_faces.ToUInt32() == 0)
            {
                faces = null;
                return 0;
            }
            faces = new Ref[num_faces.ToUInt32()];
            UIntPtr actual_num_faces;
            unsafe
            {
                fixed (Ref* s = &faces[0])
                {
                    result = Slapi.SUEntitiesGetFaces(entityCollection, num_faces, s, out actual_num_faces);
                    SlapiUtil.Check("SUEntitiesGetFaces", result);
                }
            }
            var i = Convert.ToInt32(actual_num_faces.ToUInt32());
            return i;
        }

        /// <summary>
        /// Loads every face of sourceEntityCollection and appends it to destination in native
        /// order, giving defaultSketchupMaterial to sides without a material. When the collection
        /// has no faces it returns without touching destination.
        /// </summary>
        public static void LoadFacesInto(Ref sourceEntityCollection, SketchupEntityOwner destination, SketchupMaterial defaultSketchupMaterial)
        {
            UIntPtr num_faces;
            var result = Slapi.SUEntitiesGetNumFaces(sourceEntityCollection, out num_faces);
            if (num_faces.ToUInt32() == 0)
            {
                return;
            }

            var faces = new Ref[num_faces.ToUInt32()];
            UIntPtr actual_num_faces;
            unsafe
            {
                fixed (Ref* s = &faces[0])
                {
                    result = Slapi.SUEntitiesGetFaces(sourceEntityCollection, num_faces, s, out actual_num_faces);
                    SlapiUtil.Check("SUEntitiesGetFaces", result);
                }
            }

            // Convert.ToInt32 throws OverflowException above int.MaxValue instead of wrapping to a
            // negative count.
            var count = Convert.ToInt32(actual_num_faces.ToUInt32());
            for (var i = 0; i < count; i++)
            {
                var importedFace = LoadFace(faces[i], defaultSketchupMaterial);
                destination.AddFace(importedFace);
            }
        }

        /// <summary>
        /// Reads the loop's vertex handles in native order and returns their positions as a new
        /// SketchupLoop, with nothing added or removed.
        /// </summary>
        public static SketchupLoop LoadSketchupLoop(Ref loop)
        {
            UIntPtr numberOfVertices, numberOfLoadedVertices;
            var result = Slapi.SULoopGetNumVertices(loop, out numberOfVertices);
            SlapiUtil.Check("SULoopGetNumVertices", result);
            
            var vertices = new Ref[numberOfVertices.ToUInt32()];
            unsafe
            {
                fixed (Ref* v = &vertices[0])
                {
                    result = Slapi.SULoopGetVertices(loop, numberOfVertices, v, out numberOfLoadedVertices);
                    SlapiUtil.Check("SULoopGetVertices", result);
                }
            }
            var loadedCount = Convert.ToInt32(numberOfLoadedVertices.ToUInt32());
            var sketchupVertices = new Vect3[loadedCount];
            for (var i = 0; i < loadedCount; i++)
            {
                Vect3 position;
                result = Slapi.SUVertexGetPosition(vertices[i], out position);
                SlapiUtil.Check("SUVertexGetPosition", result);
                sketchupVertices[i] = position;
            }
            return new SketchupLoop(sketchupVertices);
        }

        /// <summary>
        /// Only colored materials keep their color. Every other material type maps to a new
        /// material holding SUColor.Default().
        /// </summary>
        public static SketchupMaterial LoadMaterial(Ref material)
        {
            SUMaterialType type;
            var result = Slapi.SUMaterialGetType(material, out type);
            SlapiUtil.Check("SUMaterialGetType", result);
            if (type != SUMaterialType.SUMaterialType_Colored)
            {
                return new SketchupMaterial(SUColor.Default());
            }

            SUColor color;
            result = Slapi.SUMaterialGetColor(material, out color);
            SlapiUtil.Check("SUMaterialGetColor", result);

            return new SketchupMaterial(color);
        }
    }

    /// <summary>
    /// Turns a SketchUp file into a VisualObject through the base class's CreateVisualObjectImpl
    /// hook. ErrorMsg is set when at least one face fails to convert.
    /// </summary>
    public class SketchupVisualObjectCreator : AbstractVisualObjectCreator
    {
        private readonly SketchupImportSettings _sketchupImportSettings;

        public string ErrorMsg { get; private set; }

        public SketchupVisualObjectCreator(string filePath, SketchupImportSettings sketchupImportSettings = null) : base(filePath)
        {
            ErrorMsg = null;
            // A null argument selects the shared default settings instance.
            _sketchupImportSettings = sketchupImportSettings ?? SketchupImportSettings.DefaultSketchupImportSettings;
        }

        /// <summary>
        /// Reads the whole file, then flattens all groups and component instances into faces
        /// already transformed to world millimetres. Import failures propagate from here, outside
        /// the per-face error handling.
        /// </summary>
        private IEnumerable<SketchupFace> LoadAllSketchupFaces()
        {
            SketchupImporter importer = new SketchupImporter(_sketchupImportSettings);
            importer.ReadFromFile(_filePath);
            var faceCollector = new SketchupFaceCollector();
            faceCollector.VisitModel(importer.Model);

            return faceCollector.AllFaces;
        }

        /// <summary>
        /// Each face becomes its own child VisualObject holding one MFace. If a face's conversion
        /// throws, that face is skipped and the remaining faces continue.
        /// </summary>
        private VisualObject CreateVisualObject(IEnumerable<SketchupFace> allFaces)
        {
            var visualObject = new VisualObject(false);
            var noProblems = true;

            foreach (var face in allFaces)
            {
                try
                {
                    var contourList = face.ContourLoop.Vertices.ToList();
                    // Reversing the vertex order flips the contour's winding relative to the
                    // imported order before the planar polygon is built.
                    contourList.Reverse();
                    // The polygon's BasePlane supplies ToXY, used below to flatten the holes, and
                    // FromXY, used to place the finished face back in 3D.
                    var contourPolygon = new PlanarSimplePolygon3(contourList);

                    var holesList = new List<SimplePolygon2>();
                    foreach (var hole in face.Holes)
                    {
                        // Each hole is projected through the contour's 2D mapping, so it lands in
                        // the same frame as the contour whatever its winding.
                        holesList.Add(new SimplePolygon2(hole.Vertices.Select(v => contourPolygon.BasePlane.ToXY.HomogeneTransform(v).XY)));
                    }

                    var profileShape = new ProfileShape(contourPolygon.Polygon2D, holesList);
                    var visualMaterial = new VisualMaterial();
                    // Color channels are bytes from 0 to 255 and are scaled to 0 to 1, so an alpha
                    // of 128 becomes about 0.502.
                    visualMaterial.Alpha = face.FrontMaterial.Color.alpha / 255f;

                    var color = new byte[]
                    {
                        face.FrontMaterial.Color.red,
                        face.FrontMaterial.Color.green,
                        face.FrontMaterial.Color.blue
                    }.Select(c => Convert.ToDouble(c)).ToArray();

                    // Diffuse is each channel divided by 255 and specular each channel divided by
                    // 500, so a red of 255 gives diffuse 1.0 and specular 0.51.
                    visualMaterial.DiffuseColor = new Vect3F(color[0] / 255.0, color[1] / 255.0, color[2] / 255.0);
                    visualMaterial.SpecularColor = new Vect3F(color[0] / 500.0, color[1] / 500.0, color[2] / 500.0);
                    visualMaterial.EmissiveColor = Vect3F.Zero;
                    visualMaterial.SpecularPower = 0.5f;

                    var facePrimitive = new MFace(profileShape, true, visualMaterial);
                    // The profile was built in the plane's 2D frame, so FromXY maps it back to the
                    // face's world position.
                    facePrimitive.Transform = new MatrixTransform3D(contourPolygon.BasePlane.FromXY);

                    // Add a VisualObject to the Scene graph
                    var currentVisual = new VisualObject(false);
                    currentVisual.Add(facePrimitive);
                    visualObject.Add(currentVisual);
                }
                catch (Exception)
                {
                    // The exception itself is discarded and only this flag remains, so the message
                    // cannot say which faces failed.
                    noProblems = false;
                }
            }

            if (!noProblems)
            {
                ErrorMsg = "Please check the loaded faces, we can not load all of them.";
            }

            visualObject.ParticipatesInEdgeDetection = true;
            return visualObject;
        }

        /// <summary>
        /// The base class calls this entry point. All faces are collected before any visual is
        /// built.
        /// </summary>
        protected override VisualObject CreateVisualObjectImpl()
        {
            return CreateVisualObject(LoadAllSketchupFaces());
        }
    }
}
