/*
 * Converts the shapes of a parsed SVG symbol into drawing elements and adds them to the 2D
 * database, at most one element per polygon, path, text, line or circle visited. Each visit method
 * finds the centre of the enclosing symbol group and scales it by the multiplier. It then gives
 * the new element a transform that combines a uniform scale by the symbol scale about that centre
 * with the shift held in mTranslateVec. The visitor changes no state after construction, so shapes
 * can be visited in any order. Text, line and circle catch their exceptions and are skipped when a
 * number fails to parse; polygon and path have no catch.
 */
namespace PrintControl
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Welnevan.Math;
    using System.Drawing;
    using Welnevan.Math.LinearAlgebra;
    using System.IO;
    using VisualDrawing;
    using VisualDrawing.Elements;
    using PrintControl.DrawingElements;
    using SVGLib;

    /// <summary>
    /// Turns symbol shapes into drawing elements on one layer. Coordinates are scaled by the
    /// multiplier and converted from millimetres to metres, with y turned upward as in
    /// ConvertVisitor (a path's by a mirror).
    /// </summary>
    internal class ConvertSymbolVisitor : IVisitor
    {
        private double mul;
        private double toMeter = 0.001;//millimeters
        private double symbolScale;
        private Layer2D mLayerName;
        private Vect2 mTranslateVec;

        /// <summary>
        /// The offset is the original translation scaled by the negated multiplier: (10, 5) with a
        /// multiplier of 2 gives (-20, -10).
        /// </summary>
        internal ConvertSymbolVisitor(double pMul, Layer2D pLayerName, Vect2 pOriginalTranslateVec,  double pSymbolScale)
        {
            mul = pMul;
            symbolScale = pSymbolScale;
            mLayerName = pLayerName;
            mTranslateVec = pOriginalTranslateVec;
            mTranslateVec.Scale(-mul);
        }
        /// <summary>
        /// Same as the other constructor, then the centre position is added unscaled: (-20, -10)
        /// plus (3, 4) gives (-17, -6).
        /// </summary>
        internal ConvertSymbolVisitor(double pMul, Layer2D pLayerName, Vect2 pOriginalTranslateVec, double pSymbolScale, Vect2 pCenterPosVec)
        {
            mul = pMul;
            symbolScale = pSymbolScale;
            mLayerName = pLayerName;
            mTranslateVec = pOriginalTranslateVec;
            mTranslateVec.Scale(-mul);
            mTranslateVec.Add(pCenterPosVec);
        }

        private Vect2 Point(double pX, double pY)
        {
            // With a multiplier of 2, (20, 30) becomes (0.04, -0.06).
            return new Vect2(pX * mul * toMeter, -pY * mul * toMeter);
        }

        public void VisitSvgPolygon(SvgPolygon pPolygon)
        {
            // Values alternate x then y, tracked by this flag; a point is added only once its y is
            // read, so an odd trailing value is dropped. Double.Parse throws on any non-numeric
            // token, including the single empty token an empty Points string yields.
            bool lAddToProcess = true;
            List<Vect2> rPoints = new List<Vect2>();
            Vect2 lPoint = new Vect2();
            // The points are split on commas, with spaces around them allowed, or on spaces
            // alone.
            string separators = @"\s*,\s*|\s+";
            foreach (string lStr in Regex.Split(pPolygon.Points.Trim(), separators))
            {
                if (lAddToProcess)
                {
                    //это x-координата
                    lPoint = new Vect2();
                    lPoint.x = Double.Parse(lStr) * mul * toMeter;
                }
                else
                {
                    //это y-координата
                    lPoint.y = -Double.Parse(lStr) * mul * toMeter;
                    rPoints.Add(lPoint);
                }
               
                lAddToProcess = !lAddToProcess;
            }
            // The group centre, scaled by the multiplier, is the fixed point of the symbol
            // scaling.
            Vect2 lOriginvec = GetSymbolCenter(pPolygon) * mul;
            
            PrintControl.DrawingElements.Polygon lNewPolygon = new PrintControl.DrawingElements.Polygon(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null 
                , ResourceManager.GetPolygonResource(MainForm.Framework.Database2D, pPolygon.Fill, pPolygon.Stroke, pPolygon.StrokeWidth)
                , MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                rPoints, Matrix3x3.CreateUniformScale(ref lOriginvec, symbolScale) * Matrix3x3.CreateTranslation(mTranslateVec));

            MainForm.Framework.Database2D.AddElement(lNewPolygon);
        }
        public void VisitSvgPath(SvgPath pPath)
        {
            Vect2 lOriginvec = GetSymbolCenter(pPath) * mul;
            // The path takes the raw data string plus the factor mul * toMeter instead of points
            // built by Point, so the mirror in front of the transform is what turns its y upward.
            PrintControl.DrawingElements.Path lNewPath = new PrintControl.DrawingElements.Path(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                ResourceManager.GetLineResource(MainForm.Framework.Database2D, pPath.Fill, pPath.Stroke, pPath.StrokeWidth)
                , MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                pPath.PathData, mul * toMeter, Matrix3x3.CreateScale(1, -1) * Matrix3x3.CreateUniformScale(ref lOriginvec, symbolScale) * Matrix3x3.CreateTranslation(mTranslateVec));
            MainForm.Framework.Database2D.AddElement(lNewPath);
        }
        public void VisitSvgText(SvgText pText)
        {
            // ZeroDeterminantException is ignored without logging; any other exception goes to
            // err.LogExceptionAndReturnFalse inside the filter, and the empty catch body runs only
            // if that call returns true.
            ErrH err = new ErrH("SvgDoc", "VisitSvgText");
            try
            {
                Vect2 lOriginvec = GetSymbolCenter(pText) * mul;

                double lX; double lY; double lSize;
                // X, Y and FontSize must all parse, otherwise no text element is added.
                if (Numbers.ParseDouble(pText.X, out lX) && Numbers.ParseDouble(pText.Y, out lY) && Numbers.ParseDouble(pText.FontSize, out lSize))
                {

                    // Text is always filled black, whatever the element's fill.
                    Color FillColor = Color.Black;
                    Object lStyle;
                    pText.GetAttributeValue(SvgAttribute._SvgAttribute.attrStyle_Style, out lStyle);
                    // A Rotate value that fails to parse leaves the angle at 0.
                    double lRotationAngle = 0;
                    double lTextRotation; 
                    if (Numbers.ParseDouble(pText.Rotate, out lTextRotation))
                    { 
                    lRotationAngle = lTextRotation; 
                    }
                    
                    // The font size gets the same multiplier and millimetre conversion as the
                    // position, e.g. size 5 at multiplier 2 becomes 0.01.
                    PrintControl.DrawingElements.Text lNewSvgText = new PrintControl.DrawingElements.Text(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                        ResourceManager.GetTextResource(MainForm.Framework.Database2D, FillColor, pText.FontFamily), MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                        pText.Value,
                        Point(lX, lY), lSize * mul * toMeter, lRotationAngle, Matrix3x3.CreateUniformScale(ref lOriginvec, symbolScale) * Matrix3x3.CreateTranslation(mTranslateVec));
                    MainForm.Framework.Database2D.AddElement(lNewSvgText);
                }
            }
            catch (ZeroDeterminantException) { }
            catch (Exception lExc) when (err.LogExceptionAndReturnFalse("Error from VisitSvgText" + lExc.Message))
            {
 
            }
        }
        public void VisitSvgLine(SvgLine pLine)
        {
            try
            {
                Vect2 lOriginvec = GetSymbolCenter(pLine)* mul;

                double lX1; double lX2; double lY1; double lY2;
                // All four coordinates must parse; the catch ignores every exception, so a failing
                // line simply does not appear.
                if (Numbers.ParseDouble(pLine.X1, out lX1) && Numbers.ParseDouble(pLine.X2, out lX2) && Numbers.ParseDouble(pLine.Y1, out lY1) && Numbers.ParseDouble(pLine.Y2, out lY2))
                {
                    PrintControl.DrawingElements.Line lNewLine = new PrintControl.DrawingElements.Line(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                        ResourceManager.GetLineResource(MainForm.Framework.Database2D, pLine.Fill, pLine.Stroke, pLine.StrokeWidth)
                        , MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                        Point(lX1, lY1), Point(lX2, lY2), Matrix3x3.CreateUniformScale(ref lOriginvec, symbolScale) * Matrix3x3.CreateTranslation(mTranslateVec));
                    MainForm.Framework.Database2D.AddElement(lNewLine);
                }
            }
            catch (Exception) { }

        }
        public void VisitSvgCircle(SvgCircle pCircle)
        {
            try
            {
                Vect2 lOriginvec = GetSymbolCenter(pCircle)* mul;
                double lCX; double lCY; double pR;
                if (Numbers.ParseDouble(pCircle.CX, out lCX) && Numbers.ParseDouble(pCircle.CY, out lCY) && Numbers.ParseDouble(pCircle.R, out pR))
                {
                    // The radius is a length, so it is converted without Point's y flip: radius 5
                    // at multiplier 2 becomes 0.01.
                    PrintControl.DrawingElements.Circle lNewSvgCircle = new PrintControl.DrawingElements.Circle(MainForm.Framework.Get2DLayer(mLayerName), MainForm.Framework.Get2DLayerDrawingPriority(mLayerName), null,
                        ResourceManager.GetPolygonResource(MainForm.Framework.Database2D, pCircle.Fill, pCircle.Stroke, pCircle.StrokeWidth)
                        , MainForm.GDIControl.Device, MainForm.Framework.Database2D.Factory,
                        Point(lCX, lCY), pR * mul * toMeter, Matrix3x3.CreateUniformScale(ref lOriginvec, symbolScale) * Matrix3x3.CreateTranslation(mTranslateVec));
                    MainForm.Framework.Database2D.AddElement(lNewSvgCircle);
                }
            }
            catch (Exception) { }
        }
      
        private Vect2 GetSymbolCenter(SvgElement pElement)
        {
            // The group's Id is compared in upper case, so ids such as "symbol1" or "Symbol_A"
            // match; shapes outside such a group scale about (0, 0).
            if (pElement.getParent() is SvgGroup && (pElement.getParent() as SvgGroup).Id.ToUpper().StartsWith("SYMBOL"))
            {
                return (pElement.getParent() as SvgGroup).BoundingBoxCenter;
            }
            return new Vect2(0, 0);
        }
    }
}
