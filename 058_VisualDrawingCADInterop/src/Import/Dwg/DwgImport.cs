using ACTIVECONVERTERLib;
using System.ComponentModel;
using static Welnevan.Utils.Obsolete.AppData;
using VisualDrawing.CADInterop.Import.Dxf;
using VisualDrawing.Graphics;

namespace VisualDrawing.CADInterop.Import.Dwg
{
  [System.Obsolete("Use classes in namespace: VisualDrawing.CADInterop.Import.Dxf2 instead")]
  public class DwgImport : DxfImport
  {
    public DwgImport(
      string pPathToFile,
      VisualDrawingDatabase pDrawing,
      VisualDrawingDevice pDevice,
      BackgroundWorker pWorker)
      : base(Dwg2Dxf(pPathToFile), pDrawing, pDevice, pWorker)
    {
    }

    /// <summary>
    /// The DWG file is converted to a temporary DXF file and then handed to the DXF importer. A
    /// refusal of the converter ends the import with the converter's exception.
    /// </summary>
    private static string Dwg2Dxf(string pFile)
    {
      var ad = new ADConverterClass
      {
        InputFileName = pFile
      };
      var outputName = VDLocal.NewTemporal(".dxf");
      ad.OutputFileName = outputName;
      ad.Type = 1;
      ad.Version = 0;
      ad.Convert();
      return outputName;
    }
  }
}
