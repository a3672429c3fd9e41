/*
 * Builds a SketchUp model through native Slapi calls and saves it as a .skp file or as a stream.
 * Init must run first: it starts the library, creates the model, pushes a root GroupContext
 * wrapping the model's top-level entity list and sets the unit options. Callers then nest groups
 * with PushGroup and PopGroup on a stack whose top receives all geometry, and primitives
 * registered in a group are written when that group is popped. WriteToFile saves the model,
 * releases the native handles and ends the library session, so it ends the exporter's use;
 * WriteToStream goes through a temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ImportExport.Sketchup
{
  /// <summary>
  /// Export einer Szene oder eines Teils der Szene (Subscene) in das Sketchup-Format (.skp).
  /// </summary>
  internal class ExportSketchup
  {
    /// <summary>
    /// Shared by every group, so each VisualMaterial gets one native material across the whole
    /// model.
    /// </summary>
    public MaterialRefCache MaterialCache { get; }

    /// <summary>
    /// Threshold on a group's primitive count: above it the primitives are merged into one
    /// geometry, otherwise each gets its own subgroup. For example, with 3 a group holding 4
    /// primitives is merged and one holding 3 is not.
    /// </summary>
    public int MergePrimitivesAfter { get; set; }

    public bool DoubleFace { get; set; }

    /// <summary>
    /// Stack.Peek throws if this is read before Init, because the stack is empty until then.
    /// </summary>
    public GroupContext CurrentGroupContext => _groupStack.Peek();

    /// <summary>
    /// True when only the root context pushed by Init is on the stack.
    /// </summary>
    public bool IsAtRoot => _groupStack.Count == 1;

    #region construction, initialization

    /// <summary>
    /// Create an ExportSketchup.
    /// </summary>
    /// <param name="materialCache">Manages the native materials index assignment.</param>
    /// <param name="productName">A string identifying the product (SCE application).</param>
    /// <param name="encodedProduct">A URL-escaped serialization of the product's data structures.</param>
    public ExportSketchup(MaterialRefCache materialCache,
                          string productName = null,
                          string encodedProduct = null)
    {
      MaterialCache = materialCache;

      _productName = productName ?? "unnamed";
      _encodedProduct = encodedProduct;
    }

    /// <summary>
    /// Must be called once before any group or geometry call; the returned root context writes
    /// straight into the model's top-level entities.
    /// </summary>
    public unsafe GroupContext Init()
    {
      Slapi.SUInitialize();
      fixed (Slapi.Ref* model = &_model)
        Slapi.SUModelCreate(model);
      fixed (Slapi.Ref* modelEntities = &_modelEntities)
        Slapi.SUModelGetEntities(_model, modelEntities);
      var groupContext = new GroupContext(_modelEntities);
      _groupStack.Push(groupContext);
      InitModelUnits();

      return groupContext;
    }

    /// <summary>
    /// Runs after the model exists, because it reads the options manager from _model and sets the
    /// integer length format and length unit entries of its UnitsOptions provider.
    /// </summary>
    private unsafe void InitModelUnits()
    {
      Slapi.Ref optionsManager;
      Slapi.SUModelGetOptionsManager(_model, &optionsManager);

      Slapi.Ref options;
      Slapi.SUOptionsManagerGetOptionsProviderByName(optionsManager, "UnitsOptions", &options);

      Slapi.Ref tvDecimal;
      Slapi.SUTypedValueCreate(&tvDecimal);
      Slapi.SUTypedValueSetInt32(tvDecimal, 0);

      Slapi.Ref tvMillimeters;
      Slapi.SUTypedValueCreate(&tvMillimeters);
      Slapi.SUTypedValueSetInt32(tvMillimeters, 2);

      Slapi.SUOptionsProviderSetValue(options, "LengthFormat", tvDecimal);
      Slapi.SUOptionsProviderSetValue(options, "LengthUnit", tvMillimeters);
    }

    #endregion

    #region writing Groups and Components

    /// <summary>
    /// Append the current content to the entity list current at the time of the call and initiate a new one.
    /// </summary>
    internal GroupContext PushGroup(Matrix4x4 transformation, string name)
    {
      // The group handle and its entity list are created in the GroupContext constructor, so the
      // transform can be set before the group is attached to the parent on top of the stack and
      // then made current.
      var newGroupContext = new GroupContext(name);
      Slapi.SUGroupSetTransform(newGroupContext.Group, ref transformation);
      CurrentGroupContext.AddChild(newGroupContext);
      _groupStack.Push(newGroupContext);

      return newGroupContext;
    }

    internal void PopGroup()
    {
      // Primitives must be written while the closing group is still on top, so they land in its
      // entities rather than in the parent's.
      ExportCollectedPrimitives();
      _groupStack.Pop();

      // When a top-level group has just closed, the product name and encoded data are attached to
      // the root entities; this happens again for each top-level group.
      if (_groupStack.Count == 1)
        AddAttributeDictionary();
    }

    /// <summary>
    /// Export primitives collected in the current group to the file's model instance.
    /// </summary>
    public void ExportCollectedPrimitives()
    {
      // The separate path pushes and pops one child group per primitive; those children hold no
      // placeholders, so their own PopGroup writes nothing further.
      if (CurrentGroupContext.PrimitiveCount > MergePrimitivesAfter)
        CurrentGroupContext.ExportMergedPrimitives(MaterialCache, DoubleFace);
      else
        CurrentGroupContext.ExportSeparatePrimitives(this, DoubleFace);
    }

    /// <summary>
    /// Each string goes into a new typed value kept in a field so that WriteToFile can release it
    /// after saving.
    /// </summary>
    private unsafe void AddAttributeDictionary()
    {
      Slapi.Ref attributeDictionary;
      Slapi.SUEntityGetAttributeDictionary(_groupStack.Peek().Entities, "product", &attributeDictionary);

      fixed (Slapi.Ref* productNameTypedValue = &_productNameTypedValue)
        Slapi.SUTypedValueCreate(productNameTypedValue);
      Slapi.SUTypedValueSetString(_productNameTypedValue, _productName);
      Slapi.SUAttributeDictionarySetValue(attributeDictionary, "name", _productNameTypedValue);

      fixed (Slapi.Ref* encodedProductTypedValue = &_encodedProductTypedValue)
        Slapi.SUTypedValueCreate(encodedProductTypedValue);
      Slapi.SUTypedValueSetString(_encodedProductTypedValue, _encodedProduct);
      Slapi.SUAttributeDictionarySetValue(attributeDictionary, "encodedProduct", _encodedProductTypedValue);
    }

    #endregion

    #region writing geometry

    /// <summary>
    /// Adds each index triple as its own face in the current group's entities. The loop input
    /// refers to the three points by their local positions 0, 1 and 2, not by mesh indices; for
    /// indices 4, 7, 9 the face is built from vertices 4, 7 and 9 in that order.
    /// </summary>
    public unsafe void ExportTriangles(VisualPrimitive primitive)
    {
      var geometry = primitive.Geometry;
      var vertices = geometry.Mesh.Vertices;
      var indices = geometry.Mesh.Indices;

      for (var i = 0; i < indices.Length; i += 3)
      {
        Slapi.Ref inputRef;
        Slapi.SULoopInputCreate(&inputRef);
        for (var j = 0; j < 3; j++)
          Slapi.SULoopInputAddVertexIndex(inputRef, (UIntPtr) j);                    // Index into triangle

        Vect3 p0 = (Vect3) vertices[indices[i]].Position;
        Vect3 p1 = (Vect3) vertices[indices[i + 1]].Position;
        Vect3 p2 = (Vect3) vertices[indices[i + 2]].Position;
        var points = new[] { p0, p1, p2 };

        var faceRef = default(Slapi.Ref);
        Slapi.SUFaceCreate(&faceRef, points, &inputRef);
        Slapi.SUEntitiesAddFaces(_groupStack.Peek().Entities, (UIntPtr) 1, &faceRef);
      }
    }

    /// <summary>
    /// Saves the model, then frees the model and both typed values and ends the library session, so
    /// no export call may follow.
    /// </summary>
    public unsafe void WriteToFile(string fileName)
    {
      Slapi.SUModelSaveToFileWithVersion(_model, fileName, Slapi.SUModelVersion.SUModelVersion_SU8);
      fixed (Slapi.Ref* model = &_model)
        Slapi.SUModelRelease(model);
      fixed (Slapi.Ref* productNameTypedValue = &_productNameTypedValue)
        Slapi.SUTypedValueRelease(productNameTypedValue);
      fixed (Slapi.Ref* encodedProductTypedValue = &_encodedProductTypedValue)
        Slapi.SUTypedValueRelease(encodedProductTypedValue);
      Slapi.SUTerminate();
    }

    /// <summary>
    /// Saves to a temporary file, copies it into memory and rewinds the stream to 0 so the caller
    /// reads from the start; a failed delete of the temporary file is ignored.
    /// </summary>
    public MemoryStream WriteToStream()
    {
      var tmp = Path.GetTempFileName();
      WriteToFile(tmp);
      MemoryStream result = new MemoryStream();
      using (FileStream tmpStream = new FileStream(tmp, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        IOUtils.ReadWriteStream(tmpStream, result);
      }
      result.Position = 0;
      try
      {
        File.Delete(tmp);
      }
      catch
      {
        // can be ignored
      }
      return result;
    }

    #endregion

    #region member variables

    /// <summary>
    /// Native handles used by this exporter; _modelEntities is read from the model and is not
    /// released separately.
    /// </summary>
    private Slapi.Ref _model;
    private Slapi.Ref _modelEntities;
    private Slapi.Ref _productNameTypedValue;
    private Slapi.Ref _encodedProductTypedValue;
    /// <summary>
    /// Root context at the bottom, innermost open group on top.
    /// </summary>
    private readonly Stack<GroupContext> _groupStack = new Stack<GroupContext>();
    private readonly string _encodedProduct;
    private readonly string _productName;

    #endregion

  } // class ExportSketchup
}
