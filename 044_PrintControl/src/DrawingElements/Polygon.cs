/*
 * Builds a shape whose main contour is the open chain of straight lines joining the given vertices
 * in list order, wrapped in its own symbol with transform pTranMat.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace PrintControl.DrawingElements
{
    /// <summary>
    /// Gleichnamige Klasse zur Erzeugung eines Polygons
    /// </summary>
    internal class Polygon : VisualSymbol
    {
        public Polygon(
            System.Guid pLayerId,
            int pDrawingPriority,
            VisualDrawingElement pParent,
            VisualGraphicsResource pRsc,
            VisualDrawingDevice pDevice,
            VisualDrawingFactory pFactory,
            List<Vect2> pVertices2d,
            Matrix3x3 pTranMat
            )
            : base(System.Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, pTranMat, pRsc)
        {
            Welnevan.AppFwExt.Validator.Check(pDevice, "pDevice");
            Welnevan.AppFwExt.Validator.Check(pFactory, "pFactory");
            VisualDrawing.VisualValidator.CheckPen(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckFont(pRsc, "pRsc");

            // An empty list is rejected, while a single vertex passes and gives a contour with no
            // lines.
            if (pVertices2d.Count == 0)
            {
                throw new System.ArgumentException(" points count must be greater than 0.");
            }

            
            VisualShape polygon = pFactory.GetVisualShape(pLayerId,pDrawingPriority, this, Matrix3x3.Identity, pRsc);

            List<VisualCurve> curvelist = new List<VisualCurve>();
            // Lines join vertex i to vertex i + 1 up to the last pair, and the last vertex is not
            // joined back to the first. A closed outline therefore needs its first point repeated
            // at the end, as Grid does, and five points give four lines.
            for (int i = 0; i < pVertices2d.Count-1; i++)
            {
                VisualLine line = pFactory.GetVisualLine(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, pRsc, new Vect2(pVertices2d[i].x, pVertices2d[i].y), new Vect2(pVertices2d[i + 1].x, pVertices2d[i + 1].y));
                curvelist.Add(line);
            }

            polygon.SetMainContour(curvelist);

            mCollection.AddElement(polygon);
        }
    }
}
