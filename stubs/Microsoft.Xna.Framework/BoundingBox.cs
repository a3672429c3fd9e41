// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): an axis-aligned box.
namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public BoundingBox(Vector3 min, Vector3 max) { Min = min; Max = max; }
    }
}
