namespace Kernel.dotnet.ConstructionPicker
{
    /// <summary>
    /// Kind of element shown in the construction picker.
    /// </summary>
    public enum eElementType
    {
        Construction,
        Group,
        Symbol
    }
}
