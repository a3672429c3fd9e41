namespace Welnevan.ProductConfigurator.Data
{
    /// <summary>
    /// This class wraps a REXML::Document because this document can't be cached in a ObjectCache.
    /// </summary>
    internal sealed class RexmlDocumentWrapper
    {
        public object Document { get; private set; }

        public RexmlDocumentWrapper(object document)
        {
            Document = document;
        }
    }
}
