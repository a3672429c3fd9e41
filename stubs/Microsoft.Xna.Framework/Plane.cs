// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): a plane n.p + d = 0.
namespace Microsoft.Xna.Framework
{
    public struct Plane
    {
        public Vector3 Normal;
        public float D;

        public Plane(Vector3 normal, float d) { Normal = normal; D = d; }
    }
}
