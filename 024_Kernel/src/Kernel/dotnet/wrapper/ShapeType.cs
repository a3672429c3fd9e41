namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of a shape model.
    /// </summary>
    public enum ShapeType
    {
    }
}
