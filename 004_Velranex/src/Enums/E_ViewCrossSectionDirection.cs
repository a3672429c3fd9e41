/// <summary>How a cross-section is looked at against the reference axis: undefined, flipped or normal.</summary>
public enum E_ViewCrossSectionDirection
{
    UNDEFINED = -1,
    FLIPPED = 0,
    NORMAL = 1,
}
