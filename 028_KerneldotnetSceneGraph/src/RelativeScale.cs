namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A group that scales its children with the camera distance, so they keep their size on
    /// screen: the scale is the factor times the distance, held between the smallest and the
    /// largest distance.
    /// </summary>
    public class RelativeScale : GraphElement
    {
        public unsafe RelativeScale(float factor, float minDistance, float maxDistance)
            : base(Module1.RelativeScale_New(factor, minDistance, maxDistance))
        {
        }
    }
}
