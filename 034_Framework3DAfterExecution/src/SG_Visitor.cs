/*
 * Base visitor with empty virtual visiting and visited overloads; subclasses override only those
 * they need. Each accept calls visiting(this), then its children, then visited(this), giving
 * pre-order visiting and post-order visited.
 */
namespace Framework3D.AfterExecution
{
    public class SG_Visitor
    {
        public virtual void visiting(SG_Edge element) { }
        /// <summary>
        /// Fallback for SG_Element itself and for node types without an overload here, such as
        /// SG_Piece, SG_PiecePart and SG_InfillSymbolGroup; the overload is fixed at compile time
        /// by the static type of this.
        /// </summary>
        public virtual void visiting(SG_Element element) { }
        public virtual void visiting(SG_FixedGlazing element) { }
        public virtual void visiting(SG_FixedGlazingComponent element) { }
        public virtual void visiting(SG_Infill element) { }
        public virtual void visiting(SG_EdgePart element) { }
        public virtual void visiting(SG_Shape element) { }
        public virtual void visiting(SG_InfillSymbol element) { }
        public virtual void visiting(SG_Line element) { }
        public virtual void visiting(SG_Polygone element) { }
        public virtual void visiting(SG_LineDimension element) { }


        public virtual void visited(SG_Edge element) { }
        public virtual void visited(SG_Element element) { }
        public virtual void visited(SG_FixedGlazing element) { }
        public virtual void visited(SG_FixedGlazingComponent element) { }
        public virtual void visited(SG_Infill element) { }
        public virtual void visited(SG_EdgePart element) { }
        public virtual void visited(SG_Shape element) { }
        public virtual void visited(SG_InfillSymbol element) { }
        public virtual void visited(SG_Line element) { }
        public virtual void visited(SG_Polygone element) { }
        public virtual void visited(SG_LineDimension element) { }
    }
}
