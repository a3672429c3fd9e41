/*
 * Tree node with no data of its own; as SG_Visitor has no SG_Piece overload, accept calls the
 * SG_Element overloads before and after the children.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.Appearance;
using Kernel.dotnet;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    public class SG_Piece : SG_Element
    {
        public SG_Piece(IViewContext pViewContext)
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
