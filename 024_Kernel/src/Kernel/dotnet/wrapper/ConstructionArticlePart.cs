namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// A part of a part list that the kernel holds as H_ConstructionArticlePart.
    /// </summary>
    public class ConstructionArticlePart : Part
    {
        public unsafe ConstructionArticlePart(H_ConstructionArticlePart* t)
            : base((H_Part*)t)
        {
        }
    }
}
