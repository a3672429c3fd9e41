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
    }
}
