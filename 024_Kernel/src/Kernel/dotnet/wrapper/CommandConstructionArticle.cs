/*
 * Wraps a construction article command and reports from native memory whether it uses dimensions.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 61, DefaultLabel = "Command Construction Article")]
	public unsafe class CommandConstructionArticle : Command
	{
		public unsafe CommandConstructionArticle(H_ConstructionDefinitionConstructionArticle* t) : base((H_ConstructionCommand*)t)
		{
		}

		[ContextProperty(TranslateID = 62, DefaultLabel = "Is using dimensions?")]
		public bool IsUsingDimensions
		{
			get
			{
				byte b;
				// Any nonzero native value counts as true, so a value of 2 gives true here, unlike
				// the print-flag getters in this code, which need exactly 1.
				if ((Module1.smo(Module1.smm(Module1.smn((H_ConstructionDefinitionConstructionArticle*)pointer))) == 0))
				{
					b = 0;
				}
				else
				{
					b = 1;
				}
				return b != 0;
			}
		}
        #region Pointeur
        private H_ConstructionDefinitionConstructionArticle* CommandConstructionArticlePointer()
        {
            return (H_ConstructionDefinitionConstructionArticle*)pointer; 
        }
		#endregion Pointeur
	}
}
