namespace RenviRen.Tools.GridManager.ResourcePreservation
{
    /// <summary>
    /// The identification mode of covering planes in roof tile surface detection between coverings to be resolved
    /// and a grid.
    /// </summary>
    public enum CoveringPlaneIdentificationMode
    {
        /// <summary>
        /// The references between the grid and a covering are checked for covering plane identifications.
        /// </summary>
        ByReference,

        /// <summary>
        /// The initial IDs stored in roof tiles are checked against covering plane IDs.
        /// </summary>
        ByInitialId,

        /// <summary>
        /// The name the snapshot uses: planes are told apart by the instances referenced.
        /// </summary>
        ByInstance = ByReference
    }
}
