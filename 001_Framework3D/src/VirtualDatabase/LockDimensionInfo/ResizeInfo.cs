/*
 * Pairs a resize direction vector with a shared-vertex flag, which is false when the constructor's
 * second argument is left out.
 */
namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
    public class ResizeInfo
    {
        public Welnevan.Math.LinearAlgebra.Vect3 Direction;
        public bool IsCommunVertice;
        public ResizeInfo(Welnevan.Math.LinearAlgebra.Vect3 dir, bool isCommunVertice = false)
        {
            Direction = dir;
            IsCommunVertice = isCommunVertice;
        }
    }
}
