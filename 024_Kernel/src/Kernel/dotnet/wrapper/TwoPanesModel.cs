/*
 * Wraps a native two-panes model as a shape model; SupportsFixations hides the base property and
 * hands its own field by reference to GetSupportsFixations.
 */
namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Two Panes shape model.
    /// </summary>
    public class TwoPanesModel : ShapeModel
    {
        private SupportsFixations _supportsFixations = null;

        public unsafe TwoPanesModel(H_TwoPanesModel* t)
            : base((H_ShapeModel*)t)
        {
        }

        public new SupportsFixations SupportsFixations
        {
            get { return GetSupportsFixations(ref _supportsFixations); }
        }
    }
}
