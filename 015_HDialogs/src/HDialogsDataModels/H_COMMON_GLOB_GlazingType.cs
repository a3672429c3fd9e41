namespace HDialogsDataModels
{
    /// <summary>
    /// Glazing type of a solar factor / U-value set: glass shows Ug, the other types Up and Alpha.
    /// </summary>
    public enum H_COMMON_GLOB_GlazingType
    {
        GlassType = 1,
        PanelType = 2,
        DoorPanelType = 3,
        AluminiumSheetType = 4
    }
}
