namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// The numbered nodes and edges of a framework, as NumberWireframeElements gives them.
    /// </summary>
    public interface IIndexedWireframeObjects
    {
    }
}
