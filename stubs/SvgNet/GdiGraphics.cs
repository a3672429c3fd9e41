// Replacement for SvgNet's SvgGdi.GdiGraphics: IGraphics handed on to a System.Drawing.Graphics.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SvgNet.SvgGdi
{
    /// <summary>
    /// Passes the transform and each drawing and measuring call straight to the Graphics given at
    /// construction, so drawing here draws on that surface.
    /// </summary>
    public class GdiGraphics : IGraphics
    {
        private readonly Graphics _g;

        public GdiGraphics(Graphics g)
        {
            _g = g;
        }

        public Matrix Transform
        {
            get { return _g.Transform; }
            set { _g.Transform = value; }
        }

        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => _g.DrawLine(pen, x1, y1, x2, y2);
        public void DrawLines(Pen pen, PointF[] points) => _g.DrawLines(pen, points);
        public void DrawArc(Pen pen, RectangleF rect, float startAngle, float sweepAngle) => _g.DrawArc(pen, rect, startAngle, sweepAngle);
        public void DrawArc(Pen pen, int x, int y, int width, int height, int startAngle, int sweepAngle) => _g.DrawArc(pen, x, y, width, height, startAngle, sweepAngle);
        public void DrawPath(Pen pen, GraphicsPath path) => _g.DrawPath(pen, path);
        public void FillPath(Brush brush, GraphicsPath path) => _g.FillPath(brush, path);
        public void FillEllipse(Brush brush, RectangleF rect) => _g.FillEllipse(brush, rect);
        public void FillPolygon(Brush brush, PointF[] points) => _g.FillPolygon(brush, points);
        public void DrawString(string s, Font font, Brush brush, PointF point) => _g.DrawString(s, font, brush, point);
        public SizeF MeasureString(string text, Font font) => _g.MeasureString(text, font);
        public void DrawImage(Image image, Point[] destPoints) => _g.DrawImage(image, destPoints);
    }
}
