using GlmSharp;

namespace Kernel.dotnet.SceneGraph.Picking
{
    /// <summary>
    /// A ray cast from the camera through a point of the view.
    /// </summary>
    public class Ray
    {
        public Ray(vec3 origin, vec3 direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public vec3 Origin { get; }

        public vec3 Direction { get; }

        /// <summary>
        /// Where the ray meets the plane (normal xyz, offset w: points p with dot(n, p) + w = 0);
        /// false when it runs parallel to the plane or meets it behind its origin.
        /// </summary>
        public bool IntersectPlane(vec4 plane, ref vec3 point)
        {
            vec3 normal = new vec3(plane.x, plane.y, plane.z);
            float denominator = vec3.Dot(normal, Direction);
            if (System.Math.Abs(denominator) < 1e-9f)
            {
                return false;
            }
            float t = -(vec3.Dot(normal, Origin) + plane.w) / denominator;
            if (t < 0)
            {
                return false;
            }
            point = Origin + t * Direction;
            return true;
        }
    }
}
