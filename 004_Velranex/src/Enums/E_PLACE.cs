/// <summary>Where a link in a group comes from.</summary>
public enum E_PLACE
{
    PLACE_NONE = 0,
    PLACE_FROM_RECYCLEBIN = 1,
}
