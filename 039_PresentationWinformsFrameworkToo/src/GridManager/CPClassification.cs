namespace Presentation.Winforms.Framework.Tools.GridManager
{
    /// <summary>
    /// A classification for a whole covering plane. This classification will be used to propose a good
    /// location for the covering plane and as a pre selection during product configuration.
    /// </summary>
    public enum CPClassification
    {
        /// <summary>
        /// No classification.
        /// </summary>
        Undefined,

        /// <summary>
        /// Classification as a roof.
        /// </summary>
        Roof,

        /// <summary>
        /// Classification as a wall.
        /// </summary>
        Wall,

        /// <summary>
        /// Clssification as a ground
        /// </summary>
        Ground,

        /// <summary>
        /// Roof and wall under the names the framework editor's face division uses (002).
        /// </summary>
        ROOF_DELIVERY = Roof,
        WALL_DELIVERY = Wall
    }
}
