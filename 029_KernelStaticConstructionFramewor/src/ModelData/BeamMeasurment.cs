/*
 * Measures a beam between its begin and end nodes, placed by direction and offset; StretchBy hands
 * the length change to Stretch unchanged.
 */
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.ModelData
{
    /// <summary>
    /// The length of one beam.
    /// </summary>
    public class BeamMeasurment : StaticMeasurment
    {
        public BeamMeasurment(int id, StaticBeam beam, Static3DFramework framework, Vect3 direction, float offset)
            : base(id, StaticMeasurmentType.Beam, beam.BeginNode, beam.EndNode, framework, direction, offset)
        {
        }

        public void StretchBy(double delta, bool moveFollowing)
        {
            // delta is passed as a change, not a target length; EdgeMeasurement.ResizeTo derives
            // such a change from a wanted size.
            Stretch(delta, moveFollowing);
        }
    }
}
