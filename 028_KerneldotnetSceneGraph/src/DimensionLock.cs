namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// The lock symbol shown on a dimension; clicking it locks or unlocks the dimension.
    /// </summary>
    public class DimensionLock : ImageLabel
    {
        public unsafe DimensionLock(Texture texture)
            : base(Module1.ImageLabel_New())
        {
            SetTexture(texture);
        }

        /// <summary>
        /// The dimension the lock belongs to.
        /// </summary>
        public Dimension TargetDim { get; set; }
    }
}
