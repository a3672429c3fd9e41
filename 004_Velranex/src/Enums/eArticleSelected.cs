namespace Velranex
{
    /// <summary>Which articles the supplier check of the integrity check changes.</summary>
    public enum eArticleSelected
    {
        None = 0,
        LengthArticleSupplier = 1,
        PieceArticleSupplier = 2,
        SupplierWithSurfaceFinish = 3,
    }
}
