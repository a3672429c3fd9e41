namespace RenviRen.Tools.GridManager
{
    /// <summary>
    /// Different classifications that grid manager currently supports.
    /// </summary>
    public enum CPClassification
    {
        /// <summary>
        /// Not defined classification.
        /// </summary>
        Undefined,

        /// <summary>
        /// Grid plane is used as roof.
        /// </summary>
        Roof,

        /// <summary>
        /// Grid plane is used as wall.
        /// </summary>
        Wall,

        /// <summary>
        /// Grid plane is used as ground.
        /// </summary>
        Ground,

        // The names the covering-plane utilities use.
        Vertical = Wall,
        Horizontal = Roof,
        Unknown = Undefined
    };
}
