using GlmSharp;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// Conversions between the program's vectors (double) and the scene graph's (float).
    /// </summary>
    public static class SConv
    {
        public static vec3 Vect(Vect3 v)
        {
            return new vec3((float)v.x, (float)v.y, (float)v.z);
        }

        public static Vect3 Vect(vec3 v)
        {
            return new Vect3(v.x, v.y, v.z);
        }
    }
}
