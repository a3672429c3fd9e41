/*
 * Exposes a glass and pane command to the context system; every getter reinterprets the stored
 * command pointer as an extra pane definition and reads its value from native memory on each
 * access.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 63, DefaultLabel = "Command Glass and Pane")]
	public unsafe class CommandGlassPane : Command
	{
		/// <summary>
		/// Takes a plain command pointer, so the caller must pass one that really is an extra pane
		/// definition, because every getter casts to that type without a check.
		/// </summary>
		public unsafe CommandGlassPane(H_ConstructionCommand* t) : base(t)
		{
		}

		[ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
		public double Quantity
		{
			get
			{
				return Module1.smv((H_ConstructionDefinitionExtraPane*)pointer);
			}
		}
		[ContextProperty(TranslateID = 65, DefaultLabel = "Width")]
		public double Width
		{
            get { return Module1.snd(Module1.smx((H_ConstructionDefinitionExtraPane*)pointer)); }
		}
		[ContextProperty(TranslateID = 66, DefaultLabel = "Height1")]
		public double Height1
		{
            get { return Module1.snd(Module1.smy((H_ConstructionDefinitionExtraPane*)pointer)); }
		}
		[ContextProperty(TranslateID = 67, DefaultLabel = "Height2")]
		public double Height2
		{
			get
			{
                return Module1.snd(Module1.smz((H_ConstructionDefinitionExtraPane*)pointer));
			}
		}

		[ContextProperty(TranslateID = 68, DefaultLabel = "Has to be printed?")]
		public bool HasToBePrinted
		{
			get
			{
				// Only the exact native value 1 gives true; 0 or 2 both give false.
				return Module1.snb((H_ConstructionDefinitionExtraPane*)pointer) == 1;
			}
		}
		[ContextProperty(TranslateID = 69, DefaultLabel = "Surrounding")]
		public int Surrounding
		{
			get
			{
				return Module1.sna((H_ConstructionDefinitionExtraPane*)pointer);
			}

		}
        #region Pointeur
        private H_ConstructionDefinitionExtraPane* CommandGlassPanePointer()
        {
            return (H_ConstructionDefinitionExtraPane*)pointer;
        }
        #endregion Pointeur
    }
}
