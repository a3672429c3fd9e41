namespace HDialogsDataModels
{
    /// <summary>
    /// Type of a glass/panel table article. The dialogs use two sets of names for the same four
    /// types; the values follow HCalculationType, which the type switch hands to the presenter.
    /// </summary>
    public enum FIXED_GLAZING_ARTICLE_TYPE
    {
        GLASS = 1,
        PANEL = 2,
        DOOR_PANEL = 3,
        ALUMINIUM_SHEET = 4,
        FIXED_GLASS = GLASS,
        FGAT_GLASTTYPE = GLASS,
        FGAT_PANELTYPE = PANEL,
        FGAT_DOORPANELTYPE = DOOR_PANEL,
        FGAT_ALUMINIUMTYPE = ALUMINIUM_SHEET
    }
}
