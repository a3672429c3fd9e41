namespace PrintControl
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using Welnevan.Math.LinearAlgebra;
    using VisualDrawing;
    using PrintControl.DrawingElements;
    using SVGLib;

    /// <summary>
    /// Turns the drawing's shapes (all but the symbols, see ConvertSymbolVisitor) into drawing
    /// elements on one layer. Coordinates are scaled by the multiplier and converted from
    /// millimetres to metres, with y turned from the SVG's downward to the drawing's upward, then
    /// moved by the negated, scaled original offset and the optional centre position.
    /// </summary>
    internal class ConvertVisitor : IVisitor
    {
        private double mul;
        private double toMeter = 0.001;//millimeters
        private Layer2D mLayerName;
        private Vect2 mTranslateVec;

        internal ConvertVisitor(double pMul, Layer2D pLayerName, Vect2 pOriginalTranslateVec)
        {
            mul = pMul;
            mLayerName = pLayerName;
            mTranslateVec = pOriginalTranslateVec;
            mTranslateVec.Scale(-mul);
        }

        internal ConvertVisitor(double pMul, Layer2D pLayerName, Vect2 pOriginalTranslateVec, Vect2 pCenterPosVec)
            : this(pMul, pLayerName, pOriginalTranslateVec)
        {
            mTranslateVec.Add(pCenterPosVec);
        }

        private Matrix3x3 Transform
        {
            get { return Matrix3x3.CreateTranslation(mTranslateVec); }
        }

        private Vect2 Point(double pX, double pY)
        {
            return new Vect2(pX * mul * toMeter, -pY * mul * toMeter);
        }

        public void VisitSvgPolygon(SvgPolygon pPolygon)
        {
            List<Vect2> rPoints = new List<Vect2>();
            string[] values = Regex.Split(pPolygon.Points.Trim(), @"\s*,\s*|\s+");
            // Values come in x, y pairs; an odd last value is dropped.
            double lX; double lY;
            for (int i = 0; i + 1 < values.Length; i += 2)
            {
                if (Numbers.ParseDouble(values[i], out lX) && Numbers.ParseDouble(values[i + 1], out lY))
                {
                    rPoints.Add(Point(lX, lY));
                }
            }
            PrintControl.DrawingElements.Polygon lNewPolygon = new PrintControl.DrawingElements.Polygon(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                ResourceManager.GetPolygonResource(MainForm.Framework.Database2D, pPolygon.Fill, pPolygon.Stroke, pPolygon.StrokeWidth),
                MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory, rPoints, Transform);
            MainForm.Framework.Database2D.AddElement(lNewPolygon);
        }

        /// <summary>
        /// The path data is handed on unparsed, so its y is turned by a mirror ahead of the move.
        /// </summary>
        public void VisitSvgPath(SvgPath pPath)
        {
            PrintControl.DrawingElements.Path lNewPath = new PrintControl.DrawingElements.Path(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                ResourceManager.GetLineResource(MainForm.Framework.Database2D, pPath.Fill, pPath.Stroke, pPath.StrokeWidth),
                MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory, pPath.PathData, mul * toMeter, Matrix3x3.CreateScale(1, -1) * Transform);
            MainForm.Framework.Database2D.AddElement(lNewPath);
        }

        public void VisitSvgText(SvgText pText)
        {
            double lX; double lY; double lSize; double lRotation;
            if (Numbers.ParseDouble(pText.X, out lX) && Numbers.ParseDouble(pText.Y, out lY) && Numbers.ParseDouble(pText.FontSize, out lSize))
            {
                PrintControl.DrawingElements.Text lNewSvgText = new PrintControl.DrawingElements.Text(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                    ResourceManager.GetTextResource(MainForm.Framework.Database2D, Color.Black, pText.FontFamily), MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                    pText.Value, Point(lX, lY), lSize * mul * toMeter,
                    Numbers.ParseDouble(pText.Rotate, out lRotation) ? lRotation : 0, Transform);
                MainForm.Framework.Database2D.AddElement(lNewSvgText);
            }
        }

        public void VisitSvgLine(SvgLine pLine)
        {
            double lX1; double lX2; double lY1; double lY2;
            if (Numbers.ParseDouble(pLine.X1, out lX1) && Numbers.ParseDouble(pLine.X2, out lX2) && Numbers.ParseDouble(pLine.Y1, out lY1) && Numbers.ParseDouble(pLine.Y2, out lY2))
            {
                PrintControl.DrawingElements.Line lNewLine = new PrintControl.DrawingElements.Line(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                    ResourceManager.GetLineResource(MainForm.Framework.Database2D, pLine.Fill, pLine.Stroke, pLine.StrokeWidth),
                    MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                    Point(lX1, lY1), Point(lX2, lY2), Transform);
                MainForm.Framework.Database2D.AddElement(lNewLine);
            }
        }

        public void VisitSvgCircle(SvgCircle pCircle)
        {
            double lCX; double lCY; double lR;
            if (Numbers.ParseDouble(pCircle.CX, out lCX) && Numbers.ParseDouble(pCircle.CY, out lCY) && Numbers.ParseDouble(pCircle.R, out lR))
            {
                PrintControl.DrawingElements.Circle lNewSvgCircle = new PrintControl.DrawingElements.Circle(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                    ResourceManager.GetPolygonResource(MainForm.Framework.Database2D, pCircle.Fill, pCircle.Stroke, pCircle.StrokeWidth),
                    MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                    Point(lCX, lCY), lR * mul * toMeter, Transform);
                MainForm.Framework.Database2D.AddElement(lNewSvgCircle);
            }
        }
    }
}
