using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    public partial class StaticPointLoad
    {
        /// <summary>
        /// The load's distance from the new start point, kept relative to its edge as GetPosition
        /// reads it.
        /// </summary>
        private unsafe double GetDistanceFromNewStartPoint(H_Point3D* newStartPoint)
        {
            double distance = (GetPosition() - new Vect3(newStartPoint->X, newStartPoint->Y, newStartPoint->Z)).Length;
            if (_parent != null)
            {
                foreach (StaticEdge edge in _parent.Edges)
                {
                    if (edge.ID == _edgeId)
                    {
                        return distance - edge.Distance;
                    }
                }
            }
            return distance;
        }
    }
}
