/*
 * Wraps a native facade model as a shape model; SupportsFixations hides the base property and
 * hands its own field by reference to GetSupportsFixations.
 */
namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Facade shape model.
    /// </summary>
    public class FacadeModel : ShapeModel
    {
        private SupportsFixations _supportsFixations = null;

        public unsafe FacadeModel(H_FacadeModel* t)
            : base((H_ShapeModel*)t)
        {
        }

        public new SupportsFixations SupportsFixations
        {
            get { return GetSupportsFixations(ref _supportsFixations); }
        }
    }
}
