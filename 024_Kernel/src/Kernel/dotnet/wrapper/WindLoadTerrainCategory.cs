namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Terrain category of a wind load calculation.
    /// </summary>
    public enum WindLoadTerrainCategory
    {
        UNKNOWN
    }
}
