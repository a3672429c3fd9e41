/*
 * Supplies the RenviRen grid with its colour constants, its drawing resources and the size
 * parameters for handles, dimensions and bays. Each resource getter builds its pens, brushes and
 * font on first access, registers the result with the drawing and caches it in a field, so later
 * reads return that same instance. The parameter getters instead build a new object on every read.
 * Only the handle distance comes from the settings; every other size is a fixed number here.
 */
using System;
using Welnevan.GridManager;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using RenviRen.Structure.GridManager.GridObjects;

namespace RenviRen.Structure.GridManager
{
    public class RenviRenViewFactory
        : ViewConfiguratorFactory
    {
        public RenviRenGridManagerSettings Settings { get; private set; }

        /// <summary>
        /// Settings may be omitted or passed as null, in which case the shared default settings are
        /// used.
        /// </summary>
        public RenviRenViewFactory(VisualDrawingDatabase drawing, VisualDrawingDevice device, RenviRenGridManagerSettings settings = null)
            :base(drawing, device)
        {
            Settings = settings ?? RenviRenGridManagerSettings.DefaultSettings;
        }

        /// <summary>
        /// Hides the base member only to make the base drawing publicly reachable; it returns the
        /// same object.
        /// </summary>
        public new VisualDrawingDatabase Drawing { get { return base.Drawing; } }

        #region GridObjectColors

        /// <summary>
        /// Colour values shared by every resource below, passed straight into pens and brushes.
        /// </summary>
        public static readonly Vect4 LightRed = new Vect4(1, 0.5, 0.5, 1);
        public static readonly Vect4 DarkGray = new Vect4(0.4, 0.4, 0.4, 1.0);
        public static readonly Vect4 MediumGray = new Vect4(0.7, 0.7, 0.7, 1.0);
        public static readonly Vect4 LightGray = new Vect4(0.92, 0.92, 0.92, 1.0);
        public static readonly Vect4 Black = new Vect4(0.0, 0.0, 0.0, 1.0);
        public static readonly Vect4 DarkGreen = new Vect4(0.0, 0.6, 0.0, 1.0);
        /// <summary>
        /// Fade and RoyalBlue are the only colours whose last component is below 1; Fade is used as
        /// the infill brush.
        /// </summary>
        public static readonly Vect4 Fade = new Vect4(1.0, 1.0, 1.0, 0.8);
        public static readonly Vect4 White = new Vect4(1.0, 1.0, 1.0, 1.0);
        public static readonly Vect4 DarkRed = new Vect4(1.0, 0.1, 0.1, 1.0);
        /// <summary>
        /// Used as the selected pen colour of the polygon contour and background polygon resources.
        /// </summary>
        public static readonly Vect4 SimicskaAndTheOligarchs = new Vect4(0.94, 0.58, 0.04, 1.0);
        /// <summary>
        /// Used only by the outside view label resource, for both its pen and its brush.
        /// </summary>
        public static readonly Vect4 RoyalBlue = new Vect4(0.0, 0.137, 0.398, 0.6);

        #endregion

        #region Pens and Brushes and Resources

        #region Straight Segment Rsc

        /// <summary>
        /// Null until the first read of StraightSegmentRsc, then holds the one registered instance.
        /// </summary>
        private VisualGraphicsResource mSegmentResource;

        public override VisualGraphicsResource StraightSegmentRsc
        {
            get
            {
                // Creation runs once per factory, because the field is set right after the
                // resource is registered.
                if (mSegmentResource == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen sPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen iPen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    // Every resource here passes its four pens in the same order: the normal pen,
                    // the selected or edited pen, the highlight pen and the constraint pen.
                    rsc.SetPens(pen, sPen, hPen, iPen);
                    // The resource is added to the drawing before it is cached, so each cached
                    // instance is registered exactly once.
                    Drawing.AddResource(rsc);
                    mSegmentResource = rsc;
                }
                return mSegmentResource;
            }
        }

        public override VisualGraphicsResource ArcSegmentRsc
        {
            get
            {
                // Arc segments reuse the straight segment instance itself, so both share pens, and
                // the first read of either creates it.
                return StraightSegmentRsc;
            }
        }

        #endregion

        #region Polygon Contour Rsc

        private VisualGraphicsResource mContourSegmentResource;
        /// <summary>
        /// Like the straight segment resource but with width 2 pens, the selected pen in its own
        /// colour, and a white solid fill brush.
        /// </summary>
        public override VisualGraphicsResource PolygonShapeAndContourRsc
        {
            get
            {
                if (mContourSegmentResource == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 2, VisualPen.LineStyles.SOLID);
                    VisualPen selPen = new VisualPen(SimicskaAndTheOligarchs, 2, VisualPen.LineStyles.SOLID);
                    VisualPen hlPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID);
                    VisualPen constraintPen = new VisualPen(Black, 2, VisualPen.LineStyles.SOLID);
                    VisualBrush brush = new VisualBrush(White, VisualBrush.FillStyles.SOLID);
                    rsc.SetPens(pen, selPen, hlPen, constraintPen);
                    rsc.SetBrush(brush);
                    Drawing.AddResource(rsc);
                    mContourSegmentResource = rsc;
                }
                return mContourSegmentResource;
            }
        }

        #endregion

        #region Background Polygon Rsc

        private VisualGraphicsResource mBackgroundPolygonResource;

        /// <summary>
        /// Same layout as the contour resource but with width 1 pens and a medium gray fill; it is
        /// not an override, so only callers of this type reach it.
        /// </summary>
        public VisualGraphicsResource BackgroundPolygonResource
        {
            get
            {
                if (mBackgroundPolygonResource == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID);
                    VisualPen selPen = new VisualPen(SimicskaAndTheOligarchs, 1, VisualPen.LineStyles.SOLID);
                    VisualPen hlPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen constraintPen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID);
                    VisualBrush brush = new VisualBrush(MediumGray, VisualBrush.FillStyles.SOLID);
                    rsc.SetPens(pen, selPen, hlPen, constraintPen);
                    rsc.SetBrush(brush);
                    Drawing.AddResource(rsc);
                    mBackgroundPolygonResource = rsc;
                }
                return mBackgroundPolygonResource;
            }
        }

        #endregion

        #region NC Line Resources

        private VisualGraphicsResource mNcLineResource;

        /// <summary>
        /// Net component lines draw white by default, use a semi-shady light red pen when edited
        /// and a dark gray pen for constraints.
        /// </summary>
        public override VisualGraphicsResource NetComponentLineRsc
        {
            get
            {
                if (mNcLineResource == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(White, 1, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen sPen = new VisualPen(LightRed, 1, VisualPen.LineStyles.SEMI_SHADY); //EditedPen NC
                    VisualPen hPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen iPen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    rsc.SetPens(pen, sPen, hPen, iPen);
                    Drawing.AddResource(rsc);
                    mNcLineResource = rsc;
                }
                return mNcLineResource;
            }
        }

        #endregion

        #region NC Handle Resources

        private VisualGraphicsResource mNetComponentHandleRsc;

        /// <summary>
        /// Also used by the handle menu for its lines, so changes here alter menu drawing too.
        /// </summary>
        public override VisualGraphicsResource NetComponentHandleRsc
        {
            get
            {
                if (mNetComponentHandleRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen sPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen iPen = new VisualPen(LightGray, 1, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    VisualBrush brush = new VisualBrush(White, VisualBrush.FillStyles.SOLID);
                    rsc.SetPens(pen, sPen, hPen, iPen);
                    rsc.SetBrush(brush);
                    Drawing.AddResource(rsc);
                    mNetComponentHandleRsc = rsc;
                }
                return mNetComponentHandleRsc;
            }
        }

        #endregion

        #region Bay Handle Resources

        private VisualGraphicsResource mBayHandleRsc;

        /// <summary>
        /// Bay handles differ from net component handles only in their width 2 selected pen.
        /// </summary>
        public override VisualGraphicsResource BayHandleRsc
        {
            get
            {
                if (mBayHandleRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen selPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hlPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen conispen = new VisualPen(LightGray, 1, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    VisualBrush brush = new VisualBrush(White, VisualBrush.FillStyles.SOLID);
                    rsc.SetPens(pen, selPen, hlPen, conispen);
                    rsc.SetBrush(brush);
                    Drawing.AddResource(rsc);
                    mBayHandleRsc = rsc;
                }
                return mBayHandleRsc;
            }
        }

        #endregion

        #region Dimension Ressources

        /// <summary>
        /// Null until DetailedDimensionRsc is first read.
        /// </summary>
        private VisualGraphicsResource mDetailedDimensionRsc;
        
        public override VisualGraphicsResource DetailedDimensionRsc
        {
            get
            {
                if (mDetailedDimensionRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen selPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hlPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen conPen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    VisualBrush brush = new VisualBrush(Black, VisualBrush.FillStyles.SOLID);
                    VisualBrush selBrush = new VisualBrush(Red, VisualBrush.FillStyles.SOLID); 
                    rsc.SetPens(pen, selPen, hlPen, conPen);
                    // The red brush goes into the third brush slot and black fills the other
                    // three; in the angle picker and infill text resources that third slot holds
                    // the highlight brush.
                    rsc.SetBrushes(brush, brush, selBrush, brush);
                    // Detailed and overall dimensions differ only in this font, Times New Roman
                    // here and Courier New for overall, both at size 5.
                    rsc.SetFont(new VisualFont("Times New Roman", 5.0, false, false, false));
                    Drawing.AddResource(rsc);
                    mDetailedDimensionRsc = rsc;
                }
                return mDetailedDimensionRsc;
            }
        }

        private VisualGraphicsResource mDimensionRsc;

        /// <summary>
        /// Built exactly like the detailed dimension resource apart from the font, so both draw
        /// with the same pens and brushes.
        /// </summary>
        public override VisualGraphicsResource OverallDimensionRsc
        {
            get
            {
                if (mDimensionRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen selPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hlPen = new VisualPen(Red, 1, VisualPen.LineStyles.SOLID);
                    VisualPen conPen = new VisualPen(Black, 1, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    VisualBrush brush = new VisualBrush(Black, VisualBrush.FillStyles.SOLID);
                    VisualBrush selBrush = new VisualBrush(Red, VisualBrush.FillStyles.SOLID); 
                    rsc.SetPens(pen, selPen, hlPen, conPen);
                    rsc.SetBrushes(brush, brush, selBrush, brush);
                    rsc.SetFont(new VisualFont("Courier New", 5.0, false, false, false));
                    Drawing.AddResource(rsc);
                    mDimensionRsc = rsc;
                }
                return mDimensionRsc;
            }
        }

        #endregion

        #region AnglePicker Ressources

        private VisualGraphicsResource mAnglePickerRsc;

        /// <summary>
        /// Read by the angle picker subobject; every pen is width 2, and the selected and highlight
        /// slots get their own red and dark gray brushes.
        /// </summary>
        public VisualGraphicsResource AnglePickerRsc
        {
            get
            {
                if (mAnglePickerRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(Black, 2, VisualPen.LineStyles.SOLID); //BaseLocationPen NC
                    VisualPen selPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hlPen = new VisualPen(DarkGray, 2, VisualPen.LineStyles.SOLID);
                    VisualPen conPen = new VisualPen(LightGray, 2, VisualPen.LineStyles.SOLID); //ConstraintPen NC
                    VisualBrush brush = new VisualBrush(Black, VisualBrush.FillStyles.SOLID);
                    VisualBrush selBrush = new VisualBrush(Red, VisualBrush.FillStyles.SOLID);
                    VisualBrush hlBrush = new VisualBrush(DarkGray, VisualBrush.FillStyles.SOLID);
                    rsc.SetPens(pen, selPen, hlPen, conPen);
                    // The first and fourth slots share the black brush, so constrained and normal
                    // fills look the same.
                    rsc.SetBrushes(brush, selBrush, hlBrush, brush);
                    Drawing.AddResource(rsc);
                    mAnglePickerRsc = rsc;
                }
                return mAnglePickerRsc;
            }
        }

        #endregion

        #region Infill Ressources

        private VisualGraphicsResource mInfillRsc;

        /// <summary>
        /// A semi-transparent Fade fill with dark gray outlines, and a width 2 red pen when
        /// selected.
        /// </summary>
        public VisualGraphicsResource InfillRsc
        {
            get
            {
                if (mInfillRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID);
                    VisualPen selPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID); //EditedPen NC
                    VisualPen hlPen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID);
                    VisualPen conPen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID);
                    VisualBrush brush = new VisualBrush(Fade, VisualBrush.FillStyles.SOLID);
                    rsc.SetPens(pen, selPen, hlPen, conPen);
                    rsc.SetBrush(brush);
                    Drawing.AddResource(rsc);
                    mInfillRsc = rsc;
                }
                return mInfillRsc;
            }
        }

        #endregion

        #region Infill Text Resources

        private VisualGraphicsResource mInfillTextRsc;

        /// <summary>
        /// Text resource with an 11 point Courier New font; its highlight and constraint brushes
        /// are white while the normal brush is black.
        /// </summary>
        public VisualGraphicsResource InfillTextRsc
        {
            get
            {
                if (mInfillTextRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID);
                    VisualPen selPen = new VisualPen(Red, 2, VisualPen.LineStyles.SOLID);
                    VisualPen hlPen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID);
                    VisualPen conPen = new VisualPen(DarkGray, 1, VisualPen.LineStyles.SOLID);
                    VisualBrush brush = new VisualBrush(Black, VisualBrush.FillStyles.SOLID);
                    VisualBrush selBrush = new VisualBrush(Red, VisualBrush.FillStyles.SOLID);
                    VisualBrush hlBrush = new VisualBrush(White, VisualBrush.FillStyles.SOLID);
                    VisualBrush conBrush = new VisualBrush(White, VisualBrush.FillStyles.SOLID);
                    var visualFont = new VisualFont("Courier New", 11.0, false, false, false);
                    rsc.SetPens(pen, selPen, hlPen, conPen);
                    rsc.SetBrushes(brush, selBrush, hlBrush, conBrush);
                    rsc.SetFont(visualFont);
                    Drawing.AddResource(rsc);
                    mInfillTextRsc = rsc;
                }
                return mInfillTextRsc;
            }
        }

        #endregion

        #region OutsideViewLabel Ressources

        private VisualGraphicsResource mOutsideViewLabelRsc;

        public VisualGraphicsResource OutsideViewLabelRsc
        {
            get
            {
                if (mOutsideViewLabelRsc == null)
                {
                    VisualGraphicsResource rsc = Drawing.Factory.GetGraphicsResource();
                    VisualPen pen = new VisualPen(RoyalBlue, 1, VisualPen.LineStyles.SOLID);
                    VisualBrush brush = new VisualBrush(RoyalBlue, VisualBrush.FillStyles.SOLID);
                    // Only a single pen and brush are set here rather than the four-state sets
                    // used above.
                    rsc.SetPen(pen);
                    rsc.SetBrush(brush);
                    rsc.SetFont(new VisualFont("Arial", 5.0, false, false, false));
                    Drawing.AddResource(rsc);
                    mOutsideViewLabelRsc = rsc;
                }
                return mOutsideViewLabelRsc;
            }
        }

        /// <summary>
        /// A fixed value returned on every read; no setting changes it.
        /// </summary>
        public double OutsideViewLabelTextScale
        {
            get
            { return 20; }
        }

        public Vect2 OutsideViewLabelPosition
        {
            // A new vector with fixed coordinates is built on every read, so callers may change it
            // without affecting others.
            get { return new Vect2(0, -520); }
        }

        #endregion

        #endregion

        #region NC Handle Parameter

        public override GraphicNCHandleParameters GraphicNCHandleParameters
        {
            // A new parameter object is built on each read, and only the first argument follows
            // the settings, so a change to NCHandleDistance is picked up on the next read.
            get { return new GraphicNCHandleParameters(Settings.NCHandleDistance, 140, 80, BoxPlacementType.INSIDE, BoxPlacementType.MARGIN, false); }
        }
        
        public override GraphicDimensionParameters GraphicOverallDimensionParameters
        {
            // The format "{0:0.}" prints a value rounded to a whole number with no decimals, so
            // 1234.6 shows as 1235.
            get { return new GraphicDimensionParameters(620, 100, 130, 15, 1.0, "{0:0.}", 10.0); }
        }
        
        public override GraphicDimensionParameters GraphicDetailedDimensionParameters
        {
            // Differs from the overall dimension parameters only in its first argument, 390
            // instead of 620.
            get { return new GraphicDimensionParameters(390, 100, 130, 15, 1.0, "{0:0.}", 10.0); }
        }

        public override GraphicBayHandleParameters GraphicBayHandleParameters
        {
            // Fixed bay handle sizes, built anew on each read.
            get { return new GraphicBayHandleParameters(280, 200, 100); }
        }

        public override VisualGraphicsResource ExternConnectionRsc
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        #endregion
    }
}
