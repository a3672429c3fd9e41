namespace Presentation.Winforms.GraphicPanel
{
    /// <summary>
    /// Anti-aliasing level of a context: the number of samples per pixel, 0 for none. The
    /// contexts halve it to what the hardware supports; settings store it as that number.
    /// </summary>
    public enum AALevel
    {
        None = 0,
        x0 = 0,
        x4 = 4,
        x8 = 8,
        AA8 = 8,
        x16 = 16,
        MSAA_x16 = 16
    }
}
