/*
 * Declares two interfaces, each with one method that builds a GDI+ GraphicsPath for a given
 * GdiDrawingDeviceBase.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace GdiDrawingControl
{
    public interface IGraphicsPathCompatible
    {
        GraphicsPath GetGraphicsPath(GdiDrawingDeviceBase pDevice);
    }

    public interface IOpenGraphicsPathCompatible
    {
        GraphicsPath GetOpenGraphicsPath(GdiDrawingDeviceBase pDevice);
    }
}
