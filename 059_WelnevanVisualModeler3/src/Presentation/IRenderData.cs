/*
 * Groups the camera, rendering settings, and background and top images of a canvas.
 */
using System.Drawing;
namespace Welnevan.VisualModeler3.Presentation
{
  public interface IRenderData : ICameraCanvas
  {
    ICamera Camera { get; set; }
    RenderingSettings RenderingSettings { get; set; }
    Image BackgroundImage { get; set; }
    Image TopImage { get; set; }
  }
}
