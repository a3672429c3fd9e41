/*
 * Names the fixed camera views: two perspectives, the six axis views and V2D.
 */
namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// Standard camera views.
    /// </summary>
    public enum DefaultView
    {
        Perspective,
        PerspectiveInversed,
        Front,
        Back,
        Left,
        Right,
        Top,
        Bottom,
        V2D
    }
}
