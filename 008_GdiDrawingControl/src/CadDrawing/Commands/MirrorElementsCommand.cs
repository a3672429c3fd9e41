/*
 * Mirror command that builds a reflection matrix about an axis through a point and hands it to the
 * base element-transform command, optionally acting on copies of the elements. The axis can later
 * be snapped to horizontal or vertical, which rebuilds the matrix from the stored point and
 * direction.
 */
using System;
using System.Collections.Generic;
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using Welnevan.Math;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class MirrorElementsCommand : TransformElementsCommand
    {
        public Vect2 PointOnMirrorAxis { get; private set; }
        public Vect2 MirrorAxisDirection { get; private set; }

        public MirrorElementsCommand(List<VisualDrawingElement> elements, Vect2 origin, Vect2 dir, VisualDrawingDatabase drawing, bool copyElements)
            : base(elements, drawing, copyElements)
        {
            // A zero direction gives no axis to reflect about, so it is rejected before Normalized
            // is used.
            if (ApproximateComparer.Default.IsZero(dir))
                throw new ArgumentOutOfRangeException("dir", dir, "Mirror axis cannot be a null-vector");

            // The matrix gets the unit direction, while MirrorAxisDirection keeps the raw vector
            // as given.
            this.Transformation = Matrix3x3.CreateMirror(origin, dir.Normalized);
            this.PointOnMirrorAxis = origin;
            this.MirrorAxisDirection = dir;
        }
        /// <summary>
        /// The stored direction changes and Transformation, with the copies, is rebuilt from it.
        /// </summary>
        public void MakeAxisHorizontal()
        {
            // Only the x part is kept, so (3, 4) becomes (3, 0) and the axis runs along x through
            // the same point.
            this.MirrorAxisDirection = new Vect2(MirrorAxisDirection.x, 0);
            this.Transformation = Matrix3x3.CreateMirror(PointOnMirrorAxis, MirrorAxisDirection.Normalized);
        }
        public void MakeAxisVertical()
        {
            this.MirrorAxisDirection = new Vect2(0, MirrorAxisDirection.y);
            this.Transformation = Matrix3x3.CreateMirror(PointOnMirrorAxis, MirrorAxisDirection.Normalized);
        }
    }
}
