/*
 * Base for renderables placed in viewport coordinates that can be anchored to a 3D point. Each
 * frame the stored XNA world transform is offset by the anchor's viewport projection and depth.
 * When an XDir point is given, the transform is also rotated so its X axis follows the projected
 * direction from that point to the anchor. The class also caches a camera distance that
 * DistanceFromCameraComparer sorts by. Callers pass ModifyTransformationByCustomHack a copy of
 * _worldTransform, so the stored base transform is never changed per frame.
 */
using Welnevan.VisualModeler3.Presentation.Xna;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Microsoft.Xna.Framework;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal abstract class BillboardItem : RenderableItem
  {
    /// <summary>
    /// Base transform in viewport units, before the per-frame anchor offset. It is replaced only by
    /// the constructors or SetWorldTransform.
    /// </summary>
    protected Matrix _worldTransform;

    public Vect3F? SpatialPosition { get; }

    public Vect3F? XDirOverload { get; }

    public double DistanceFromCamera { get; private set; }
    
    /// <summary>
    /// Converts the float matrix once with ToXna and chains to the XNA constructor.
    /// </summary>
    protected BillboardItem(Vect3F? spatialPosition, Vect3F? xDirOverload, ref Matrix3F worldTransform, 
      RenderableType type) 
      : this(spatialPosition, xDirOverload, worldTransform.ToXna(), type) { }
    
    protected BillboardItem(Vect3F? spatialPosition, Vect3F? xDirOverload, Matrix worldTransform, 
      RenderableType type) : base(type)
    {
      SpatialPosition = spatialPosition;
      _worldTransform = worldTransform;
      XDirOverload = xDirOverload;
    }
    
    

    internal void SetWorldTransform(ref Matrix3F transform)
    {
      _worldTransform = transform.ToXna();
    }

    /// <summary>
    /// This hack had to be used because multiple DXOgre BillboardSets needed to share one transformation 
    /// in cases like BillboardItem rotation at the same location, independent of object that are symbolised by BillboardItems 
    /// can be rotated or not. 
    /// </summary>
    protected bool ModifyTransformationByCustomHack(IRenderData renderData, ref Matrix worldTransform)
    {
      // Without an anchor the transform is left unchanged and true is returned, so the item draws
      // at its fixed transform.
      if (SpatialPosition.HasValue)
      {
        // Returning false tells the caller to skip drawing the item.
        if (PresentationUtils.IsBehindTheCamera(renderData.Camera, SpatialPosition.Value, ref ApproximateComparerF.Default))
          return false;

        float z;
        Vect2F positionToSet = PresentationUtils.ProjectToViewport(renderData, SpatialPosition.Value, out z);

        // The projected anchor becomes a translation added to whatever offset the stored transform
        // already carries.
        worldTransform.M41 += positionToSet.x;
        worldTransform.M42 += positionToSet.y;
        // Depth is added here, as RenderableLabel adds it.
        worldTransform.M43 += z;

        if (XDirOverload.HasValue)
        {
          Vect2F positionXOverload = PresentationUtils.ProjectToViewport(renderData, XDirOverload.Value);
          Vect2F diff = positionToSet - positionXOverload;

          // The rotation is the counterclockwise angle from the X axis to the vector from the
          // projected XDir point to the projected anchor. For example, points at (0,0) and (10,0)
          // give angle 0 and no rotation. Premultiplying applies the rotation in local space
          // before the translation.
          Matrix mat = Matrix.CreateRotationZ(Vect2F.EnclosingAngleCounterClockwise(Vect2F.UnitX, diff));

          worldTransform = mat * worldTransform;
        }
      }

      return true;
    }

    public void UpdateDistanceFromCamera(IRenderData renderData)
    {
      DistanceFromCamera = GetDistanceFromCamera(renderData);
    }

    /// <summary>
    /// Returns -1 for an anchor behind the camera, 0 without an anchor, and otherwise the stored
    /// depth plus the projected depth. That sum is the same depth that rendering adds to M43.
    /// </summary>
    private double GetDistanceFromCamera(IRenderData renderData)
    {
      if (SpatialPosition.HasValue)
      {
        if (PresentationUtils.IsBehindTheCamera(renderData.Camera, SpatialPosition.Value, ref ApproximateComparerF.Default))
          return -1;

        float z;
        PresentationUtils.ProjectToViewport(renderData, SpatialPosition.Value, out z);

        return _worldTransform.M43 + z;
      }

      return 0;
    }

    /// <summary>
    /// A single static identity matrix shared by all billboards. It is passed by ref as the second
    /// matrix to effect.SetWorldTransform.
    /// </summary>
    protected static Matrix _identityMatrix = Matrix.Identity;
  }
}
