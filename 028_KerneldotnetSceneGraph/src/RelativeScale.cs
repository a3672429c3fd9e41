namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// Scales its children with the camera distance by the factor, between the smallest and the
    /// largest scale, so that labels keep a readable size.
    /// </summary>
    public class RelativeScale : GraphElement
    {
        public unsafe RelativeScale(float factor, float minimum, float maximum)
            : base(Module1.RelativeScale_New(factor, minimum, maximum))
        {
        }
    }
}
