/// <summary>A mouse move on the viewer: the control point and the scene point under it.</summary>
public delegate void NativeMouseMoveHandler(int x, int y, double xscene, double yscene);
