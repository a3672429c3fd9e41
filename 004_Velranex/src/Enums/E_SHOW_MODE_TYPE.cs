/// <summary>
/// How the current object is shown: embedded in the main window, edited, listed in dialogs, as a
/// tree or in simulation.
/// </summary>
public enum E_SHOW_MODE_TYPE
{
    ESMT_EMBEDED = 0,
    E_SM_EDIT = 1,
    eSMT_DialogLists = 2,
    SHOW_MODE_TREE = 3,
    SHOW_MODE_SIMULATION = 4,
}
