// Welnevan.NativeUtils replacement (stubs/Welnevan.NativeUtils): the area-weighted mean and covariance of the
// surface of a set of triangles of a mesh (vertices as (x, y, z) double triples, three vertex indices per
// triangle), as an oriented bounding box is fitted to them. The mesh is copied when the object is made, so the
// caller may unpin its arrays afterwards; each triangle's area, centroid and second moments are kept, and a
// query sums those of the triangles it names. The covariance is that of a uniform density on the triangles:
// C = sum(A_i / 12 * (9 m_i m_i^T + p p^T + q q^T + r r^T)) / A - m m^T, with m_i the centroid of the triangle
// (p, q, r) and m the area-weighted mean of the centroids. SplitTriangles sorts triangles by the side of a plane
// their centroid lies on, as a bounding-volume tree is split.
using System;

namespace Welnevan.NativeUtils
{
    public class TriangleUtil
    {
        private readonly double[] _area;
        private readonly double[] _centroid;
        private readonly double[] _moment;

        public unsafe TriangleUtil(double* vertices, int* indices, int triangleCount)
        {
            _area = new double[triangleCount];
            _centroid = new double[3 * triangleCount];
            _moment = new double[6 * triangleCount];
            for (int t = 0; t < triangleCount; t++)
            {
                double* p = vertices + 3 * indices[3 * t];
                double* q = vertices + 3 * indices[3 * t + 1];
                double* r = vertices + 3 * indices[3 * t + 2];
                double ux = q[0] - p[0], uy = q[1] - p[1], uz = q[2] - p[2];
                double vx = r[0] - p[0], vy = r[1] - p[1], vz = r[2] - p[2];
                double cx = uy * vz - uz * vy, cy = uz * vx - ux * vz, cz = ux * vy - uy * vx;
                double area = 0.5 * Math.Sqrt(cx * cx + cy * cy + cz * cz);
                _area[t] = area;
                double[] m = new double[3];
                for (int k = 0; k < 3; k++)
                    m[k] = _centroid[3 * t + k] = (p[k] + q[k] + r[k]) / 3.0;
                int e = 0;
                for (int j = 0; j < 3; j++)
                    for (int k = j; k < 3; k++)
                        _moment[6 * t + e++] = area / 12.0 * (9 * m[j] * m[k] + p[j] * p[k] + q[j] * q[k] + r[j] * r[k]);
            }
        }

        /// <summary>
        /// Writes the covariance (row-major 3x3) to covariance and the mean to mean, over the
        /// triangleCount triangles whose ids triangles holds.
        /// </summary>
        public unsafe void CalcCovarianceMean(int* triangles, double* covariance, double* mean, int triangleCount)
        {
            double totalArea = 0;
            double mx = 0, my = 0, mz = 0;
            var s = new double[6];
            for (int i = 0; i < triangleCount; i++)
            {
                int t = triangles[i];
                double a = _area[t];
                totalArea += a;
                mx += a * _centroid[3 * t];
                my += a * _centroid[3 * t + 1];
                mz += a * _centroid[3 * t + 2];
                for (int e = 0; e < 6; e++)
                    s[e] += _moment[6 * t + e];
            }
            double[] m = { mx / totalArea, my / totalArea, mz / totalArea };
            int idx = 0;
            for (int j = 0; j < 3; j++)
            {
                for (int k = j; k < 3; k++)
                {
                    double c = s[idx++] / totalArea - m[j] * m[k];
                    covariance[3 * j + k] = c;
                    covariance[3 * k + j] = c;
                }
            }
            mean[0] = m[0];
            mean[1] = m[1];
            mean[2] = m[2];
        }

        /// <summary>
        /// Sorts the triangleCount triangles whose ids triangles holds by the side of the plane
        /// (a, b, c, d: a x + b y + c z + d = 0) their centroid lies on: below into left, on or above
        /// into right; the counts go to leftCount and rightCount. The strategy counter only names the
        /// attempt: the plane is the caller's choice.
        /// </summary>
        public unsafe void SplitTriangles(int* triangles, double* plane, int* left, int* leftCount, int* right, int* rightCount, int strategyCounter, int triangleCount)
        {
            *leftCount = 0;
            *rightCount = 0;
            for (int i = 0; i < triangleCount; i++)
            {
                int t = triangles[i];
                double side = plane[0] * _centroid[3 * t] + plane[1] * _centroid[3 * t + 1] + plane[2] * _centroid[3 * t + 2] + plane[3];
                if (side < 0)
                    left[(*leftCount)++] = t;
                else
                    right[(*rightCount)++] = t;
            }
        }
    }
}
