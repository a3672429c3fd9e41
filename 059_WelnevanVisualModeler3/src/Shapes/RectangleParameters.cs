/*
 * The width and height of a rectangle, compared by exact float equality, with RectangleManager as
 * their manager. Duplicate returns an independent copy holding the same values.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Shapes
{
    public class RectangleParameters : SceneObjectParameters
    {
        public float Width;
        public float Height;

        public RectangleParameters(float width, float height)
        {
            this.Width = width;
            this.Height = height;
        }

        public override object Duplicate(DuplicationContext context)
        {
            return new RectangleParameters(Width, Height);
        }

        public override bool Equals(object obj)
        {
            RectangleParameters o = obj as RectangleParameters;

            if (o == null)
                return false;

            return Width == o.Width && Height == o.Height;
        }

        public override int GetHashCode()
        {
            // Shifts bind tighter than ^, so this is (Width hash << 16) ^ (Height hash >> 16), and
            // only the high 16 bits of Height's hash contribute. For example, hashes 0x1 and
            // 0x10000 give 0x10000 ^ 0x1 = 0x10001.
            return Width.GetHashCode() << 16 ^ Height.GetHashCode() >> 16;
        }

        public override IObjectManager Manager
        {
            get { return RectangleManager.Instance; }
        }
    }
}
