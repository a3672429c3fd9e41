/*
 * Exposes a length article command to the context system, reading each of its values from native
 * memory on every access by recasting the stored command pointer to the length article type.
 */
namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 70, DefaultLabel = "Command Length Article")]
	public unsafe class CommandLengthArticle : Command
	{
		/// <summary>
		/// The pointer must really be a length article, since each getter casts it without
		/// checking.
		/// </summary>
		public unsafe CommandLengthArticle(H_ConstructionCommand* t) : base(t)
		{
		}

		SurfaceFinish _surfaceFinish = null;
		[ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
		public string Description
		{
			get
			{
				return new string(Module1.sku(Module1.sni((H_ConstructionExtraLengthArticle*)pointer)));
			}
		}
		[ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
		public double Quantity
		{
			get
			{
				return Module1.snk((H_ConstructionExtraLengthArticle*)pointer);
			}
		}
		[ContextProperty(TranslateID = 36, DefaultLabel = "Length (mm)")]
		public double Length
		{
			get
			{
				return Module1.snj((H_ConstructionExtraLengthArticle*)pointer);
			}
		}
		[ContextProperty(TranslateID = 68, DefaultLabel = "Has to be printed?")]
		public bool HasToBePrinted
		{
			get
			{
				// True only for exactly 1; any other native value, including 2, reads as false.
				return Module1.snl((H_ConstructionExtraLengthArticle*)pointer) == 1;
			}
		}
		[ContextProperty(TranslateID = 69, DefaultLabel = "Surrounding")]
		public int Surrounding
		{
			get
			{
				return Module1.snm((H_ConstructionExtraLengthArticle*)pointer);
			}

		}

        #region Pointeur
        private H_ConstructionExtraLengthArticle* CommandLengthArticlePointer()
        {
            return (H_ConstructionExtraLengthArticle*)pointer;
        }
		#endregion Pointeur
	}
}
