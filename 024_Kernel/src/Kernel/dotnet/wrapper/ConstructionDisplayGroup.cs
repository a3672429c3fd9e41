namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Group under which a length part is shown in a construction.
    /// </summary>
    public enum ConstructionDisplayGroup
    {
    }
}
