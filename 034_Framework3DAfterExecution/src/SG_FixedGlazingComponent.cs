/*
 * Tree node holding HN_FixedGlazingComponentPartData in Data; its accept override routes visitors
 * to the SG_FixedGlazingComponent overloads, before and after visiting its children.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Kernel.dotnet;

namespace Framework3D.AfterExecution
{
    public class SG_FixedGlazingComponent : SG_Element
    {
        public HN_FixedGlazingComponentPartData Data;

        public SG_FixedGlazingComponent(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext)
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
