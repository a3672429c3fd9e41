/*
 * A callback type for mouse moves that carries integer x and y plus double scene x and y.
 */
namespace HGraphicsViewer
{
    public delegate void MouseMoveHandler(int x, int y, double xscene, double yscene);
}
