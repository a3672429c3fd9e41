using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// Managed part data handed to the 3D view after execution; the kinds of part derive from it.
    /// </summary>
    public class HN_PartData : IDisposable
    {
        /// <summary>
        /// The part's number, its description and its article type, as the exports name it.
        /// </summary>
        public string ID;
        public string Description;
        public string ArticleType;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
