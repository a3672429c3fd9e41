/// <summary>Answer when the current object is left: keep the edit, drop it or stay.</summary>
public enum E_EDIT_VALID
{
    EDIT_OK = 0,
    EDIT_NO = 1,
    EDIT_CANCEL = 2,
}
