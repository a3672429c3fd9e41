/*
 * Holds the pixel size, camera, rendering settings and overlay images for one render, and the
 * Camera setter keeps the camera linked back to its owner. Copy constructors duplicate the camera
 * and clone the settings while sharing image references; Duplicate does the same through a
 * DuplicationContext.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using System.Drawing;

namespace Welnevan.VisualModeler3.Presentation
{
  public class RenderData : IRenderData
  {
    private ICamera _camera;
    public int Width { get; set; }
    public int Height { get; set; }
    public RenderingSettings RenderingSettings { get; set; }

    public Image BackgroundImage { get; set; }
    public Image TopImage { get; set; }
    public ICamera Camera
    {
      get
      {
        return _camera;
      }
      // A camera belongs to at most one RenderData: assigning one already owned elsewhere throws,
      // otherwise the camera's back-reference is pointed here.
      set
      {
        if (value != null && value.RenderData != null && this != value.RenderData)
          throw new System.Exception("RenderData.Camera setter: Camera already assigned to an IRenderData object (other than this)!");
        _camera = value;
        if (_camera != null)
          _camera.RenderData = this;
      }
    }

    public float AspectRatio
    {
      get
      {
        return Width / (float)Height;
      }
    }


    public RenderData() { }

    public RenderData(ICameraCanvas other) //other CameraCanvas
    {
      Width = other.Width;
      Height = other.Height;
      // Duplicating gives this object its own camera rather than the source's, which the setter
      // would reject if that camera were owned by another RenderData.
      Camera = (other.Camera?.DuplicateMe());
    }

    public RenderData(IRenderData other) : this((ICameraCanvas)other)
    {
      RenderingSettings = other.RenderingSettings?.Clone();
      BackgroundImage = other.BackgroundImage;
      TopImage = other.TopImage;
    }

    /// <summary>
    /// The size is rounded to the nearest integer by adding 0.5 and truncating, so 799.6 becomes
    /// 800.
    /// </summary>
    public RenderData(IRenderer other, Vect2 size) : this(other, (int)(size.x + 0.5), (int)(size.y + 0.5)) { }
    public RenderData(IRenderData other, int width, int height) : this(other)
    {
      Width = width;
      Height = height;
    }

    public override string ToString()
    {
      return $"[RenderData {Width}x{Height}]";
    }

    #region IDuplicatable Members

    public object Duplicate(DuplicationContext ctx)
    {
      return new RenderData()
      {
        Width = this.Width,
        Height = this.Height,
        Camera = ctx.Duplicate(this.Camera),
        RenderingSettings = ctx.Duplicate(this.RenderingSettings),
        TopImage = this.TopImage,
        BackgroundImage = this.BackgroundImage
      };
    }

    #endregion
  }
}
