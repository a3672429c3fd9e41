namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using System.Linq;
    using VisualDrawing.Graphics;
    using WW.Cad.Model;
    using WW.Cad.Model.Tables;

    /// <summary>
    /// Gives each pen style a line type of the model, adding the line type to the model the first
    /// time it is needed. Element lengths are signed: a dash is positive, a gap negative and a
    /// dot zero.
    /// </summary>
    public class DxfLineTypeProvider : IDxfLineTypeProvider
    {
        private readonly DxfModel _model;

        public DxfLineTypeProvider(DxfModel model)
        {
            _model = model;
        }

        public DxfLineType GetLineType(VisualPen pen)
        {
            switch (pen.Style)
            {
                case VisualPen.LineStyles.Dash:
                    return FindOrAdd("DASHED", 0.5, -0.25);
                case VisualPen.LineStyles.Dot:
                    return FindOrAdd("DOT", 0.0, -0.25);
                case VisualPen.LineStyles.DashDot:
                    return FindOrAdd("DASHDOT", 0.5, -0.25, 0.0, -0.25);
                case VisualPen.LineStyles.DashDotDot:
                    return FindOrAdd("DIVIDE", 0.5, -0.25, 0.0, -0.25, 0.0, -0.25);
                case VisualPen.LineStyles.Custom:
                    if (pen.DashPattern != null && pen.DashPattern.Length > 0)
                    {
                        // The pattern holds unsigned lengths, dash first, so every second one is
                        // a gap.
                        double[] elements = pen.DashPattern.Select((l, i) => i % 2 == 0 ? (double)l : -(double)l).ToArray();
                        return FindOrAdd("PATTERN_" + string.Join("_", pen.DashPattern.Select(l => l.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture))), elements);
                    }
                    return _model.ContinuousLineType;
                default:
                    return _model.ContinuousLineType;
            }
        }

        private DxfLineType FindOrAdd(string name, params double[] elements)
        {
            DxfLineType lineType = _model.GetLineTypeWithName(name);
            if (lineType == null)
            {
                lineType = new DxfLineType(name, elements);
                _model.LineTypes.Add(lineType);
            }
            return lineType;
        }
    }
}
