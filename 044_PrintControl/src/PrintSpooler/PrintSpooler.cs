using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using GdiDrawingControl;
using VisualDrawing;
using VisualDrawing.Elements;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.PrintSpooler
{
    /// <summary>
    /// Prints a drawing laid out over a grid of sheets: one printed page for each selected sheet
    /// (an element of the page grid), in the grid's order. Each page shows the drawing layer under
    /// its sheet, widened by the overlap with its neighbours, and the decorations chosen: a frame,
    /// cutting signs at the corners, the numbers of the neighbouring sheets along the edges, and a
    /// stamp with the project lines and an overview of the grid with the sheet marked. Sizes of
    /// the page connection band and the stamp are in millimetres.
    /// </summary>
    public class PrintSpooler : PrintDocument
    {
        private const float MM2HUNDREDTHINCH = 100f / 25.4f;
        private const float DOTS_PER_INCH = 200f;

        private List<VisualDrawingElement> mSheets;
        private List<VisualDrawingElement> mGrid;
        private int mSheetIndex;

        public VisualDrawingDatabase Database2D { get; set; }
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public int PageConnectionSize { get; set; }
        public int StampHeight { get; set; }
        public Guid DrawingLayerID { get; set; }
        public IEnumerable<Guid> VisibleLayers { get; set; }
        public double HorizontalGridShift { get; set; }
        public double VerticalGridShift { get; set; }
        public int SymbolAndScalePercent { get; set; }
        public bool ShowOverlapping { get; set; }
        public double OverlapValue { get; set; }
        public bool ShowPageConnection { get; set; }
        public bool ShowCuttingSigns { get; set; }
        public bool ShowFrame { get; set; }
        public bool ShowDrawingOverview { get; set; }
        public bool ShowProjectInfo { get; set; }
        public bool ShowProjectName { get; set; }
        public bool ShowDrawingNo { get; set; }
        public bool ShowClientInfo { get; set; }
        public bool ShowDesigner { get; set; }
        public string ClientInfo { get; set; }
        public string ProjectName { get; set; }
        public string Designer { get; set; }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            // The sheets are the selected elements; the whole grid is the layer they lie on,
            // numbered row by row as the grid was built.
            mSheets = Database2D.SelectedElements.ToList();
            mGrid = mSheets.Count == 0 ? new List<VisualDrawingElement>() : Database2D.GetElementsFromLayer(mSheets[0].LayerId);
            mSheets.Sort((a, b) => mGrid.IndexOf(a).CompareTo(mGrid.IndexOf(b)));
            mSheetIndex = 0;
            e.Cancel = mSheets.Count == 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            VisualDrawingElement sheet = mSheets[mSheetIndex];
            int number = mGrid.IndexOf(sheet);
            RectangleF area = e.MarginBounds;

            float band = ShowPageConnection || ShowCuttingSigns ? PageConnectionSize * MM2HUNDREDTHINCH : 0;
            area.Inflate(-band, -band);
            RectangleF stamp = RectangleF.Empty;
            if (ShowProjectInfo || ShowDrawingOverview)
            {
                float height = StampHeight * MM2HUNDREDTHINCH;
                stamp = new RectangleF(area.Left, area.Bottom - height, area.Width, height);
                area.Height -= height;
            }

            PrintDrawing(e.Graphics, SheetExtent(sheet.BoundingBox), area);
            using (Pen pen = new Pen(Color.Black, 1))
            {
                if (ShowFrame)
                {
                    e.Graphics.DrawRectangle(pen, area.X, area.Y, area.Width, area.Height);
                }
                if (ShowCuttingSigns)
                {
                    DrawCuttingSigns(e.Graphics, pen, area, band);
                }
                if (ShowPageConnection)
                {
                    DrawPageConnection(e.Graphics, area, band, number);
                }
                if (!stamp.IsEmpty)
                {
                    DrawStamp(e.Graphics, pen, stamp, number);
                }
            }

            mSheetIndex++;
            e.HasMorePages = mSheetIndex < mSheets.Count;
        }

        /// <summary>
        /// The part of the drawing a sheet prints: the sheet widened on each side by half the
        /// overlap, so that neighbouring pages share that strip. The sheet is the part that is
        /// not overlapped: with an overlap of 10 %, a sheet of 0.18 m prints 0.2 m.
        /// </summary>
        private AABB2 SheetExtent(AABB2 pSheet)
        {
            if (!ShowOverlapping || OverlapValue <= 0)
            {
                return pSheet;
            }
            double factor = OverlapValue / 100.0 / (1.0 - OverlapValue / 100.0) / 2.0;
            Vect2 grow = new Vect2(pSheet.Width * factor, pSheet.Height * factor);
            return new AABB2(pSheet.Min - grow, pSheet.Max + grow);
        }

        private void PrintDrawing(Graphics pGraphics, AABB2 pExtent, RectangleF pArea)
        {
            int width = System.Math.Max(1, (int)(pArea.Width / 100f * DOTS_PER_INCH));
            int height = System.Math.Max(1, (int)(pArea.Height / 100f * DOTS_PER_INCH));
            // The printer keeps its own copy of the image once the bitmap is disposed.
            using (BitmapDrawingDevice device = new BitmapDrawingDevice(width, height, pExtent))
            {
                Database2D.DrawLayers(new[] { DrawingLayerID }, device);
                pGraphics.DrawImage(device.Bitmap, pArea);
            }
        }

        private static void DrawCuttingSigns(Graphics pGraphics, Pen pPen, RectangleF pArea, float pLength)
        {
            foreach (PointF corner in new[] { new PointF(pArea.Left, pArea.Top), new PointF(pArea.Right, pArea.Top), new PointF(pArea.Left, pArea.Bottom), new PointF(pArea.Right, pArea.Bottom) })
            {
                float dx = corner.X == pArea.Left ? -pLength : pLength;
                float dy = corner.Y == pArea.Top ? -pLength : pLength;
                pGraphics.DrawLine(pPen, corner.X, corner.Y, corner.X + dx, corner.Y);
                pGraphics.DrawLine(pPen, corner.X, corner.Y, corner.X, corner.Y + dy);
            }
        }

        /// <summary>
        /// Writes the number of the sheet that continues the drawing beyond each edge; sheets are
        /// numbered from 1, row by row.
        /// </summary>
        private void DrawPageConnection(Graphics pGraphics, RectangleF pArea, float pBand, int pIndex)
        {
            int row = pIndex / ColumnCount;
            int column = pIndex % ColumnCount;
            using (Font font = new Font(FontFamily.GenericSansSerif, System.Math.Max(1f, pBand * 0.5f), FontStyle.Regular, GraphicsUnit.World))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                if (row > 0)
                    pGraphics.DrawString((pIndex - ColumnCount + 1).ToString(), font, Brushes.Black, new RectangleF(pArea.Left, pArea.Top - pBand, pArea.Width, pBand), format);
                if (row < RowCount - 1)
                    pGraphics.DrawString((pIndex + ColumnCount + 1).ToString(), font, Brushes.Black, new RectangleF(pArea.Left, pArea.Bottom, pArea.Width, pBand), format);
                if (column > 0)
                    pGraphics.DrawString(pIndex.ToString(), font, Brushes.Black, new RectangleF(pArea.Left - pBand, pArea.Top, pBand, pArea.Height), format);
                if (column < ColumnCount - 1)
                    pGraphics.DrawString((pIndex + 2).ToString(), font, Brushes.Black, new RectangleF(pArea.Right, pArea.Top, pBand, pArea.Height), format);
            }
        }

        /// <summary>
        /// The stamp: the project lines chosen on the left, and on the right the grid of sheets
        /// with this one filled.
        /// </summary>
        private void DrawStamp(Graphics pGraphics, Pen pPen, RectangleF pStamp, int pIndex)
        {
            pGraphics.DrawRectangle(pPen, pStamp.X, pStamp.Y, pStamp.Width, pStamp.Height);
            RectangleF overview = RectangleF.Empty;
            if (ShowDrawingOverview)
            {
                float cell = System.Math.Min(pStamp.Height * 0.8f / System.Math.Max(1, RowCount), pStamp.Width * 0.3f / System.Math.Max(1, ColumnCount));
                overview = new RectangleF(pStamp.Right - cell * ColumnCount - pStamp.Height * 0.1f, pStamp.Top + pStamp.Height * 0.1f, cell * ColumnCount, cell * RowCount);
                for (int i = 0; i < RowCount * ColumnCount; i++)
                {
                    RectangleF r = new RectangleF(overview.X + cell * (i % ColumnCount), overview.Y + cell * (i / ColumnCount), cell, cell);
                    if (i == pIndex)
                        pGraphics.FillRectangle(Brushes.Gray, r);
                    pGraphics.DrawRectangle(pPen, r.X, r.Y, r.Width, r.Height);
                }
            }
            if (!ShowProjectInfo)
            {
                return;
            }
            List<string> lines = new List<string>();
            if (ShowProjectName) lines.Add(ProjectName);
            if (ShowDrawingNo) lines.Add(string.Format("{0} / {1}", pIndex + 1, RowCount * ColumnCount));
            if (ShowClientInfo) lines.Add(ClientInfo);
            if (ShowDesigner) lines.Add(Designer);
            float lineHeight = pStamp.Height / System.Math.Max(1, lines.Count);
            using (Font font = new Font(FontFamily.GenericSansSerif, System.Math.Max(1f, lineHeight * 0.6f), FontStyle.Regular, GraphicsUnit.World))
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    pGraphics.DrawString(lines[i] ?? string.Empty, font, Brushes.Black, new RectangleF(pStamp.X + 5, pStamp.Y + lineHeight * i, (overview.IsEmpty ? pStamp.Right : overview.Left) - pStamp.X - 10, lineHeight));
                }
            }
        }
    }
}
