/*
 * Maps between file extensions and the three supported CAD formats in both directions, throwing
 * for anything else.
 */
using System;

namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// Contains helper methods for mapping CAD file formats to file extensions
    /// </summary>
    public static class CADFileFormatUtils
    {
        /// <summary>
        /// Matching is ordinal and ignores case, and the leading dot is required, so ".DXF" maps to
        /// Dxf while "dxf" or null throws ArgumentOutOfRangeException.
        /// </summary>
        public static CADFileFormat FromExtension(string extension)
        {
            if (string.Equals(extension, ".dwg", StringComparison.OrdinalIgnoreCase))
                return CADFileFormat.Dwg;
            if (string.Equals(extension, ".dxf", StringComparison.OrdinalIgnoreCase))
                return CADFileFormat.Dxf;
            if (string.Equals(extension, ".pdf", StringComparison.OrdinalIgnoreCase))
                return CADFileFormat.Pdf;

            throw new ArgumentOutOfRangeException("extension", extension, "Extension must be .dwg, .dxf or .pdf.");
        }

        /// <summary>
        /// Always returns the lowercase dotted form, so FromExtension(ToExtension(f)) returns f for
        /// each of the three formats.
        /// </summary>
        public static string ToExtension(CADFileFormat format)
        {
            switch (format)
            {
                case CADFileFormat.Dxf: return ".dxf";
                case CADFileFormat.Dwg: return ".dwg";
                case CADFileFormat.Pdf: return ".pdf";
                default: throw new ArgumentOutOfRangeException("format", format, "Format must be DWG, DXF or PDF.");
            }
        }
    }
}
