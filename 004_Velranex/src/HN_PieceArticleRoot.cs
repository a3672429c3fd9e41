namespace Velranex
{
    /// <summary>
    /// What a piece article and a piece article template share: the kernel's piece article they
    /// wrap, read from and written to a memory buffer (copy and paste, comparing), its
    /// independent editing from a job, the version of its machining template, and whether the
    /// copy read from the kernel is up to date.
    /// </summary>
    public class HN_PieceArticleRoot : HN_EditedObject
    {
        public HN_PieceArticleRoot(string aCode, string aDescription, VELRANEX_pt_type aType, HN_Manager aManager)
            : base(aCode, aDescription, aType, aManager)
        {
        }

        /// <summary>True while the data read from the kernel need not be read again.</summary>
        public bool UpToDate { get; private set; }

        /// <summary>The kernel's piece article.</summary>
        public virtual unsafe HP_PieceArticleRoot* PPieceArticle => null;

        /// <summary>The data were read from the kernel: a view needs no reading until the article is edited.</summary>
        public void Update()
        {
            UpToDate = true;
        }

        /// <summary>The article opened for editing goes into the kernel's history of edited objects.</summary>
        public unsafe void AddMfcObjectInHistory()
        {
            UpToDate = false;
            global::Module1.PieceArticle_AddToHistory(PPieceArticle);
        }

        /// <summary>The article's editor, made when first asked for, shows the article.</summary>
        public void InitLocalForm()
        {
            ((Dlg_WU_PieceArticleTabsCtrl)LocalForm).InitControlsFromObject();
        }

        public void SaveVELRANEXObjectToDB()
        {
            SaveVELRANEXObjectToDB(true);
            UpToDate = false;
        }

        public virtual unsafe H_MemoryBufferWriter* GenerateMemoryBuffer(bool useCompare)
        {
            return GenerateNativeMemoryBuffer(useCompare);
        }

        /// <summary>The article written into a memory buffer of the kernel.</summary>
        protected unsafe H_MemoryBufferWriter* GenerateNativeMemoryBuffer(bool useCompare)
        {
            return global::Module1.PieceArticle_MemoryBuffer(PPieceArticle, useCompare);
        }

        public virtual unsafe E_DB_ACCESS OpenVELRANEXObjectFromMemory(H_Error* error)
        {
            return OpenNativeVELRANEXObjectFromMemory(error);
        }

        /// <summary>The article read back from the kernel's memory buffer.</summary>
        protected unsafe E_DB_ACCESS OpenNativeVELRANEXObjectFromMemory(H_Error* error)
        {
            return global::Module1.PieceArticle_OpenFromMemory(PPieceArticle, error) ? E_DB_ACCESS.E_DB_ACCESS_OK : E_DB_ACCESS.NO_ACCESS;
        }

        /// <summary>Edits the article in a window of its own; 1 when it was confirmed, -1 otherwise.</summary>
        public virtual unsafe int EditPieceArticleIndependentForm(H_SpecificArticlePiece* pSpecificArticle, bool bPassOverDbAccessAndSave)
        {
            return -1;
        }

        public virtual int GetIpaTemplateVersion()
        {
            return 0;
        }

        public virtual void SetIpaTemplateVersion(int value)
        {
        }
    }
}
