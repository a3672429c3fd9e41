using Welnevan.ParametricBlocks;

namespace RenviRen.Tools
{
    /// <summary>
    /// The block types of RenviRen's own roof blocks, numbered after the parametric blocks' types.
    /// </summary>
    public static class RenviRenParametricObjectType
    {
        public const ParametricObjectType GABLE_ROOF = (ParametricObjectType)37;
        public const ParametricObjectType ROOF = (ParametricObjectType)38;
    }

    /// <summary>
    /// The connection side names the block tools use.
    /// </summary>
    public static class ConnectionFaceSide
    {
        /// <summary>
        /// A face with no side of its own.
        /// </summary>
        public const ConnectionSide NONE = ConnectionSide.Neutral;
    }
}
