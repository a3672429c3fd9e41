using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace Welnevan.ProductConfigurator.Drawing
{
    /// <summary>
    /// represents a single line in a drawing
    /// </summary>
    public class DrawingLine : PrimitiveElement
    {
        /// <summary>
        /// start point of the line
        /// </summary>
        public Vect2 Start { get; private set; }

        /// <summary>
        /// end point of the line
        /// </summary>
        public Vect2 End { get; private set; }

        /// <summary>
        /// creates a new DrawingLine object with the given layer, style, start and end
        /// coordinates
        /// </summary>
        /// <param name="layer">layer of the drawing element relative to its parent element</param>
        /// <param name="style">the color and other style attributes of the element</param>
        /// <param name="x1">x coordinate of the start point</param>
        /// <param name="y1">y coordinate of the start point</param>
        /// <param name="x2">x coordinate of the end point</param>
        /// <param name="y2">y coordinate of the end point</param>
        public DrawingLine(DrawingLayer layer, ElementStyle style, double x1, double y1, double x2, double y2)
            : base(layer, style)
        {
            // Stores the coordinates as two points; no check is made that start and end differ, so
            // a zero-length line is accepted.
            Start = new Vect2(x1, y1);
             End= new Vect2(x2, y2);
        }

        /// <summary>
        /// creates a new DrawingLine object with the given layer, style, start and end points
        /// </summary>
        /// <param name="layer">layer of the drawing element relative to its parent element</param>
        /// <param name="style">the color and other style attributes of the element</param>
        /// <param name="start">start point of the line</param>
        /// <param name="end">end point of the line</param>
        public DrawingLine(DrawingLayer layer, ElementStyle style, Vect2 start, Vect2 end)
            : base(layer, style)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// Writes only the coordinates, e.g. a line from (0,0) to (10,5) prints "[0,10]" style as
        /// "[0,0]-&gt;[10,5]"; layer and style are omitted.
        /// </summary>
        public override string ToString()
        {
            return String.Format("[{0},{1}]->[{2},{3}]", Start.x, Start.y, End.x, End.y);
        }

        /// <summary>
        /// Iterator method: the converter is called only when the result is enumerated, and each
        /// enumeration produces a new visual line.
        /// </summary>
        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            yield return converter.CreateVisualLine(this);
        }
    }
}
