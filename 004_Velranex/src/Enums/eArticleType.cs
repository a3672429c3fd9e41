namespace Velranex
{
    /// <summary>Which articles the integrity check looks at.</summary>
    public enum eArticleType
    {
        LengthArticle = 0,
        PieceArticle = 1,
        BothArticles = 2,
        SupplierArticle = 3,
        eAT_Platform = 4,
    }
}
