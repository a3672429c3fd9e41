namespace HDialogsDataModels
{
    /// <summary>
    /// Group of a composition layer: the outside layers come first, then the insulation, then the
    /// inside layers. A layer whose thickness is "@" fills the rest of its group's total.
    /// </summary>
    public enum COMPONENT_EXTENSION_TYPE
    {
        OUTSIDE = 0,
        INSULATION = 1,
        INSIDE = 2
    }
}
