namespace HDialogsControllers
{
    /// <summary>
    /// Tells the drawing editor what can be done with its new selection.
    /// </summary>
    public delegate void Dlg_WU_DrawingEditor_SelectionWasChanged(bool canRemove, bool canGroup, bool canDisolveGroup, bool canRotate, bool canMirror, bool canMirrorVertically, bool canMirrorHorizontally);
}
