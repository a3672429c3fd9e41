namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// An infill face of the 3D framework's wireframe, as the numbering and the construction see
    /// it.
    /// </summary>
    public interface IHydroWireframeFace
    {
    }
}
