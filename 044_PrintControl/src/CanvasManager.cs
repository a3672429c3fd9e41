/*
 * Holds grid settings for the print view and passes changes on to the main form. New row or column
 * counts go to RefreshNumUdGridCR, and a new horizontal or vertical shift sets the form's action
 * type to GridShift. Each setter acts only when the value actually differs, so assigning the
 * current value sends nothing.
 */
namespace PrintControl
{
    using Welnevan.Math;
    using Welnevan.Math.LinearAlgebra;
    using System;
    using System.Windows.Forms;
    using VisualDrawing;
    using VisualDrawing.Devices;
    using VisualDrawing.Elements;

    internal class CanvasManager
    {

        /// <summary>
        /// Both counts start at 1, a single page until changed.
        /// </summary>
        private int mRowCount = 1;
        private int mColumnCount = 1;
        private double mHorizontalGridShift = 0;
        private double mVerticalGridShift = 0;

        private Vect2 mBeginPos;

        public CanvasManager()
        {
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
                    // Both counts are always passed together, so the form receives the full pair
                    // even when only one changed.
                    PrinterSpooler.Mainform.RefreshNumUdGridCR(mRowCount, mColumnCount);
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
                    PrinterSpooler.Mainform.RefreshNumUdGridCR(mRowCount, mColumnCount);
                }
            }
        }

        public double HorizontalGridShift
        {
            get
            {
                return mHorizontalGridShift;
            }
            set
            {
                if (mHorizontalGridShift != value)
                {
                    mHorizontalGridShift = value;
                    // Setting the action type is the only effect beyond storing the value.
                    PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.GridShift;

                }
            }
        }

        public double VerticalGridShift
        {
            get
            {
                return mVerticalGridShift;
            }
            set
            {
                if (mVerticalGridShift != value)
                {
                    mVerticalGridShift = value;
                    PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.GridShift;
                }
            }
        }

        public Vect2 BeginPos
        {
            get
            {
                return mBeginPos;
            }
            set
            {
                // A value within the comparer's tolerance of the stored one is not stored, and
                // BeginPos triggers nothing else in either case.
                if (!ApproximateComparer.Default.Equals(mBeginPos, value))
                {
                    mBeginPos = value;
                }
            }
        }

        public event EventHandler HorizontalGridShiftChanged;

        public event EventHandler VerticalGridShiftChanged;

        /// <summary>
        /// The null check is needed because an event with no subscribers holds null.
        /// </summary>
        protected void OnHorizontalGridShiftChanged(EventArgs e)
        {
            if (HorizontalGridShiftChanged != null)
            {
                HorizontalGridShiftChanged(this, e);
            }
        }

        protected void OnVerticalGridShiftChanged(EventArgs e)
        {
            if (VerticalGridShiftChanged != null)
            {
                VerticalGridShiftChanged(this, e);
            }
        }
    }
}
