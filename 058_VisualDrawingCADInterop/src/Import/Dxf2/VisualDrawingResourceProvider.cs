/*
 * Turns DXF entity attributes into the pens, brushes, fonts and colors of the visual drawing
 * library. GetResource combines GetPen, GetBrush and GetFont into a cached graphics resource with
 * four pen and four brush variants, and subclasses override it to change those colors. Widths,
 * line types, colors and transparency given as ByLayer or ByBlock are looked up on the entity's
 * layer or owning block, and indexed colors go through the library's classic indexed color set.
 * Configuration supplies the pixel scale and the editor foreground color.
 */
using System;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Objects;
using WW.Cad.Model.Tables;
using WW.Drawing;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
  public class VisualDrawingResourceProvider : IVisualDrawingResourceProvider
  {
    #region Properties

    public VisualDrawingFactory Factory { get; }

    public ImportConfiguration Configuration { get; set; }

    #endregion

    #region Construction

    public VisualDrawingResourceProvider(VisualDrawingFactory factory)
    {
      this.Factory = factory;

      this.Configuration = new ImportConfiguration();
    }

    #endregion

    public VisualPen GetPen(DxfEntity entity)
    {
      int width;
      // DXF line weight is in hundredths of a millimetre, so width = weight × 0.01 ×
      // PixelsPerMillimeter, truncated and at least 1; for example, 50 at 4 px/mm gives 2. The
      // value -1 takes the layer's weight, -2 takes the owning block's weight (1 outside a block),
      // and -3 gives 1.
      switch (entity.LineWeight)
      {
        case -3:
          width = 1;
          break;
        case -1:
          width = Math.Max(1, (int)(entity.Layer.LineWeight * 0.01 * this.Configuration.PixelsPerMillimeter));
          break;
        case -2:
          DxfBlock block = entity.OwnerObjectSoftReference as DxfBlock;
          width = block != null ? Math.Max(1, (int)(block.BlockBegin.LineWeight * 0.01 * this.Configuration.PixelsPerMillimeter)) : 1;
          break;
        default:
          width = Math.Max(1, (int)(entity.LineWeight * 0.01 * this.Configuration.PixelsPerMillimeter));
          break;
      }

      // Determine dash pattern based on line type.
      VisualPen.LineStyles style = VisualPen.LineStyles.Solid;
      // Lengths come from the layer's line type only when the entity's line type is named exactly
      // ByLayer. Positive lengths are dashes, negative lengths are gaps and zero is a dot.
      double[] dashPattern = ((entity.LineType.Name == "ByLayer") ? entity.Layer.LineType : entity.LineType)
        .Elements.Select(e => e.Length).ToArray();
      if (dashPattern.Length > 0)
      {
        var dashStyle = style;
        double dash = -1;
        // The first element sets the starting guess: zero gives Dash, positive gives Dot and
        // records its length, and negative keeps Solid.
        if (ApproximateComparer.Default.IsZero(dashPattern[0]))
          dashStyle = VisualPen.LineStyles.Dash;
        else if (ApproximateComparer.Default.IsPositive(dashPattern[0]))
        {
          dashStyle = VisualPen.LineStyles.Dot;
          dash = dashPattern[0];
        }

        // Later gaps are skipped. Zeros step Solid to Dash, Dot to Dash2 and Dash2 to Dash3. A
        // positive equal to the recorded length sets Dot if the style so far is Dash2 or ranks at
        // or below Dot. Anything else sets Pattern, which nothing resets. For example, [0.5,
        // -0.25, 0.5, -0.25] stays Dot, while [0.5, -0.2, 0.25] becomes Pattern.
        for (int i = 1; i < dashPattern.Length; i++)
        {
          var el = dashPattern[i];
          if (ApproximateComparer.Default.IsNegative(el))
            continue;
          if (ApproximateComparer.Default.IsZero(el))
          {
            switch (dashStyle)
            {
              case VisualPen.LineStyles.Dash:
                continue;
              case VisualPen.LineStyles.Solid:
                dashStyle = VisualPen.LineStyles.Dash;
                continue;
              case VisualPen.LineStyles.Dot:
                dashStyle = VisualPen.LineStyles.Dash2;
                continue;
              case VisualPen.LineStyles.Dash2:
                dashStyle = VisualPen.LineStyles.Dash3;
                continue;
              default:
                style = VisualPen.LineStyles.Pattern;
                break;
            }
          }
          else
          {
            // If no length was recorded (the first element was zero or negative), the first
            // positive length becomes the one to match.
            if (ApproximateComparer.Default.Equals(dash, -1.0))
              dash = dashPattern[i];
            if (ApproximateComparer.Default.Equals(dashPattern[i], dash))
            {
              if (dashStyle <= VisualPen.LineStyles.Dot || dashStyle == VisualPen.LineStyles.Dash2)
              {
                dashStyle = VisualPen.LineStyles.Dot;
                continue;
              }
              else
              {
                style = VisualPen.LineStyles.Pattern;
                break;
              }
            }
            else
            {
              style = VisualPen.LineStyles.Pattern;
              break;
            }
          }
        }
        if (style != VisualPen.LineStyles.Pattern)
          style = dashStyle;
      }

      VisualPen pen = new VisualPen(GetColor(entity), width, style);
      if (pen.Style == VisualPen.LineStyles.Pattern)
        pen.DashPattern = dashPattern.Where(s => !ApproximateComparer.Default.IsZero(s)).Select(s => (float)Math.Abs(s)).ToArray();

      return pen;
    }

    public VisualBrush GetBrush(DxfEntity entity)
    {
      // Only hatches get a brush; for any other entity the null result leaves every brush slot in
      // GetResource empty.
      if (entity is DxfHatch hatch)
        return new VisualBrush(this.GetColor(entity), GetFillStyle(hatch.Pattern));

      return null;
    }

    public VisualFont GetFont(DxfEntity entity)
    {
      var text = entity as DxfText;
      if (text != null)
      {
        // The size is one unit: the converter passes the text height of the entity on as the
        // text's scale.
        return new VisualFont(text.Style.FontFamily.Name,
          1.0,
          text.Style.FontStyle.HasFlag(System.Drawing.FontStyle.Bold),
          text.Style.FontStyle.HasFlag(System.Drawing.FontStyle.Italic),
          text.Style.FontStyle.HasFlag(System.Drawing.FontStyle.Underline));
      }
      return null;
    }

    public Vect4 GetColor(Color color, byte alpha = 255)
    {
      var argb = color.ToArgbColor(DxfIndexedColorSet.AcadClassicIndexedColors);
      return new Vect4(argb.R / 255.0, argb.G / 255.0, argb.B / 255.0, alpha / 255.0);
    }

    public Vect4 GetColor(EntityColor color, byte alpha = 255)
    {
      // Foreground returns the configured editor color unchanged, so the alpha argument is
      // ignored.
      if (color.ColorType == ColorType.Foreground)
        return this.Configuration.EditorForegroundColor;

      if (color.ColorType == ColorType.ByColor)
        return new Vect4(color.R / 255.0, color.G / 255.0, color.B / 255.0, alpha / 255.0);

      if (color.ColorType == ColorType.ByColorIndex)
        return this.GetColor(Color.CreateFromColorIndex(color.ColorIndex));

      // Other kinds, such as ByLayer, throw here; the private entity overload resolves those.
      throw new NotSupportedException(string.Format("This method cannot provide color for {0}. Use an overload of this method for that!", color.ColorType));
    }

    public virtual VisualGraphicsResource GetResource(DxfEntity entity)
    {
      var pen = this.GetPen(entity);
      // The normal and red pens copy the entity's color, green and blue use fixed colors, and all
      // four share the same width and style. The brush variants follow the same scheme, with green
      // and blue made translucent at 0.4 alpha.
      var bnwPen = new VisualPen(pen.Color, pen.Width, pen.Style);
      var greenPen = new VisualPen(new Vect4(0.0, 0.8, 0.0), pen.Width, pen.Style);
      var bluePen = new VisualPen(new Vect4(0.5, 0.7, 1.0), pen.Width, pen.Style);
      var redPen = new VisualPen(pen.Color, pen.Width, pen.Style);
      var brush = this.GetBrush(entity);
      VisualBrush bnwBrush = null, greenBrush = null, blueBrush = null, redBrush = null;
      if (brush != null)
      {
        bnwBrush = new VisualBrush(brush.Color, brush.Style);
        greenBrush = new VisualBrush(new Vect4(0.8, 1.0, 0.8, 0.4), brush.Style);
        blueBrush = new VisualBrush(new Vect4(0.7, 0.9, 1.0, 0.4), brush.Style);
        redBrush = new VisualBrush(brush.Color, brush.Style);
      }
      var font = this.GetFont(entity);
      return this.Factory.GetCachedVisualResource(bnwPen, greenPen, bluePen, redPen,
        bnwBrush, greenBrush, blueBrush, redBrush, font);
    }

    #region Utilities

    private static VisualBrush.FillStyles GetFillStyle(DxfPattern pattern)
    {
      // A missing, unnamed or SOLID-named pattern fills solid; the name test ignores case.
      if (pattern == null || string.IsNullOrEmpty(pattern.Name) ||
        pattern.Name.ToUpperInvariant().Contains("SOLID"))
        return VisualBrush.FillStyles.Solid;

      // Other names are looked up in the pattern store and mapped by substring: ANSI to
      // DiagonalCross, ZIGZAG to Hexagonal, anything else to Crosshatch.
      var p = DxfPatternStore.GetPatternWithName(pattern.Name);
      if (p.Name.ToUpperInvariant().Contains("ANSI"))
        return VisualBrush.FillStyles.DiagonalCross;
      if (p.Name.ToUpperInvariant().Contains("ZIGZAG"))
        return VisualBrush.FillStyles.Hexagonal;

      return VisualBrush.FillStyles.Crosshatch;
    }

    /// <summary>
    /// Returns the DXF transparency as an alpha that can be used by .NET stuff.
    /// </summary>
    private static byte GetTransparency(DxfEntity entity)
    {
      // ByLayer uses the layer's alpha, ByBlock uses the owning block's alpha (opaque 255 without
      // a block owner), and Alpha uses the entity's own; other types throw.
      switch (entity.Transparency.TransparencyType)
      {
        case TransparencyType.ByLayer:
          return entity.Layer.Transparency.Alpha;

        case TransparencyType.ByBlock:
          var block = entity.OwnerObjectSoftReference as DxfBlock;
          if (block != null)
            return block.BlockBegin.Transparency.Alpha;

          return Convert.ToByte(255);

        case TransparencyType.Alpha:
          return entity.Transparency.Alpha;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    private Vect4 GetColor(DxfEntity entity)
    {
      // ByLayer resolves the layer color through the palette and ByColor uses the entity's RGB,
      // both with alpha from GetTransparency. Foreground returns the configured color unchanged.
      switch (entity.Color.ColorType)
      {
        case ColorType.ByLayer:
          var color = entity.Layer.Color.ToArgbColor(DxfIndexedColorSet.AcadClassicIndexedColors);
          return new Vect4(color.R / 255.0, color.G / 255.0, color.B / 255.0, GetTransparency(entity) / 255.0);
        case ColorType.Foreground:
          return this.Configuration.EditorForegroundColor;
        case ColorType.ByColor:
          return new Vect4(entity.Color.R / 255.0, entity.Color.G / 255.0, entity.Color.B / 255.0, GetTransparency(entity) / 255.0);
        default:
          // Other kinds prefer the entity's DxfColor when one is set, or else convert the entity
          // color through the palette.
          var dxfColor = entity.DxfColor;
          var argb = dxfColor == null
            ? entity.Color.ToArgbColor(DxfIndexedColorSet.AcadClassicIndexedColors)
            : dxfColor.Color.ToArgbColor(DxfIndexedColorSet.AcadClassicIndexedColors);
          return new Vect4(argb.R / 255.0, argb.G / 255.0, argb.B / 255.0, GetTransparency(entity) / 255.0);
      }
    }

    #endregion
  }
}
