/*
 * Provides the GDI-side dot element. It adds only constructors and a copy that gives the duplicate
 * a new id.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

namespace GdiDrawingControl
{
	public class GdiVisualDot : VisualDot
    {

        public GdiVisualDot(System.Guid pId) : base(pId) { }
        /// <summary>
        /// Convenience form for a dot with no parent; it forwards null as the parent.
        /// </summary>
        public GdiVisualDot(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualGraphicsResource pRsc, Vect2 pWorldPosition, DotType pType, double pSize) : this(pId, pLayerId, pDrawingPriority, null, pRsc, pWorldPosition, pType, pSize) { }
        public GdiVisualDot(System.Guid pId, System.Guid pLayerId, int pDrawingPriority, VisualDrawingElement pParent, VisualGraphicsResource pRsc, Vect2 pWorldPosition, DotType pType, double pSize) 
            : base(pId, pLayerId, pDrawingPriority, pParent, pRsc, pWorldPosition, pType, pSize) {
        }
        public override VisualDrawingElement Clone() {
            return Copy();
        }

        public GdiVisualDot Copy() {
            // The copy gets a fresh id from the provider and takes the rest of its state from this
            // dot via Set.
            GdiVisualDot p_new = new GdiVisualDot(IdProvider.Provider.NewGuid());
            p_new.Set(this);
            return p_new;
        }
    }
}
