/*
 * Tree node holding HN_FixedGlazingPartData in Data; its accept override routes visitors to the
 * SG_FixedGlazing overloads, before and after visiting its children.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Kernel.dotnet;

namespace Framework3D.AfterExecution
{
    public class SG_FixedGlazing : SG_Element
    {
        public HN_FixedGlazingPartData Data;

        public SG_FixedGlazing(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext)
            : base(pViewContext)
        { }

        override public void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
