/*
 * Builds a 3D scene graph through a command-style API in which transformation calls push matrices
 * onto a transform stack and shape calls create primitives that are added to the group on top of a
 * group stack. Profile-based shapes first run their profile through one shared collapser, and its
 * LastResult is passed to the primitive's constructor. Primitives with a matrix transform are
 * stamped with the current accumulated transform. Lines and polylines are instead baked into
 * transformed coordinates when they are created. Cutplane pushes a new group so that later shapes
 * nest under it until CutplaneEnd pops it, and Reset returns to the root group and clears all
 * transforms.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.Appearance;
using System.Collections.Generic;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils.SceneBuilding
{
  public class Model3DBuilder
  {
    public Model3DBuilder(IObjectContext objectContext)
      : this(new VisualGroup(), objectContext) { }
    public Model3DBuilder(VisualGroup rootGroup, IObjectContext objectContext)
      : this(rootGroup, objectContext, new TransformStack3D()) { }
    public Model3DBuilder(VisualGroup rootGroup, IObjectContext objectContext, TransformStack3D transformStack)
    {
      TransformStack = transformStack;
      // The root group is pushed first and is never popped, so the group stack always holds at
      // least one entry and Model3D's Peek has a group to return.
      _modelStack.Push(rootGroup);
      ObjectContext = objectContext;
      // The tolerance values given to the evaluation context are fixed here and are shared by
      // every primitive that this builder evaluates.
      PrimitiveEvaluationContext = new PrimitiveEvaluationContext(ObjectContext, ModelElements.Meshes, 0.001F, 0.017453292F);
    }

    protected TransformStack3D TransformStack { get; }
    public Matrix4F CurrentTransform
    {
      // An explicit conversion of the stack's product, so each read returns a fresh Matrix4F value
      // and is not a live view of the stack.
      get { return (Matrix4F)TransformStack.CurrentProduct; }
    }
    readonly Stack<VisualGroup> _modelStack = new Stack<VisualGroup>();
    public VisualGroup Model3D
    {
      get { return _modelStack.Peek(); }
    }
    readonly ProfileShapeCollapser _profileCollapser = new ProfileShapeCollapser();
    internal PrimitiveEvaluationContext PrimitiveEvaluationContext { get; }
    public IObjectContext ObjectContext { get; }
    /// <summary>
    /// Pops every cutplane group down to the root and clears the transforms, but the root keeps
    /// every node already added to it.
    /// </summary>
    public void Reset()
    {
      while (_modelStack.Count > 1)
        _modelStack.Pop();
      TransformStack.Clear();
    }
    void AddPrimitive(VisualPrimitive primitive)
    {
      // Only primitives whose Transform is a MatrixTransform3D receive the stack's product, and
      // any other primitive keeps the transform it was constructed with.
      var transformed = primitive.Transform as MatrixTransform3D;
      if (transformed != null)
        transformed.Value = TransformStack.CurrentProduct;
      // When enabled, geometry is computed right away with the shared context, and the cast
      // requires the primitive to implement IParametricPrimitive, otherwise an
      // InvalidCastException is thrown.
      if (EnableImmediateGeometryEvaluation)
        ((IParametricPrimitive)primitive).EvaluateGeometry(PrimitiveEvaluationContext);
      Model3D.Add(primitive);
    }

    /// <summary>
    /// The node is wrapped in a new transform node that carries the current product, so the node
    /// itself is left unchanged and later stack changes do not affect it.
    /// </summary>
    public void Add(VisualNode node)
    {
      var transform = new TransformNode3D<MatrixTransform3D>(node)
                        {
                          Transform =
                          {
                            Value = TransformStack.CurrentProduct
                          }
                        };
      Model3D.Add(transform);
    }
    public VisualNode CoordSys(double length)
    {
      // The length is narrowed to float for the visual.
      var coordSys = SceneGraphUtils.CreateCoorsysVisual((float)length);
      Add(coordSys);
      return coordSys;
    }
    public VisualPrimitive Block(double a, double b, double c, params IVisualMaterial[] materials)
    {
      MBlock block = new MBlock(a, b, c, materials);
      AddPrimitive(block);
      return block;
    }
    public VisualPrimitive Cuboid(RectangleShape rectangle, double thickness, params IVisualMaterial[] materials)
    {
      Primitives.Cuboid cuboid = new Primitives.Cuboid(rectangle, thickness, materials);
      AddPrimitive(cuboid);
      return cuboid;
    }
    /// <summary>
    /// The position is held by the primitive's own Translation3D rather than pushed onto the
    /// transform stack.
    /// </summary>
    public VisualPrimitive Cuboid(RectangleShape rectangle, double thickness, Vect3 position, params IVisualMaterial[] materials)
    {
      var cuboid = new Primitives.Cuboid<Translation3D>(rectangle, thickness, new Translation3D(position), materials);
      AddPrimitive(cuboid);
      return cuboid;
    }
    public VisualPrimitive Sphere(double radius, Int32 resolution, bool smooth, IVisualMaterial material)
    {
      SphereM sphere = new SphereM(radius, resolution, material);
      AddPrimitive(sphere);
      return sphere;
    }
    public VisualPrimitive Face(IProfileShape shape, IVisualMaterial material)
    {
      // The collapser is shared state, so LastResult must be read straight after Collapse and
      // before any other shape call collapses again.
      _profileCollapser.Collapse(shape);
      // Single-material faces from this overload are always double-sided.
      var face = new MFace(_profileCollapser.LastResult, true, material);
      AddPrimitive(face);
      return face;
    }
    public void DebugFace(ProfileShapeGroup group, VisualMaterial wfMaterial = null)
    {
      // The material is duplicated before Wireframe is set, so the caller's material or the shared
      // Materials.White is not modified, and a null argument falls back to White.
      wfMaterial = (wfMaterial ?? Materials.White).DuplicateMe();
      wfMaterial.Wireframe = true;
      // Each shape is added twice, once filled with its own material and once as a wireframe
      // overlay.
      foreach (var item in group.Items)
      {
        Face(item.Shape, item.Material);
        Face(item.Shape, wfMaterial);
      }
    }
    public void Face(ProfileShapeGroup group)
    {
      foreach (var item in group.Items)
      {
        Face(item.Shape, item.Material);
      }
    }
    /// <summary>
    /// The group overloads forward each item with the item's own shape, material and, where
    /// accepted, node properties.
    /// </summary>
    public void Prism(ProfileShapeGroup group, double height)
    {
      foreach (var item in group.Items)
      {
        Prism(item.Shape, height, item.VisualNodeProperties, item.Material);
      }
    }

    public void TruncatedPrism(ProfileShapeGroup group, Plane3 topPlane, Plane3 bottomPlane)
    {
      foreach (var item in group.Items)
      {
        TruncatedPrism(item.Shape, topPlane, bottomPlane, item.VisualNodeProperties, item.Material);
      }
    }
    public void Prism(PrismPlacement placement, IProfileShape shape, params IVisualMaterial[] materials)
    {
      Prism(placement, shape, VisualNodeProperties.EnableAll, materials);
    }
    public void Prism(PrismPlacement placement, IProfileShape shape, VisualNodeProperties visualNodeProperties,
      params IVisualMaterial[] materials)
    {
      _profileCollapser.Collapse(shape);
      // The placement decides which prism node is built from the collapsed profile.
      var prism = placement.GetPrismNode(_profileCollapser.LastResult, materials);
      // The properties are set before AddPrimitive, so they are already in place if immediate
      // evaluation runs.
      prism.Properties = visualNodeProperties;
      AddPrimitive(prism);
    }

    public void Prism(PrismPlacement placement, ProfileShapeGroup shapeGroup)
    {
      foreach (var item in shapeGroup.Items)
      {
        Prism(placement, item.Shape, item.VisualNodeProperties, item.Material);
      }
    }
    public void Tube(ProfileShapeGroup group, IPath path)
    {
      foreach (var item in group.Items)
      {
        // Every item is swept with angle 0, no complex definition and no mirroring.
        Tube(item.Shape, path, 0, false, false, item.Material);
      }
    }
    public VisualPrimitive Prism(IProfileShape profileParams, double height, params IVisualMaterial[] materials)
    {
      return Prism(profileParams, height, VisualNodeProperties.EnableAll, materials);
    }
    public VisualPrimitive Prism(IProfileShape profileParams, double height, VisualNodeProperties visualNodeProperties,
      params IVisualMaterial[] materials)
    {
      _profileCollapser.Collapse(profileParams);
      var prism = new MPrism(new PrismParameters(_profileCollapser.LastResult, height), materials);
      AddPrimitive(prism);
      return prism;
    }
    public VisualPrimitive TruncatedPrism(IProfileShape profileParams, Plane3 topPlane, Plane3 bottomPlane,
      VisualNodeProperties visualNodeProperties, params IVisualMaterial[] materials)
    {
      _profileCollapser.Collapse(profileParams);
      var prism = new TruncatedPrism(new TruncatedPrismParameters(_profileCollapser.LastResult, topPlane, bottomPlane), materials);
      AddPrimitive(prism);
      return prism;
    }
    public VisualPrimitive Revolve(IProfileShape profileParams, double angle, Int32 resolution, bool hasStarter, bool hasCloser, bool lateralSmooth, params IVisualMaterial[] materials)
    {
      _profileCollapser.Collapse(profileParams);
      var revolve = new MRevolve(_profileCollapser.LastResult, angle, resolution, hasStarter, hasCloser, lateralSmooth, materials);
      AddPrimitive(revolve);
      return revolve;
    }
    public VisualPrimitive Tube(IProfileShape profileParams, IPath pathParams, double angle, bool complexDef, bool mirrorProfile, params IVisualMaterial[] materials)
    {
      _profileCollapser.Collapse(profileParams);
      var tube = new MTube(_profileCollapser.LastResult, pathParams, angle, complexDef, mirrorProfile, materials);
      AddPrimitive(tube);
      return tube;
    }
    /// <summary>
    /// Takes an array of angles instead of the single angle used by the other Tube overload.
    /// </summary>
    public VisualPrimitive Tube(IProfileShape profileParams, IPath pathParams, double[] angles, bool complexDef, bool mirrorProfile, params IVisualMaterial[] materials)
    {
      _profileCollapser.Collapse(profileParams);
      var tube = new MTube(_profileCollapser.LastResult, pathParams, angles, complexDef, mirrorProfile, materials);
      AddPrimitive(tube);
      return tube;
    }
    public VisualPrimitive Face(IProfileShape profParams, bool doubleSide, IVisualMaterial material)
    {
      _profileCollapser.Collapse(profParams);
      var face = new MFace(_profileCollapser.LastResult, doubleSide, material);
      AddPrimitive(face);
      return face;
    }

    #region Line-Methoden
    public void Line(Vect3F s, Vect3F e, IVisualMaterial material)
    {
      // Copied into a local because a property value cannot be passed by ref.
      Matrix4F currTransform = CurrentTransform;
      // Endpoints are transformed now, so the line keeps these coordinates even if the transform
      // stack changes later.
      s = Matrix4F.HomogeneTransform(ref s, ref currTransform);
      e = Matrix4F.HomogeneTransform(ref e, ref currTransform);
      Line3D line = new Line3D(s, e, material);
      Model3D.Add(line);
    }
    internal void Line(Vect3F s, Vect3F e, Vect4F color)
    {
      Matrix4F currTransform = CurrentTransform;
      s = Matrix4F.HomogeneTransform(ref s, ref currTransform);
      e = Matrix4F.HomogeneTransform(ref e, ref currTransform);
      Line3D line = new Line3D(s, e, color);
      Model3D.Add(line);
    }
    
    public void Polyline(Vect3F[] points, Vect4F color)
    {
      // The caller's array is overwritten with transformed points and is then handed to the
      // polyline, so a caller that reuses the array changes this polyline's points.
      CurrentTransform.HomogeneTransformAllInplace(points);

      Model3D.Add(new Polyline3D(points, color));
    }

    public void Polyline(Vect3F[] points, Vect4F color, float dashLength)
    {
      CurrentTransform.HomogeneTransformAllInplace(points);

      Model3D.Add(new Polyline3D(points, color, dashLength));
    }

    public void Polyline(Vect3F[] points, Vect4F color, float dashLength, Vect3F referenceDir)
    {
      // This overload copies the points first, so the caller's array is left untransformed, while
      // referenceDir is passed through without being transformed.
      var pointsToTransform = new Vect3F[points.Length];
      Array.Copy(points, pointsToTransform, points.Length);
      CurrentTransform.HomogeneTransformAllInplace(pointsToTransform);

      Model3D.Add(new Polyline3D(pointsToTransform, color, dashLength, referenceDir));
    }

    #endregion
    #region Cutplane
    public void Cutplane(IVisualMaterial cutMaterial)
    {
      // The default cut plane is the local z = 0 plane with normal +Z, moved by the current
      // transform.
      PlaneF baseRefPlane = new PlaneF(Vect3F.UnitZ, 0);
      Matrix4F currTransform = CurrentTransform;
      baseRefPlane.Transform(ref currTransform);
      Cutplane(cutMaterial, baseRefPlane);
    }
    public void Cutplane(IVisualMaterial cutMaterial, PlaneF plane)
    {
      // The cutplane lives in its own group, which is added to the current group and then made
      // current, so every later shape is nested under it until CutplaneEnd is called.
      VisualGroup cutplaneGroup = new VisualGroup();
      Cutplane cutplane = new Cutplane(plane, cutMaterial, 0.001F);
      cutplaneGroup.Add(cutplane);
      Model3D.Add(cutplaneGroup);
      _modelStack.Push(cutplaneGroup);
    }
    public void CutplaneEnd()
    {
      // A count of 1 means only the root is left, and popping it would leave Model3D with no group
      // to return.
      if (_modelStack.Count == 1)
        throw new Exception("No matching 'Cutplane' command for 'CutplaneEnd'!");
      _modelStack.Pop();
    }
    #endregion
    #region Transformationen
    /// <summary>
    /// Unlike Add(VisualNode), this overload pushes a translation, and every push here combines
    /// with the stack's current product until Del removes it.
    /// </summary>
    public void Add(double x, double y, double z)
    {
      TransformStack.Push(Matrix4x4.CreateTranslation(x, y, z));
    }
    public void Rotx(double angle)
    {
      // Angles are taken in degrees, so Rotx(90) pushes a rotation of pi/2 radians.
      angle = BaseMath.Deg2Rad(angle);
      TransformStack.Push(Matrix4x4.CreateRotationX(angle));
    }
    public void Roty(double angle)
    {
      angle = BaseMath.Deg2Rad(angle);
      TransformStack.Push(Matrix4x4.CreateRotationY(angle));
    }
    public void Rotz(double angle)
    {
      angle = BaseMath.Deg2Rad(angle);
      TransformStack.Push(Matrix4x4.CreateRotationZ(angle));
    }
    public void Mul(double x, double y, double z)
    {
      TransformStack.Push(Matrix4x4.CreateScale(x, y, z));
    }
    public void Transform(ref Matrix4x4 m)
    {
      // The ref overload passes the caller's matrix without copying it, and the by-value overload
      // below passes its own copy by ref.
      TransformStack.Push(ref m);
    }
    public void Transform(Matrix4x4 m)
    {
      TransformStack.Push(ref m);
    }
    public void Del(int n = 1)
    {
      // Removes the last n pushed transforms, and an n of zero or less removes nothing.
      for (int i = 0; i < n; i++)
        TransformStack.PopSilent();
    }
    public void DelAll()
    {
      // Clears only the transforms and leaves the current cutplane group in place, whereas Reset
      // also returns to the root group.
      TransformStack.Clear();
    }

    /// <summary>
    /// Get-only, with no assignment in this class, and read by AddPrimitive to decide whether
    /// geometry is evaluated immediately.
    /// </summary>
    private bool EnableImmediateGeometryEvaluation { get; }
    #endregion

  }
}
