using System.Collections.Generic;

namespace Kernel.dotnet.GlassIO
{
    /// <summary>
    /// The glass of the permanent data, exported to and imported from Excel.
    /// </summary>
    public partial class HN_GlassIO
    {
        /// <summary>
        /// Every glass of the permanent data that can be exported; a glass that could not be read
        /// has an ErrorMsg.
        /// </summary>
        public unsafe List<Glass4Export> GetGlass4Export()
        {
            return Module1.GlassIO_Glasses();
        }

        /// <summary>
        /// Collects the data of the glasses with the ids, with texts in the language, for the
        /// next ExportGlass.
        /// </summary>
        public unsafe void CollectGlassDataForExport(List<string> glassIds, int language)
        {
            DeleteExcelIO();
            this.m_hexcelio = Module1.GlassIO_CollectForExport(glassIds, language);
        }

        /// <summary>
        /// Reads the glasses of the Excel file into the permanent data; what happened to each row,
        /// by row number.
        /// </summary>
        public unsafe Dictionary<int, HN_ImportInfo> CollectGlassDataForImport(string filePath)
        {
            return Module1.GlassIO_Import(filePath);
        }
    }

    /// <summary>
    /// A glass of the permanent data as the export lists it.
    /// </summary>
    public class Glass4Export
    {
        public string DbId { get; set; }
        public string Description { get; set; }
        public string Supplier { get; set; }
        /// <summary>Why the glass cannot be exported, or null.</summary>
        public string ErrorMsg { get; set; }
        /// <summary>Checked for the export.</summary>
        public bool Export { get; set; }
    }

    /// <summary>
    /// What the import did with a row of the Excel file.
    /// </summary>
    public class HN_ImportInfo
    {
        public enum ExitCode
        {
            YES,
            NO
        }

        public HN_ImportInfo(ExitCode exitCode)
        {
            ImportExitCode = exitCode;
            InformationSteps = new List<string>();
        }

        /// <summary>YES when the row was imported.</summary>
        public ExitCode ImportExitCode { get; set; }

        /// <summary>The messages of the row's import steps.</summary>
        public List<string> InformationSteps { get; private set; }
    }
}
