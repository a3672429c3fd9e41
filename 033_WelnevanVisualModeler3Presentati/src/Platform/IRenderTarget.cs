namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// Where a rendering goes: made current with the context's viewport before drawing, and
    /// released after.
    /// </summary>
    internal interface IRenderTarget
    {
        void Activate(RenderingContext rc);
        void Deactivate();
    }
}
