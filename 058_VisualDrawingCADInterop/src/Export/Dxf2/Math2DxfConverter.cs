using Welnevan.Math.LinearAlgebra;
using WW.Math;

namespace VisualDrawing.CADInterop.Export.Dxf2
{
    /// <summary>
    /// Conversions from the program's own vector and matrix types into the CAD library's, the
    /// reverse of Dxf2MathConverter.
    /// </summary>
    public static class Math2DxfConverter
    {
        public static Point2D Convert2D(Vect2 v)
        {
            return new Point2D(v.x, v.y);
        }

        /// <summary>
        /// Drops Z.
        /// </summary>
        public static Point2D Convert2D(Vect3 v)
        {
            return new Point2D(v.x, v.y);
        }

        /// <summary>
        /// The point in the plane Z = 0.
        /// </summary>
        public static Point3D Convert3D(Vect2 v)
        {
            return new Point3D(v.x, v.y, 0);
        }

        public static Matrix4D Convert(this Matrix3x3 m)
        {
            return Convert(ref m);
        }

        /// <summary>
        /// The 3x3 homogeneous matrix, whose translation is its third row, becomes the 4x4 matrix
        /// with the translation in column 3 and Z left unchanged; ToMatrix3x3 turns it back.
        /// </summary>
        public static Matrix4D Convert(ref Matrix3x3 m)
        {
            return new Matrix4D(
                m.m11, m.m21, 0, m.m31,
                m.m12, m.m22, 0, m.m32,
                0, 0, 1, 0,
                m.m13, m.m23, 0, m.m33);
        }
    }
}
