/// <summary>Raised when the selection of a native view changed.</summary>
public delegate void SelectedChangeHandler();
