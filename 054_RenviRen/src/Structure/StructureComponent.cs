using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

namespace RenviRen.Structure
{
    /// <summary>
    /// Base of the parts a <see cref="Structure"/> is made of. A copy is made through the
    /// duplication context: the base copy runs first, then the clone deep-copies from the source.
    /// </summary>
    public abstract class StructureComponent : ProjectElement
    {
        protected internal StructureComponent() : base() { }
        protected StructureComponent(IViewContext viewContext) : base(viewContext) { }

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
