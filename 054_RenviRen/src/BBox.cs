using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace RenviRen
{
    /// <summary>
    /// A box that grows to hold every point it is given; empty until the first.
    /// </summary>
    public class BBox
    {
        private AABB3 mBox = AABB3.Invalid;

        public AABB3 Box => mBox;

        public void Increase(Vect3 pPoint)
        {
            mBox.UnionWith(pPoint);
        }
    }
}
