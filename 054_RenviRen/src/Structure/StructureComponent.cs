using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

namespace RenviRen.Structure
{
    /// <summary>
    /// A part of a structure (its building blocks, its product schema). A copy takes the source's
    /// data through DeepCopyFrom, where the source is the argument.
    /// </summary>
    public abstract class StructureComponent : ProjectElement
    {
        protected StructureComponent(IViewContext pViewContext = null)
            : base(pViewContext)
        {
        }

        public override void CopyTo(ProjectElement other, DuplicationContext ctx)
        {
            base.CopyTo(other, ctx);
            ((StructureComponent)other).DeepCopyFrom(this, ctx);
        }

        protected virtual void DeepCopyFrom(StructureComponent other, DuplicationContext context)
        {
        }
    }
}
