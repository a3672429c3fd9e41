/*
 * Tree node with public single-precision normal and position vectors; SG_Visitor has no
 * SG_PiecePart overload, so accept resolves to the SG_Element overloads.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.Appearance;
using Kernel.dotnet;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    public class SG_PiecePart : SG_Element
    {
        /// <summary>
        /// Set by callers; the class itself never writes either vector.
        /// </summary>
        public Vect3F normal;
        public Vect3F position;

        public SG_PiecePart(IViewContext pViewContext)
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
