/*
 * Tree node that holds an HN_PartData in Data and routes visitors to the SG_Edge overloads of
 * visiting and visited around its children.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Kernel.dotnet;


namespace Framework3D.AfterExecution
{
    public class SG_Edge : SG_Element
    {
        public HN_PartData Data;

        public SG_Edge(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext)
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
