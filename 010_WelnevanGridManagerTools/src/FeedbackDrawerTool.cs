using System.Drawing;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools.Dialogs;

namespace Welnevan.GridManager.Tools
{
    /// <summary>
    /// A GM tool that has direct access to the <see cref="FeedbackDrawer"/>
    /// to facilitate drawing the tools UI.
    /// </summary>
    public class FeedbackDrawerTool : GridManagerTool
    {
        /// <summary>
        /// Created in both constructors; every style property below reads and writes straight
        /// through to it.
        /// </summary>
        internal FeedbackDrawer mFeedbackDrawer;

        public System.Drawing.Pen SegmentFeedbackPen
        {
            get { return mFeedbackDrawer.DefaultSegmentPen; }
            set { mFeedbackDrawer.DefaultSegmentPen = value; }
        }

        public double FeedbackScaleFactor
        {
            get { return mFeedbackDrawer.FeedbackScaleFactor; }
            set { mFeedbackDrawer.FeedbackScaleFactor = value; }
        }

        /// <summary>
        /// Not pen width dependant!
        /// </summary>
        public System.Drawing.Pen RefLinesPen
        {
            get { return mFeedbackDrawer.RefLinesPen; }
            set { mFeedbackDrawer.RefLinesPen = value; }
        }

        /// <summary>
        /// A font instance used when drawing distance labels
        /// </summary>
        public System.Drawing.Font RefLinesFont
        {
            get { return mFeedbackDrawer.RefLinesFont; }
            set { mFeedbackDrawer.RefLinesFont = value; }
        }

        /// <summary>
        /// A brush used when drawing distance labels.
        /// </summary>
        public System.Drawing.Brush FeedbackBrush
        {
            get { return mFeedbackDrawer.FeedbackBrush; }
            set { mFeedbackDrawer.FeedbackBrush = value; }
        }

        /// <summary>
        /// Formatstring used when drawing the distance labels.
        /// </summary>
        public string RefLinesFormatString
        {
            get { return mFeedbackDrawer.RefLinesFormatString; }
            set { mFeedbackDrawer.RefLinesFormatString = value; }
        }

        /// <summary>
        /// Must be either TOP/BOT (from <see cref="TopBottom"/>)
        /// </summary>
        public TopBottom HorizontalDimensionLinePosition
        {
            get { return mFeedbackDrawer.HorizontalDimensionLinePosition; }
            set { mFeedbackDrawer.HorizontalDimensionLinePosition = value; }
        }

        /// <summary>
        /// Must be either LEFT/RIGHT (from <see cref="LeftRight"/>)
        /// </summary>
        public LeftRight VerticalDimensionLinePosition
        {
            get { return mFeedbackDrawer.VerticalDimensionLinePosition; }
            set { mFeedbackDrawer.VerticalDimensionLinePosition = value; }
        }

        /// <summary>
        /// The distance of the Dimension feedback lines from the chip.
        /// </summary>
        public double DimensionLineDistance
        {
            get { return mFeedbackDrawer.DimensionLineDistance; }
            set { mFeedbackDrawer.DimensionLineDistance = value; }
        }

        /// <summary>
        /// formatstring used when dimension labels are drawn (if required)
        /// </summary>
        public string DimensionFormatString
        {
            get { return mFeedbackDrawer.DimensionFormatString; }
            set { mFeedbackDrawer.DimensionFormatString = value; }
        }

        /// <summary>
        /// A font used when drawing the dimension labels.
        /// </summary>
        public System.Drawing.Font DimensionFont
        {
            get { return mFeedbackDrawer.DimensionFont; }
            set { mFeedbackDrawer.DimensionFont = value; }
        }

        /// <summary>
        /// The size of the that part of the dimension indicator that is parallel to the chip side 
        /// (one for each side)
        /// </summary>
        public double DimensionCrossLineLenghth
        {
            get { return mFeedbackDrawer.DimensionCrossLineLenghth; }
            set { mFeedbackDrawer.DimensionCrossLineLenghth = value; }
        }

        /// <summary>
        /// Both constructors must create the drawer, otherwise the forwarding properties would
        /// dereference null.
        /// </summary>
        protected FeedbackDrawerTool(CommandStack pCommandStack, GridPolygonGroup pGpGroup)
            : base(pCommandStack, pGpGroup)
        {
            mFeedbackDrawer = new FeedbackDrawer(this);
        }

        protected FeedbackDrawerTool(GridPolygonGroup pGpGroup)
            : base(pGpGroup)
        {
            mFeedbackDrawer = new FeedbackDrawer(this);
        }
    }
}
