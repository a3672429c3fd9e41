namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A part of a part list that the kernel holds as H_InfillPart.
    /// </summary>
    public class InfillPart : Part
    {
        public unsafe InfillPart(H_InfillPart* t)
            : base((H_Part*)t)
        {
        }
    }
}
