using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation
{
  /// <summary>
  /// Tuning values for variance shadow mapping. Duplicate copies every property.
  /// </summary>
  public class ShadowSettings : ProductModeling.IDuplicatable
  {
    /// <summary>
    /// Epsilon value for variance area lights - preventing negative values at the border of a shadow
    /// </summary>
    public float VarianceEpsilon { get; set; }

    /// <summary>
    /// Limits the maximum value of the Chebychev inequality for variance shadow mapping. Lowering this value increases the amount of light bleeding.
    /// </summary>
    public float ChebychevEpsilon { get; set; }

    /// <summary>
    /// Show some debug geometry to visualize the shadow box that is used for competing the shadow map matrix
    /// </summary>
    public bool DebugShowShadowBox { get; set; }

    public Vect3F DebugShadowBoxColor { get; set; }


    public float TransparentShadowOpacity { get; set; }
    public int MaxShadowMapMultisamleCount { get; set; }

    public GaussFilterSizeMeasuringMode GaussFilterSizeMeasuringMode { get; set; }
    public float GaussFilterSize { get; set; }

    /// <summary>
    /// Defaults to false, so a shadow that is no longer valid is not redrawn automatically.
    /// </summary>
    public bool AutoInvalidateShadows { get; set; } //true: A new bitmap will be drawn if the current shadow is no longer valid

    public ShadowSettings()
    {
      // A small positive value for the variance epsilon; ChebychevEpsilon starts at 0.5.
      VarianceEpsilon = 0.0001f;
      ChebychevEpsilon = 0.5f;

      DebugShadowBoxColor = new Vect3F(1,0,0);

      GaussFilterSizeMeasuringMode = GaussFilterSizeMeasuringMode.ShadowMapPixels;
      // With the default mode, this size is counted in shadow map pixels.
      GaussFilterSize = 7;

      AutoInvalidateShadows = false;
      TransparentShadowOpacity = 0.2f;
      MaxShadowMapMultisamleCount = 4;
    }

    public object Duplicate(ProductModeling.DuplicationContext context)
    {
      return new ShadowSettings()
      {
        ChebychevEpsilon = ChebychevEpsilon,
        DebugShadowBoxColor = DebugShadowBoxColor,
        DebugShowShadowBox = DebugShowShadowBox,
        GaussFilterSize = GaussFilterSize,
        GaussFilterSizeMeasuringMode = GaussFilterSizeMeasuringMode,
        VarianceEpsilon = VarianceEpsilon,
        AutoInvalidateShadows = AutoInvalidateShadows,
        TransparentShadowOpacity = TransparentShadowOpacity,
        MaxShadowMapMultisamleCount = MaxShadowMapMultisamleCount
      };
    }
  }
}
