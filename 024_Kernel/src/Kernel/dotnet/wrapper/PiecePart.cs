namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A part of a part list that the kernel holds as H_PiecePart.
    /// </summary>
    public class PiecePart : Part
    {
        public unsafe PiecePart(H_PiecePart* t)
            : base((H_Part*)t)
        {
        }
    }
}
