namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A grid whose native node its owner releases when it is done with it.
    /// </summary>
    public interface IGridReleasable
    {
        void Release();
    }
}
