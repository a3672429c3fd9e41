/*
 * Places a measured text string in a drawing. The device measures the text at the resource font
 * size times the size multiplier. The element's transform is rebuilt from a y flip, an alignment
 * offset derived from that measured width and height, a user transform that receives all outside
 * transforms, and a translation to the position. Changing the text or the multiplier therefore
 * measures again before rebuilding, while moving or transforming touches only the user transform.
 * Picking, bounding box and segmentation all work on the local rectangle from (0, 0) to (width,
 * height), mapped through the stacks.
 */
namespace VisualDrawing.Elements
{
    using System;
    using System.Collections.Generic;
    using Welnevan.AppFwExt;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing.Graphics;

    #region VisualText

    public abstract class VisualText : VisualDrawingElement
    {
        #region Enums

        /// <summary>
        /// Nine anchor points; the extra names below are aliases with the same values, so
        /// GetAlignTransform handles them through the nine base cases.
        /// </summary>
        public enum Align
        {
            TopLeft,
            TopCenter,
            TopRight,
            MiddleLeft,
            MiddleCenter,
            MiddleRight,
            BottomLeft,
            BottomCenter,
            BottomRight,

            // The names the grid manager uses.
            Center = MiddleCenter,
            MM = MiddleCenter,

            // The names the DXF import uses: top, middle and bottom (baseline) rows.
            TLEFT = TopLeft,
            TCENTER = TopCenter,
            TRIGHT = TopRight,
            MLEFT = MiddleLeft,
            MCENTER = MiddleCenter,
            MRIGHT = MiddleRight,
            BLEFT = BottomLeft,
            BCENTER = BottomCenter,
            BRIGHT = BottomRight,

            // The name the print preview (044) uses.
            middlecenter = MiddleCenter,

            // The names the RenviRen documentation texts use; an unspecified alignment is the
            // default one.
            ALI_CENTER = MiddleCenter,
            UNSPECIFIED = TopLeft
        }

        #endregion

        #region Const

        private const String Name = "Text";

        #endregion

        #region Members

        protected String mText;

        protected Vect2 mPosition;

        protected Double mSizeMultiplier;

        protected Align mAlign;

        // Wir brauchen ein VisualDrawingDevice beim Konstruieren
        protected VisualDrawingDevice mDevice;

        /// <summary>
        /// Measured width and height in local units, refreshed by UpdateSize; GetAlignTransform and
        /// the pick, bounds and outline code read them.
        /// </summary>
        protected Double mWidth;

        protected Double mHeight;

        /// <summary>
        /// Height divided by width, with its reciprocal cached next to it; UpdateSize recomputes
        /// both together.
        /// </summary>
        protected Double mAspectRatio;

        protected Double mReciprocAspectRatio;

        /// <summary>
        /// Accumulates every transform applied from outside, while alignment and position are kept
        /// apart and combined again in BuildTransform.
        /// </summary>
        protected Matrix3x3 mUserTransform;

        #endregion

        #region Properties

        public String Text
        {
            get => this.mText;
            set
            {
                Validator.Check(value, "Text property");
                this.mText = value;
                // Measured before the transform is rebuilt, because the alignment offset depends
                // on the new width and height.
                this.UpdateSize();
                this.BuildTransform();

                this.InvalidateBoundingBox();
            }
        }

        public Vect2 Position
        {
            get => this.mPosition;
            set
            {
                this.mPosition = value;
                // Only the position translation changes, so no new measurement is needed.
                this.BuildTransform();

                this.InvalidateBoundingBox();
            }
        }

        public Double SizeMultiplier
        {
            get => this.mSizeMultiplier;
            set
            {
                // Zero is refused because the size multiplier scales the font used for measuring.
                // The width and height are measured again and the transform is rebuilt.
                if (ApproximateComparer.Default.IsZero(value))
                {
                    throw new ArgumentException("SizeMultiplier can't be set to 0.");
                }

                this.mSizeMultiplier = value;
                this.UpdateSize();
                this.BuildTransform();

                this.InvalidateBoundingBox();
            }
        }

        public Double Width => this.mWidth;

        public Double Height => this.mHeight;

        public override Boolean IsPrimitive => true;

        #endregion

        #region Constructor

        protected VisualText(Guid pId) : base(pId)
        {
        }

        protected VisualText(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent,
                             Matrix3x3 pTransform, VisualGraphicsResource pRsc, String pText, Vect2 pPosition,
                             Double scale, Align pAlign, VisualDrawingDevice pDevice)
            : base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
        {
            Validator.Check(pText, "pText");
            VisualValidator.CheckPen(pRsc, "pRsc");
            VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualValidator.CheckFont(pRsc, "pRsc");
            // The constructor requires a strictly positive scale, while the SizeMultiplier setter
            // refuses only values near zero.
            if (scale <= 0)
            {
                throw new ArgumentException("scale parameter must be greater than 0.");
            }

            Validator.Check(pDevice, "pDevice");

            this.mText = (String)pText.Clone();
            this.mPosition = pPosition;
            this.mSizeMultiplier = scale;
            this.mAlign = pAlign;
            this.mDevice = pDevice;
            this.mUserTransform = pTransform;
            // UpdateSize must run before BuildTransform, and both need the fields set just above;
            // the caller's transform becomes the user part, and BuildTransform derives the full
            // Transform from it.
            this.UpdateSize();
            this.BuildTransform();
        }
        #endregion

        #region Private methods

        protected void UpdateSize()
        {
            // The font is copied so that scaling it leaves the resource's font unchanged; for
            // example, size 10 with multiplier 1.5 measures at 15.
            VisualFont font = this.mResource.VFont.Copy();
            font.Size *= this.mSizeMultiplier;

            Vect2 size = this.mDevice.MeasureText(this.mText, font);
            this.mWidth = size.x;
            this.mHeight = size.y;
            // With a measured width of zero, double arithmetic gives an infinite ratio, or NaN if
            // the height is zero too, and a reciprocal of zero or NaN.
            this.mAspectRatio = this.mHeight / this.mWidth;
            this.mReciprocAspectRatio = 1 / this.mAspectRatio;
        }

        protected void BuildTransform()
        {
            Matrix3x3 m = Matrix3x3.Identity;
            // Mirrors the y axis; the rest of the product then adds, in order, the alignment
            // offset, the user transform and the translation to Position.
            m.m22 = -1;

            //Add align and position for text
            this.Transform = m * this.GetAlignTransform() * this.mUserTransform * this.GetPositionTransform();
        }

        protected Matrix3x3 GetPositionTransform()
        {
            return Matrix3x3.CreateTranslation(this.mPosition);
        }

        protected Matrix3x3 GetAlignTransform()
        {
            Vect2 v;

            // Each offset moves the anchor point to the local origin: x runs from 0 to minus the
            // width and y from 0 to the height. For example, width 40 and height 10 with
            // MiddleCenter give (-20, 5).
            switch (this.mAlign)
            {
                case Align.TopLeft:
                    {
                        v = new Vect2(0, 0);
                        break;
                    }
                case Align.TopCenter:
                    {
                        v = new Vect2(-this.mWidth * 0.5, 0);
                        break;
                    }
                case Align.TopRight:
                    {
                        v = new Vect2(-this.mWidth, 0);
                        break;
                    }
                case Align.MiddleLeft:
                    {
                        v = new Vect2(0, this.mHeight * 0.5);
                        break;
                    }
                case Align.MiddleCenter:
                    {
                        v = new Vect2(-this.mWidth * 0.5, this.mHeight * 0.5);
                        break;
                    }
                case Align.MiddleRight:
                    {
                        v = new Vect2(-this.mWidth, this.mHeight * 0.5);
                        break;
                    }
                case Align.BottomLeft:
                    {
                        v = new Vect2(0, this.mHeight);
                        break;
                    }
                case Align.BottomCenter:
                    {
                        v = new Vect2(-this.mWidth * 0.5, this.mHeight);
                        break;
                    }
                case Align.BottomRight:
                    {
                        v = new Vect2(-this.mWidth, this.mHeight);
                        break;
                    }
                default:
                    {
                        // Values outside the nine defined anchors get no offset.
                        v = Vect2.Zero;
                        break;
                    }
            }

            return Matrix3x3.CreateTranslation(v);
        }
        #endregion

        #region Public Interface

        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);

            VisualText text = (VisualText)pElement;
            this.mText = (String)text.mText.Clone();
            this.mPosition = text.mPosition;
            this.mSizeMultiplier = text.mSizeMultiplier;
            this.mAlign = text.mAlign;
            // Width, height and ratios are copied rather than measured again, and the device
            // reference is shared with the source.
            this.mDevice = text.mDevice;
            this.mWidth = text.mWidth;
            this.mHeight = text.mHeight;
            this.mAspectRatio = text.mAspectRatio;
            this.mReciprocAspectRatio = text.mReciprocAspectRatio;
            this.mUserTransform = text.mUserTransform;
        }

        public override void ExecuteTransform(ref Matrix3x3 pTransform)
        {
            //Hier nicht die durch das VisualText-Objekt spezifische Transformation (Align und Position) auf den uebergebenen Matrix multiplizieren.
            // Sonst funktiniert der Pick-Test nicht mehr.
            this.mUserTransform *= pTransform;
            // The new matrix goes to the end of the user transform, whereas
            // ExecutePrimitiveTransform puts it in front; in both cases Position keeps its value.
            this.BuildTransform();

            // Invalidate BoundingBox
            this.InvalidateBoundingBox();
        }

        public override void ExecutePrimitiveTransform(ref Matrix3x3 pTransform)
        {
            this.mUserTransform = pTransform * this.mUserTransform;
            this.BuildTransform();

            // Invalidate BoundingBox
            this.InvalidateBoundingBox();
        }

        protected override void UpdateGeometry(GeometryChange pGeometryChange)
        {
            // No geometry change needs work here: GeometryChange.None returns early and every
            // other value falls through the switch.
            switch (pGeometryChange)
            {
                case GeometryChange.None:
                    {
                        return;
                    }
            }
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            // The element transform is pushed on top of whatever an enclosing symbol pushed, so
            // t01 maps local text coordinates straight to the device. The device also receives the
            // multiplier and a rectangle made of the position and the measured size.
            Validator.Check(pDevice, "pDevice");

            // ES GIBT EINEN RENDERSTACK WENN EINE TEXT VON EINEM SYMBOL-OBJEKT
            // ALS ELEMENT VERWENDET WIRD

            // Rendertransformationsmatrizen sammeln
            Drawing.RenderStack.Push(ref this.mTransform);

            // -Gesamte Transformationsmatrix aus dem RenderStack entnehmen
            Matrix3x3 t01 = Drawing.RenderStack.Value * pDevice.TransformToDevice;

            // -Setze Ressource, bestimmt im Wesentlichen aus der Klasse VisualGraphicsResource die Farbe
            pDevice.SelectResource(this.mResource, this.mIsSelected, this.mHovering, this.mIsGrouped, !this.mIsSelectable);

            // Zeichne Text (Das Device kümmert sich dann um die Textspezifische Darstellung)
            pDevice.DrawText(this.mText, ref t01, this.mSizeMultiplier, new Rectangle(this.mPosition.x, this.mPosition.y, this.mWidth, this.mHeight));

            // Restore Selected ResourceAttribute
            pDevice.SelectPreviousResource();

            // Neueste Pick/Rendertransformationsmatrix entfernen.
            Drawing.RenderStack.Pop();
        }
        #endregion

        #region Non Public Interface

        protected override SnapResult SnapImpl(Vect2 pPoint, Double pSnapRange, VisualDrawingDevice pDevice)
        {
            // Text has no snap points; both snap overloads report none.
            return SnapResult.Null;
        }

        protected override Boolean SnapImpl(Line2 pLine, Vect2 pTarget, Double pSnapRange, ref Vect2 pSnapPoint)
        {
            return false;
        }

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            // Matrixmethode, Renderstack CurrentValue == Transformationsmatrix
            // ACHTUNG: Dieser PickStack beeinflusst nicht die angezeigte Darstellung, Diese Matrix ist nur für
            // HitTest/Pick This Methode, daher -> Inverse Matrix
            Matrix3x3 invM = pDevice.TransformToWorld * Drawing.PickStack.Value;

            // Punkt in Lokale Koordinaten transformieren
            Vect2 pt = invM.HomogeneTransform(pPoint);

            // HitTest-Vorbereitung
            Double minDist = Vect2.GetLength(invM.AffineTransformWithoutTranslation(new Vect2(3, 0)));
            // minDist above is the length, in local units, of a 3 unit x step in the device; it is
            // 1.5 when invM halves lengths.
            Hit lastHit = null;

            // eigentlicher Hit-Test:
            if (pt.x > 0 && pt.x < this.mWidth && pt.y > 0 && pt.y < this.mHeight)
            {
                // Later tests overwrite earlier ones, so the top edge wins over the bottom, right
                // and left edges and the inside, in that order. Each edge test also needs the
                // other coordinate strictly inside the box, so points past a corner miss. Local y
                // = 0 counts as the bottom edge and y = height as the top edge.
                lastHit = new Hit(this, Hit.Types.Inside);
            }

            if (Math.Abs(pt.x) < minDist && pt.y > 0 && pt.y < this.mHeight)
            {
                lastHit = new Hit(this, Hit.Types.LeftEdge);
            }

            if (Math.Abs(pt.x - this.mWidth) < minDist && pt.y > 0 && pt.y < this.mHeight)
            {
                lastHit = new Hit(this, Hit.Types.RightEdge);
            }

            if (Math.Abs(pt.y) < minDist && pt.x > 0 && pt.x < this.mWidth)
            {
                lastHit = new Hit(this, Hit.Types.BottomEdge);
            }

            if (Math.Abs(pt.y - this.mHeight) < minDist && pt.x > 0 && pt.x < this.mWidth)
            {
                lastHit = new Hit(this, Hit.Types.TopEdge);
            }

            // Null when the point lies neither inside the box nor within minDist of an edge.
            return lastHit;
        }

        public override void Move(Vect2 pDv, Hit pHit)
        {
            Validator.Check(pHit, "pHit");
            // The translation goes to ExecuteTransform; Position itself is not changed here.
            this.ExecuteTransform(Matrix3x3.CreateTranslation(pDv));
        }

        /// <summary>
        /// The outline of the text box, counter-clockwise from its origin.
        /// </summary>
        protected internal override void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom)
        {
            // Corners are mapped by the stack top after this transform is pushed, so an enclosing
            // symbol's transform is included.
            Drawing.RenderStack.Push(ref this.mTransform);
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(0, 0)));
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(this.mWidth, 0)));
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(this.mWidth, this.mHeight)));
            vertices.Add(Drawing.RenderStack.Value.HomogeneTransform(new Vect2(0, this.mHeight)));
            Drawing.RenderStack.Pop();
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom, ref Matrix3x3 renderTransform)
        {
            // The given transform goes on the stack under this element's own transform, which the
            // other overload pushes next.
            Drawing.RenderStack.Push(ref renderTransform);
            this.CollectSegmentation(vertices, pDeviceZoom);
            Drawing.RenderStack.Pop();
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            Drawing.RenderStack.Push(ref this.mTransform);

            // All four corners are transformed before the minimum and maximum are taken, so the
            // box still encloses rotated or mirrored text.
            Vect2[] points = new Vect2[4];
            points[0] = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(0, 0));
            points[1] = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(0, this.mHeight));
            points[2] = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(this.mWidth, 0));
            points[3] = Drawing.RenderStack.Value.HomogeneTransform(new Vect2(this.mWidth, this.mHeight));

            this.mBoundingBox = new AABB2(Vect2.MinCoords(points), Vect2.MaxCoords(points));

            Drawing.RenderStack.Pop();
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override String ToString()
        {
            return Name;
        }

        #endregion
    }

    #endregion
}
