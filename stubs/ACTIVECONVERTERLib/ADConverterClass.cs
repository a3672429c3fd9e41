// Plain stand-in for the COM DWG-to-DXF converter (ACTIVECONVERTERLib.ADConverterClass). There is no COM and
// no DWG reader here: the settings are kept, and Convert says that DWG is not supported.
using System;

namespace ACTIVECONVERTERLib
{
    public class ADConverterClass
    {
        public string InputFileName { get; set; }
        public string OutputFileName { get; set; }

        /// <summary>Output file type (1 is DXF).</summary>
        public int Type { get; set; }

        /// <summary>Output file version.</summary>
        public int Version { get; set; }

        public void Convert()
        {
            throw new NotSupportedException("DWG files are not supported: " + InputFileName);
        }
    }
}
