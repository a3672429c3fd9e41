/*
 * Rotation command that gives the transform base class a rotation matrix about a centre point. It
 * keeps the centre and angle for callers, while the base class does the actual moving, copying and
 * undoing.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class RotateElementsCommand : TransformElementsCommand
    {
        public Vect2 CenterOfRotation { get; }

        public double RotationAngle { get; }

        public RotateElementsCommand(List<VisualDrawingElement> elements, Vect2 origin, double angle, VisualDrawingDatabase drawing, bool copyElements) :
            base(elements, drawing, copyElements)
        {
            // The base constructor has already stored the elements and copy flag, so in copy mode
            // this setter also builds the rotated clones.
            Transformation = Matrix3x3.CreateRotation(ref origin, angle);

            CenterOfRotation = origin;
            RotationAngle = angle;
        }
    }
}
