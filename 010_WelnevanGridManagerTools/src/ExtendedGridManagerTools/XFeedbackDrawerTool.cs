/*
 * Base tool that owns a FeedbackDrawer and exposes its drawing settings as pass-through
 * properties, so configuring the tool configures the drawer. The drawer is built once in the
 * constructor with the tool itself as its owner, and its scale factor is taken from
 * World2MeasurementUnitScale at that point. None of the properties stores anything of its own:
 * each getter reads the drawer's member and each setter writes it, so the tool and the drawer
 * always report the same values.
 */
using System.Drawing;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XFeedbackDrawerTool : XGridManagerTool
    {
        /// <summary>
        /// Created only in the constructor; subclasses reach it for drawing segment, dimension and
        /// reference-line feedback.
        /// </summary>
        internal FeedbackDrawer FeedbackDrawer { get; private set; }
        
        public XFeedbackDrawerTool(ViewManager viewManager)
            : base(viewManager)
        {
            FeedbackDrawer = new FeedbackDrawer(this);
            // Copied once here, so the drawer scales feedback from world to measurement units from
            // the start.
            FeedbackDrawer.FeedbackScaleFactor = World2MeasurementUnitScale;
        }

        /// <summary>
        /// Maps to the drawer's DefaultSegmentPen, the pen used when segment feedback is drawn
        /// without a specific one.
        /// </summary>
        public Pen SegmentFeedbackPen
        {
            get { return FeedbackDrawer.DefaultSegmentPen; }
            set { FeedbackDrawer.DefaultSegmentPen = value; }
        }

        public Pen RefLinesPen
        {
            get { return FeedbackDrawer.RefLinesPen; }
            set { FeedbackDrawer.RefLinesPen = value; }
        }

        public Font RefLinesFont
        {
            get { return FeedbackDrawer.RefLinesFont; }
            set { FeedbackDrawer.RefLinesFont = value; }
        }

        public Brush FeedbackBrush
        {
            get { return FeedbackDrawer.FeedbackBrush; }
            set { FeedbackDrawer.FeedbackBrush = value; }
        }

        /// <summary>
        /// Format string for the reference-line labels, written through to the drawer.
        /// </summary>
        public string RefLinesFormatString
        {
            get { return FeedbackDrawer.RefLinesFormatString; }
            set { FeedbackDrawer.RefLinesFormatString = value; }
        }

        // See FeedbackDrawer
        public TopBottom HorizontalDimensionLinePosition
        {
            get { return FeedbackDrawer.HorizontalDimensionLinePosition; }
            set { FeedbackDrawer.HorizontalDimensionLinePosition = value; }
        }

        public LeftRight VerticalDimensionLinePosition
        {
            get { return FeedbackDrawer.VerticalDimensionLinePosition; }
            set { FeedbackDrawer.VerticalDimensionLinePosition = value; }
        }

        /// <summary>
        /// Written straight through to the drawer, which places dimension lines at this distance.
        /// </summary>
        public double DimensionLineDistance
        {
            get { return FeedbackDrawer.DimensionLineDistance; }
            set { FeedbackDrawer.DimensionLineDistance = value; }
        }

        /// <summary>
        /// Format string the drawer uses for dimension values.
        /// </summary>
        public string DimensionFormatString
        {
            get { return FeedbackDrawer.DimensionFormatString; }
            set { FeedbackDrawer.DimensionFormatString = value; }
        }

        public Font DimensionFont
        {
            get { return FeedbackDrawer.DimensionFont; }
            set { FeedbackDrawer.DimensionFont = value; }
        }

        /// <summary>
        /// Name kept as the drawer spells it; reads and writes the drawer's member of the same
        /// name.
        /// </summary>
        public double DimensionCrossLineLenghth
        {
            get { return FeedbackDrawer.DimensionCrossLineLenghth; }
            set { FeedbackDrawer.DimensionCrossLineLenghth = value; }
        }
    }
}
