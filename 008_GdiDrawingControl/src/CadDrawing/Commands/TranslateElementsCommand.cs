using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing.Commands
{
    /// <summary>
    /// Moves elements, or adds moved copies, by a fixed offset.
    /// </summary>
    public class TranslateElementsCommand : TransformElementsCommand
    {
        /// <summary>
        /// Offset Vector of the Translation
        /// </summary>
        public Vect2 OffsetVector { get; }

        /// <summary>
        /// Construct command to move a list of elements by an offset distance
        /// </summary>
        /// <param name="elements">Elements to move</param>
        /// <param name="offset">Distance the moved elements need to move</param>
        /// <param name="drawing">Drawing</param>
        /// <param name="copyElements">Should elements be copied and added to the drawing</param>
        public TranslateElementsCommand(List<VisualDrawingElement> elements, Vect2 offset, VisualDrawingDatabase drawing, bool copyElements) :
            base(elements, drawing, copyElements)
        {
            // A translation only, so the inverse moves back by the negated offset; for example, an
            // offset of (5, -2) is undone by (-5, 2).
            Transformation = Matrix3x3.CreateTranslation(offset);
            OffsetVector = offset;
        }
    }
}
