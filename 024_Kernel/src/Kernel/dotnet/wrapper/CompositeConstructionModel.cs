/*
 * Wraps a composite construction model on top of the shape model wrapper, with a private accessor
 * that views the stored shape pointer as the composite type.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 74, DefaultLabel = "Composite Construction Model")]
	public unsafe class CompositeConstructionModel : ShapeModel
	{
		public unsafe CompositeConstructionModel(H_ShapeModel* t) : base(t)
		{
		}

        #region Pointeur
        private H_CompositeConstructionModel* CompositeConstructionModelPointer()
        {
            return (H_CompositeConstructionModel*)pointer;
        }
		#endregion Pointeur
	}
}
