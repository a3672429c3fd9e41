// Native-kernel stand-in (not the project's code): the piece articles of the kernel as the piece
// article editor of 004 reads and writes them. Values set on an article are read back; no article
// is in the history or in a memory buffer here.
internal static unsafe partial class Module1
{
    internal static void PieceArticle_AddToHistory(HP_PieceArticleRoot* pieceArticle)
    {
    }

    /// <summary>A memory buffer holding the article (empty here).</summary>
    internal static H_MemoryBufferWriter* PieceArticle_MemoryBuffer(HP_PieceArticleRoot* pieceArticle, bool useCompare) => NativeHeap.New<H_MemoryBufferWriter>();

    /// <summary>Reading the article back from a memory buffer: no buffer holds one here.</summary>
    internal static bool PieceArticle_OpenFromMemory(HP_PieceArticleRoot* pieceArticle, H_Error* error) => false;
}

/// <summary>The version of the machining (IPA) template of a piece article.</summary>
internal static unsafe class NativeModule
{
    internal static int GetIpaTemplateVersion(HP_PieceArticleRoot* pieceArticle) => pieceArticle == null ? 0 : NativeHeap.Get<int>(pieceArticle, "IpaTemplateVersion");

    internal static void SetIpaTemplateVersion(HP_PieceArticleRoot* pieceArticle, int version) => NativeHeap.Set(pieceArticle, "IpaTemplateVersion", version);

    /// <summary>The counter of the ids of a template's machining elements.</summary>
    internal static int GetIpaIdCounter(HP_PieceArticleTemplate* template) => NativeHeap.Get<int>(template, "IpaIdCounter");

    internal static void SetIpaIdCounter(HP_PieceArticleTemplate* template, int counter) => NativeHeap.Set(template, "IpaIdCounter", counter);
}

internal static unsafe partial class Module1
{
    /// <summary>The rows of a table of the article's editor (main data, prices, times, materials, technical texts).</summary>
    internal static System.Collections.Generic.List<object[]> PieceArticle_Rows(HP_PieceArticleRoot* pieceArticle, string table) => NativeHeap.Get<System.Collections.Generic.List<object[]>>(pieceArticle, "Table " + table) ?? new System.Collections.Generic.List<object[]>();

    internal static void PieceArticle_SetRows(HP_PieceArticleRoot* pieceArticle, string table, System.Collections.Generic.List<object[]> rows) => NativeHeap.Set(pieceArticle, "Table " + table, rows);

    /// <summary>The changes of the article: none are recorded here.</summary>
    internal static string[] PieceArticle_History(HP_PieceArticleRoot* pieceArticle) => new string[0];

    /// <summary>The supplier's order codes of the surface finishes: none are recorded here.</summary>
    internal static string[] PieceArticle_SurfaceFinishOrderCodes(HP_PieceArticleRoot* pieceArticle) => new string[0];

    internal static void PieceArticle_RemoveDxfView(HP_PieceArticleRoot* pieceArticle, int view)
    {
        if (pieceArticle->pmkVelranexPiecePathData != null)
        {
            NativeHeap.Set(pieceArticle->pmkVelranexPiecePathData, "View" + view, (string)null);
        }
    }

    /// <summary>Moving, rotating or mirroring the drawing of a view: the DXF drawings are not read here.</summary>
    internal static void PieceArticle_TransformDxfView(HP_PieceArticleRoot* pieceArticle, int view, string transformation, double first, double second)
    {
    }
}
