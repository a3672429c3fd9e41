namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A part of a part list that the kernel holds as H_PanePart.
    /// </summary>
    public class PanePart : Part
    {
        public unsafe PanePart(H_PanePart* t)
            : base((H_Part*)t)
        {
        }
    }
}
