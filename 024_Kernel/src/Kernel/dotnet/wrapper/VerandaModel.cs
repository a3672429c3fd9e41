/*
 * Wraps a native veranda model as a shape model; SupportsFixations hides the base property and
 * hands its own field by reference to GetSupportsFixations.
 */
namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Veranda shape model.
    /// </summary>
    public class VerandaModel : ShapeModel
    {
        private SupportsFixations _supportsFixations = null;

        public unsafe VerandaModel(H_VerandaModel* t)
            : base((H_ShapeModel*)t)
        {
        }

        public new SupportsFixations SupportsFixations
        {
            get { return GetSupportsFixations(ref _supportsFixations); }
        }
    }
}
