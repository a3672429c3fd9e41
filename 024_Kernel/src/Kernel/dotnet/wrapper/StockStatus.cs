namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Stock status of a length article.
    /// </summary>
    public enum StockStatus
    {
    }
}
