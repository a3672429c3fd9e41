/*
 * Common contract for exporters that produce a memory stream or a file.
 */
using System.IO;

namespace Welnevan.ImportExport
{
    public interface IExporter
    {
        MemoryStream WriteToStream();

        void WriteToFile(string fileName);
    }
}
