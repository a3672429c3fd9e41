/*
 * Exposes a code expression command to the context system, reading its expression text and data
 * type from native memory on every access through the stored command pointer.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 55, DefaultLabel = "Command Code Expression")]
	public unsafe class CommandCodeExpression : Command
	{
		/// <summary>
		/// The specific pointer is stored as a plain command pointer and the getters cast it back,
		/// so it must really point to this definition type.
		/// </summary>
		public unsafe CommandCodeExpression(H_ConstructionDefinitionDoubleTypeId* t) : base((H_ConstructionCommand*)t)
		{
		}

		[ContextProperty(TranslateID = 56, DefaultLabel = "Expression")]
		public string Expression
		{
			get
			{
				return new string(Module1.sku(Module1.smi(Module1.smk((H_ConstructionDefinitionDoubleTypeId*)pointer))));
			}
		}
		[ContextProperty(TranslateID = 57, DefaultLabel = "Data type")]
		public ePermanentData DataType
		{
			get
			{
				// The native integer is cast without a range check, so an unknown value comes
				// through as an unnamed enum value.
				return (ePermanentData)Module1.sml(Module1.smj(Module1.smk((H_ConstructionDefinitionDoubleTypeId*)pointer)));
			}
		}
        #region Pointeur
        private H_ConstructionDefinitionDoubleTypeId* CommandCodeExpressionPointer()
        {
            return (H_ConstructionDefinitionDoubleTypeId*)pointer;
        }
		#endregion Pointeur
	}
}
