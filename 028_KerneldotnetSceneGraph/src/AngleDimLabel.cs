namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The label of an angle of a building block, with the block's angle dimension it shows.
    /// </summary>
    public class AngleDimLabel : Label
    {
        public AngleDimLabel(string text, object dimension)
            : base(text)
        {
            Dimension = dimension;
        }

        public object Dimension { get; }
    }
}
