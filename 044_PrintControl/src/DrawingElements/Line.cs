/*
 * Wraps one straight segment from pBegin to pEnd in its own symbol, after checking the device, the
 * factory, and the pen, brush and font of pRsc. The symbol carries pTranMat and the inner line
 * uses the identity, so only the symbol's transform moves the segment.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace PrintControl.DrawingElements
{
    /// <summary>
    /// Gleichnamige Klasse zur Erzeugung einer Linie.
    /// </summary>
    internal class Line : VisualSymbol
    {
        public Line(
            System.Guid pLayerId,
            int pDrawingPriority,
            VisualDrawingElement pParent,
            VisualGraphicsResource pRsc,
            VisualDrawingDevice pDevice,
            VisualDrawingFactory pFactory,
            Vect2 pBegin,
            Vect2 pEnd,
            Matrix3x3 pTranMat
            )
            : base(System.Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, pTranMat, pRsc)
        {
            Welnevan.AppFwExt.Validator.Check(pDevice, "pDevice");
            Welnevan.AppFwExt.Validator.Check(pFactory, "pFactory");
            VisualDrawing.VisualValidator.CheckPen(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckFont(pRsc, "pRsc");

            // The endpoints are handed over unscaled; Grid builds its dividers through this class.
            VisualLine line = pFactory.GetVisualLine(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, pRsc, pBegin, pEnd);
            mCollection.AddElement(line);
        }
    }
}
