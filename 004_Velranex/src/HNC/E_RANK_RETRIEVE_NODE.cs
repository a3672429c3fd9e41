namespace HNC
{
    /// <summary>Whether the position before a creation is looked up again.</summary>
    public enum E_RANK_RETRIEVE_NODE
    {
        NO = 0,
        YES = 1,
    }
}
