/*
 * Gives imported entities a gray look by overriding GetResource. The width and style still come
 * from the base GetPen, but the normal and red pens are black, and hatch brushes become black at
 * 0.2 alpha. The green and blue pens and brushes keep the base provider's highlight colors. The
 * result comes from the factory's cache, as in the base version.
 */
using System;
using VisualDrawing.Graphics;
using WW.Cad.Model.Entities;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
  public class GrayResourceProvider : VisualDrawingResourceProvider
  {
    #region Properties

    public VisualDrawingDatabase Drawing { get; }

    #endregion

    #region Construction

    /// <summary>
    /// The drawing supplies the factory passed to the base provider and is kept in Drawing.
    /// </summary>
    public GrayResourceProvider(VisualDrawingDatabase drawing) : base(drawing.Factory)
    {
      this.Drawing = drawing;
    }

    #endregion

    public override VisualGraphicsResource GetResource(DxfEntity entity)
    {
      var pen = this.GetPen(entity);
      var bnwPen = new VisualPen(Welnevan.Math.LinearAlgebra.Vect4.Black, pen.Width, pen.Style);
      var greenPen = new VisualPen(new Welnevan.Math.LinearAlgebra.Vect4(0.0, 0.8, 0.0), pen.Width, pen.Style);
      var bluePen = new VisualPen(new Welnevan.Math.LinearAlgebra.Vect4(0.5, 0.7, 1.0), pen.Width, pen.Style);
      var redPen = new VisualPen(Welnevan.Math.LinearAlgebra.Vect4.Black, pen.Width, pen.Style);
      var brush = this.GetBrush(entity);
      VisualBrush bnwBrush = null, greenBrush = null, blueBrush = null, redBrush = null;
      if (brush != null)
      {
        bnwBrush = new VisualBrush(new Welnevan.Math.LinearAlgebra.Vect4(0.0, 0.0, 0.0, 0.2), brush.Style);
        greenBrush = new VisualBrush(new Welnevan.Math.LinearAlgebra.Vect4(0.8, 1.0, 0.8, 0.4), brush.Style);
        blueBrush = new VisualBrush(new Welnevan.Math.LinearAlgebra.Vect4(0.7, 0.9, 1.0, 0.4), brush.Style);
        redBrush = new VisualBrush(new Welnevan.Math.LinearAlgebra.Vect4(0.0, 0.0, 0.0, 0.2), brush.Style);
      }
      var font = this.GetFont(entity);
      return this.Factory.GetCachedVisualResource(bnwPen, greenPen, bluePen, redPen,
        bnwBrush, greenBrush, blueBrush, redBrush, font);
    }
  }
}
