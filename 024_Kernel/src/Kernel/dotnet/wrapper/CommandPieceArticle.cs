/*
 * Exposes a piece article command to the context system, reading its print flag and surrounding
 * value from native memory on each access by recasting the stored command pointer.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 72, DefaultLabel = "Command Piece Article")]
	public unsafe class CommandPieceArticle : Command
	{
		public unsafe CommandPieceArticle(H_ConstructionCommand* t) : base(t)
		{
		}

		SurfaceFinish _surfaceFinish = null;
		[ContextProperty(TranslateID = 68, DefaultLabel = "Has to be printed?")]
		public bool HasToBePrinted
		{
			get
			{
				// Only the native value 1 yields true; every other value yields false.
				return Module1.snx((H_ConstructionExtraPieceArticle*)pointer) == 1;
			}
		}
		[ContextProperty(TranslateID = 69, DefaultLabel = "Surrounding")]
		public int Surrounding
		{
			get
			{
				return Module1.sny((H_ConstructionExtraPieceArticle*)pointer);
			}

		}

        #region Pointeur
        private H_ConstructionExtraPieceArticle* CommandPieceArticlePointer()
        {
            return (H_ConstructionExtraPieceArticle*)pointer;
        }
		#endregion Pointeur
	}
}
