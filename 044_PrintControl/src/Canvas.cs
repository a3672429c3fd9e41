/*
 * Lays a grid of printed pages over the drawing and keeps its size in step with the paper,
 * orientation and drawing scale. The constructor reads the width, height and lower corner of the
 * Sizing layer's extent once. CalculateGridDimension divides that size by the scaled page size to
 * get the row and column counts, reports them through the RefreshControl callback and redraws.
 * DrawGrid replaces the grid element on the Grid layer whenever a count, the begin position or a
 * paper setting changes. Multiplier and TranslateVector compare the page area with the measured
 * size.
 */
namespace PrintControl
{
    using PrintControl.DrawingElements;
    using Welnevan.Math;
    using Welnevan.Math.LinearAlgebra;
    using System;
    using System.Drawing.Printing;
    using VisualDrawing;
    using VisualDrawing.Elements;

    internal class Canvas
    {
        public Canvas(int pRowCount, int pColumnCount, bool mLandscape, PageSettings pPageSettings, RefreshDatabase pRefreshDatabase, GetDrawingScale pGetDrawingScale, RefreshControl pRefreshControl)
        {
            mPageConverter = new PageConverter(pPageSettings.PaperSize, pPageSettings.PrinterResolution, mLandscape);
            mRowCount = pRowCount;
            mColumnCount = pColumnCount;
            mRefreshDatabase = pRefreshDatabase;
            this.mGetDrawingScale = pGetDrawingScale;
            mRefreshControl = pRefreshControl;
            // Must run before anything that divides by the original width or height, namely
            // CalculateGridDimension and RealMultiplier.
            this.SetOriginalSize();
        }

        private void SetOriginalSize()
        {
            this.mOriginalHeight = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Height;
            this.mOriginalWidth = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Width;
            this.mOriginalTranslation = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Min;
            // Once measured, the Sizing layer is cleared; its elements serve only to give the
            // original size and offset.
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Sizing));
        }

        private void PaperGridChanged()
        {
            this.DrawGrid(false);
        }

        public void DrawGrid(bool pNeedDrawingRefresh)
        {
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Grid));
            double rMMGridOneShift = 0;
            // The begin position is divided by 1000 before use, while width and height come from
            // CanvasWidth and CanvasHeight unchanged; a begin position of (5000, 2000) places the
            // grid corner at (5, 2).
            VisualDrawingElement rGridElem = new PrintControl.DrawingElements.Grid(MainForm.Framework.Get2DLayer(Layer2D.Grid), MainForm.Framework.Get2DLayerDrawingPriority(Layer2D.Grid), null, ResourceManager.GridlineResource(MainForm.Framework.Database2D), MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory, new Vect2((mGridBeginPos.x / 1000.0) - rMMGridOneShift, (mGridBeginPos.y / 1000.0) + rMMGridOneShift), (CanvasWidth + rMMGridOneShift), (CanvasHeight + rMMGridOneShift), mRowCount, mColumnCount);
            MainForm.Framework.Database2D.AddElement(rGridElem);
            MainForm.GDIControl.FitInWindow();
            // Passing true also refreshes the database through the callback; the begin-position
            // and paper-grid paths pass false, the row and column setters true.
            if (pNeedDrawingRefresh)
            {
                mRefreshDatabase();
            }
        }

        internal void CalculateGridDimension()
        {
            // Each count is the original size over one scaled page, rounded up so the pages cover
            // it all: width 0.5 at scale 2 with page width 0.1 gives 0.5 / 0.2 = 2.5, so 3
            // columns. The scale and page sizes must be non-zero, since an infinite quotient makes
            // Convert.ToInt32 throw an OverflowException.
            mColumnCount = Convert.ToInt32(Math.Ceiling(mOriginalWidth / (mGetDrawingScale() * mPageConverter.XDrawingSize)));
            mRowCount = Convert.ToInt32(Math.Ceiling(mOriginalHeight / (mGetDrawingScale() * mPageConverter.YDrawingSize)));
            // The new counts go to the owner before the grid is redrawn; the fields are written
            // directly, so the RowCount and ColumnCount setters and their database refresh are
            // bypassed.
            mRefreshControl(mRowCount, mColumnCount);
            DrawGrid(false);
        }

        public Vect2 GridBeginPos
        {
            get
            {
                return mGridBeginPos;
            }
            set
            {
                // Positions within the approximate comparer's tolerance count as equal and trigger
                // no redraw.
                if (!ApproximateComparer.Default.Equals(mGridBeginPos, value))
                {
                    mGridBeginPos = value;
                    DrawGrid(false);
                }
            }
        }

        public double CanvasWidth
        {
            get
            {
                return mColumnCount * mPageConverter.XDrawingSize;
            }
        }

        public double CanvasHeight
        {
            get
            {
                return mRowCount * mPageConverter.YDrawingSize;
            }
        }

        public int RowCount
        {
            get
            {
                return mRowCount;
            }
            set
            {
                if (mRowCount != value)
                {
                    mRowCount = value;
                    DrawGrid(true);
                }
            }
        }

        public int ColumnCount
        {
            get
            {
                return mColumnCount;
            }
            set
            {
                if (mColumnCount != value)
                {
                    mColumnCount = value;
                    DrawGrid(true);
                }
            }
        }

        /// <summary>
        /// Write-only: switching orientation changes the page drawing sizes, so the counts are
        /// recalculated, replacing any counts set by hand.
        /// </summary>
        public bool Landscape
        {
            set
            {
                mPageConverter.Landscape = value;
                CalculateGridDimension();
            }
        }

        public double PaperGridVertical
        {
            set
            {
                if (mPaperGridVertical != value)
                {
                    mPaperGridVertical = value;
                    PaperGridChanged();
                }
            }
            get
            {
                return mPaperGridVertical;
            }
        }

        public double PaperGridHorizontal
        {
            set
            {
                if (mPaperGridHorizontal != value)
                {
                    mPaperGridHorizontal = value;
                    PaperGridChanged();
                }
            }
            get
            {
                return mPaperGridHorizontal;
            }
        }

        public void SetPaperSize(PaperSize pPaperSize)
        {
            mPageConverter.PaperSize = pPaperSize;
            CalculateGridDimension();
        }

        private double RealMultiplier
        {
            get
            {
                // The smaller ratio decides: a canvas 0.6 by 0.3 over an original 1.2 by 0.4 gives
                // min(0.5, 0.75) = 0.5.
                return Math.Min(CanvasWidth / mOriginalWidth, CanvasHeight / mOriginalHeight);
            }
        }

        public int Multiplier
        {
            get
            {
                // The inverse ratio rounded up: 0.5 gives 2, 0.4 gives 2.5 and so 3, and any ratio
                // of 1 or more gives 1.
                return (int)Math.Ceiling(1 / RealMultiplier);
            }
        }

        /// <summary>
        /// The original offset times Multiplier, e.g. (10, -4) with a multiplier of 2 gives (20,
        /// -8).
        /// </summary>
        public Vect2 TranslateVector
        {
            get
            {
                // Scales a copy, so the stored translation and OriginalTranslation stay as read.
                Vect2 rTranslation = mOriginalTranslation;
                rTranslation.Scale(Convert.ToDouble(Multiplier));
                return rTranslation;
            }
        }

        public Vect2 OriginalTranslation
        {
            get
            {
                return mOriginalTranslation;
            }
        }

        public delegate void RefreshDatabase();

        public delegate void RefreshControl(int pRowCount, int pColumnCount);

        public delegate double GetDrawingScale();

        private PageConverter mPageConverter;
        private int mRowCount;
        private int mColumnCount;
        private RefreshDatabase mRefreshDatabase;
        private GetDrawingScale mGetDrawingScale;
        private RefreshControl mRefreshControl;
        private double mOriginalWidth;
        private double mOriginalHeight;
        private double mPaperGridHorizontal;
        private double mPaperGridVertical;
        private Vect2 mGridBeginPos = new Vect2(0, 0);
        private Vect2 mOriginalTranslation;
    }
}
