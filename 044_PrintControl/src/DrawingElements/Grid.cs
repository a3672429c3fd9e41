/*
 * Builds a table of equal cells as one symbol: an outline rectangle, the interior column and row
 * dividers, and one centered number label per cell. Cells are numbered row by row from 1 to rows
 * times columns. The outline and dividers use pRsc, while the labels use the grid text resource
 * from the framework's 2D database. pLeftTopPoint is one corner, and pWidth and pHeight extend
 * from it, so their signs set the direction of the grid.
 */
using System;
using System.Collections.Generic;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt;

namespace PrintControl.DrawingElements
{
    /// <summary>
    /// Gleichnamige Klasse zur Erzeugung einer Rasterung.
    /// </summary>
    internal class Grid : VisualSymbol
    {
        public Grid(
                     Guid pLayerId,
                     int pDrawingPriority,
                     VisualDrawingElement pParent,
                     VisualGraphicsResource pRsc,
                     VisualDrawingDevice pDevice,
                     VisualDrawingFactory pFactory,
                      Vect2 pLeftTopPoint,
                      double pWidth,
                      double pHeight,
                      int pRowCount,
                      int pColumnCount)
            : base(System.Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, Matrix3x3.Identity, pRsc)
        {
            Validator.Check(pDevice, "pDevice");
            Validator.Check(pFactory, "pFactory");
            VisualDrawing.VisualValidator.CheckPen(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckFont(pRsc, "pRsc");

            // Counts below 1 are rejected before anything is added, since the cell sizes below
            // divide by them.
            if (pRowCount < 1)
            { throw new ArgumentException(" row count must be greater than 0."); }
            if (pColumnCount < 1)
            { throw new ArgumentException(" column count must be greater than 0."); }
            //create a polygon that surrounds the grid

            List<Vect2> points = new List<Vect2>
            {pLeftTopPoint,
            new Vect2(pLeftTopPoint.x + pWidth, pLeftTopPoint.y),
            new Vect2 (pLeftTopPoint.x + pWidth, pLeftTopPoint.y + pHeight),
            new Vect2 (pLeftTopPoint.x, pLeftTopPoint.y + pHeight),
            pLeftTopPoint
             };
            // The point list repeats the start corner as a fifth point because Polygon joins only
            // consecutive vertices, so repeating it closes the rectangle.
            mCollection.AddElement(new Polygon(pLayerId, pDrawingPriority, this, pRsc, pDevice, pFactory, points, Matrix3x3.Identity));          

            //create vertical lines that represent the columns
            for (int i = 1; i < pColumnCount; i++)
            {
                // Only interior dividers are drawn, for i from 1 to count minus 1, because the
                // outline supplies the outer edges; for 3 columns on a width of 300, lines sit 100
                // and 200 from the left edge.
                Line line = new Line(pLayerId, pDrawingPriority, this, pRsc, pDevice, pFactory, new Vect2(pLeftTopPoint.x + i * Math.Abs(pWidth) / pColumnCount, pLeftTopPoint.y),
                    new Vect2(pLeftTopPoint.x + i * Math.Abs(pWidth) / pColumnCount, pLeftTopPoint.y + pHeight), Matrix3x3.Identity);

                mCollection.AddElement(line);
            }

            //create horizontal lines that represent the rows            
            for (int i = 1; i < pRowCount; i++)
            {
                mCollection.AddElement(new Line(pLayerId, pDrawingPriority, this, pRsc, pDevice, pFactory, new Vect2(pLeftTopPoint.x, pLeftTopPoint.y + i * pHeight / pRowCount),
                    new Vect2(pLeftTopPoint.x + pWidth, pLeftTopPoint.y + i * pHeight / pRowCount), Matrix3x3.Identity));
            }

            //number the "boxes" in an increasing order

            int consecutiveNumber = 1;
            //the points represent 

            //# # #           
            //# # #
            //these points
            double x = pLeftTopPoint.x + (pWidth / (2 * pColumnCount));
            // x and y start at the center of the first cell, half a cell in from the corner; with
            // width 300 and 3 columns, x starts 50 in and steps by 100, so the centers are at 50,
            // 150 and 250.
            double y = pLeftTopPoint.y + (pHeight / (2 * pRowCount));
            double xInkrement = pWidth / pColumnCount;
            double yInkrement = pHeight / pRowCount;

            
            for (int j = 1; j <= pRowCount; j++)
            {
                for (int i = 1; i <= pColumnCount; i++)
                {
                   
                    // The label height is the absolute grid height divided by three times (rows +
                    // 1); for height 200 and 3 rows that is 200 / 12, about 16.7.
                    VisualText text = pFactory.GetVisualText(pLayerId, mDrawingPriority, this, Matrix3x3.Identity, ResourceManager.GridtextResource(MainForm.Framework.Database2D), consecutiveNumber.ToString(),
                                                               new Vect2(x + xInkrement * (i - 1), y + yInkrement * (j - 1)), Math.Abs(pHeight) / (3 * (pRowCount + 1)), VisualText.Align.middlecenter, pDevice);
                    mCollection.AddElement(text);
                    consecutiveNumber++;
                }
            }
        }
    }
}
