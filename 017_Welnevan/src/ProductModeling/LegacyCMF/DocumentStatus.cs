using System.Xml.Serialization;
using System.Xml.Schema;

namespace Welnevan.ProductModeling.LegacyCMF
{
    // This enum is to track document status and enforce proper workflow on documents 
    public enum DocumentStatus
    {
        /// <summary>
        /// New is 0, so it is the default status.
        /// </summary>
        New = 0,
        Valid,
        Invalid,
        Unloaded,
        Deleted
    }
}
