using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using static VisualDrawing.VisualUtilities;

namespace VisualDrawing
{
    /// <summary>
    /// Basic Drawing Factory. 
    /// </summary>
    public abstract class VisualDrawingFactory
    {
        /// <summary>
        /// Private field of <see cref="Drawing"/> 
        /// </summary>
        protected VisualDrawingDatabase mDrawing;
        /// <summary>
        /// The resource comparer.
        /// </summary>
        protected ComplexVisualGraphicsResourceComparer mResourceComparer = new ComplexVisualGraphicsResourceComparer();
        /// <summary>
        /// The resource cache.
        /// </summary>
        protected HashSet<VisualGraphicsResource> mVisualResourceCache;
        /// <summary>
        /// The <see cref="VisualDrawingDatabase"/> using this instance.
        /// </summary>
        internal VisualDrawingDatabase Drawing
        {
            get
            {
                return mDrawing;
            }
            set
            {
                // Elements created after this point get the new value as OwnerDrawing. Elements
                // created before it keep the old one.
                mDrawing = value;
            }
        }

        /// <summary>
        /// The cache starts empty and lives for the factory's lifetime. No entry is ever removed
        /// here.
        /// </summary>
        protected VisualDrawingFactory()
        {
            // The cache is built with the same comparer used for lookups, so Add removes
            // duplicates by the comparer's rules rather than by reference.
            mVisualResourceCache = new HashSet<VisualGraphicsResource>(mResourceComparer);
        }
        public VisualGraphicsResource GetCachedVisualResource(VisualPen p, VisualBrush b = null, VisualFont f = null)
        {
            // With b and f left null, the hash covers the pen alone plus whatever the comparer
            // uses for null.
            var hash = mResourceComparer.GetHashCode(p, b, f);
            // Only the basic pen, basic brush and font of each cached entry are hashed, so a match
            // must also equal the requested resource, whose state pens and brushes are copies of p
            // and b. The scan is linear over the whole cache.
            var rsc = mVisualResourceCache.FirstOrDefault(resource => mResourceComparer.GetHashCode(resource.VBasicPen, resource.VBasicBrush, resource.VFont) == hash
                && mResourceComparer.Equals(resource, p, p, p, p, b, b, b, b, f));
            if (rsc != null)
                return rsc;
            rsc = GetGraphicsResource();
            rsc.SetPen(p);
            // A null brush or font is not passed on, so the new resource keeps whatever
            // GetGraphicsResource gave it for that slot.
            if (b != null) rsc.SetBrush(b);
            if (f != null) rsc.SetFont(f);
            // The set uses mResourceComparer, so if an entry the comparer treats as equal is
            // already stored, Add does nothing. The new resource is still returned to the caller
            // but is not cached.
            mVisualResourceCache.Add(rsc);
            return rsc;
        }

        public VisualGraphicsResource GetCachedVisualResource(VisualPen pBasic, VisualPen pSelected, VisualPen pHover, VisualPen pGrouped, VisualFont font)
        {
            var hash = mResourceComparer.GetHashCode(pBasic, pSelected, pHover, pGrouped, font);
            // Only the four pens and the font are hashed, not the brushes, so a match must also
            // equal the requested resource, which has no brushes.
            var rsc = mVisualResourceCache.FirstOrDefault(resource => mResourceComparer.GetHashCode(resource.VBasicPen, resource.VSelectedPen, resource.VHoveringPen, resource.VGroupedPen, resource.VFont) == hash
                && mResourceComparer.Equals(resource, pBasic, pSelected, pHover, pGrouped, null, null, null, null, font));
            if (rsc != null)
                return rsc;
            rsc = GetGraphicsResource();
            rsc.SetPens(pBasic, pSelected, pHover, pGrouped);
            // The font is set even when it is null, unlike the other overloads, which skip null.
            rsc.SetFont(font);
            mVisualResourceCache.Add(rsc);
            return rsc;
        }

        public VisualGraphicsResource GetCachedVisualResource(VisualPen pBasic, VisualPen pSelected, VisualPen pHover, VisualPen pGrouped, VisualBrush b = null, VisualBrush bSel = null, VisualBrush bHov = null, VisualBrush bGro = null, VisualFont font = null)
        {
            var hash = mResourceComparer.GetHashCode(pBasic, pSelected, pHover, pGrouped, b, bSel, bHov, bGro, font);
            // This overload hashes the whole resource through the comparer's single-resource
            // overload; a match must also equal the requested parts.
            var rsc = mVisualResourceCache.FirstOrDefault(resource => mResourceComparer.GetHashCode(resource) == hash
                && mResourceComparer.Equals(resource, pBasic, pSelected, pHover, pGrouped, b, bSel, bHov, bGro, font));
            if (rsc != null)
                return rsc;
            rsc = GetGraphicsResource();
            rsc.SetPens(pBasic, pSelected, pHover, pGrouped);
            // All four brushes are set only when the basic brush b is given. With b null, any
            // bSel, bHov or bGro passed in are ignored.
            if (b != null) rsc.SetBrushes(b, bSel, bHov, bGro);
            if (font != null) rsc.SetFont(font);
            mVisualResourceCache.Add(rsc);
            return rsc;
        }

        /// <summary>
        /// Provides a graphics resource.
        /// </summary>
        /// <param name="pId">ID</param>
        /// <returns></returns>
        public abstract VisualGraphicsResource GetGraphicsResource(Guid pId);
        /// <summary>
        /// Provides a graphics resource.
        /// </summary>
        /// <returns></returns>
        public abstract VisualGraphicsResource GetGraphicsResource();

        #region VisualElements
        /// <summary>
        /// Creates a new line visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Drawing priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start vertex.
        /// </param><param name="pTarget">End vertex.</param>
        /// <returns>A new line visual element with new id.</returns>
        public VisualLine GetVisualLine(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pTarget)
        {
            // Every overload without an id draws a fresh one from IdProvider.Provider and
            // delegates to the abstract overload, so subclasses only implement the id-taking form.
            return this.GetVisualLine(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pTarget);
        }

        /// <summary>
        /// Creates a new line visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start vertex.
        /// </param><param name="pTarget">End vertex.</param>
        /// <returns>A new line visual element.</returns>
        public abstract VisualLine GetVisualLine(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pTarget); 

        /// <summary>
        /// Creates a new elliptical arc visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Drawing priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center position</param>
        /// <param name="pXRadius">radius in X direction (before transformation)</param>
        /// <param name="pYRadius">radius in Y direction (before transformation)</param>
        /// <param name="pStartAngle">Start angle given as a fraction where 0 is and 0 radians and 1 is 2PI radians</param>
        /// <param name="pSweepAngle">Angle of the sweep given as a fraction where 0 is and 0 radians and 1 is 2PI radians</param>
        /// <returns>A new elliptical arc visual element with new id.</returns>
        public VisualEllipticalArc GetVisualEllipticalArc(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pXRadius, double pYRadius, double pStartAngle, double pSweepAngle)
        {
            return this.GetVisualEllipticalArc(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pXRadius, pYRadius, pStartAngle, pSweepAngle);
        }

        /// <summary>
        /// Creates a new elliptical arc visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Drawing priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center position</param>
        /// <param name="pXRadius">radius in X direction (before transformation)</param>
        /// <param name="pYRadius">radius in Y direction (before transformation)</param>
        /// <param name="pStartAngle">Start angle given as a fraction where 0 is and 0 radians and 1 is 2PI radians</param>
        /// <param name="pSweepAngle">Angle of the sweep given as a fraction where 0 is and 0 radians and 1 is 2PI radians</param>
        /// <returns>A new elliptical arc visual element with the specified id.</returns>
        public abstract VisualEllipticalArc GetVisualEllipticalArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pXRadius, double pYRadius, double pStartAngle, double pSweepAngle);

        /// <summary>
        /// Creates a new simple arc visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pEndVertex">End vertex.
        /// </param><param name="pCenter">The center.
        /// </param><param name="pPositiveSweep">Draw rotating counter clock wise, otherwise clock wise.</param>
        /// <returns>A new simple arc visual element.</returns>
        public VisualSimpleArc GetVisualSimpleArc(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pEndVertex, Vect2 pCenter, bool pPositiveSweep)
        {
            return this.GetVisualSimpleArc(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pEndVertex, pCenter, pPositiveSweep);
        }

        /// <summary>
        /// Creates a new simple arc visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id </param>
        /// <param name="pDrawingPriority">Drawing priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pMiddleVertex">Vertex on the arc.
        /// </param><param name="pEndVertex">End vertex.</param>
        /// <returns>A new simple arc visual element.</returns>
        public VisualSimpleArc GetVisualSimpleArc(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddleVertex, Vect2 pEndVertex)
        {
            return this.GetVisualSimpleArc(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pMiddleVertex, pEndVertex);
        }

        /// <summary>
        /// Creates a new simple arc visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pEndVertex">End vertex.
        /// </param><param name="pCenter">The center.
        /// </param><param name="pPositiveSweep">Draw rotating counter clock wise, otherwise clock wise.</param>
        /// <returns>A new simple arc visual element.</returns>
        public abstract VisualSimpleArc GetVisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pEndVertex, Vect2 pCenter, bool pPositiveSweep);

        /// <summary>
        /// Creates a new simple arc visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Layer to set.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pMiddleVertex">Vertex on the arc.
        /// </param><param name="pEndVertex">End vertex.</param>
        /// <returns>A new simple arc visual element.</returns>
        public abstract VisualSimpleArc GetVisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddleVertex, Vect2 pEndVertex);
        /// <summary>
        /// Creates a new simple arc visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pEndVertex">End vertex.
        /// </param><param name="pDrag">Dragging the intermediate point (from 0 to 1 optionally to +-infinity).</param>
        /// <returns>A new simple arc visual element.</returns>
        public VisualSimpleArc GetVisualSimpleArc(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pEndVertex, double pDrag)
        {
            return this.GetVisualSimpleArc(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pEndVertex, pDrag);
        }

        /// <summary>
        /// Returns a new <see cref="VisualSimpleArc"></see> instance.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer ID to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pEndVertex">End vertex.
        /// </param><param name="pDrag">Dragging the intermediate point (from 0 to 1 optionally to +-infinity).</param>
        /// <returns></returns>
        public abstract VisualSimpleArc GetVisualSimpleArc(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pEndVertex, double pDrag);

        /// <summary>
        /// Creates a new text visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pText">Text to draw.
        /// </param><param name="pPosition">Position of the text.
        /// </param><param name="scale">Uniform scale.
        /// </param><param name="pDevice"></param>
        /// <returns>A new text visual element with new id.</returns>
        public VisualText GetVisualText(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, String pText, Vect2 pPosition, double scale, VisualDrawingDevice pDevice)
        {
            // Text created without an alignment defaults to TopLeft.
            return this.GetVisualText(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pText, pPosition, scale, VisualText.Align.TopLeft, pDevice);
        }

        /// <summary>
        /// Creates a new text visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pText">Text to draw.
        /// </param><param name="pPosition">Position of the text.
        /// </param><param name="scale">Uniform scale.
        /// </param><param name="pDevice"></param>
        /// <returns>A new text visual element with new id.</returns>
        public VisualText GetVisualText(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, String pText, Vect2 pPosition, double scale, VisualText.Align pAlign, VisualDrawingDevice pDevice)
        {
            return this.GetVisualText(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pText, pPosition, scale, pAlign, pDevice);
        }

        /// <summary>
        /// Creates a new text visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pText">Text to draw.
        /// </param><param name="pPosition">Position of the text.
        /// </param><param name="scale">Uniform scale.
        /// </param><param name="pDevice"></param>
        /// <returns>A new text visual element.</returns>
        public abstract VisualText GetVisualText(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, String pText, Vect2 pPosition, double scale, VisualText.Align pAlign, VisualDrawingDevice pDevice);

        /// <summary>
        /// Creates a new picture visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pPosition">Position of the layout corner.</param>
        /// <returns>A new picture visual element with new id.</returns>
        public VisualPicture GetVisualPicture(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pPosition)
        {
            // The picture size scale defaults to 1 and the alignment to LeftTop.
            return this.GetVisualPicture(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pPosition, 1, VisualPicture.Align.LeftTop);
        }

        /// <summary>
        /// Creates a new picture visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pRsc">Visual resource to use.
        /// </param><param name="pPosition">The layout position of the picture.
        /// </param><param name="pAlign">Alignment.</param>
        /// <returns>A new picture visual element with new id.</returns>
        public VisualPicture GetVisualPicture(Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pPosition, VisualPicture.Align pAlign)
        {
            // Pictures created without a parent get a null parent and the identity transform.
            return this.GetVisualPicture(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, null, Matrix3x3.Identity, pRsc, pPosition, 1, pAlign);
        }

        /// <summary>
        /// Creates a new picture visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pPosition">Position of the layout corner.</param>
        /// <returns>A new picture visual element.</returns>
        public abstract VisualPicture GetVisualPicture(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pPosition, double pSizeScale, VisualPicture.Align pAlign);


        /// <summary>
        /// Creates a new picture visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pRsc">Visual resource to use.
        /// </param><param name="pPosition">Position of the layout corner.</param>
        /// <returns>A new picture visual element with new id.</returns>
        public VisualPicture GetVisualPicture(Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pPosition, double pSizeScale, VisualPicture.Align pAlign)
        {
            return this.GetVisualPicture(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, null, Matrix3x3.Identity, pRsc, pPosition, pSizeScale, pAlign);
        }

        /// <summary>
        /// Creates a scaled picture placed by its left top corner.
        /// </summary>
        public VisualPicture GetVisualPicture(Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pPosition, double pSizeScale)
        {
            return this.GetVisualPicture(pLayerId, pDrawingPriority, pRsc, pPosition, pSizeScale, VisualPicture.Align.LeftTop);
        }
        /// <summary>
        /// Creates a new shape visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.</param>
        /// <returns>A new shape visual element.</returns>
        public VisualShape GetVisualShape(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc)
        {
            return this.GetVisualShape(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc);
        }

        /// <summary>
        /// Creates a new shape visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.</param>
        /// <returns>A new shape visual element.</returns>
        public abstract VisualShape GetVisualShape(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc);


        /// <summary>
        /// Creates a new circle visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center position.
        /// </param><param name="pRadius">Radius of the circle.</param>
        /// <returns>A new circle visual element with new id.</returns>
        public VisualCircle GetVisualCircle(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter = default(Vect2), double pRadius = 1)
        {
            return this.GetVisualCircle(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadius);

        }

        /// <summary>
        /// Creates a new circle visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pMiddelVertex">Mid vertex.
        /// </param><param name="pEndVertex">End vertex.</param>
        /// <returns>A new circle visual element with new id.</returns>
        public VisualCircle GetVisualCircle(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddelVertex, Vect2 pEndVertex)
        {
            return this.GetVisualCircle(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStartVertex, pMiddelVertex, pEndVertex);
        }

        /// <summary>
        /// Creates a new circle visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center position.
        /// </param><param name="pRadius">Radius of the circle.</param>
        /// <returns>A new circle visual element.</returns>
        public abstract VisualCircle GetVisualCircle(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter = default(Vect2), double pRadius = 1);

        /// <summary>
        /// Creates a new circle visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStartVertex">Start vertex.
        /// </param><param name="pMiddelVertex">Mid vertex.
        /// </param><param name="pEndVertex">End vertex.</param>
        /// <returns>A new circle visual element.</returns>
        public abstract VisualCircle GetVisualCircle(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStartVertex, Vect2 pMiddelVertex, Vect2 pEndVertex);
         
        /// <summary>
        /// Creates a new ellipse visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center position.
        /// </param><param name="pRadiusX">Radius in X direction.
        /// </param><param name="pRadiusY">Radius in Y direction.</param>
        /// <returns>A new ellipse visual element.</returns>
        public abstract VisualEllipse GetVisualEllipse(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter = default(Vect2), double pRadiusX = 1, double pRadiusY = 1);

        /// <summary>
        /// Creates a new ellipse visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Drawing priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center position.
        /// </param><param name="pRadiusX">Radius in X direction.
        /// </param><param name="pRadiusY">Radius in Y direction.</param>
        /// <returns>A new ellipse visual element with new id.</returns>
        public VisualEllipse GetVisualEllipse(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter = default(Vect2), double pRadiusX = 1, double pRadiusY = 1)
        {
            return this.GetVisualEllipse(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadiusX, pRadiusY);
        }
        
        /// <summary>
        /// Creates a new configurable polycurve visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.</param>
        /// <returns>A new polycurve visual element.</returns>
        public abstract VisualPolyCurve GetVisualPolyCurve(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc);

        /// <summary>
        /// Creates a new configurable polycurve visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.</param>
        /// <returns>A new polycurve visual element with new id.</returns>
        public VisualPolyCurve GetVisualPolyCurve(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc)
        {
            return GetVisualPolyCurve(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc);
        }


        /// <summary>
        /// Creates a new symbol visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.</param>
        /// <param name="pRsc">Visual resource to use.
        /// </param><param name="pElements">Optinal children.</param>
        /// <returns>A new symbol visual element with new id.</returns>
        public VisualSymbol GetVisualSymbol(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, IEnumerable<VisualDrawingElement> pElements)
        {
            // Symbols are constructed here rather than by a subclass. OwnerDrawing takes mDrawing
            // as it is at call time, which is null if Drawing was never set.
            return new VisualSymbol(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pElements) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new symbol visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pElements">Optinal children.</param>
        /// <returns>A new symbol visual element.</returns>
        public VisualSymbol GetVisualSymbol(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, IEnumerable<VisualDrawingElement> pElements)
        {
            return new VisualSymbol(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pElements) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new symbol visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Layer to set.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.</param>
        /// <returns>A new symbol visual element.</returns>
        public VisualSymbol GetVisualSymbol(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc)
        {
            return new VisualSymbol(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new symbol visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.</param>
        /// <returns>A new symbol visual element.</returns>
        public VisualSymbol GetVisualSymbol(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc)
        {
            return new VisualSymbol(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new symbol visual element.
        /// </summary>
        /// <param name="pId">Element id.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pRsc">Visual resource to use.</param>
        /// <returns>A new symbol visual element.</returns>
        /// <summary>
        /// Creates a new symbol with no parent or transform, and a resource of its own with a
        /// black pen (its elements draw with their own resources).
        /// </summary>
        public VisualSymbol GetVisualSymbol(Guid pLayerId, int pDrawingPriority)
        {
            VisualGraphicsResource rsc = this.GetGraphicsResource();
            rsc.SetPen(new VisualPen(new Vect4(0, 0, 0, 1)));
            return this.GetVisualSymbol(pLayerId, pDrawingPriority, null, Matrix3x3.Identity, rsc);
        }

        public VisualSymbol GetVisualSymbol(Guid pId, Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc)
        {
            // A null parent and the identity transform are used here, as in the picture overloads
            // without a parent.
            return new VisualSymbol(pId, pLayerId, pDrawingPriority, null, Matrix3x3.Identity, pRsc) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOptionalTarget">Point wehere the dimension text will be located (switch to 0 for text wtich tracks the selected points).
        /// </param><param name="pEndingType">Type of the stroke at the end of the dimension.
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param><param name="pUnitInPixels">The size of a <see cref="DefaultUnit"/> in physical pixels.</param>
        /// <returns>A new dimension visual element.</returns>
        public VisualDimension GetVisualDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, Vect2 pOptionalTarget, VisualDimension.EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, string pNumberFormat, VisualDrawingDevice pDevice, bool pIsMetric = true)
        {
            // The factory passes itself to the dimension element along with the owner drawing.
            return new VisualDimension(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, pOptionalTarget, pEndingType, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, pNumberFormat, pDevice, this, pIsMetric) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param><param name="pUnitInPixels">The size of a <see cref="DefaultUnit"/> in physical pixels.</param>
        /// <returns>A new dimension visual element with new id.</returns>
        public VisualDimension GetVisualDimension(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, VisualDimension.EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, string pNumberFormat, VisualDrawingDevice pDevice, bool pIsMetric = true)
        {
            // Vect2.Zero as the optional target selects the text position that tracks the measured
            // points, per the parameter notes.
            return new VisualDimension(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, pEndingType, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, pNumberFormat, pDevice, this, pIsMetric) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new dimension visual element with new id.</returns>
        public VisualDimension GetVisualDimension(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, VisualDimension.EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, VisualDrawingDevice pDevice, bool pIsMetric = true)
        {
            // The default number format "{0:0.##}" keeps at most two decimals and drops trailing
            // zeros. For example, 3.14159 gives "3.14", 2.5 gives "2.5" and 4 gives "4".
            return new VisualDimension(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, pEndingType, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, "{0:0.##}", pDevice, this, pIsMetric) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new dimension visual element.</returns>
        public VisualDimension GetVisualDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, VisualDimension.EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, string pNumberFormat, VisualDrawingDevice pDevice, bool pIsMetric = true)
        {
            return new VisualDimension(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, pEndingType, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, pNumberFormat, pDevice, this, pIsMetric) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pUnitInPixels">The size of a <see cref="DefaultUnit"/> in physical pixels.</param>
        /// <returns>A new dimension visual element.</returns>
        public VisualDimension GetVisualDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, double pOffset, double pTextSize, double pUnitInPixels, string pUnit, string pNumberFormat, VisualDrawingDevice pDevice, bool pIsMetric = true)
        {
            // Without arrow parameters, the ending type is None and both arrow size and arrow
            // angle are 0.
            return new VisualDimension(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, VisualDimension.EndingTypes.None, pOffset, pTextSize, 0, 0, pUnitInPixels, pUnit, pNumberFormat, pDevice, this, pIsMetric) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new dimension visual element.</returns>
        public VisualLockableDimension GetVisualLockableDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, VisualDimension.EndingTypes pEndingType, bool pLocked, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, string pNumberFormat, VisualDrawingDevice pDevice)
        {
            // The optional text target is always Vect2.Zero for lockable dimensions created here.
            return new VisualLockableDimension(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, pEndingType, pLocked, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, pNumberFormat, pDevice, this) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new dimension visual element with new id.</returns>
        public VisualLockableDimension GetVisualLockableDimension(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, VisualDimension.EndingTypes pEndingType, bool pLocked, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, string pNumberFormat, VisualDrawingDevice pDevice)
        {
            return new VisualLockableDimension(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, pEndingType, pLocked, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, pNumberFormat, pDevice, this) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new dimension visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pStart">Start position of the measured shape (WCS)
        /// </param><param name="pEnd">End position of the measured shape (WCS)
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new dimension visual element with new id.</returns>
        public VisualLockableDimension GetVisualLockableDimension(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pStart, Vect2 pEnd, VisualDimension.EndingTypes pEndingType, bool pLocked, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, double pUnitInPixels, string pUnit, VisualDrawingDevice pDevice)
        {
            // Uses the same default format "{0:0.##}" as the plain dimension overload.
            return new VisualLockableDimension(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pStart, pEnd, Vect2.Zero, pEndingType, pLocked, pOffset, pTextSize, pArrowSize, pArrowAngle, pUnitInPixels, pUnit, "{0:0.##}", pDevice, this) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new angular dimension visual element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center of the circle.</param>
        /// <param name="pRadius">Radius of the circle.</param>
        /// <param name="pStartAngle">Location of the line defining the smaller angle.</param>
        /// <param name="pSweepAngle">Smaller angle which shall be measured.</param>
        /// <param name="pEndingType">Type of the stroke at the end of the dimension.
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new dimension visual element.</returns>
        public VisualAngleDimension GetVisualAngleDimension(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pRadius, double pStartAngle, double pSweepAngle, VisualAngleDimension.EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, VisualDrawingDevice pDevice)
        {
            return new VisualAngleDimension(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadius, pStartAngle, pSweepAngle, pEndingType, pOffset, pTextSize, pArrowSize, pArrowAngle, pDevice, this) { OwnerDrawing = this.mDrawing };
        }
        /// <summary>
        /// Creates a new angular dimension visual element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pParent">Parent id to set.</param>
        /// <param name="pTransform">Transformation to set.
        /// </param><param name="pRsc">Visual resource to use.
        /// </param><param name="pCenter">Center of the circle.</param>
        /// <param name="pRadius">Radius of the circle.</param>
        /// <param name="pStartAngle">Location of the line defining the smaller angle.</param>
        /// <param name="pSweepAngle">Smaller angle which shall be measured.</param>
        /// <param name="pEndingType">Type of the stroke at the end of the dimension.
        /// </param><param name="pOffset">Distance of dimension from origin.
        /// </param><param name="pTextSize">Text height.
        /// </param><param name="pArrowSize">Length A of the strokes type:
        ///  - ArrowType ✛    - /       - -        
        ///              \ 
        ///   t                    
        ///              /        
        ///                  
        ///              ⃞        
        /// </param><param name="pArrowAngle"></param>
        /// <returns>A new angular dimension visual element with new id.</returns>
        public VisualAngleDimension GetVisualAngleDimension(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, Matrix3x3 pTransform, VisualGraphicsResource pRsc, Vect2 pCenter, double pRadius, double pStartAngle, double pSweepAngle, VisualAngleDimension.EndingTypes pEndingType, double pOffset, double pTextSize, double pArrowSize, double pArrowAngle, VisualDrawingDevice pDevice)
        {
            return new VisualAngleDimension(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pTransform, pRsc, pCenter, pRadius, pStartAngle, pSweepAngle, pEndingType, pOffset, pTextSize, pArrowSize, pArrowAngle, pDevice, this) { OwnerDrawing = this.mDrawing };
        }

        /// <summary>
        /// Creates a new visual Dot element.
        /// </summary>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pRsc">Visual resource to use.</param>
        /// <param name="pWorldPosition">Centre</param>
        /// <param name="pType">Type </param>
        /// <param name="pSize">Size in pixels.</param>
        /// <returns></returns>
        public VisualDot GetVisualDot(Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pWorldPosition, VisualDot.DotType pType, double pSize)
        {
            // A dot created without a parent gets a null parent.
            return this.GetVisualDot(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, null, pRsc, pWorldPosition, pType, pSize); 
        }

        /// <summary>
        /// Creates a new visual Dot element.
        /// </summary>
        /// <param name="pId">Element id to set.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pRsc">Visual resource to use.</param>
        /// <param name="pWorldPosition">Centre</param>
        /// <param name="pType">Type </param>
        /// <param name="pSize">Size in pixels.</param>
        /// <returns></returns>
        public VisualDot GetVisualDot(Guid pId, Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pWorldPosition, VisualDot.DotType pType = VisualDot.DotType.SmallCross, double pSize = 3)
        {
            return this.GetVisualDot(pId, pLayerId, pDrawingPriority, null, pRsc, pWorldPosition, pType, pSize); 
        }

        /// <summary>
        /// Creates a new visual Dot element.
        /// </summary>
        /// <param name="pParent">Parent to ser.</param>
        /// <param name="pLayerId">Layer id to set.</param>
        /// <param name="pDrawingPriority">Priority to ser.</param>
        /// <param name="pRsc">Visual resource to use.</param>
        /// <param name="pWorldPosition">Centre</param>
        /// <param name="pType">Type </param>
        /// <param name="pSize">Size in pixels.</param>
        /// <returns></returns>
        public VisualDot GetVisualDot(Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, VisualGraphicsResource pRsc, Vect2 pWorldPosition, VisualDot.DotType pType, double pSize)
        {
            return this.GetVisualDot(IdProvider.Provider.NewGuid(), pLayerId, pDrawingPriority, pParent, pRsc, pWorldPosition, pType, pSize); 
        }

        /// <summary>
        /// Dots take no transform, unlike the other elements; the position is given directly in
        /// world coordinates.
        /// </summary>
        public abstract VisualDot GetVisualDot(Guid pId, Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, VisualGraphicsResource pRsc, Vect2 pWorldPosition, VisualDot.DotType pType, double pSize);
        #endregion
    }
}
