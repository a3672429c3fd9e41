using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps blobs. Its members sit in other parts of this class or are empty.
    /// </summary>
    public class HN_Blob_Mapper
    {
        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="blob">HP_Blob</param>
        /// <param name="node">Node</param>
        public unsafe static void GetObject(HP_Blob* blob, INode node)
        {
        }
    }
}
