/*
 * Base tree node with a material slot and a walk that calls visiting before and visited after a
 * node's children.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Kernel.dotnet;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    public class SG_Element : ProjectElement
    {
        public VisualMaterial material;

        public SG_Element(IViewContext pViewContext)
            : base(pViewContext)
        { }

        /// <summary>
        /// Here this is typed SG_Element, so the SG_Element overloads run; subclasses override
        /// accept to reach their own overloads.
        /// </summary>
        public virtual void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);

            acceptChildren(visitor);

            visitor.visited(this);
        }

        protected void acceptChildren(SG_Visitor visitor)
        {
            // A child that is not an SG_Element makes this cast throw InvalidCastException.
            foreach (ICoreProjectElement e in Children)
                ((SG_Element)e).accept(visitor);
        }
    }
}
