namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    /// <summary>
    /// A beam fixed to the building along its length (a window frame member): it cannot be
    /// deleted, but it can be measured and stretched.
    /// </summary>
    public class StaticFixedBeam : StaticBeam
    {
        public StaticFixedBeam(int id)
            : base(id)
        {
            _beamType = H_StaticBeam.BeamType.FixedBeam;
        }
    }
}
