// Welnevan.NativeUtils replacement (stubs/Welnevan.NativeUtils): the extent of an oriented box over the vertices
// of a set of triangles, which the native library computed with SIMD. points are (x, y, z) triples, indices
// three vertex indices per triangle, triangles the ids of the triangles to take; axes is a row-major 3x3 matrix
// whose columns are the box axes. min and max receive, per axis, the smallest and largest projection of a
// vertex onto that axis.
namespace Welnevan.NativeUtils
{
    public static class SIMDUtils
    {
        public static unsafe void ScaleOBB(double* points, int* indices, int* triangles, double* axes, double* min, double* max, int triangleCount)
        {
            for (int k = 0; k < 3; k++)
            {
                min[k] = double.MaxValue;
                max[k] = double.MinValue;
            }
            for (int t = 0; t < triangleCount; t++)
            {
                for (int c = 0; c < 3; c++)
                {
                    double* p = points + 3 * indices[3 * triangles[t] + c];
                    for (int k = 0; k < 3; k++)
                    {
                        double d = p[0] * axes[k] + p[1] * axes[3 + k] + p[2] * axes[6 + k];
                        if (d < min[k]) min[k] = d;
                        if (d > max[k]) max[k] = d;
                    }
                }
            }
        }

        public static unsafe void ScaleOBB(float* points, int* indices, int* triangles, float* axes, float* min, float* max, int triangleCount)
        {
            for (int k = 0; k < 3; k++)
            {
                min[k] = float.MaxValue;
                max[k] = float.MinValue;
            }
            for (int t = 0; t < triangleCount; t++)
            {
                for (int c = 0; c < 3; c++)
                {
                    float* p = points + 3 * indices[3 * triangles[t] + c];
                    for (int k = 0; k < 3; k++)
                    {
                        float d = p[0] * axes[k] + p[1] * axes[3 + k] + p[2] * axes[6 + k];
                        if (d < min[k]) min[k] = d;
                        if (d > max[k]) max[k] = d;
                    }
                }
            }
        }
    }
}
