/// <summary>When a tree path rank is stored: on a plain selection or when a list is populated.</summary>
public enum E_RANK_RETRIEVE_NODE
{
    E_RANK_DEFAULT = 0,
    E_RANK_POPULATION = 1,
}
