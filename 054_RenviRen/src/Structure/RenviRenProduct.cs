using Welnevan.AppFwExt.ProjectFramework;

namespace RenviRen.Structure
{
    /// <summary>
    /// A product placed in a <see cref="Structure"/>, held by its <see cref="Products"/>.
    /// </summary>
    public abstract class RenviRenProduct : StructureComponent
    {
        protected RenviRenProduct() { }
        protected RenviRenProduct(IViewContext viewContext) : base(viewContext) { }
    }
}
