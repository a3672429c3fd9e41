/*
 * Holds the drawing settings for a grid view. These are a background color, per-element settings
 * for polygons, center lines, profiles, infill, net components and extern connections, and named
 * custom settings, plus the scale and precision that turn world lengths into displayed measurement
 * values. SetNormal, SetBackground, SetSelection and SetHover push one set of optional overrides
 * into the same state of six element settings and return the instance so calls can chain. Default
 * builds a populated instance through such a chain. The rounding helpers share the scale and
 * precision, so rounded values match the format string they are printed with.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.CalculatedObjects.Dimensions;

namespace Welnevan.GridManager.ViewManagement
{
  public class ViewConfiguration
  {
    /// <summary>
    /// Returns the live backing dictionary, not a copy, so callers can add or remove entries
    /// directly; SetCustom writes through this same dictionary, and keys compare with the default
    /// case-sensitive string comparer.
    /// </summary>
    public IDictionary<string, ViewSettings> CustomSettings
    {
      get { return _customSettings; }
    }

    public Vect4 BackgroundColor { get; set; }

    public ViewSettings PolygonShapeSettings { get; set; }

    /// <summary>
    /// None of the four state setters below touch this property, so it keeps whatever was assigned
    /// to it.
    /// </summary>
    public ViewSubsettings InactiveGridPolygonSettings { get; set; }

    public SegmentViewSettings CenterLineSettings { get; set; }

    public SegmentViewSettings ProfileSettings { get; set; }

    public ViewSettings InfillSettings { get; set; }

    public NetComponentViewSettings NetComponentSettings { get; set; }

    public GraphicNCHandleParameters NetComponentHanldleParameters { get; set; }

    public XDimensionViewParameters XDimensionViewParameters { get; set; }

    /// <summary>
    /// Multiplier from world units to measurement units; with the Default value of 1000, a world
    /// length of 0.25 becomes 250. ToWorldUnits divides by it, so a scale of 0 yields infinity or
    /// NaN there.
    /// </summary>
    public double World2MeasurementUnitScale { get; set; }
    /// <summary>
    /// Decimal places used by Round and CreateRoundingFormatString; Math.Round accepts only 0 to 15
    /// digits and throws ArgumentOutOfRangeException outside that range.
    /// </summary>
    public int MesurementUnitPrecision { get; set; }

    public XDimensionTargets Dim2CornerTargets { get; set; }

    public ViewSettings ExternConnectionSettings { get; set; }

    public double ExternConnectionRadius { get; set; }

    /// <summary>
    /// Requires the six element settings it touches to be non-null; on a plain new
    /// ViewConfiguration they are null and the first Modify call throws NullReferenceException.
    /// </summary>
    public ViewConfiguration SetNormal(Vect4? lineColor = null, Vect4? fillColor = null,
                                       int? priority = null, bool? dashedLine = null, int? lineWidth = null,
                                       double? alpha = null, string fontName = null, double? fontSize = null,
                                       bool? italicFont = null, bool? boldFont = null)
    {
      // The same override values are handed to the normal state of each element in turn, so one
      // call restyles all of them alike.
      PolygonShapeSettings.NormalStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      CenterLineSettings.NormalStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ProfileSettings.NormalStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      InfillSettings.NormalStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      NetComponentSettings.NormalStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ExternConnectionSettings.NormalStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont);
      return this;
    }

    /// <summary>
    /// Same pattern as SetNormal, applied to the background state of the same six element settings,
    /// with the same non-null precondition.
    /// </summary>
    public ViewConfiguration SetBackground(Vect4? lineColor = null, Vect4? fillColor = null,
                                           int? priority = null, bool? dashedLine = null, int? lineWidth = null,
                                           double? alpha = null, string fontName = null, double? fontSize = null,
                                           bool? italicFont = null, bool? boldFont = null)
    {
      PolygonShapeSettings.BackgroundStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      CenterLineSettings.BackgroundStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ProfileSettings.BackgroundStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      InfillSettings.BackgroundStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      NetComponentSettings.BackgroundStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ExternConnectionSettings.BackgroundStateSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont);
      return this;
    }

    /// <summary>
    /// Same pattern, applied to the selection state; Default uses it to give every element a red
    /// line and fill and width 2 when selected.
    /// </summary>
    public ViewConfiguration SetSelection(Vect4? lineColor = null, Vect4? fillColor = null,
                                          int? priority = null, bool? dashedLine = null, int? lineWidth = null,
                                          double? alpha = null, string fontName = null, double? fontSize = null,
                                          bool? italicFont = null, bool? boldFont = null)
    {
      PolygonShapeSettings.SelectionSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      CenterLineSettings.SelectionSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ProfileSettings.SelectionSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      InfillSettings.SelectionSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      NetComponentSettings.SelectionSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ExternConnectionSettings.SelectionSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont);
      return this;
    }

    /// <summary>
    /// Same pattern, applied to the hover state; Default uses it for brown, width 2 and bold text.
    /// </summary>
    public ViewConfiguration SetHover(Vect4? lineColor = null, Vect4? fillColor = null,
                                      int? priority = null, bool? dashedLine = null, int? lineWidth = null,
                                      double? alpha = null, string fontName = null, double? fontSize = null,
                                      bool? italicFont = null, bool? boldFont = null)
    {
      PolygonShapeSettings.HoverSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      CenterLineSettings.HoverSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ProfileSettings.HoverSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      InfillSettings.HoverSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      NetComponentSettings.HoverSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
      ExternConnectionSettings.HoverSettings.Modify(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont);
      return this;
    }

    /// <summary>
    /// Builds a fresh instance on every read, so a caller can change the result without affecting
    /// other callers or later reads of Default.
    /// </summary>
    public static ViewConfiguration Default
    {
      get
      {
        // The object initializer assigns every element settings object before the chained
        // SetSelection and SetHover run, which satisfies their non-null precondition.
        var viewConfiguration = new ViewConfiguration
        {
          BackgroundColor = Colors.LightGray,
          PolygonShapeSettings = new ViewSettings(Colors.Black, Colors.LightGray)
            , InactiveGridPolygonSettings = new ViewSubsettings(Colors.DarkGray, Colors.LightGray, 0, 1)
                                                  .Modify(
                                                    null, null, null, null, null, 0.5
                                                  )
            , CenterLineSettings = new SegmentViewSettings(Colors.Black, null, 2000, false, 1, null, "Arial", 10.0)
                                     .SetContour(null, null, null, null, 2, null)
                                     .SetBackground(Colors.Blue, null, null, true)
            , ProfileSettings = new SegmentViewSettings(Colors.Black, Colors.LightKhaki, 1000, false, 1, null)
                                  .SetContour(null, Colors.DarkKhaki)
                                  .SetBackground(null, null, null, null, null, 0.1)
            , InfillSettings = new ViewSettings(Colors.Blue, Colors.LightBlue, 3000, false, 1, 0.5, "Arial", 10.0)
                                 .SetBackground(null, null, null, null, null, 0.25)
            , NetComponentSettings = new NetComponentViewSettings(Colors.Black, Colors.LightGray, 4000, false, 1)
                                       .SetFixed(null, Colors.DarkGray)
            , NetComponentHanldleParameters = new GraphicNCHandleParameters(0.18, 0.35, 0.09, BoxPlacementType.LeftOrBottom, BoxPlacementType.RightOrTop, false)
            , XDimensionViewParameters = new XDimensionViewParameters(0.0, 0.01, 0.08, 30.0, 0.32)
            , ExternConnectionSettings = new ViewSettings(Colors.Red, Colors.Red, 4000, false, 1)
            , ExternConnectionRadius = 0.2
            , World2MeasurementUnitScale = 1000
            , MesurementUnitPrecision = 0
            , Dim2CornerTargets = XDimensionTargets.CenterLines
        }
                                        .SetSelection(Colors.Red, Colors.Red, null, null, 2)
                                        .SetHover(Colors.Brown, Colors.Brown, null, null, 2, boldFont: true);
        // Runs after the blanket SetHover, so these net component hover values are applied last
        // and take precedence for that element; moving it before the chain would let SetHover
        // apply its values afterwards.
        viewConfiguration.NetComponentSettings.SetHover(Colors.Black, Colors.DarkSalmon, null, null, 1);
        return viewConfiguration;
      }
    }


    /// <summary>
    /// Uses the indexer, so an existing name is replaced rather than rejected, and a null name
    /// throws ArgumentNullException.
    /// </summary>
    public ViewConfiguration SetCustom(string customSettingName, ViewSettings viewSettings)
    {
      CustomSettings[customSettingName] = viewSettings;
      return this;
    }

    /// <summary>
    /// Wraps the arguments in a new ViewSettings and stores it through the other overload; unlike
    /// the state setters, the line color is required and priority, dash and width have concrete
    /// defaults of 0, false and 1.
    /// </summary>
    public ViewConfiguration SetCustom(string customSettingName, Vect4 lineColor, Vect4? fillColor = null, 
                                       int priority = 0, bool dashedLine = false, int lineWidth = 1, 
                                       double? alpha = null, string fontName = null, double? fontSize = null,
                                       bool? italicFont = null, bool? boldFont = null)
    {
      return SetCustom(customSettingName, new ViewSettings(lineColor, fillColor, priority, dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont));
    }

    /// <summary>
    /// Math.Round without a MidpointRounding argument rounds halves to even, so with precision 0
    /// the value 2.5 becomes 2 and 3.5 becomes 4.
    /// </summary>
    public double Round(double valueInMeasurmentUnits)
    {
      return System.Math.Round(valueInMeasurmentUnits, MesurementUnitPrecision);
    }

    /// <summary>
    /// Scales first and rounds second; with scale 1000 and precision 0, 0.25 gives 250 and 0.0004
    /// gives 0.4, which rounds to 0.
    /// </summary>
    public double ToRoundedMeasurementUnits(double valueInWorldUnits)
    {
      return Round(valueInWorldUnits*World2MeasurementUnitScale);
    }

    /// <summary>
    /// Produces a composite format item for string.Format whose decimals match Round; position 1
    /// with precision 2 yields "{1:F2}", and the Default precision of 0 yields "{0:F0}".
    /// </summary>
    public string CreateRoundingFormatString(int position = 0)
    {
      return "{" + position + ":F"+MesurementUnitPrecision+"}";
    }

    /// <summary>
    /// Inverse of the scaling in ToRoundedMeasurementUnits but without rounding; with scale 1000,
    /// 250 gives back 0.25.
    /// </summary>
    public double ToWorldUnits(double valueInMeasurementUnits)
    {
      return valueInMeasurementUnits/World2MeasurementUnitScale;
    }

    /// <summary>
    /// Created with the instance and readonly, so CustomSettings never returns null and always
    /// returns the same dictionary object.
    /// </summary>
    private readonly Dictionary<string, ViewSettings> _customSettings = new Dictionary<string, ViewSettings>();
  }
}
