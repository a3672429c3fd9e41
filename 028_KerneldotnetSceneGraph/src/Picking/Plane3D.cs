using GlmSharp;

namespace Kernel.dotnet.SceneGraph.Picking
{
    /// <summary>
    /// The plane through a section line and the camera's view direction.
    /// </summary>
    public class Plane3D
    {
        public Plane3D(vec3 point, vec3 normal)
        {
            Point = point;
            Normal = normal;
        }

        public vec3 Point { get; }

        public vec3 Normal { get; }
    }
}
