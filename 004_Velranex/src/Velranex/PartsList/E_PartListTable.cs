namespace Velranex
{
    /// <summary>The tables of the parts list output: none picked yet, parts, articles, profiles.</summary>
    public enum E_PartListTable
    {
        _Undefined = -1,
        _Parts = 0,
        _Articles = 1,
        _Profiles = 2,
    }
}
