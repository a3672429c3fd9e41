/*
 * Tree node without data of its own whose accept override routes visitors to the SG_Infill
 * overloads around its children.
 */
namespace Framework3D.AfterExecution
{
    public class SG_Infill : SG_Element
    {
        public SG_Infill(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext)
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
