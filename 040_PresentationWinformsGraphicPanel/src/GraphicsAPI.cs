namespace Presentation.Winforms.GraphicPanel
{
    /// <summary>
    /// Graphics API of a Panel_3D: None gives a plain GDI context, OpenGL a GlContext and
    /// DirectX (Direct3D 11) a DxContext.
    /// </summary>
    public enum GraphicsAPI
    {
        None,
        OpenGL,
        DirectX,
        DirectX11 = DirectX,
        Directx11 = DirectX
    }
}
