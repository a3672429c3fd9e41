// Replacement for SvgNet's SvgGdi.IGraphics: the GDI+-style drawing calls that both the screen
// (GdiGraphics) and the SVG writer (SvgGraphics) take.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SvgNet.SvgGdi
{
    public interface IGraphics
    {
        Matrix Transform { get; set; }

        void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
        void DrawLines(Pen pen, PointF[] points);
        void DrawArc(Pen pen, RectangleF rect, float startAngle, float sweepAngle);
        void DrawArc(Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle);
        void DrawPath(Pen pen, GraphicsPath path);
        void FillPath(Brush brush, GraphicsPath path);
        void FillEllipse(Brush brush, RectangleF rect);
        void FillPolygon(Brush brush, PointF[] points);
        void DrawString(string s, Font font, Brush brush, PointF point);
        SizeF MeasureString(string text, Font font);
        void DrawImage(Image image, Point[] destPoints);
    }
}
