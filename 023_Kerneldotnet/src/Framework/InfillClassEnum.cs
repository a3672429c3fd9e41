namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// The kind of infill of a framework face; stored as one byte.
    /// </summary>
    public enum InfillClassEnum : byte
    {
        eNoInfillClass,
        eCasement
    }
}
