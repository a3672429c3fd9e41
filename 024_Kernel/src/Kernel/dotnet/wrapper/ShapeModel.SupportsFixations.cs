namespace Kernel.dotnet.wrapper
{
    public unsafe partial class ShapeModel
    {
        public ShapeModel(H_ShapeModel* t)
            : base(t)
        {
        }

        /// <summary>
        /// The supports and fixations of the native model, built on the first read and kept in the
        /// subclass's field.
        /// </summary>
        protected SupportsFixations GetSupportsFixations(ref SupportsFixations supportsFixations)
        {
            if (supportsFixations == null)
            {
                supportsFixations = new SupportsFixations(Module1.ShapeModel_SupportsFixations(this.pointer));
            }
            return supportsFixations;
        }
    }
}
