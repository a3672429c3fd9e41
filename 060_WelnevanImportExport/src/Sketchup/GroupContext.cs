/*
 * Wraps one SketchUp entity list, either the model's root list or the list of a newly created
 * named group, and writes geometry into it. Geometry can be written at once through AddGeometry.
 * It can also be registered as placeholders that keep the current transform and are written later,
 * by ExportMergedPrimitives as one merged mesh or by ExportSeparatePrimitives as one child group
 * each. Both export methods clear the placeholder list afterwards.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph.Utils;

namespace Welnevan.ImportExport.Sketchup
{
  internal class GroupContext
  {
    #region construction

    /// <summary>
    /// Create a new group.
    /// </summary>
    public GroupContext(string groupName)
      : this()
    {
      GroupName = groupName;
      // The group handle must exist before it can be named and its entity list read, so these
      // three calls keep this order.
      SlapiUtil.WatchedExec("SUGroupCreate", () => Slapi.SUGroupCreate(out Group));
      SlapiUtil.WatchedExec("SUGroupSetName", () => Slapi.SUGroupSetName(Group, GroupName));
      SlapiUtil.WatchedExec("SUGroupGetEntities", () => Slapi.SUGroupGetEntities(Group, out Entities));
    }

    /// <summary>
    /// Contructs the root context.
    /// </summary>
    public GroupContext(Slapi.Ref modelEntities)
      : this()
    {
      // Group stays default here, so AddChild rejects the root context.
      Entities = modelEntities;
    }

    private GroupContext()
    {
      // Each context gets its own TraversalContext, whose transform stack supplies the transform
      // stored with each registered primitive.
      Context = new TraversalContext {WatchAppearance = false};
    }

    #endregion

    #region building up group structure

    public TraversalContext Context;

    public Slapi.Ref Group;

    public Slapi.Ref Entities;

    /// <summary>
    /// Add a sub group.
    /// </summary>
    public void AddChild(GroupContext child)
    {
      // Only contexts made by the named constructor have a group handle.
      if (child.Group.Ptr == IntPtr.Zero)
        throw new ArgumentException("child");

      SlapiUtil.WatchedExec("SUEntitiesAddGroup", () => Slapi.SUEntitiesAddGroup(Entities, child.Group));
    }

    /// <summary>
    /// Export triangle mesh with texture mapping and materials to sketchup.
    /// </summary>
    /// <param name="geometry">data structure to export</param>
    /// <param name="materials">Material per triangle in geometry</param>
    /// <param name="doubleFace">Whether surface should be given material in the front and the back.</param>
    /// <param name="infoOnError">used only when bug hunting</param>
    public void AddGeometry(Geometry geometry, MaterialRefCache materialCache, VisualMaterial[] materials, bool doubleFace = false, object infoOnError = null)
    {
      // A new exporter is created per call, so no geometry input is shared between calls.
      var geometryExporter = new GeometryExporter(geometry, materialCache) { DoubleFace = doubleFace };
      geometryExporter.AddGeometryToEntities(Entities, materials, infoOnError);
    }

    #endregion

    #region collecting and representing primitives for POST_PROCESS_RENDERING

    public int PrimitiveCount => _placeholders.Count;

    private readonly List<PrimitivePlaceholder> _placeholders = new List<PrimitivePlaceholder>();

    /// <summary>
    /// Register a primitive which is part of a SegmentedItem.
    /// </summary>
    public void RegisterPrimitive(Geometry geometry, VisualMaterial[] materials, string name, PrimitiveParameters parameters)
    {
      // Stores, together with the primitive, the transform product that is current at registration
      // time.
      var placeholder = new PrimitivePlaceholder(geometry, Context.TransformStack3D.CurrentProduct, materials, name, parameters);
      _placeholders.Add(placeholder);
    }

    public void ExportMergedPrimitives(MaterialRefCache materialCache, bool doubleFace)
    {
      // Materials are appended in placeholder order, the same order in which the geometries are
      // appended to the merger.
      var materials = new List<VisualMaterial>();
      var merger = new GeometryMerger();
      foreach (var placeholder in _placeholders)
      {
        merger.Append(placeholder.Geometry, ref placeholder.Transformation);
        materials.AddRange(placeholder.Materials);
      }

      var triangleMesh = merger.ExecuteMerge(ModelElements.All);
      AddGeometry(triangleMesh, materialCache, materials.ToArray(), doubleFace);
      // Clearing prevents a later export of this group from writing the same primitives twice.
      _placeholders.Clear();
    }

    public void ExportSeparatePrimitives(ExportSketchup export, bool doubleFace)
    {
      foreach (var placeholder in _placeholders)
      {
        // Each primitive gets its own child group carrying its transform; its parameters are
        // passed along only as error info.
        export.PushGroup(placeholder.Transformation, placeholder.Name).AddGeometry(placeholder.Geometry, export.MaterialCache, placeholder.Materials, doubleFace, placeholder.Parameters);
        export.PopGroup();
      }

      _placeholders.Clear();
    }

    private class PrimitivePlaceholder
    {
      public readonly Geometry Geometry;

      public Matrix4x4 Transformation;

      public readonly VisualMaterial[] Materials;

      public readonly string Name;

      public readonly PrimitiveParameters Parameters;

      public PrimitivePlaceholder(Geometry geometry, Matrix4x4 transform, VisualMaterial[] materials, string name, PrimitiveParameters parameters)
      {
        Geometry = geometry;
        Transformation = transform;
        Materials = materials;
        Name = name;
        Parameters = parameters;
      }
    }
    #endregion

    public string GroupName = "";
  }
}
