using System;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    /// <summary>
    /// What a renderable draws, which picks its effect. The three sprite bits mark the kinds drawn
    /// after the scene, sorted by their distance from the camera: labels (transparent text),
    /// screen-space lines and shapes (flat) and overlays (always on top).
    /// </summary>
    [Flags]
    public enum RenderableType
    {
        None = 0,
        TransparentSprite = 1,
        FlatSprite = 2,
        AlwaysOnTopSprite = 4,
        Mesh = 8,
        Polyline3D = 16,
        Line3D = 32,
        Workplane = 64,
        Dimension = 128,
        Line2D = 256 | FlatSprite,
        Shape = 512 | FlatSprite,
        Label = 1024 | TransparentSprite,
        OverlayShape = 2048 | AlwaysOnTopSprite
    }
}
