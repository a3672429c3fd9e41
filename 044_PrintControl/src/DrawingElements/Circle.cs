/*
 * Builds a drawable circle as a symbol that holds one elliptical arc with equal radii, running
 * from 0 to 360 degrees. The symbol's transform pTranMat goes to the base, while the arc itself
 * gets the identity, so the arc is placed only through its parent symbol.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace PrintControl.DrawingElements
{
    /// <summary>
    /// Gleichnamige Klasse zur Erzeugung eines Kreises.
    /// </summary>
    internal class Circle : VisualSymbol
    {
        public Circle(
            System.Guid pLayerId,
            int pDrawingPriority,
            VisualDrawingElement pParent,
            VisualGraphicsResource pRsc,
            VisualDrawingDevice pDevice,
            VisualDrawingFactory pFactory,
            Vect2 pCircle,
            double pRadius,
             Matrix3x3 pTranMat
            )
            : base(System.Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, pTranMat, pRsc)
        {
            Welnevan.AppFwExt.Validator.Check(pDevice, "pDevice");
            Welnevan.AppFwExt.Validator.Check(pFactory, "pFactory");
            VisualDrawing.VisualValidator.CheckPen(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckFont(pRsc, "pRsc");

            // pCircle and pRadius pass through unchanged, and the arc's parent is this symbol,
            // which then collects it.
            VisualEllipticalArc arc = pFactory.GetVisualEllipticalArc(pLayerId,pDrawingPriority, this, Matrix3x3.Identity, pRsc, pCircle, pRadius, pRadius, 0, 360);
            mCollection.AddElement(arc);


        }
    }
}
