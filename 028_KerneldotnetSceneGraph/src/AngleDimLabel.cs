namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The label of an angle dimension: the text of the angle, with the dimension it shows.
    /// </summary>
    public class AngleDimLabel : Label
    {
        public AngleDimLabel(string text, object dimension)
            : base(text)
        {
            mWireframeRef = dimension;
        }
    }
}
