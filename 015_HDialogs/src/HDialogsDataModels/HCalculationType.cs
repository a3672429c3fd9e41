namespace HDialogsDataModels
{
    /// <summary>
    /// Calculation type handed to IHN_GlassPanelTableController.SwitchTypeTo (door panel 3 and
    /// aluminium sheet 4 are passed as numbers).
    /// </summary>
    public enum HCalculationType : byte
    {
        Glass = 1,
        Panel = 2,
        DoorPanel = 3,
        AluminiumSheet = 4
    }
}
