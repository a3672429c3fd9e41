/*
 * Exposes a special piece article command to the context system, reading quantity, print flag and
 * surrounding from native memory on each access by recasting the stored command pointer.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 73, DefaultLabel = "Command Special Piece Article")]
	public unsafe class CommandSpecialPieceArticle : Command
	{
		/// <summary>
		/// The pointer must really be a special piece article, as the getters cast it without a
		/// check.
		/// </summary>
		public unsafe CommandSpecialPieceArticle(H_ConstructionCommand* t) : base(t)
		{
		}

		SurfaceFinish _surfaceFinish = null;

		[ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
		public double Quantity
		{
			get
			{
				return Module1.sob((H_ConstructionSpecialPieceArticle*)pointer);
			}
		}

		[ContextProperty(TranslateID = 68, DefaultLabel = "Has to be printed?")]
		public bool HasToBePrinted
		{
			get
			{
				// Exactly 1 is true; any other value is false.
				return Module1.sod((H_ConstructionSpecialPieceArticle*)pointer) == 1;


			}
		}
		[ContextProperty(TranslateID = 69, DefaultLabel = "Surrounding")]
		public int Surrounding
		{
			get
			{
				return Module1.soe((H_ConstructionSpecialPieceArticle*)pointer);
			}

		}

        #region Pointeur
        private H_ConstructionSpecialPieceArticle* CommandSpecialPieceArticlePointer()
        {
            return (H_ConstructionSpecialPieceArticle*)pointer;
        }
		#endregion Pointeur
	}
}
