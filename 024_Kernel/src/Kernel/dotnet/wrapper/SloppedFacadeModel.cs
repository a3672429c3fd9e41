/*
 * Wraps a native SloppedFacadeModel handle as a shape model; SupportsFixations hides the base
 * property and hands its own field by reference to GetSupportsFixations.
 */
namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Slopped Facade shape model.
    /// </summary>
    public class SloppedFacadeModel : ShapeModel
    {
        private SupportsFixations _supportsFixations = null;

        public unsafe SloppedFacadeModel(H_SloppedFacadeModel* t)
            : base((H_ShapeModel*)t)
        {
        }

        public new SupportsFixations SupportsFixations
        {
            get { return GetSupportsFixations(ref _supportsFixations); }
        }
    }
}
