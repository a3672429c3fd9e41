namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// A composite construction, held at its corners.
    /// </summary>
    public class CompositeConstructionModel : MullionTransomModel
    {
        internal unsafe CompositeConstructionModel(H_MullionTransomModel* nativeCompositeModel)
            : base(ShapeType.CompositeConstruction, nativeCompositeModel)
        {
        }
    }
}
