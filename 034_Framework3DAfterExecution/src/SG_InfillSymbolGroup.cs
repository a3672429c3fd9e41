/*
 * Tree node with no data of its own; SG_Visitor has no SG_InfillSymbolGroup overload, so its
 * accept resolves to the SG_Element overloads.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.LinearAlgebra;


namespace Framework3D.AfterExecution
{
    public class SG_InfillSymbolGroup : SG_Element
    {
        public SG_InfillSymbolGroup(IViewContext pViewContext)
            : base(pViewContext)
        { }

        public override void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
