namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A scene whose native graph its owner releases when it is done with it.
    /// </summary>
    public interface ISceneReleasable
    {
        void Release();
    }
}
