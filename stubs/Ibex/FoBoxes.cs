// Part of the replacement for the XSL-FO to PDF library: the laid-out areas (lines, images, stacked blocks,
// table rows, absolutely placed containers) that the paginator places on PDF pages.
using System.Collections.Generic;
using PdfSharp.Drawing;

namespace xslfo
{
    /// <summary>What a box needs from the page it is drawn on.</summary>
    internal sealed class FoPageContext
    {
        public XGraphics Graphics;
        public int PageNumber;
        public double PageLeft, PageTop, BodyLeft, BodyTop;
    }

    /// <summary>A laid-out area: <see cref="X"/> is its offset in the containing column.</summary>
    internal abstract class FoBox
    {
        public double X;
        public double Height;

        public abstract void Draw(FoPageContext page, double left, double top);
    }

    /// <summary>Vertical space between blocks; dropped at the top of a page.</summary>
    internal sealed class FoSpace : FoBox
    {
        public FoSpace(double height) { Height = height; }
        public override void Draw(FoPageContext page, double left, double top) { }
    }

    /// <summary>A forced page break.</summary>
    internal sealed class FoBreak : FoBox
    {
        public override void Draw(FoPageContext page, double left, double top) { }
    }

    /// <summary>One piece of a line: text in one style, an image or the current page number.</summary>
    internal sealed class FoRun
    {
        public double X, Width;
        public string Text;
        public FoStyle Style;
        public XImage Image;
        public double ImageHeight;
        public bool PageNumber;
    }

    internal sealed class FoLine : FoBox
    {
        public readonly List<FoRun> Runs = new List<FoRun>();
        public double Baseline;

        public override void Draw(FoPageContext page, double left, double top)
        {
            var g = page.Graphics;
            foreach (var r in Runs)
            {
                double x = left + r.X;
                if (r.Image != null)
                {
                    g.DrawImage(r.Image, x, top + Baseline - r.ImageHeight, r.Width, r.ImageHeight);
                    continue;
                }
                string text = r.PageNumber ? page.PageNumber.ToString() : r.Text;
                var brush = new XSolidBrush(r.Style.Color);
                g.DrawString(text, r.Style.Font, brush, x, top + Baseline);
                if (r.Style.Underline)
                {
                    double uy = top + Baseline + r.Style.FontSize * 0.12;
                    g.DrawLine(new XPen(r.Style.Color, r.Style.FontSize * 0.06), x, uy, x + r.Width, uy);
                }
            }
        }
    }

    /// <summary>Boxes stacked in a bordered, padded area: a decorated block, a table cell or a container.</summary>
    internal sealed class FoStack : FoBox
    {
        public readonly List<FoBox> Children;
        public readonly FoBoxProps Props;
        public readonly double Width;

        public FoStack(List<FoBox> children, FoBoxProps props, double width, double minHeight)
        {
            Children = children;
            Props = props;
            Width = width;
            double h = props.InsetTop + props.InsetBottom;
            foreach (var c in children)
                if (!(c is FoAbsolute))
                    h += c.Height;
            Height = h > minHeight ? h : minHeight;
        }

        public override void Draw(FoPageContext page, double left, double top)
        {
            Props.Decorate(page.Graphics, left, top, Width, Height);
            double y = top + Props.InsetTop;
            foreach (var c in Children)
            {
                c.Draw(page, left + Props.InsetLeft + c.X, y);
                if (!(c is FoAbsolute))
                    y += c.Height;
            }
        }
    }

    /// <summary>Areas side by side: a table row or a list item.</summary>
    internal sealed class FoRow : FoBox
    {
        public readonly List<FoStack> Cells = new List<FoStack>();

        public override void Draw(FoPageContext page, double left, double top)
        {
            foreach (var c in Cells)
            {
                c.Height = Height;
                c.Draw(page, left + c.X, top);
            }
        }
    }

    /// <summary>A block-container placed at a position of the page (fixed) or of the body region (absolute).</summary>
    internal sealed class FoAbsolute : FoBox
    {
        public FoStack Content;
        public double Left, Top;
        public bool Fixed;

        public override void Draw(FoPageContext page, double left, double top)
        {
            double ox = Fixed ? page.PageLeft : page.BodyLeft;
            double oy = Fixed ? page.PageTop : page.BodyTop;
            Content.Draw(page, ox + Left, oy + Top);
        }
    }
}
