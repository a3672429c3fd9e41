using Welnevan.AppFwExt;
using System;
using System.Collections.Generic;
using VisualDrawing.Elements;

namespace VisualDrawing
{
    /// <summary>
    /// Defines the hit results that may be obtained when selecting individual elements and symbols.
    /// </summary>
    public class Hit
    {
        /// <summary>
        /// Selectable type represents the hierarchical position of an element. The only element class that can be
        /// selected directly is a symbol. All other elements may only be selected if they are part of a symbol.
        /// </summary>
        public enum Types
        {
            /// <summary>
            /// Indicates that the start gismo of a VisualLine has been hit.
            /// </summary>
            StartGismo,

            /// <summary>
            /// Indicates that the end gismo of a VisualLine has been hit.
            /// </summary>
            EndGismo,

            /// <summary>
            /// Indicates that the edge of a VisualLine has been hit.
            /// </summary>
            Edge,

            /// <summary>
            /// Indicates that the index of the first point of a VisualTriangle hole has been hit
            /// </summary>
            HoleStartGismo,

            /// <summary>
            /// Indicates that the index of the second point of a VisualTriangle hole has been hit
            /// </summary>
            HoleEndGismo,

            /// <summary>
            /// Indicates that the edge of a VisualTriangle hole has been hit
            /// </summary>
            HoleEdge,

            /// <summary>
            /// Represents the left-bottom gismo point of a Visual Rectangle.
            /// </summary>
            LeftBottomGismo,

            /// <summary>
            /// Represents the left-top gismo point of a Visual Rectangle.
            /// </summary>
            LeftTopGismo,

            /// <summary>
            /// Represents the right-bottom gismo point of a Visual Rectangle.
            /// </summary>
            RightBottomGismo,

            /// <summary>
            /// Represents the right-top gismo point of a Visual Rectangle.
            /// </summary>
            RightTopGismo,

            /// <summary>
            /// Represents the left edge of a Visual Rectangle.
            /// </summary>
            LeftEdge,

            /// <summary>
            /// Represents the right edge of a Visual Rectangle.
            /// </summary>
            RightEdge,

            /// <summary>
            /// Represents the bottom edge of a Visual Rectangle.
            /// </summary>
            BottomEdge,

            /// <summary>
            /// Represents the top edge of a Visual Rectangle.
            /// </summary>
            TopEdge,

            /// <summary>
            /// Represents the inside of a Visual Rectangle or a closed curve.
            /// </summary>
            Inside,

            /// <summary>
            /// Represents the center of a closed curve (Visual Arc or Visual Circle).
            /// </summary>
            Center,

            /// <summary>
            /// Represents the symbol of a closed curve-based element (Visual Arc, Visual Circle).
            /// </summary>
            Rectangle,

            // The names the GDI elements and tools use.
            VecLine = StartGismo,
            VecMarker = EndGismo,
            Fill = Edge,
            ElementHit = Edge,
            VecLineHole = HoleStartGismo,
            VecMarkerHole = HoleEndGismo,
            FillHole = HoleEdge,
            Body = Rectangle,
            CurveShape = Rectangle,
            VisibleOnScreen = Rectangle,

            // The names the CAD interop tools use.
            Line = Edge,
            Vertex = StartGismo,
        }

        /// <summary>
        /// Parameter array that may be used to store computation intermediate results.
        /// Is being read-only exposed through the Parameters property.
        /// </summary>
        private readonly object[] mParams;

        /// <summary>
        /// Gets the hit type of this Hit object.
        /// </summary>
        public Types Type { get; private set; }

        /// <summary>
        /// Changes the Type. Used in the SymbolContainer when a Hit of type StartGismo, EndGismo etc.
        /// </summary>
        /// <param name="pType"></param>
        internal void AlterType(Types pType)
        {
            // Only the type changes; the primitive, trace and parameters stay the same.
            Type = pType;
        }

        /// <summary>
        /// Checks if Type is one of the hole alternatives.
        /// </summary>
        public bool IsHoleHit
        {
            get
            {
                // The three hole types form the group checked here; a new hole type must be added
                // to this test too.
                return Type == Types.HoleEdge || Type == Types.HoleStartGismo || Type == Types.HoleEndGismo;
            }
        }

        /// <summary>
        /// Gets the stack of traversed symbols. This happens on SymbolReference. elements.
        /// </summary>
        public Stack<VisualDrawingElement> Trace { get; }

        /// <summary>
        /// Gets the hit element VisualDrawingElement (typically VisualLine, Triangle, Rectangle, etc.).
        /// In order to access the element that contains the Primitive, use the Top element.
        /// </summary>
        public VisualDrawingElement Primitive { get; }

        /// <summary>
        /// Gets the top element in the Trace stack.
        /// </summary>
        public VisualDrawingElement Top { get { return Trace.Peek(); } }

        /// <summary>
        /// Gets the parameter array.
        /// </summary>
        public object[] Parameters
        {
            get
            {
                // mParams is always set in the constructor, so this check should only fail if that
                // assignment is removed.
                Validator.Check(mParams, "mParams");
                return mParams;
            }
        }

        /// <summary>
        /// Gets the parameter count.
        /// </summary>
        public int ParametersCount
        {
            // Passing no params gives an empty array, so the count is 0.
            get { return mParams.Length; }
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="VisualDrawing.Hit"/> class.
        /// </summary>
        /// <param name="pPrimitive">Primitive element.</param>
        /// <param name="pType">Hit type.</param>
        /// <param name="pParams">Additional parameters (optional).</param>
        public Hit(VisualDrawingElement pPrimitive, Types pType, params object[] pParams)
        {
            // The check comes before the push because the trace must never be empty: Top relies on
            // Peek, which throws on an empty stack.
            Validator.Check(pPrimitive, "pPrimitive");
            Primitive = pPrimitive;
            Type = pType;
            Trace = new Stack<VisualDrawingElement>();
            // The primitive is the bottom of the trace; symbol containers pushed later become Top.
            Trace.Push(Primitive);

            // clone the array to prevent changes from the outside
            mParams = (object[])pParams.Clone();
        }
    }
}
