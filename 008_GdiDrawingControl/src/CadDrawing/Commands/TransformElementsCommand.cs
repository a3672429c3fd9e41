/*
 * Applies one 3x3 matrix to a list of drawing elements as an undoable command, in either a move
 * mode or a copy mode. In move mode, Execute transforms each element in place and Unexecute
 * applies the cached inverse. In copy mode, the Transformation setter clones and transforms every
 * element and records each original's selection. Execute then adds those clones to the drawing and
 * reselects them, and Unexecute removes them. Transformation must be set after the constructor has
 * stored the elements and copy flag.
 */
using System.Collections.Generic;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Commands;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class TransformElementsCommand : VisualDrawingCommand
    {
        protected VisualDrawingDatabase _drawing;
        protected List<VisualDrawingElement> _copiedElements = new List<VisualDrawingElement>();
        protected List<VisualDrawingElement> _elements;
        protected bool _copyElements;
        /// <summary>
        /// One flag per element in copy mode and empty otherwise, telling whether the original was
        /// selected when the clones were built.
        /// </summary>
        private readonly bool[] _selectClone;

        public Matrix3x3 Transformation
        {
            get { return _transformation; }
            protected set
            {
                _transformation = value;
                // Move-mode Unexecute depends on this inverse, so it is recomputed each time the
                // matrix changes.
                _inverseTransformation = _transformation.Inverse;

                // In copy mode the clones are built once, transformed once, and reused on every
                // redo; setting Transformation again replaces them.
                if (_copyElements)
                {
                    _copiedElements.Clear();
                    for (int i = 0; i < _elements.Count; i++)
                    {
                        VisualDrawingElement orig = _elements[i];
                        VisualDrawingElement tElement = orig.Clone();
                        tElement.ExecuteTransform(_transformation);
                        _copiedElements.Add(tElement);
                        // Selection is captured when the transformation is set, not when Execute
                        // runs.
                        _selectClone[i] = orig.IsSelected;
                    }
                }
            }
        }

        /// <summary>
        /// With the identity default, a command whose Transformation is never set leaves elements
        /// unchanged in move mode and has no clones to add in copy mode.
        /// </summary>
        private Matrix3x3 _transformation = Matrix3x3.Identity;
        private Matrix3x3 _inverseTransformation = Matrix3x3.Identity;

        public List<VisualDrawingElement> Elements
        {
            get { return _elements; }
        }

        public List<VisualDrawingElement> CopiedElements
        {
            get { return _copiedElements; }
        }

        public bool CopyElements
        {
            get { return _copyElements; }
        }

        public TransformElementsCommand(List<VisualDrawingElement> elements, VisualDrawingDatabase drawing, bool copyElements, ref Matrix3x3 trafo)
            : this(elements, drawing, copyElements)
        {
            // The chained constructor runs first, so the elements, copy flag and selection array
            // exist before the setter uses them.
            Transformation = trafo;
        }

        public TransformElementsCommand(List<VisualDrawingElement> elements, VisualDrawingDatabase drawing, bool copyElements)
        {
            _elements = elements;
            _drawing = drawing;
            _copyElements = copyElements;
            _selectClone = new bool[copyElements ? _elements.Count : 0];
        }

        public override Result Execute()
        {
            base.Execute();

            if (_copyElements)
            {
                // The same clone instances are re-added on every redo, so the transform is not
                // applied to them twice.
                _drawing.AddElements(_copiedElements);
                for (int i = 0; i < _copiedElements.Count; i++)
                {
                    if (_selectClone[i])
                        _drawing.SelectElement(_copiedElements[i], true);
                }
            }
            else
            {
                // Move mode changes the caller's element objects themselves rather than copies.
                foreach (VisualDrawingElement e in _elements)
                {
                    e.ExecuteTransform(_transformation);
                }
            }

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();

            if (_copyElements)
                _drawing.RemoveElements(_copiedElements);
            else
            {
                foreach (VisualDrawingElement e in _elements)
                {
                    // Applying the inverse restores the original geometry, up to floating-point
                    // rounding.
                    e.ExecuteTransform(_inverseTransformation);
                }
            }
        }
    }
}
