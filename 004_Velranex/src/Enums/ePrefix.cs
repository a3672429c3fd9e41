/// <summary>The view a drawing's prefix names: the four views, each normal, special or expert, and the default view.</summary>
public enum ePrefix
{
    FIRST_VIEW_NORMAL = 0,
    SECOND_VIEW_NORMAL = 1,
    THIRD_VIEW_NORMAL = 2,
    FOURTH_VIEW_NORMAL = 3,
    FIRST_VIEW_SPECIAL = 4,
    SECOND_VIEW_SPECIAL = 5,
    THIRD_VIEW_SPECIAL = 6,
    FOURTH_VIEW_SPECIAL = 7,
    FIRST_VIEW_EXPERT = 8,
    SECOND_VIEW_EXPERT = 9,
    THIRD_VIEW_EXPERT = 10,
    FOURTH_VIEW_EXPERT = 11,
    DEFAULT_VIEW = 12,
    NONE = 13,
}
