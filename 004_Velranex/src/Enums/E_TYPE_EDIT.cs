/// <summary>How a permanent data kind is edited.</summary>
public enum E_TYPE_EDIT
{
    TYPE_TABBED_NOT_MODAL = 0,
    TYPE_POINTER = 1,
    TYPE_MODAL = 2,
}
