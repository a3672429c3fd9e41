/*
 * Builds a linear dimension as a composite symbol: a dimension line between two measured points,
 * optional ending marks, a numeric length label and reference lines. The first constructor derives
 * the two offset points by shifting the measured points sideways by a scalar distance. Both
 * constructors then hand over to Init, which creates each child through the factory, stores the
 * Ids of selected children in Guid fields and adds the children to the inherited collection. Init
 * shifts the line, endings and label by the vector from the start point to its offset point, so
 * they sit parallel to the measured segment.
 */
using System;
using VisualDrawing;
using System.Collections.Generic;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace VisualDrawing.Elements
{
    public class VisualCADDimension : VisualSymbol
    {
        #region members

        /// <summary>
        /// The measured points as passed in, before Init's left-to-right and near-vertical
        /// reordering; CreateEndingSymbolDin builds the DIN marks from these.
        /// </summary>
        protected Vect2 mStart;
        protected Vect2 mEnd;

        /// <summary>
        /// Translation from pStart to the start offset point; applied to the dimension line,
        /// arrows, DIN marks and text but not to the reference lines, which already run between the
        /// measured and offset points.
        /// </summary>
        private Vect2 mTransOffset;

        /// <summary>
        /// Child Ids stay Guid.Empty until Init creates the matching element; reference lines are
        /// created only when a measured point differs from its offset point.
        /// </summary>
        private Guid mReferenceLine1 = Guid.Empty;
        private Guid mReferenceLine2 = Guid.Empty;
        private Guid mLine = Guid.Empty;

        /// <summary>
        /// Set only in the OutwardArrow branch; DIN marks are added without recording their Ids, so
        /// both stay Empty for Din and None.
        /// </summary>
        private Guid mEndingArrow1 = Guid.Empty;
        private Guid mEndingArrow2 = Guid.Empty;

        private Guid mText = Guid.Empty;

        /// <summary>
        /// Styling values; Init assigns every one of them before any child is built, so no
        /// constructor argument changes them.
        /// </summary>
        private double mOffset;
        private double mTextSize;
        private double mArrowSize;
        private double mArrowAngle;

        /// <summary>
        /// Divisor that turns drawing length into the displayed number: with 0.001 a length of 2.5
        /// shows as 2500.
        /// </summary>
        private double mUnitInPixels;
        private string mUnit;
        private string mNumberFormat;

        #endregion

        #region construction and initialization

        public VisualCADDimension(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform,
            VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, Double pTextOffset, VisualDimension.EndingTypes pEndingType, VisualDrawingDevice pDevice, VisualDrawingFactory pFactory)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {

            // Worked example: start (0,0), end (10,0), pTextOffset 2 gives w = (1,0), wPointS =
            // (0,-2) and wPointE = (10,-2), so the dimension line lies 2 units to the right of the
            // start-to-end direction.
            Vect2 v = pEnd - pStart;
            // u and uE are second points on the perpendiculars through pStart and pEnd, used only
            // to define those lines for the projection below.
            Vect2 u = pStart + new Vect2(v.y, -1.0 * v.x);
            Vect2 uE = pEnd + new Vect2(v.y, -1.0 * v.x);
            Vect2 w = Vect2.Normalize(pEnd - pStart);
            Vect2 wPointS = pStart - new Vect2(-w.y * pTextOffset, w.x * pTextOffset);
            Vect2 wPointE = pEnd - new Vect2(-w.y * pTextOffset, w.x * pTextOffset);

            

            // Projecting onto the perpendicular through each measured point pins each offset point
            // to that perpendicular; in the example the results stay (0,-2) and (10,-2).
            Vect2 startTextOffset = PointPerpendicularProjection(wPointS, pStart, u);
            Vect2 endTextOffset = PointPerpendicularProjection(wPointE, pEnd, uE);

            
            Init(pRsc, pStart, pEnd, startTextOffset, endTextOffset, pEndingType, pDevice, pFactory);
        }

        /// <summary>
        /// Takes the offset points directly; only pStartTextOffset sets the shift of line, endings
        /// and text, while pEndTextOffset is used only for the second reference line.
        /// </summary>
        public VisualCADDimension(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform,
            VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, Vect2 pStartTextOffset, Vect2 pEndTextOffset, VisualDimension.EndingTypes pEndingType, VisualDrawingDevice pDevice, VisualDrawingFactory pFactory)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            Init(pRsc, pStart, pEnd, pStartTextOffset, pEndTextOffset, pEndingType, pDevice, pFactory);
        }

        /// <summary>
        /// Order matters: mStart and mEnd are assigned before CreateEndingSymbolDin reads them, and
        /// mTransOffset is computed before any child is shifted by it; mLayerId, mDrawingPriority
        /// and mCollection come from the base constructor, which has already run.
        /// </summary>
        private void Init(VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, Vect2 pStartTextOffset , Vect2 pEndTextOffset , VisualDimension.EndingTypes pEndingType, VisualDrawingDevice pDevice, VisualDrawingFactory pFactory)
        {
            mStart = pStart;
            mEnd = pEnd;

            mOffset = 0.0;
            mTextSize = 0.03;
            mArrowSize = 0.4;
            mArrowAngle = BaseMath.Deg2Rad(10);
            mUnitInPixels = 0.001;
            mUnit = string.Empty;
            mNumberFormat = "{0:0}";

            Vect2 localStart = pStart;
            Vect2 localEnd = pEnd;

            if (ApproximateComparer.Default.Equals(ref pStart, ref pEnd))
                localEnd = Vect2.Zero;

            // Computed from pStart before any swap; in the example above it is (0,-2).
            mTransOffset = pStartTextOffset - localStart;

            // Orders the local copies so the line direction u has no negative x component beyond
            // the comparer's tolerance; the text transform below is built from u and v.
            if (ApproximateComparer.Default.IsGreater(localStart.x, localEnd.x))
            {
                Vect2 t = localStart;
                localStart = localEnd;
                localEnd = t;
            }

            bool reverseForY = false;

            // Second reordering for near-vertical lines: when the direction angle lies from 3π/2
            // up to 3π/2 + π/20 (9 degrees) and the start lies above the end, the points are
            // swapped again.
            double ang = (localEnd - localStart).Angle;
            double deltaAng = ang - 3.0 * Math.PI / 2.0;
            double smallestAngle = 0.5 * Math.PI / 10.0;
            
            if (deltaAng > -0.00001 && deltaAng < smallestAngle && localStart.y > localEnd.y)
                reverseForY = true;

            if (reverseForY)
            {
                Vect2 t = localStart;
                localStart = localEnd;
                localEnd = t;
            }

            // dimension line
            VisualLine line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, localStart, localEnd);
            // Created at identity and then translated, so its vertices move by mTransOffset; the
            // Id is the only reference kept.
            mLine = line.Id;
            line.ExecuteTransform(Matrix3x3.CreateTranslation(this.mTransOffset));
            mCollection.AddElement(line);

            double len = Vect2.Distance(ref localStart, ref localEnd);

            // u is the unit direction of the reordered line and v its left normal; arrows, text
            // and DIN marks are laid out in this frame.
            Vect2 u = Vect2.Normalize(localEnd - localStart);
            Vect2 v = new Vect2(-u.y, u.x);

            // Half-width per unit length of an arrow head: tan(10°) ≈ 0.176, so a head 0.4 long is
            // about 0.14 wide in total.
            double arrowW = Math.Tan(mArrowAngle);

            if (pEndingType == VisualDimension.EndingTypes.OutwardArrow)
            {
                // The three edges are parented to the shape and handed over as its main contour
                // rather than added to mCollection; only the shape itself joins the collection.
                VisualShape arrow1 = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
                mEndingArrow1 = arrow1.Id;

                List<VisualCurve> arrowContour1 = new List<VisualCurve>();
                Vect2 va = localStart;
                // The tip sits at localStart and the base 0.4 towards localEnd, so the head points
                // outward at the start.
                Vect2 vb = localStart + mArrowSize * u + mArrowSize * arrowW * v;
                Vect2 vc = localStart + mArrowSize * u - mArrowSize * arrowW * v;

                line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, arrow1, Matrix3x3.Identity, pRsc, va, vb);
                arrowContour1.Add(line);
                line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, arrow1, Matrix3x3.Identity, pRsc, vb, vc);
                arrowContour1.Add(line);
                line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, arrow1, Matrix3x3.Identity, pRsc, vc, va);

                arrowContour1.Add(line);

                arrow1.SetMainContour(arrowContour1);

                // Dimensions up to 2 × 0.4 + 0.001 = 0.801 long leave no room for two heads
                // inside, so each head moves to the other end, base outside and tip pointing back
                // inward, and a stub of 0.4 × 4/3 ≈ 0.53 runs outward from the end it left.
                if (Vect2.GetLength(pEnd - pStart) <= 2.0 * mArrowSize + 0.001)
                {
                    arrow1.ExecuteTransform(Matrix3x3.CreateTranslation(localEnd - localStart));

                    line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.CreateTranslation(mTransOffset), pRsc, localStart, localStart - mArrowSize * 4.0 / 3.0 * u);
                    mCollection.AddElement(line);
                }

                arrow1.ExecuteTransform(Matrix3x3.CreateTranslation(this.mTransOffset));
                mCollection.AddElement(arrow1);

                VisualShape arrow2 = pFactory.GetVisualShape(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);
                mEndingArrow2 = arrow2.Id;
                List<VisualCurve> arrowContour2 = new List<VisualCurve>();
                va = localEnd;
                // Mirror of the first head: tip at localEnd, base 0.4 back towards localStart.
                vb = localEnd - mArrowSize * u + mArrowSize * arrowW * v;
                vc = localEnd - mArrowSize * u - mArrowSize * arrowW * v;

                line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, arrow2, Matrix3x3.Identity, pRsc, va, vb);
                arrowContour2.Add(line);
                line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, arrow2, Matrix3x3.Identity, pRsc, vb, vc);
                arrowContour2.Add(line);
                line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, arrow2, Matrix3x3.Identity, pRsc, vc, va);

                arrowContour2.Add(line);

                arrow2.SetMainContour(arrowContour2);


                if (Vect2.GetLength(pEnd - pStart) <= 2.0 * mArrowSize + 0.001)
                {
                    arrow2.ExecuteTransform(Matrix3x3.CreateTranslation(localStart - localEnd));

                    line = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.CreateTranslation(mTransOffset), pRsc, localEnd, localEnd + mArrowSize * 4.0 / 3.0 * u);
                    mCollection.AddElement(line);
                }

                arrow2.ExecuteTransform(Matrix3x3.CreateTranslation(this.mTransOffset));
                mCollection.AddElement(arrow2);

            }
            else if (pEndingType == VisualDimension.EndingTypes.Din)
            {

                // side is -1 when the reorderings reversed the direction relative to pStart to
                // pEnd, so the DIN marks, built from mStart and mEnd, get axes pointing from
                // mStart towards mEnd.
                double side = ((pEnd - pStart).x * u.x + (pEnd - pStart).y * u.y) < 0.0 ? -1.0 : 1.0;
                CreateEndingSymbolDin(pFactory, pRsc, arrowW, side * u, side * v);

            }
            else if (pEndingType == VisualDimension.EndingTypes.None)
            { // do nothing
            }

            // Example: a segment of length 2.5 gives 2.5 / 0.001 = 2500, formatted as "2500 " with
            // the empty unit after the space.
            string number = string.Format(mNumberFormat + " {1}", (pEnd - pStart).Length / mUnitInPixels, mUnit);

            // Label anchor at the middle of the reordered line, moved along v by mOffset, which is
            // 0 here.
            Vect2 textPos = localStart +  len * 0.5 * u + mOffset * v;

            // dim text
            VisualText text = pFactory.GetVisualText(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, number, textPos, mTextSize,
                VisualText.Align.BottomCenter, pDevice);
            
            mText = text.Id;

            // Applies a matrix built from the line axes u and v, then adds the offset to Position
            // directly rather than through a translation matrix.
            text.ExecuteTransform(new Matrix3x3(u, v));
            text.Position = text.Position + this.mTransOffset;
            mCollection.AddElement(text);


            // Reference lines join each measured point to its offset point in untranslated
            // coordinates; when the two coincide within tolerance no line is built and the Id
            // stays Empty.
            if (!pStart.ApproximateEquals(pStartTextOffset))
            {
                VisualLine reference1 = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, pStart, pStartTextOffset);
                mCollection.AddElement(reference1);
                mReferenceLine1 = reference1.Id;
            }

            if (!pEnd.ApproximateEquals(pEndTextOffset))
            {
                VisualLine reference2 = pFactory.GetVisualLine(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc, pEnd, pEndTextOffset);
                mCollection.AddElement(reference2);
                mReferenceLine2 = reference2.Id;
            }
        }

        /// <summary>
        /// Returns the foot of the perpendicular from pPoint onto the infinite line through pP1 and
        /// pP2, with d = (dx, dy) = pP2 - pP1, by solving dx·x + dy·y = pPoint·d and -dy·x + dx·y =
        /// pP1.y·dx - pP1.x·dy with Cramer's rule. Example: pPoint (3,5) onto (0,0)-(10,0) gives
        /// det 100 and (3,0).
        /// </summary>
        public static Vect2 PointPerpendicularProjection(Vect2 pPoint, Vect2 pP1, Vect2 pP2)
        {
            //Build line equations
            Vect2 a = new Vect2(pP2.x - pP1.x, pP1.y - pP2.y);
            Vect2 b = new Vect2(pP2.y - pP1.y, a.x);
            Vect2 c = new Vect2(pPoint.x * a.x + pPoint.y * b.x, pP1.y * a.x - pP1.x * b.x);
            double det = a.x * b.y - b.x * a.y;
            // det equals dx² + dy², so it is zero only when pP1 and pP2 coincide exactly; the
            // input point is then returned unchanged.
            if (det == 0)
                return pPoint;
            //Solve for x and y
            double x = (c.x * b.y - c.y * b.x) / det;
            double y = (c.y * a.x - c.x * a.y) / det;
            return new Vect2(x, y);
        }

        #endregion

        #region properties

        public Vect2 Start
        {
            get { return mStart; }
        }

        public Vect2 End
        {
            get { return mEnd; }
        }

        /// <summary>
        /// Set once Init has run for every ending type, since the dimension line is always created.
        /// </summary>
        public Guid DimensionLine
        {
            get { return mLine; }
        }

        public Guid StartReferenceLine
        {
            get { return mReferenceLine1; }
        }

        public Guid EndReferenceLine
        {
            get { return mReferenceLine2; }
        }

        public Guid StartArrow
        {
            get { return mEndingArrow1; }
        }

        public Guid EndArrow
        {
            get { return mEndingArrow2; }
        }

        public Guid Text
        {
            get { return mText; }
        }

        /// <summary>
        /// Null when there is no parent or the parent is not a VisualSymbol.
        /// </summary>
        public VisualSymbol ParentElement
        {
            get { return this.Parent as VisualSymbol; }
        }

        #endregion

        /// <summary>
        /// DIN-style endings: a cross stroke at each end normal to the line, a slanted stroke one
        /// third of the arrow size long, and a short stub pointing outward. Built from mStart and
        /// mEnd with directions oriented from mStart towards mEnd, then shifted by the text
        /// offset translation like the arrows.
        /// </summary>
        protected void CreateEndingSymbolDin(VisualDrawingFactory pFactory, VisualGraphicsResource pRsc, double tanAngle, Vect2 uWorld, Vect2 vWorld)
        {
            //line 1 +
            VisualSymbol symbol = pFactory.GetVisualSymbol(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);

            Vect2 va = mStart;
            Vect2 vb = mStart + mArrowSize * tanAngle * vWorld;
            Vect2 vc = mStart - mArrowSize * tanAngle * vWorld;

            // With the default size 0.4, dim ≈ 0.133; the cross stroke reaches 0.4 × tanAngle to
            // each side along vWorld.
            double dim = mArrowSize / 3.0;
            Vect2 vd = mStart + dim * uWorld + dim * tanAngle * vWorld;
            Vect2 ve = mStart - dim * uWorld - dim * tanAngle * vWorld;
            // The stub runs backwards along uWorld here and forwards at the end point; vf is the
            // only point whose sign differs between the two blocks.
            Vect2 vf = mStart - dim * uWorld;

            VisualLine lines = pFactory.GetVisualLine(mLayerId, mDrawingPriority, symbol, Matrix3x3.Identity, pRsc, vb, vc);
            symbol.Collection.AddElement(lines);

            lines = pFactory.GetVisualLine(mLayerId, mDrawingPriority, symbol, Matrix3x3.Identity, pRsc, vd, ve);
            symbol.Collection.AddElement(lines);

            lines = pFactory.GetVisualLine(mLayerId, mDrawingPriority, symbol, Matrix3x3.Identity, pRsc, va, vf);
            symbol.Collection.AddElement(lines);

            // Each mark is a nested symbol holding its own lines; only the symbol, after the
            // shift, is added to this dimension's collection.
            symbol.ExecuteTransform(Matrix3x3.CreateTranslation(this.mTransOffset));
            mCollection.AddElement(symbol);
            
            //line 2 -
            symbol = pFactory.GetVisualSymbol(mLayerId, mDrawingPriority, this, Matrix3x3.Identity, pRsc);

            va = mEnd;
            vb = mEnd + mArrowSize * tanAngle * vWorld;
            vc = mEnd - mArrowSize * tanAngle * vWorld;

            dim = mArrowSize / 3.0;
             vd = mEnd + dim * uWorld + dim * tanAngle * vWorld;
            ve = mEnd - dim * uWorld - dim * tanAngle * vWorld;
            vf = mEnd + dim * uWorld;

            lines = pFactory.GetVisualLine(mLayerId, mDrawingPriority, symbol, Matrix3x3.Identity, pRsc, vb, vc);
            symbol.Collection.AddElement(lines);

            lines = pFactory.GetVisualLine(mLayerId, mDrawingPriority, symbol, Matrix3x3.Identity, pRsc, vd, ve);
            symbol.Collection.AddElement(lines);

            lines = pFactory.GetVisualLine(mLayerId, mDrawingPriority, symbol, Matrix3x3.Identity, pRsc, va, vf);
            symbol.Collection.AddElement(lines);

            symbol.ExecuteTransform(Matrix3x3.CreateTranslation(this.mTransOffset));
            mCollection.AddElement(symbol);
            
        }

        /// <summary>
        /// Passes this with its static type, so overload resolution picks the visitor's overload
        /// for this class if one exists, otherwise one for a base type.
        /// </summary>
        public override void Accept(IVisualDrawingVisitor visitor)
        {
	        visitor.Visit(this);
        }
    }
}
