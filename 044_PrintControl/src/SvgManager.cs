/*
 * Loads an SVG file and measures it by drawing it into scratch layers of
 * MainForm.Framework.Database2D, reading each layer's extent and clearing the layer again.
 * Geometry is scaled by 1/Multiplier, and symbols are scaled further by SymbolScaleFactor, which
 * is a percentage. The constructor loads the file, measures its raw extent, fixes each symbol's
 * anchor point, and then assigns Multiplier 30 and SymbolScaleFactor 100. Both setters fire
 * because the fields start at 0, which computes the symbol box and the translation. BoundingBox
 * combines these results, and DrawSvg places the scaled drawing into the Drawing layer.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

using SVGLib;
using SvgElement = SVGLib.SvgElement;

namespace PrintControl
{
    internal class SvgManager
    {
        #region Private Properties

        /// <summary>
        /// Coordinates are divided by this value, so 300 SVG units become 10 drawing units.
        /// </summary>
        private const double INITIAL_MULTIPLIER = 30;
        /// <summary>
        /// A percentage: 100 is applied as 1.0 through the factor 0.01.
        /// </summary>
        private const double INITIAL_SYMBOLSCALEFACTOR = 100;

        double mMultiplier;
        double mSymbolScaleFactor;
        SvgDoc mSvg;
        string mFileName;

        double mOriginalWidth;
        double mOriginalHeight;

        /// <summary>
        /// Minimum corner of the measured extent. DrawSvg passes it to the visitors, and
        /// DrawBBCenter shifts by its negated, scaled value.
        /// </summary>
        Vect2 mOriginalTranslation;
        AABB2 mOriginalBoundingBox;
        AABB2 mActualSymbolBoundingBox;

        #endregion

        #region Events

        public event EventHandler MultiplierChanged;
        public event EventHandler SymbolScaleFactorChanged;

        #endregion

        #region Public Properties

        public double Multiplier
        {
            get
            {
                return mMultiplier;
            }

            set
            {
                // Must be nonzero, because it is used as a divisor throughout. After the event
                // fires, the symbol box is rebuilt at the new scale, and the main form's action
                // becomes DrawingScale unless it is currently GridRowColumn.
                if (mMultiplier != value)
                {
                    mMultiplier = value;
                    OnMultiplierChanged(EventArgs.Empty);

                    SetActualSymbolBoundingBox();

                    if (PrinterSpooler.Mainform != null && PrinterSpooler.Mainform.ActionType != MainForm.ActionTypes.GridRowColumn)
                        PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.DrawingScale;
                }
            }
        }

        public double SymbolScaleFactor
        {
            get
            {
                return mSymbolScaleFactor;
            }

            set
            {
                // Symbol scaling changes both the symbol box and the overall measured size, so
                // both are recomputed before the main form is told.
                if (mSymbolScaleFactor != value)
                {
                    mSymbolScaleFactor = value;
                    OnSymbolScaleFactorChanged(EventArgs.Empty);

                    SetActualSymbolBoundingBox();

                    SetOriginalTranslation();

                    if (PrinterSpooler.Mainform != null)
                        PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.SymbolScaleFactor;
                }
            }
        }

        public SvgDoc Svg
        {
            get { return mSvg; }
        }

        public Vect2 OriginalTranslation
        {
            get { return mOriginalTranslation; }
        }

        /// <summary>
        /// bounding box`s width
        /// </summary>
        public double OriginalWidth
        {
            get { return mOriginalWidth; }
        }

        /// <summary>
        /// bounding box`s height
        /// </summary>
        public double OriginalHeight
        {
            get { return mOriginalHeight; }
        }
        /// <summary>
        /// drawing width
        /// </summary>
        public double SvgDrawingWidth
        {
            get
            {
                // Reads whatever is currently in the Drawing layer, so it reflects the last
                // DrawSvg call rather than the stored sizes.
                return MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Drawing)).Width;
            }
        }

        /// <summary>
        /// drawing height
        /// </summary>
        public double SvgDrawingHeight
        {
            get
            {
                return MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Drawing)).Height;
            }
        }

        /// <summary>
        /// final bounding box in meter
        /// </summary>
        public AABB2 BoundingBox
        {
            // Union of the plain extent scaled by 1/Multiplier and the symbol box, which is
            // already scaled by both factors. With an original box of (0,0)-(300,150) and
            // Multiplier 30, the first part is (0,0)-(10,5), widened by any symbol that reaches
            // past it.
            get
            {
                // Union der beiden AABBs bildet 
                return AABB2.Union(new List<AABB2>()
                                    {
                                        new AABB2(mOriginalBoundingBox.Min* (1.0/mMultiplier),   //Multiplier only, no ScaleFactor
                                                    mOriginalBoundingBox.Max* (1.0/mMultiplier)),
                                        mActualSymbolBoundingBox
                                    }
                                    );
            }
        }

        /// <summary>
        /// center of bounding box
        /// </summary>
        public Vect2 Center
        {
            get
            {
                // Half the width and height, measured from the box's origin. This equals the
                // midpoint only when the box's minimum is (0,0), unlike DrawBBCenter, which uses
                // (Min + Max) / 2.
                return new Vect2(BoundingBox.Width / 2, BoundingBox.Height / 2);
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Ctor of svgmanager
        /// </summary>
        /// <param name="pFileName">opened svg filepath</param>
        public SvgManager(string pFileName)
        {
            mSvg = new SvgDoc();
            this.mFileName = pFileName;
            // Measuring and symbol centering need the loaded document. Multiplier is assigned
            // first because SymbolScaleFactor's setter divides by it; the symbol box computed
            // meanwhile at scale factor 0 is replaced when SymbolScaleFactor is set.
            LoadSvg();
            SetOriginalSize();
            SetSymbolsCenters();
            this.Multiplier = INITIAL_MULTIPLIER;
            this.SymbolScaleFactor = INITIAL_SYMBOLSCALEFACTOR;
        }

        #endregion

        #region Evnt Fire Up Functions

        protected void OnMultiplierChanged(EventArgs e)
        {
            if (MultiplierChanged != null)
            {
                MultiplierChanged(this, e);
            }
        }

        protected void OnSymbolScaleFactorChanged(EventArgs e)
        {
            if (SymbolScaleFactorChanged != null)
            {
                SymbolScaleFactorChanged(this, e);
            }
        }

        #endregion

        #region Methods

        private void LoadSvg()
        {
            // A failed load only shows a message; the constructor carries on and measures whatever
            // the document holds.
            if (!mSvg.LoadFromFile(mFileName) || mSvg.GetSvgRoot() == null)
            {
                MessageBox.Show("The file is not a valid Svg!", "Information",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void SetOriginalSize()
        {
            // The Sizing layer is emptied before and after, so the extent covers only this pass,
            // drawn at scale 1 with no offset.
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Sizing));
            mSvg.VisitAllSvgElements(new ConvertVisitor(1.0, Layer2D.Sizing, new Vect2(0, 0)));
            mOriginalHeight = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Height;
            mOriginalWidth = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Width;
            mOriginalBoundingBox = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing));
            // These size and translation values are overwritten by SetOriginalTranslation once
            // SymbolScaleFactor is set; mOriginalBoundingBox keeps the extent from this pass.
            mOriginalTranslation = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Min;
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Sizing));
        }

        /// <summary>
        /// Sets the svg`s symbol center to their drawing position in the svg file.
        /// </summary>
        private void SetSymbolsCenters()
        {
            foreach (String symbol in mSvg.GetSvgSymbols())
            {
                // The layer is cleared for every symbol, so each extent holds that symbol alone.
                MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Symbol));
                mSvg.VisitSvgSymbols(new ConvertVisitor(1.0, Layer2D.Symbol, new Vect2(0, 0)), symbol);

                SvgElement root = mSvg.GetSvgElement(symbol);
                // Starts from the first child's text-anchor attribute; the first SvgText child
                // with a non-empty TextAnchor then overrides it. A text child with an empty anchor
                // still overwrites the value, and the loop continues.
                string anchorpoint = root.getChild() != null ? root.getChild().GetAttributeStringValue(SvgAttribute._SvgAttribute.attrSpecific_TextAnchor) : null;
                for (SvgElement child = root.getChild(); child != null; child = child.getNext())
                {
                    SvgText childtext = child as SvgText;
                    if (childtext != null)
                    {
                        anchorpoint = childtext.TextAnchor;
                        if (!String.IsNullOrEmpty(anchorpoint))
                            break;

                    }
                }
                AABB2 boundingbox = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Symbol));
                Vect2 p_BBZeroPoint = boundingbox.TopLeft;
                // "start", any other value, or null keeps the top-left corner; "middle" takes the
                // box centre and "end" the bottom-right corner. A null string reaches default in a
                // C# switch without throwing.
                switch (anchorpoint)
                {
                    case "start":
                        p_BBZeroPoint = boundingbox.TopLeft;
                        break;
                    case "middle":
                        p_BBZeroPoint = boundingbox.Center;
                        break;
                    case "end":
                        p_BBZeroPoint = boundingbox.BottomRight;
                        break;
                    default:
                        break;
                }
                MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Symbol));
                // The point is stored in the document under the symbol name, after the layer is
                // cleared so nothing of the measurement is left behind.
                mSvg.SetSvgSymbolBoundingBoxCenter(symbol, p_BBZeroPoint);
            }
        }

        /// <summary>
        /// Computes the actual size of the bounding box of the symbols. This is necessary, because the symbols'
        /// bounding boxes are considered as being the point the symbols are painted at. Therefore, scaling symbols
        /// did not work correctly.
        /// </summary>
        private void SetActualSymbolBoundingBox()
        {
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Symbol));
            // Paint only the symbols, with current scaling. All other translations were removed already.
            mSvg.VisitSvgSymbols(new ConvertSymbolVisitor(1.0 / Multiplier, Layer2D.Symbol, new Vect2(0, 0), SymbolScaleFactor * 0.01));
            // Only symbols are drawn, at 1/Multiplier and SymbolScaleFactor times 0.01, so this
            // box is already in final drawing units.
            mActualSymbolBoundingBox = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Symbol));
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Symbol));
        }

        private void SetOriginalTranslation()
        {
            // Clean up data
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Sizing));

            // Walk through Svg file using the SizingVisistor (visitor pattern)
            mSvg.VisitSvgElements(new ConvertVisitor(1.0, Layer2D.Sizing, new Vect2(0, 0)));
            // Symbols are included at the current scale factor but at scale 1, so the size and
            // translation take enlarged symbols into account in SVG units.
            mSvg.VisitSvgSymbols(new ConvertSymbolVisitor(1.0, Layer2D.Sizing, new Vect2(0, 0), SymbolScaleFactor * 0.01));

            // Copy the original size 
            mOriginalHeight = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Height;
            mOriginalWidth = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Width;
            mOriginalTranslation = MainForm.Framework.Database2D.GetExtent(MainForm.Framework.Get2DLayer(Layer2D.Sizing)).Min;
            // Clean up data
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.Sizing));


        }

        public void DrawSvg()
        {
            // The plain elements and the symbols go to the Drawing layer with the same scale and
            // translation; this method does not clear the layer first.
            mSvg.VisitSvgElements(new ConvertVisitor(1.0 / Multiplier, Layer2D.Drawing, OriginalTranslation));
            mSvg.VisitSvgSymbols(new ConvertSymbolVisitor(1.0 / Multiplier, Layer2D.Drawing, OriginalTranslation, SymbolScaleFactor * 0.01));


            // Debug: Bounding Box -Center anzeigen
            DrawBBCenter(new Vect2(0, 0));
        }

        public void DrawSvg(Vect2 pTrans)
        {
            // pTrans is passed on as an extra offset to both visitors and to the centre marker.
            mSvg.VisitSvgElements(new ConvertVisitor(1.0 / Multiplier, Layer2D.Drawing, OriginalTranslation, pTrans));
            mSvg.VisitSvgSymbols(new ConvertSymbolVisitor(1.0 / Multiplier, Layer2D.Drawing, OriginalTranslation, SymbolScaleFactor * 0.01, pTrans));

            DrawBBCenter(pTrans);
        }

        public void DrawBBCenter(Vect2 pTrans)
        {
            // The marker offset is the original translation scaled by -1/Multiplier, plus pTrans.
            // With (60,30), Multiplier 30 and pTrans (0,0), it is (-2,-1).
            Vect2 pOriginalTranslation = mOriginalTranslation;
            pOriginalTranslation.Scale(-1.0 / Multiplier);
            pOriginalTranslation.Add(pTrans);

            // Debug CenterMarker anzeigen.
            MainForm.Framework.Database2D.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.TestBBCenter));

            Vect2 Center = (this.BoundingBox.Min + this.BoundingBox.Max) / 2.0;
            double size = 0.02;

            PrintControl.DrawingElements.Line l_center1 = new DrawingElements.Line(
                MainForm.Framework.Get2DLayer(Layer2D.TestBBCenter),
                MainForm.Framework.Get2DLayerDrawingPriority(Layer2D.TestBBCenter),
                null,
                ResourceManager.MapLineResourceRed(MainForm.Framework.Database2D),
                MainForm.GDIControl.Device,
                MainForm.Framework.Database2D.Factory,
                new Vect2(Center.x - size, Center.y - size),
                new Vect2(Center.x + size, Center.y + size),
                Matrix3x3.CreateTranslation(pOriginalTranslation)
                );
            MainForm.Framework.Database2D.AddElement(l_center1);

            // The second diagonal, mirrored in Y, completes the cross.
            PrintControl.DrawingElements.Line l_center2 = new DrawingElements.Line(
                MainForm.Framework.Get2DLayer(Layer2D.TestBBCenter),
                MainForm.Framework.Get2DLayerDrawingPriority(Layer2D.TestBBCenter),
                null,
                ResourceManager.MapLineResourceRed(MainForm.Framework.Database2D),
                MainForm.GDIControl.Device,
                MainForm.Framework.Database2D.Factory,
                new Vect2(Center.x - size, Center.y + size),
                new Vect2(Center.x + size, Center.y - size),
                Matrix3x3.CreateTranslation(pOriginalTranslation)
                );
            MainForm.Framework.Database2D.AddElement(l_center2);
        }
        #endregion
    }
}
