/*
 * Exposes a Windows Forms Control together with the renderer device behind it.
 */
using System.Windows.Forms;
namespace Welnevan.VisualModeler3.Presentation.UI
{
  public interface IImplementingControl
  {
    Control AsControl();

    IRendererDevice RendererDevice {get;}
  }
}
