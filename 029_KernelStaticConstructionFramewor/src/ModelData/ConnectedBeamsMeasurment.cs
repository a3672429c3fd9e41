using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.ModelData
{
    /// <summary>
    /// The length of a straight line of connected beams, from its first node to its last.
    /// </summary>
    public class ConnectedBeamsMeasurment : StaticMeasurment
    {
        public ConnectedBeamsMeasurment(int id, StaticNode first, StaticNode last, Static3DFramework framework, Vect3 direction, float offset)
            : base(id, StaticMeasurmentType.ConnectedBeams, first, last, framework, direction, offset)
        {
        }

        public void StretchBy(double delta, bool moveFollowing)
        {
            Stretch(delta, moveFollowing);
        }
    }
}
