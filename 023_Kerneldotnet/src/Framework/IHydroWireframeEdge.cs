namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// An edge of the 3D framework's wireframe, as the numbering and the construction see it.
    /// </summary>
    public interface IHydroWireframeEdge
    {
        bool IsHorizontal { get; }
    }
}
