/*
 * Groups drawing elements into one symbol that carries its own transform, an optional tag text and
 * a block name. The symbol owns its child collection. Drawing, snapping, picking and segmentation
 * push the symbol's transform, and for hot spots also its inverse on the pick stack, before
 * delegating to the children, then pop it afterwards, so children see their coordinates composed
 * with the symbol's. Owner drawing and selectability are pushed down to every child, and bounding
 * boxes are united from the children. Copies deep-copy the collection and re-parent the copied
 * children.
 */
namespace VisualDrawing.Elements
{
    using System;
    using System.Collections.Generic;
    using Welnevan.AppFwExt;
    using Welnevan.Math.Geometry;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing.Events;
    using VisualDrawing.Graphics;
    using System.Linq;
    using System.Text;
    using System.Xml;

    #region VisualSymbol

    public class VisualSymbol : VisualDrawingElement
    {
        #region Const

        private const string Name = "Symbol";

        #endregion

        #region Members

        /// <summary>
        /// Owned child elements; Set replaces this with a deep copy, so ElementAdded must be
        /// subscribed again on each new collection.
        /// </summary>
        protected VisualDrawingElementCollection mCollection;

        #endregion

        #region Properties

        public VisualDrawingElementCollection Collection => this.mCollection;

        /// <summary>
        /// Looks up a direct child by id only; elements inside nested symbols are found through
        /// ContainsElement.
        /// </summary>
        public VisualDrawingElement this[Guid index] => this.mCollection[index];

        public override bool IsPrimitive => false;

        public override VisualDrawingDatabase OwnerDrawing
        {
            get => base.OwnerDrawing;
            set
            {
                base.OwnerDrawing = value;

                // We also have to care about all the other elements added...
                foreach (VisualDrawingElement element in this.mCollection)
                {
                    element.OwnerDrawing = value;
                }

                // if symbol is drawn in a visual drawing create a tag resource
                if (value != null)
                {
                    // A tag resource is built only when the current one is missing or lacks a
                    // brush or a font, both of which DrawImpl needs to draw the tag text. The pen
                    // comes from the tag resource when there is one, otherwise from the element's
                    // resource, and the brush is solid in that pen's colour.
                    if (this.TagResource == null || !this.TagResource.HasBrush || !this.TagResource.HasFont)
                    {
                        VisualPen pen = this.TagResource?.VBasicPen ?? this.mResource.VBasicPen;
                        VisualBrush brush = new VisualBrush(pen.Color, VisualBrush.FillStyles.Solid);
                        VisualFont font = new VisualFont("Arial", 10, false, false, false);
                        this.TagResource = value.Factory.GetCachedVisualResource(pen, brush, font);
                    }
                }
            }
        }

        public override bool IsSelectable
        {
            get => base.IsSelectable;
            set
            {
                base.IsSelectable = value;
                // Applied to direct children; a child that is itself a symbol passes the value
                // further through this same setter.
                foreach (VisualDrawingElement element in this.mCollection)
                {
                    element.IsSelectable = value;
                }
            }
        }

        public VisualGraphicsResource TagResource { get; set; }

        public string Tag { get; set; }

        public string BlockName { get; set; }
        #endregion

        #region Constructor/Destructor

        protected VisualSymbol(Guid pId) : base(pId)
        {
        }

        protected internal VisualSymbol(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent,
                                        Matrix3x3 pTransform, VisualGraphicsResource pRsc)
            : this(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, Enumerable.Empty<VisualDrawingElement>())
        {
        }

        protected internal VisualSymbol(Guid pId, Guid pLayerId, Int32 pDrawingPriority, VisualDrawingElement pParent,
                                        Matrix3x3 pTransform, VisualGraphicsResource pRsc,
                                        IEnumerable<VisualDrawingElement> pElements) : base(pId, pLayerId,
            pDrawingPriority, pParent, pTransform, pRsc)
        {
            this.mCollection = new VisualDrawingElementCollection(IdProvider.Provider.NewGuid());
            // Subscribed before the elements are added, so each of them goes through
            // CheckChildAtAdd.
            this.mCollection.ElementAdded += this.ElementAdded;

            foreach (VisualDrawingElement element in pElements)
            {
                this.mCollection.AddElement(element);
            }

            // The element resource serves as the tag resource until OwnerDrawing replaces it with
            // one that has a brush and a font.
            this.TagResource = pRsc;
        }

        #endregion

        #region Eventhandling

        private void ElementAdded(VisualDrawingElement pElement)
        {
            this.CheckChildAtAdd(pElement);
        }

        #endregion

        #region Public interface

        public override void Set(VisualDrawingElement pElement)
        {
            base.Set(pElement);

            VisualSymbol symbol = (VisualSymbol)pElement;
            // The source's children are deep copied, so the two symbols share no child elements;
            // the copies are then re-parented to this symbol and the handler is attached to the
            // new collection.
            this.mCollection = (VisualDrawingElementCollection)symbol.mCollection.DeepCopy();
            this.mCollection.ElementAdded += this.ElementAdded;
            foreach (VisualDrawingElement element in this.mCollection)
            {
                element.Parent = this;
            }

            this.Tag = symbol.Tag;
            this.BlockName = symbol.BlockName;
            this.TagResource = symbol.TagResource;
        }

        public VisualSymbol Copy()
        {
            // Uses the bare id constructor, so no collection is built only to be replaced by the
            // deep copy that Set makes.
            VisualSymbol symbol = new VisualSymbol(IdProvider.Provider.NewGuid());
            symbol.Set(this);
            return symbol;
        }

        public override VisualDrawingElement Clone() => this.Copy();

        internal override void SwitchResources(Dictionary<VisualGraphicsResource, VisualGraphicsResource> pMap)
        {
            base.SwitchResources(pMap);

            foreach (VisualDrawingElement element in this.mCollection)
            {
                // Recurses into every child, so nested elements also pick up the mapped resources.
                element.SwitchResources(pMap);
            }
        }

        public override void DrawImpl(VisualDrawingDevice pDevice)
        {
            // The symbol's transform stays on the render stack while the children draw, so their
            // own pushes compose with it.
            Drawing.RenderStack.Push(ref this.mTransform);
            this.mCollection.Draw(pDevice);

            if (this.mHovering || this.mIsSelected)
            {
                if (!string.IsNullOrWhiteSpace(this.Tag))
                {
                    Matrix3x3 t01 = Drawing.RenderStack.Value * pDevice.TransformToDevice;
                    // Only the translation of the combined transform is kept, so the tag is drawn
                    // at the symbol's origin in device space without its rotation or scale; for
                    // example, a combined matrix with m31 = 100 and m32 = 50 puts the text at
                    // (100, 50).
                    Matrix3x3 r1 = Matrix3x3.CreateTranslation(t01.m31, t01.m32);
                    pDevice.SelectResource(this.TagResource, this.mIsSelected, this.mHovering, this.mIsGrouped, !this.mIsSelectable);
                    pDevice.DrawText(this.Tag, ref r1, 1.0);
                    pDevice.SelectPreviousResource();
                }
            }

            // Popped only after the tag as well, because the tag position is read from the stack
            // top.
            Drawing.RenderStack.Pop();
        }

        public override XmlNode RenderSvg(XmlDocument pDocument)
        {
            XmlElement result = pDocument.CreateElement("g");

            // Each child renders itself into the same document, and children that return null are
            // left out, so an empty symbol yields an empty g element.
            IEnumerable<XmlNode> childElements =
                this.mCollection.Select(element => element.RenderSvg(pDocument))
                    .Where(node => node != null);

            foreach (XmlNode childElement in childElements)
            {
                result.AppendChild(childElement);
            }

            return result;
        }

        public override void Move(Vect2 pDv, Hit pHit)
        {
            // The hit is only validated; the whole symbol moves by pDv whichever part was hit.
            Validator.Check(pHit, "pHit");

            // Hier wird die Verschiebung mit einer EINHEITLICHEN TRANSLATIONSMATRIX überlagert
            this.ExecuteTransform(Matrix3x3.CreateTranslation(pDv));

            // BoundingBox muss neu berechnet werden
            this.InvalidateBoundingBox();
        }

        #endregion

        #region Non public interface

        protected override SnapResult SnapImpl(Vect2 pPoint, Double pSnapRange, VisualDrawingDevice pDevice)
        {
            foreach (VisualDrawingElement element in this.mCollection)
            {
                // The point is brought into the symbol's local frame with the inverse transform,
                // the first child that snaps wins, and its location is mapped back with the
                // forward transform.
                SnapResult snapRes = element.Snap(this.InverseTransform.HomogeneTransform(pPoint), pSnapRange, pDevice);
                if (snapRes.Type == SnapType.Null)
                {
                    continue;
                }

                snapRes.Location = this.Transform.HomogeneTransform(snapRes.Location);

                return snapRes;
            }

            // No snap result has been found, so snap is null
            return SnapResult.Null;
        }

        protected override Boolean SnapImpl(Line2 pLine, Vect2 pTarget, Double pSnapRange, ref Vect2 pSnapPoint)
        {
            return false;
        }

        public override SnapResult SnapHotSpotsImpl(Vect2 pPoint, Double pSnapRange, VisualDrawingDevice pDevice)
        {
            // 1. Inversen Pick-Stack-Eintrag auf den Stack legen
            Drawing.PickStack.Push(ref this.mInvTransform);

            // 1. Transformationsmatrix auf den Renderstack legen
            Drawing.RenderStack.Push(ref this.mTransform);

            // 1. SnapHotSpotsImplCore liefert einen eventuell vorhandenen Snappunkt.
            SnapResult snap = this.SnapHotSpotsImplCore(pPoint, pSnapRange);

            // Children are asked only when the symbol itself offers no hot spot; they receive
            // pPoint unchanged, with both stacks already holding this symbol's matrices.
            if (snap.IsNull)
            {
                foreach (VisualDrawingElement element in this.mCollection)
                {

                    snap = element.SnapHotSpotsImpl(pPoint, pSnapRange, pDevice);
                    if (snap.IsNotNull)
                    {
                        break;
                    }
                }
            }

            // 3. VOR VERLASSEN der Methode: Letzten Pickstack-Eintrag entfernen
            Drawing.RenderStack.Pop();
            // Popped in the reverse order of the pushes, so both stacks stay balanced whether or
            // not a child snap was found.
            Drawing.PickStack.Pop();

            return snap;
        }

        protected override void SelectComponents(Boolean pVal) => this.mCollection.SelectAll(pVal);

        protected override void HoverComponents(Boolean pVal) => this.mCollection.HoverAll(pVal);

        protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
        {
            // The symbol adds itself to the trace after the child has, so each enclosing symbol
            // adds its entry as the hit is returned upward.
            Hit hit = this.mCollection.PickFirst(pPoint, pDevice);
            hit?.Trace.Push(this);

            return hit;
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom)
        {
            Drawing.RenderStack.Push(ref this.mTransform);
            foreach (VisualDrawingElement element in this.mCollection)
            {
                element.CollectSegmentation(vertices, pDeviceZoom);
            }
            Drawing.RenderStack.Pop();
        }

        protected internal override void CollectSegmentation(List<Vect2> vertices, Double pDeviceZoom, ref Matrix3x3 renderTransform)
        {
            // The caller's render transform is passed through unchanged to each child, while this
            // symbol's transform sits on the stack.
            Drawing.RenderStack.Push(ref this.mTransform);
            foreach (VisualDrawingElement element in this.mCollection)
            {
                element.CollectSegmentation(vertices, pDeviceZoom, ref renderTransform);
            }
            Drawing.RenderStack.Pop();
        }

        protected override Hit PickImpl(Rectangle pRect, Boolean pStrict, VisualDrawingDevice pDevice)
        {
            List<Hit> hits = this.mCollection.Pick(pRect, pStrict, pDevice);

            // Only the first rectangle hit is kept; a null or empty list means no hit.
            if (hits == null || hits.Count <= 0)
            {
                return null;
            }

            hits[0].Trace.Push(this);

            return hits[0];
        }

        protected internal override void InvalidateBoundingBox(Boolean pGoUp)
        {
            base.InvalidateBoundingBox(pGoUp);

            foreach (VisualDrawingElement element in this.mCollection)
            {
                // Children are invalidated with false, so only this element's own call follows the
                // caller's pGoUp choice.
                element.InvalidateBoundingBox(false);
            }
        }

        protected override void RecalculateBoundingBoxImpl()
        {
            // One box per child in collection order, all united into this symbol's box.
            AABB2[] boundingBoxes = new AABB2[this.mCollection.Count];
            for (Int32 i = 0; i < this.mCollection.Count; ++i)
            {
                boundingBoxes[i] = this.mCollection.GetElement(i).BoundingBox;
            }

            this.mBoundingBox = AABB2.Union(boundingBoxes);
        }

        public override void Accept(IVisualDrawingVisitor visitor)
        {
            visitor.Visit(this);
        }

        public Boolean ContainsElement(Guid elementId)
        {
            // Searches the direct children first, then recurses into child symbols, so an element
            // nested at any depth is found.
            return this.mCollection.Contains(elementId) || this.mCollection.OfType<VisualSymbol>().Any(symbol => symbol.ContainsElement(elementId));
        }

        public override String ToString()
        {
            // For example, Tag "P1" and BlockName "Pump" give "Symbol: P1 [Pump]"; blank parts are
            // left out.
            StringBuilder sb = new StringBuilder(Name);
            if (!string.IsNullOrWhiteSpace(this.Tag))
            {
                sb.AppendFormat(": {0}", this.Tag);
            }

            if (!string.IsNullOrWhiteSpace(this.BlockName))
            {
                sb.AppendFormat(" [{0}]", this.BlockName);
            }

            return sb.ToString();
        }

        #region DEBUG

        internal override void DebugUtilCheckParentLinks()
        {
            foreach (VisualDrawingElement element in this.mCollection)
            {
                if (element.Parent == null)
                {
                    throw new Exception("Parent reference is not set.");
                }

                if (element.Parent != this)
                {
                    throw new Exception("Parent reference is not correct.");
                }
            }
        }
        #endregion

        #endregion
    }

    #endregion
}
