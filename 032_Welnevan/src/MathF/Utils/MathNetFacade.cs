using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.MathF.Utils
{
    /// <summary>
    /// The eigenvectors of a symmetric 3x3 matrix (a covariance), computed by MathNet.Numerics.
    /// They come as unit vectors ordered by falling eigenvalue, forming a right-handed set, and
    /// the matrix is replaced by the one whose columns they are: the orientation of the box that
    /// the callers fit and hand on to ScaleOBB.
    /// </summary>
    public static class MathNetFacade
    {
        public static void GetEigenvectors(ref Matrix3x3 m, out Vect3 ev1, out Vect3 ev2, out Vect3 ev3)
        {
            var matrix = Matrix<double>.Build.DenseOfArray(new[,]
            {
                { m.m11, m.m12, m.m13 },
                { m.m21, m.m22, m.m23 },
                { m.m31, m.m32, m.m33 }
            });
            var evd = matrix.Evd(Symmetricity.Symmetric);
            var order = Enumerable.Range(0, 3).OrderByDescending(i => evd.EigenValues[i].Real).ToArray();
            var vectors = evd.EigenVectors;
            ev1 = Vect3.Normalize(new Vect3(vectors[0, order[0]], vectors[1, order[0]], vectors[2, order[0]]));
            ev2 = Vect3.Normalize(new Vect3(vectors[0, order[1]], vectors[1, order[1]], vectors[2, order[1]]));
            ev3 = Vect3.Cross(ev1, ev2);
            m = new Matrix3x3(ev1.x, ev2.x, ev3.x, ev1.y, ev2.y, ev3.y, ev1.z, ev2.z, ev3.z);
        }

        public static void GetEigenvectors(ref Matrix3F m, out Vect3F ev1, out Vect3F ev2, out Vect3F ev3)
        {
            Matrix3x3 d = (Matrix3x3)m;
            Vect3 v1, v2, v3;
            GetEigenvectors(ref d, out v1, out v2, out v3);
            m = (Matrix3F)d;
            ev1 = v1;
            ev2 = v2;
            ev3 = v3;
        }
    }
}
