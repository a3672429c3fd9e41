/*
 * Builds a drawing tree through a stack of element groups, with a DrawingCanvas at the root. Add,
 * Rot and Mul each create a transform group (translation, rotation in degrees, scale), attach it
 * under the current top group and push it, so every primitive added afterwards lands inside that
 * transform until Del pops it. The primitive methods need SetLayer to have been called first, and
 * they stamp each element with the active layer and the current ElementStyle. The style setters
 * replace Style with a modified clone, so elements already added keep the style they were created
 * with.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IronRuby.Builtins;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.RubyScripting;
using Welnevan.Math;
using Welnevan.RubyScripting.Typing;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingBuilder
    {
        public DrawingCanvas RootGroup { get; private set; }
        /// <summary>
        /// Returns null when the stack is empty; after construction the canvas sits at the bottom
        /// of the stack.
        /// </summary>
        public DrawingElementGroup CurrentGroup { get { return _drawings.Count == 0 ? null : _drawings.Peek(); } }
        public DrawingLayer ActiveLayer { get; private set; }
        public ElementStyle Style { get; private set; }

        /// <summary>
        /// Holds the open groups: the top one receives new children, and the order from bottom to
        /// top follows the nesting of transforms.
        /// </summary>
        private Stack<DrawingElementGroup> _drawings = new Stack<DrawingElementGroup>();

        public DrawingBuilder(DrawingCanvas drawing)
        {
            RootGroup = drawing;
            // The stack is still empty here, so the canvas is only pushed and does not become a
            // child of any group.
            AddDrawingElementGroup(drawing);
            Style = new ElementStyle();
        }

        public DrawingBuilder(string name)
            : this(new DrawingCanvas(name))
        {
        }

        public override string ToString()
        {
            var output = new StringBuilder();
            output.AppendLine(CurrentGroup.ToString());

            foreach (var item in CurrentGroup.Children)
            {
                output.AppendLine(item.ToString());
            }

            return output.ToString();
        }

        /// <summary>
        /// Attaches the group under the current top, if there is one, before optionally pushing it.
        /// The group thus becomes a child of its enclosing group and, when pushed, the parent of
        /// every element added afterwards.
        /// </summary>
        internal void AddDrawingElementGroup(DrawingElementGroup group, bool push = true)
        {
            if (CurrentGroup != null)
            {
                CurrentGroup.AddChild(group);
            }

            if (push)
                _drawings.Push(group);
        }

        public void SetLayer(string name)
        {
            // GetLayer creates a layer on first use, so any name is accepted, and the same name
            // returns the same layer object again.
            ActiveLayer = RootGroup.GetLayer(name);
        }

        public void Add(double xValue, double yValue)
        {
            DrawingElementGroup group = new DrawingElementGroup(
                Matrix3x3.CreateTranslation(new Vect2(xValue, yValue)));
            AddDrawingElementGroup(group);
        }

        public void Rot(double value)
        {
            // The angle arrives in degrees and is converted to radians for the matrix; for
            // example, 90 becomes about 1.5708.
            DrawingElementGroup group = new DrawingElementGroup(Matrix3x3.CreateRotation(BaseMath.Deg2Rad(value)));
            AddDrawingElementGroup(group);
        }

        public void Mul(double xValue, double yValue)
        {
            DrawingElementGroup group = new DrawingElementGroup(Matrix3x3.CreateScale(xValue, yValue));
            AddDrawingElementGroup(group);
        }

        /// <summary>
        /// Closes n transforms by popping that many groups. The popped groups stay in the tree as
        /// children; only new elements stop landing in them. An n of zero or less does nothing, and
        /// popping more groups than are open throws InvalidOperationException from Stack.
        /// </summary>
        public void Del(int n)
        {
            for (int i = 0; i < n; i++)
            {
                _drawings.Pop();
            }
        }

        public void Import(string fileName, bool useDrawingStyle)
        {
            // Each primitive method repeats this check, so SetLayer must be called before the
            // first element is added.
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            CurrentGroup.AddChild(new ImportElement(ActiveLayer, Style, fileName, useDrawingStyle));
        }

        public void Arc(Vect2F startVertex, Vect2F endVertex, float drag)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            CurrentGroup.AddChild(new DrawingArc(ActiveLayer, Style, startVertex, endVertex, drag));
        }

        public void Circle(Vect2F center, float drag)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            // The drag argument becomes the circle's radius.
            CurrentGroup.AddChild(new DrawingCircle(ActiveLayer, Style, center, drag));
        }

        public void Dimension(Vect2F start, Vect2F end, float offset)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            CurrentGroup.AddChild(new DrawingDimension(ActiveLayer, Style, start, end, offset));
        }

        public void Line(double x1, double y1, double x2, double y2)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            CurrentGroup.AddChild(new DrawingLine(ActiveLayer, Style, NumericType.ToDouble(x1), NumericType.ToDouble(y1), NumericType.ToDouble(x2), NumericType.ToDouble(y2)));
        }

        public void Line(Vect2F start, Vect2F end)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            CurrentGroup.AddChild(new DrawingLine(ActiveLayer, Style, start, end));
        }

        public void Pline(Vect2F[][] vect2F, bool isClosed)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            CurrentGroup.AddChild(new DrawingPolyline(ActiveLayer, Style, vect2F, isClosed));
        }

        public void Polygon(Vect2F[][] vect2F, bool isClosed)
        {
            if (ActiveLayer == null) throw new Exception("No layer has been defined!");
            // Builds the same DrawingPolyline that Pline builds, passing the nested vertex arrays
            // and the closed flag through unchanged.
            CurrentGroup.AddChild(new DrawingPolyline(ActiveLayer, Style, vect2F, isClosed));
        }

        // GlobalStyleVariables
        //
        public void SetDimArrowSize(float dimensionArrowSize)
        {
            // Cloning before the change leaves the previous ElementStyle untouched, so elements
            // that already hold it are unaffected. Every setter below follows the same pattern.
            Style = Style.Clone();
            Style.DimensionArrowSize = dimensionArrowSize;
        }

        public void SetLineWidth(int lineWidth)
        {
            Style = Style.Clone();
            Style.LineWidth = lineWidth;
        }

        public void SetColor(Vect3F color)
        {
            Style = Style.Clone();
            Style.Color = color;
        }

        public void SetTextSize(float value)
        {
            Style = Style.Clone();
            Style.TextSize = value;
        }

        public void SetShowFill(bool value)
        {
            Style = Style.Clone();
            Style.ShowFill = value;
        }

        public void SetShowContour(bool value)
        {
            Style = Style.Clone();
            Style.ShowContour = value;
        }

        public void SetFillColor(Vect3 color)
        {
            Style = Style.Clone();
            // Fill and contour colours arrive as Vect3 and are cast to the Vect3F the style
            // stores.
            Style.FillColor = (Vect3F)color;
        }

        public void SetFillOpacity(float value)
        {
            Style = Style.Clone();
            Style.FillOpacity = value;
        }

        public void SetContourColor(Vect3 color)
        {
            Style = Style.Clone();
            Style.ContourColor = (Vect3F)color;
        }
    }
}
