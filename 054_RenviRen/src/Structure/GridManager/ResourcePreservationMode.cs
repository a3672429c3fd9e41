namespace RenviRen.Structure.GridManager
{
    /// <summary>
    /// Specifies the resource preservation mode used by the structure.
    /// </summary>
    public enum ResourcePreservationMode
    {
        /// <summary>
        /// No resource preservation
        /// </summary>
        None = 0,
        /// <summary>
        /// Take an initial snapshot of resources and preserve them every time.
        /// </summary>
        InitialSnapshot,  
        /// <summary>
        /// Snapshot of all resources is taken whenever a new resource is discovered.
        /// </summary>
        ResourceWatcher,
        /// <summary>
        /// The covering planes' resources are matched to the changed ones by their bounding boxes.
        /// </summary>
        ByBBoxMatching,

        // The names the division tools use.
        Disabled = None,
        PreservePreviousResources = InitialSnapshot,
        OnlyTransformed = ResourceWatcher,

        // The names 039's copies of the division tools use.
        ReplaceAll = None,
        Global = ByBBoxMatching,
        DivisionsCP = ResourceWatcher,
        CopyToNew = InitialSnapshot
    }
}
