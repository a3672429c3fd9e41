/*
 * Measures one beam edge between its begin and end nodes; ResizeTo turns a wanted length into the
 * change that Stretch takes.
 */
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.ModelData
{
    /// <summary>
    /// The length of one edge of a beam.
    /// </summary>
    public class EdgeMeasurement : StaticMeasurment
    {
        public EdgeMeasurement(int id, StaticEdge edge, Static3DFramework framework, Vect3 direction, float offset)
            : base(id, StaticMeasurmentType.Edge, edge.BeginNode, edge.EndNode, framework, direction, offset)
        {
        }

        public void ResizeTo(double size, bool moveFollowing)
        {
            // Example: GetSize 1200 and size 1500 give Stretch(300); a size equal to the current
            // one gives 0.
            Stretch(size - GetSize(), moveFollowing);
        }
    }
}
