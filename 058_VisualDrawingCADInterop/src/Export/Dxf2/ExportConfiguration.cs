namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using WW.Cad.Model.Tables;

    /// <summary>
    /// Options of the conversion from a visual drawing to a DXF model: the line type and weight
    /// of the layers made for it, and the format the model is saved in.
    /// </summary>
    public class ExportConfiguration
    {
        public DxfLineType DefaultLineType { get; set; }

        public short DefaultLineWeight { get; set; }

        public bool SaveDxfInBinaryFormat { get; set; }
    }
}
