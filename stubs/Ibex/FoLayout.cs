// Part of the replacement for the XSL-FO to PDF library: lays out an XSL-FO document (page masters, page
// sequences with static content and flow, blocks, inlines, tables, lists, images, block-containers) into a
// PDFsharp document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace xslfo
{
    /// <summary>
    /// Turns a parsed XSL-FO tree into a PdfDocument, one page-sequence at a time. The
    /// layout-master-set is first read into page geometry. Static-content and flow children are
    /// then laid out into flat lists of FoBox items: lines, stacks, rows, spaces, breaks and
    /// absolutes. The flow list is then walked top to bottom, and a new page opens whenever the
    /// next box would run past the body height. Blocks, tables and lists recurse through
    /// LayoutContent, which feeds inline text to a LineBuilder that measures words with one shared
    /// PDFsharp measure context. _bodyHeight is the reference for heights and percentages, so
    /// RenderSequence must set it before any of a sequence's content is laid out.
    /// </summary>
    internal sealed class FoLayout
    {
        private const string FoNs = "http://www.w3.org/1999/XSL/Format";

        private sealed class Master
        {
            public double Width = 595.28, Height = 841.89;
            public double[] Margin = new double[4];
            public double[] BodyMargin = new double[4];
            public double BeforeExtent, AfterExtent;
        }

        private readonly Dictionary<string, Master> _masters = new Dictionary<string, Master>();
        private readonly Dictionary<string, string> _sequenceMasters = new Dictionary<string, string>();
        private readonly XGraphics _measure =
            XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
        private double _bodyHeight = double.MaxValue;
        private PdfDocument _document;

        public PdfDocument Render(XmlDocument fo)
        {
            var doc = _document = new PdfDocument();
            var root = fo.DocumentElement;
            foreach (XmlElement m in Elements(root, "layout-master-set"))
            {
                foreach (XmlElement spm in Elements(m, "simple-page-master"))
                    _masters[spm.GetAttribute("master-name")] = ReadMaster(spm);
                foreach (XmlElement psm in Elements(m, "page-sequence-master"))
                {
                    // Only the first master-reference found under a page-sequence-master is kept,
                    // so every page of that sequence uses one simple master; XSL-FO instead picks
                    // among repeatable and conditional masters page by page, for example different
                    // first, odd and even pages.
                    var first = psm.SelectSingleNode(".//*[@master-reference]") as XmlElement;
                    if (first != null)
                        _sequenceMasters[psm.GetAttribute("master-name")] = first.GetAttribute("master-reference");
                }
            }
            int pageNumber = 0;
            foreach (XmlElement seq in Elements(root, "page-sequence"))
            {
                string ipn = seq.GetAttribute("initial-page-number");
                // Values such as "auto-odd" or "auto-even" do not parse, so numbering just
                // continues and no blank page is added, unlike XSL-FO, which inserts one to force
                // the parity.
                if (int.TryParse(ipn, out int start))
                    pageNumber = start - 1;
                pageNumber = RenderSequence(doc, seq, pageNumber);
            }
            if (doc.PageCount == 0)
                doc.AddPage();
            return doc;
        }

        private Master ReadMaster(XmlElement spm)
        {
            var m = new Master();
            m.Width = Units.Length(FoStyle.Attr(spm, "page-width"), 12, 0, m.Width);
            m.Height = Units.Length(FoStyle.Attr(spm, "page-height"), 12, 0, m.Height);
            m.Margin = Margins(spm, m.Width);
            foreach (XmlElement r in spm.ChildNodes.OfType())
            {
                if (r.LocalName == "region-body")
                    m.BodyMargin = Margins(r, m.Width);
                else if (r.LocalName == "region-before")
                    m.BeforeExtent = Units.Length(FoStyle.Attr(r, "extent"), 12, m.Height);
                else if (r.LocalName == "region-after")
                    m.AfterExtent = Units.Length(FoStyle.Attr(r, "extent"), 12, m.Height);
            }
            return m;
        }

        private static double[] Margins(XmlElement el, double refWidth)
        {
            double[] m = Units.Four(FoStyle.Attr(el, "margin"), 12, refWidth);
            string[] names = { "margin-top", "margin-right", "margin-bottom", "margin-left" };
            for (int i = 0; i < 4; i++)
                m[i] = Units.Length(FoStyle.Attr(el, names[i]), 12, refWidth, m[i]);
            return m;
        }

        private Master MasterOf(XmlElement seq)
        {
            string name = seq.GetAttribute("master-reference");
            if (_sequenceMasters.TryGetValue(name, out string simple))
                name = simple;
            if (_masters.TryGetValue(name, out Master m))
                return m;
            foreach (var any in _masters.Values)
                return any;
            return new Master();
        }

        private int RenderSequence(PdfDocument doc, XmlElement seq, int pageNumber)
        {
            var master = MasterOf(seq);
            var st = new FoStyle().Derive(seq);
            double contentLeft = master.Margin[3], contentTop = master.Margin[0];
            double contentWidth = master.Width - master.Margin[1] - master.Margin[3];
            double bodyLeft = contentLeft + master.BodyMargin[3];
            double bodyTop = contentTop + master.BodyMargin[0];
            double bodyWidth = contentWidth - master.BodyMargin[1] - master.BodyMargin[3];
            _bodyHeight = master.Height - master.Margin[0] - master.Margin[2] - master.BodyMargin[0] - master.BodyMargin[2];

            List<FoBox> before = null, after = null, body = new List<FoBox>();
            foreach (XmlElement sc in Elements(seq, "static-content"))
            {
                var boxes = new List<FoBox>();
                LayoutContent(sc, st.Derive(sc), contentWidth, boxes);
                if (sc.GetAttribute("flow-name") == "xsl-region-before") before = boxes;
                else if (sc.GetAttribute("flow-name") == "xsl-region-after") after = boxes;
            }
            foreach (XmlElement flow in Elements(seq, "flow"))
                LayoutContent(flow, st.Derive(flow), bodyWidth, body);

            FoPageContext page = null;
            double y = 0;
            Action newPage = () =>
            {
                var p = doc.AddPage();
                p.Width = XUnit.FromPoint(master.Width);
                p.Height = XUnit.FromPoint(master.Height);
                page = new FoPageContext
                {
                    Graphics = XGraphics.FromPdfPage(p), PageNumber = ++pageNumber,
                    PageLeft = 0, PageTop = 0, BodyLeft = bodyLeft, BodyTop = bodyTop
                };
                if (before != null)
                    DrawColumn(page, before, contentLeft, contentTop);
                if (after != null)
                    DrawColumn(page, after, contentLeft, master.Height - master.Margin[2] - master.AfterExtent);
                y = 0;
            };
            newPage();
            foreach (var box in body)
            {
                if (box is FoBreak)
                {
                    if (y > 0) newPage();
                    continue;
                }
                if (box is FoAbsolute)
                {
                    box.Draw(page, bodyLeft, bodyTop + y);
                    continue;
                }
                if (box is FoSpace && y == 0)
                    continue;
                // Keep and widow/orphan properties are never consulted here: a box moves to a new
                // page only when it would overflow the body, so a heading can end one page apart
                // from the text that follows it.
                if (y > 0 && y + box.Height > _bodyHeight + 0.01)
                {
                    newPage();
                    if (box is FoSpace)
                        continue;
                }
                box.Draw(page, bodyLeft + box.X, bodyTop + y);
                y += box.Height;
            }
            return pageNumber;
        }

        private static void DrawColumn(FoPageContext page, List<FoBox> boxes, double left, double top)
        {
            double y = top;
            foreach (var b in boxes)
            {
                b.Draw(page, left + b.X, y);
                if (!(b is FoAbsolute))
                    y += b.Height;
            }
        }

        /// <summary>Lays out the mixed inline and block children of <paramref name="el"/> into lines and blocks.</summary>
        private void LayoutContent(XmlElement el, FoStyle st, double width, List<FoBox> output)
        {
            var lines = new LineBuilder(this, width, st.TextAlign);
            foreach (XmlNode n in el.ChildNodes)
            {
                // Text is always collapsed to single spaces between words, line feeds included,
                // whatever white-space-collapse, linefeed-treatment or white-space say, so text
                // that XSL-FO would keep preformatted comes out as one flowing paragraph.
                if (n is XmlText || n is XmlWhitespace || n is XmlSignificantWhitespace || n is XmlCDataSection)
                {
                    lines.AddText(n.Value, st);
                    continue;
                }
                var c = n as XmlElement;
                if (c == null || c.NamespaceURI != FoNs)
                    continue;
                switch (c.LocalName)
                {
                    case "block":
                    case "block-container":
                    case "table":
                    case "table-and-caption":
                    case "list-block":
                        lines.Flush(output);
                        LayoutBlockLevel(c, st, width, output);
                        break;
                    default:
                        AddInline(c, st, lines);
                        break;
                }
            }
            lines.Flush(output);
        }

        private void AddInline(XmlElement c, FoStyle st, LineBuilder lines)
        {
            // Inline elements not matched here, such as fo:footnote or fo:instream-foreign-object,
            // are dropped together with all their text; XSL-FO would place a footnote's citation
            // inline and its body at the foot of the page.
            switch (c.LocalName)
            {
                case "inline":
                case "basic-link":
                case "wrapper":
                case "inline-container":
                    var ist = st.Derive(c);
                    foreach (XmlNode n in c.ChildNodes)
                    {
                        if (n is XmlElement e && e.NamespaceURI == FoNs)
                            AddInline(e, ist, lines);
                        else if (n is XmlCharacterData && !(n is XmlComment))
                            lines.AddText(n.Value, ist);
                    }
                    break;
                case "character":
                    lines.AddText(c.GetAttribute("character"), st.Derive(c));
                    break;
                case "page-number":
                    lines.AddPageNumber(st.Derive(c));
                    break;
                // A leader becomes one space, whereas XSL-FO stretches a leader (blank, dots or
                // rule) to fill its length, as with the dots between a contents entry and its page
                // number.
                case "leader":
                    lines.AddText(" ", st);
                    break;
                case "external-graphic":
                    AddImage(c, st, lines);
                    break;
            }
        }

        private void LayoutBlockLevel(XmlElement el, FoStyle parent, double width, List<FoBox> output)
        {
            var st = parent.Derive(el);
            var props = FoBoxProps.Read(el, st, width);
            if (props.BreakBefore)
                output.Add(new FoBreak());
            string pos = el.GetAttribute("absolute-position");
            if (el.LocalName == "block-container" && (pos == "absolute" || pos == "fixed"))
            {
                double w = Units.Length(FoStyle.Attr(el, "width"), st.FontSize, width, width);
                var inner = new List<FoBox>();
                LayoutContent(el, st, w - props.InsetLeft - props.InsetRight, inner);
                var stack = new FoStack(inner, props, w, Units.Length(FoStyle.Attr(el, "height"), st.FontSize, _bodyHeight));
                output.Add(new FoAbsolute
                {
                    Content = stack, Fixed = pos == "fixed",
                    Left = Units.Length(FoStyle.Attr(el, "left"), st.FontSize, width),
                    Top = Units.Length(FoStyle.Attr(el, "top"), st.FontSize, _bodyHeight)
                });
                return;
            }
            double outer = width - props.MarginLeft - props.MarginRight;
            if (el.LocalName != "block")
                outer = Units.Length(FoStyle.Attr(el, "width"), st.FontSize, width, outer);
            double innerWidth = outer - props.InsetLeft - props.InsetRight;
            var content = new List<FoBox>();
            if (el.LocalName == "table")
                LayoutTable(el, st, innerWidth, content);
            else if (el.LocalName == "list-block")
                LayoutList(el, st, innerWidth, content);
            else
                LayoutContent(el, st, innerWidth, content);

            if (props.MarginTop > 0)
                output.Add(new FoSpace(props.MarginTop));
            double minHeight = Units.Length(FoStyle.Attr(el, "height"), st.FontSize, _bodyHeight);
            var block = new FoStack(content, props, outer, minHeight);
            if (props.HasDecoration && block.Height <= _bodyHeight)
            {
                block.X = props.MarginLeft;
                output.Add(block);
            }
            else
            {
                // Undecorated (or too tall to keep whole): its lines flow on and may break across pages.
                if (props.InsetTop > 0) output.Add(new FoSpace(props.InsetTop));
                foreach (var c in content)
                {
                    c.X += props.MarginLeft + props.InsetLeft;
                    output.Add(c);
                }
                if (props.InsetBottom > 0) output.Add(new FoSpace(props.InsetBottom));
            }
            if (props.MarginBottom > 0)
                output.Add(new FoSpace(props.MarginBottom));
            if (props.BreakAfter)
                output.Add(new FoBreak());
        }

        private void LayoutTable(XmlElement table, FoStyle st, double width, List<FoBox> output)
        {
            var rows = new List<KeyValuePair<XmlElement, FoStyle>>();
            // Rows are emitted once, in child order, so a table-footer, which XSL-FO places before
            // table-body, is drawn above the body rows. A table-header is not repeated on the
            // following pages either, which XSL-FO does by default.
            foreach (XmlElement part in table.ChildNodes.OfType())
            {
                if (part.LocalName == "table-row")
                    rows.Add(new KeyValuePair<XmlElement, FoStyle>(part, st));
                else if (part.LocalName == "table-header" || part.LocalName == "table-body" || part.LocalName == "table-footer")
                {
                    var pst = st.Derive(part);
                    foreach (XmlElement row in Elements(part, "table-row"))
                        rows.Add(new KeyValuePair<XmlElement, FoStyle>(row, pst));
                }
            }
            double[] cols = ColumnWidths(table, rows, st, width);
            foreach (var pair in rows)
            {
                var rst = pair.Value.Derive(pair.Key);
                var row = new FoRow { Height = Units.Length(FoStyle.Attr(pair.Key, "height"), rst.FontSize, 0) };
                int col = 0;
                foreach (XmlElement cell in Elements(pair.Key, "table-cell"))
                {
                    if (int.TryParse(cell.GetAttribute("column-number"), out int cn))
                        col = cn - 1;
                    int span = int.TryParse(cell.GetAttribute("number-columns-spanned"), out int s) ? s : 1;
                    double x = 0, w = 0;
                    for (int i = 0; i < cols.Length; i++)
                    {
                        if (i < col) x += cols[i];
                        else if (i < col + span) w += cols[i];
                    }
                    col += span;
                    var cst = rst.Derive(cell);
                    var props = FoBoxProps.Read(cell, cst, w);
                    var content = new List<FoBox>();
                    LayoutContent(cell, cst, w - props.InsetLeft - props.InsetRight, content);
                    var stack = new FoStack(content, props, w, 0) { X = x };
                    row.Cells.Add(stack);
                    row.Height = Math.Max(row.Height, stack.Height);
                }
                output.Add(row);
            }
        }

        private static double[] ColumnWidths(XmlElement table, List<KeyValuePair<XmlElement, FoStyle>> rows, FoStyle st, double width)
        {
            var fixedW = new List<double>();
            var prop = new List<double>();
            foreach (XmlElement c in Elements(table, "table-column"))
            {
                int rep = int.TryParse(c.GetAttribute("number-columns-repeated"), out int r) ? r : 1;
                string w = c.GetAttribute("column-width");
                for (int i = 0; i < rep; i++)
                {
                    if (w.StartsWith("proportional-column-width("))
                    {
                        double.TryParse(w.Substring(26).TrimEnd(')'), System.Globalization.NumberStyles.Float,
                                        System.Globalization.CultureInfo.InvariantCulture, out double p);
                        fixedW.Add(0); prop.Add(p > 0 ? p : 1);
                    }
                    else if (w.Length == 0 || w == "auto")
                    {
                        fixedW.Add(0); prop.Add(1);
                    }
                    else
                    {
                        fixedW.Add(Units.Length(w, st.FontSize, width)); prop.Add(0);
                    }
                }
            }
            int count = fixedW.Count;
            foreach (var row in rows)
            {
                int n = 0;
                foreach (XmlElement cell in Elements(row.Key, "table-cell"))
                    n += int.TryParse(cell.GetAttribute("number-columns-spanned"), out int s) ? s : 1;
                for (int i = count; i < n; i++)
                {
                    fixedW.Add(0); prop.Add(1);
                }
                count = Math.Max(count, n);
            }
            double rest = width, props = 0;
            for (int i = 0; i < count; i++)
            {
                rest -= fixedW[i];
                props += prop[i];
            }
            var cols = new double[count];
            for (int i = 0; i < count; i++)
                cols[i] = prop[i] > 0 ? Math.Max(0, rest) * prop[i] / props : fixedW[i];
            return cols;
        }

        private void LayoutList(XmlElement list, FoStyle st, double width, List<FoBox> output)
        {
            double dist = Units.Length(FoStyle.Attr(list, "provisional-distance-between-starts"), st.FontSize, width, 24);
            double sep = Units.Length(FoStyle.Attr(list, "provisional-label-separation"), st.FontSize, width, 6);
            foreach (XmlElement item in Elements(list, "list-item"))
            {
                var ist = st.Derive(item);
                var props = FoBoxProps.Read(item, ist, width);
                var row = new FoRow();
                foreach (XmlElement part in item.ChildNodes.OfType())
                {
                    bool label = part.LocalName == "list-item-label";
                    if (!label && part.LocalName != "list-item-body")
                        continue;
                    double w = label ? dist - sep : width - dist;
                    var content = new List<FoBox>();
                    LayoutContent(part, ist.Derive(part), w, content);
                    var stack = new FoStack(content, new FoBoxProps(), w, 0) { X = label ? 0 : dist };
                    row.Cells.Add(stack);
                    row.Height = Math.Max(row.Height, stack.Height);
                }
                if (props.MarginTop > 0) output.Add(new FoSpace(props.MarginTop));
                output.Add(row);
                if (props.MarginBottom > 0) output.Add(new FoSpace(props.MarginBottom));
            }
        }

        private void AddImage(XmlElement c, FoStyle st, LineBuilder lines)
        {
            string src = c.GetAttribute("src").Trim();
            if (src.StartsWith("url(") && src.EndsWith(")"))
                src = src.Substring(4, src.Length - 5).Trim().Trim('\'', '"');
            if (src.StartsWith("file:"))
                src = new Uri(src).LocalPath;
            if (!File.Exists(src))
                return;
            var img = FoSvg.IsSvg(src) ? FoSvg.Load(src, _document) : XImage.FromFile(src);
            double iw = img.PointWidth, ih = img.PointHeight;
            string cw = FoStyle.Attr(c, "content-width") ?? FoStyle.Attr(c, "width");
            string ch = FoStyle.Attr(c, "content-height") ?? FoStyle.Attr(c, "height");
            double w = Units.Length(cw, st.FontSize, lines.Width, -1);
            double h = Units.Length(ch, st.FontSize, _bodyHeight, -1);
            if (w > 0 && h <= 0) h = ih * w / iw;
            else if (h > 0 && w <= 0) w = iw * h / ih;
            else if (w <= 0) { w = iw; h = ih; }
            if (w > lines.Width && lines.Width > 0)
            {
                h *= lines.Width / w;
                w = lines.Width;
            }
            lines.AddImage(img, w, h, st);
        }

        private static IEnumerable<XmlElement> Elements(XmlElement parent, string localName)
        {
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement e && e.LocalName == localName && e.NamespaceURI == FoNs)
                    yield return e;
        }

        /// <summary>Breaks inline content into lines of the column width.</summary>
        private sealed class LineBuilder
        {
            private readonly FoLayout _layout;
            private readonly string _align;
            private readonly List<FoRun> _items = new List<FoRun>();
            public readonly double Width;
            private bool _pendingSpace;

            public LineBuilder(FoLayout layout, double width, string align)
            {
                _layout = layout;
                Width = width;
                _align = align;
            }

            public void AddText(string text, FoStyle st)
            {
                var word = new StringBuilder();
                foreach (char ch in text)
                {
                    if (char.IsWhiteSpace(ch))
                    {
                        AddWord(word, st);
                        _pendingSpace = true;
                    }
                    else
                        word.Append(ch);
                }
                AddWord(word, st);
            }

            private void AddWord(StringBuilder word, FoStyle st)
            {
                if (word.Length == 0)
                    return;
                Space(st);
                string w = word.ToString();
                _items.Add(new FoRun { Text = w, Style = st, Width = _layout._measure.MeasureString(w, st.Font).Width });
                word.Clear();
            }

            private void Space(FoStyle st)
            {
                if (_pendingSpace && _items.Count > 0)
                    _items.Add(new FoRun { Text = " ", Style = st, Width = _layout._measure.MeasureString(" ", st.Font).Width });
                _pendingSpace = false;
            }

            public void AddPageNumber(FoStyle st)
            {
                Space(st);
                _items.Add(new FoRun { Text = "999", Style = st, PageNumber = true,
                                       Width = _layout._measure.MeasureString("999", st.Font).Width });
            }

            public void AddImage(XImage img, double w, double h, FoStyle st)
            {
                Space(st);
                _items.Add(new FoRun { Image = img, Width = w, ImageHeight = h });
                _pendingSpace = false;
            }

            public void Flush(List<FoBox> output)
            {
                var line = new List<FoRun>();
                double x = 0;
                foreach (var item in _items)
                {
                    bool space = item.Text == " ";
                    if (space && line.Count == 0)
                        continue;
                    if (!space && line.Count > 0 && x + item.Width > Width)
                    {
                        output.Add(MakeLine(line));
                        line = new List<FoRun>();
                        x = 0;
                    }
                    item.X = x;
                    line.Add(item);
                    x += item.Width;
                }
                if (line.Count > 0)
                    output.Add(MakeLine(line));
                _items.Clear();
                _pendingSpace = false;
            }

            private FoLine MakeLine(List<FoRun> runs)
            {
                while (runs.Count > 0 && runs[runs.Count - 1].Text == " ")
                    runs.RemoveAt(runs.Count - 1);
                var line = new FoLine();
                double ascent = 0, descent = 0, used = 0;
                FoRun open = null;
                foreach (var r in runs)
                {
                    used = r.X + r.Width;
                    if (r.Image != null)
                    {
                        ascent = Math.Max(ascent, r.ImageHeight);
                        line.Runs.Add(r);
                        open = null;
                        continue;
                    }
                    double lh = r.Style.LineHeightValue;
                    double a = (lh - r.Style.FontSize) / 2 + r.Style.FontSize * 0.8;
                    ascent = Math.Max(ascent, a);
                    descent = Math.Max(descent, lh - a);
                    // Neighbouring text in one style is drawn as one string.
                    if (open != null && open.Style == r.Style && !r.PageNumber && !open.PageNumber)
                    {
                        open.Text += r.Text;
                        open.Width = r.X + r.Width - open.X;
                    }
                    else
                    {
                        open = r;
                        line.Runs.Add(r);
                    }
                }
                double shift = _align == "center" ? (Width - used) / 2
                             : _align == "end" || _align == "right" ? Width - used : 0;
                foreach (var r in line.Runs)
                    r.X += shift;
                line.Baseline = ascent;
                line.Height = ascent + descent;
                return line;
            }
        }
    }

    internal static class FoXmlExtensions
    {
        public static IEnumerable<XmlElement> OfType(this XmlNodeList nodes)
        {
            foreach (XmlNode n in nodes)
                if (n is XmlElement e)
                    yield return e;
        }
    }
}
