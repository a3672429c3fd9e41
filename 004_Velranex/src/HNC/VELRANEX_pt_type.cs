namespace HNC
{
    /// <summary>Type of the node a remembered tree position points to.</summary>
    public enum VELRANEX_pt_type
    {
        NONE = 0,
    }
}
