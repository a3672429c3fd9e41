namespace Presentation.Winforms.GraphicPanel
{
    /// <summary>
    /// Handles Panel_3D.Render, raised on each paint with the panel's current context.
    /// </summary>
    public delegate void RenderEventHandler(object sender, RenderEventArgs e);
}
