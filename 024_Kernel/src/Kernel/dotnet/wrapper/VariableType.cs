namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Kind of value of a variable.
    /// </summary>
    public enum VariableType
    {
        NONE,
        UNDEFINED,
        INTEGER,
        STRING,
        CHOICE,
        IMAGE
    }
}
