/*
 * Owns a native ExcelIO handle and passes it to the managed Excel mapper for export. ExportGlass
 * hands the handle and path to a new HN_ExcelIO and then clears the field, so a later Dispose
 * finds null and destroys nothing.
 */
using Kernel.dotnet.ExcelIO;
using System;
using System.Runtime.InteropServices;

namespace Kernel.dotnet.GlassIO
{
    public partial class HN_GlassIO : IDisposable
    {
        private unsafe void DeleteExcelIO()
        {
            H_ExcelIO* ptr;
            if ((ptr = this.m_hexcelio) != null)
            {
                NativeKernel.ExcelIO_Destroy(ptr);
                NativeKernel.Delete((void*)ptr, (ulong)360);
                // Nulling the field makes repeated Dispose calls skip the destroy.
                this.m_hexcelio = null;
            }
        }

        public unsafe void ExportGlass(string FilePath)
        {
            new HN_ExcelIO().MapToDictionary(this.m_hexcelio, FilePath);
            if (this.m_hexcelio != null)
            {
                this.m_hexcelio = null;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DeleteExcelIO();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe H_ExcelIO* m_hexcelio;
    }
}
