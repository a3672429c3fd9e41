/// <summary>
/// What a drag with the mouse does in the viewer: nothing special, or zoom to the dragged window.
/// </summary>
public enum MOUSE_MODE
{
    MOUSE_NONE,
    MOUSE_ZOOM
}
