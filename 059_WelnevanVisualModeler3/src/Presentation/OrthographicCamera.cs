/*
 * Orthographic camera built on PerspectiveCamera: it keeps the base class's orbit, pan, zoom and
 * fit navigation but replaces the projection with an orthographic box. The box's world width and
 * height come from one of two sources. When Fixed is false, they are derived from _orthZoom and
 * the render size. When Fixed is true, they are set by hand, and the setters throw unless Fixed is
 * already true. _orthZoom starts at zero and is derived from Distance on first use. Every
 * projection read and every navigation call refreshes the sizes.
 */
using System;
using System.Linq;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;


namespace Welnevan.VisualModeler3.Presentation
{
  public class OrthographicCamera : PerspectiveCamera
  {
    /// <summary>
    /// Zero means not yet initialised; EnsureOrthZoomInitialized replaces it with a value derived
    /// from Distance.
    /// </summary>
    float _orthZoom;
    float _orthographicWidthInWorldSpace, _orthographicHeightInWorldSpace;

    public float OrthographicZoom
    {
      get { return _orthZoom; }
      set { _orthZoom = value; }
    }

    public float OrthographicWidthInWorldSpace
    {
      get { return _orthographicWidthInWorldSpace; }
      set
      {
        CheckFixed();
        _orthographicWidthInWorldSpace = value;
      }
    }

    public float OrthographicHeightInWorldSpace
    {
      get { return _orthographicHeightInWorldSpace; }
      set
      {
        CheckFixed();
        _orthographicHeightInWorldSpace = value;
      }
    }

    /// <summary>
    /// Orthographic width refers to a distance of OrthographicWorldScale pixels on the screen
    /// </summary>
    public float OrthographicWorldScale { get; set; }

    /// <summary>
    /// This is the base of one zoom step; Zoom raises it to the power 1.05.
    /// </summary>
    public float ZoomScale { get; set; }
    public bool Fixed { get; set; }

    public OrthographicCamera()
    {
      OrthographicWorldScale = 500;
      ZoomScale = 1.1f;
      Fixed = false;
    }

    /// <summary>
    /// _orthZoom stays zero here, so the first projection derives it from the copied Distance and
    /// the current render size.
    /// </summary>
    public OrthographicCamera(PerspectiveCamera camera) : this()
    {
      LookAtPoint = camera.LookAtPoint;
      UpDir = camera.UpDir;
      Distance = camera.Distance;
      RelativeAzimuth = camera.RelativeAzimuth;
      RelativeInclination = camera.RelativeInclination;
      FovY = camera.FovY;
      AutoUpdateFrustrum = camera.AutoUpdateFrustrum;
      NearPlane = camera.NearPlane;
      FarPlane = camera.FarPlane;
    }

    public static OrthographicCamera CreateForOffscreenRendering(AABB3F bb, Vect3F lookDirection)
    {
      float diagonalLength = bb.DiagonalLength;
      // The eye sits one diagonal length behind the centre, against lookDirection. For example, a
      // diagonal of 10 puts the eye 10 units back, with the near plane at 0.5 and the far plane at
      // 11. Height is taken from the box's Z size and width from its X size.
      Vect3F topCenter = bb.Center - diagonalLength * lookDirection;

      var cam = new OrthographicCamera
      {
        Fixed = true,
        EyeLocation = topCenter,
        LookAtPoint = bb.Center,
        NearPlane = diagonalLength * 0.05f,
        FarPlane = diagonalLength * 1.1f,
        OrthographicHeightInWorldSpace = bb.SizeZ,
        OrthographicWidthInWorldSpace = bb.SizeX
      };
      return cam;
    }

    void CheckFixed()
    {
      if (!Fixed)
        throw new Exception("OrtographicCamera.Fixed must be set to true in order to set orthographic sizes manually!");
    }

    void EnsureOrthZoomInitialized()
    {
      // The smaller render dimension is made to span Distance world units. For example, with
      // Distance 20, scale 500 and an 800x600 render, the zoom is 20*500/600 ≈ 16.67.
      if (_orthZoom == 0)
        _orthZoom = Distance * OrthographicWorldScale / System.Math.Min(RenderData.Width, RenderData.Height);
    }

    void RefreshOrthographicSize()
    {
      EnsureOrthZoomInitialized();
      
      // When Fixed is set, the sizes set by hand are kept and _orthZoom has no effect on the
      // projection.
      if (!Fixed)
      {
        // Continuing the 800x600 example, the width is 16.67*800/500 ≈ 26.67 and the height is
        // 16.67*600/500 = 20, which equals Distance.
        _orthographicWidthInWorldSpace = _orthZoom * RenderData.Width / OrthographicWorldScale;
        _orthographicHeightInWorldSpace = _orthZoom * RenderData.Height / OrthographicWorldScale;
      }
    }

    public override Matrix4F ProjectionMatrix
    {
      get
      {
        // Sizes are recomputed on every read, so a change of render size takes effect without any
        // other call.
        RefreshOrthographicSize();
        return Matrix4F.CreateOrthographic(OrthographicWidthInWorldSpace, OrthographicHeightInWorldSpace, NearPlane,
                                           FarPlane);
      }
    }

    public override Matrix4F InverseProjectionMatrix
    {
      get
      {
        RefreshOrthographicSize();
        return Matrix4F.CreateInverseOrthographic(OrthographicWidthInWorldSpace, OrthographicHeightInWorldSpace,
                                                  NearPlane, FarPlane);
      }
    }

    public override void Fit(AABB3F bb)
    {
      base.Fit(bb);
      RefreshOrthographicSize();
    }

    public override void Zoom(int delta)
    {
      EnsureOrthZoomInitialized();

      // A positive delta zooms in by dividing the zoom. With ZoomScale 1.1 the factor is about
      // 1.105, so 16.67 becomes about 15.08. A zero or negative delta multiplies instead.
      if (delta > 0) _orthZoom /= (float) System.Math.Pow(ZoomScale, 1.05f);
      else _orthZoom *= (float) System.Math.Pow(ZoomScale, 1.05f);

      base.Zoom(delta);
      RefreshOrthographicSize();
    }

    /// <summary>
    /// Panning uses a fixed scale of 1 here rather than the base camera's value.
    /// </summary>
    protected override float PanScale => 1;

    public override void Pan(Vect2F fromMouse, Vect2F toMouse)
    {
      base.Pan(fromMouse, toMouse);
      RefreshOrthographicSize();
    }

    public override void Rotate(Vect2F fromMouse, Vect2F toMouse)
    {
      base.Rotate(fromMouse, toMouse);
      RefreshOrthographicSize();
    }

    /// <summary>
    /// The private size fields are assigned directly rather than through the properties. This skips
    /// CheckFixed, so the sizes of a camera that is not Fixed can be copied too.
    /// </summary>
    public override PerspectiveCamera Clone()
    {
      return new OrthographicCamera
      {
        LookAtPoint = LookAtPoint,
        UpDir = UpDir,
        Distance = Distance,
        RelativeAzimuth = RelativeAzimuth,
        RelativeInclination = RelativeInclination,
        FovY = FovY,
        AspectDistortion = AspectDistortion,
        AutoUpdateFrustrum = AutoUpdateFrustrum,
        NearPlane = NearPlane,
        FarPlane = FarPlane,
        _orthZoom = _orthZoom,
        OrthographicWorldScale = OrthographicWorldScale,
        ZoomScale = ZoomScale,
        _orthographicHeightInWorldSpace = _orthographicHeightInWorldSpace,
        _orthographicWidthInWorldSpace = _orthographicWidthInWorldSpace,
        Fixed = Fixed
      };
    }
  }
}
