/// <summary>
/// Mode of the main tree. The job mode, in which auto-save is offered, and the client list mode
/// each stand under several names.
/// </summary>
public enum E_TREE_VIEW_MODE
{
    TVM_CLIENT = 0,
    LIST_MODE = TVM_CLIENT,
    TVM_JOB = 1,
    E_JobMode = TVM_JOB,
    E_PerJobMode = TVM_JOB,
    AUTO_SAVE_MODE = TVM_JOB,
    TREE_EDIT_MODE = 2,
    EDIT = TREE_EDIT_MODE,
    TREE_VIEW_MODE_RB_TREE = 3,
    E_TV_READ_ONLY = 4,
}
