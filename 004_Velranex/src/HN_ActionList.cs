/// <summary>
/// Holds actions of type pt_Action. BlockAccessToGroups drops every action held by any group that
/// the default permission repository restricts for this list's type. Each dropped action is removed
/// and then disposed, so callers must not reuse references to it.
/// </summary>
public class HN_ActionList : HN_List
{
    public HN_ActionList(HN_Manager aManager) : base(VELRANEX_pt_type.pt_Action, aManager)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public HN_Action op_Subscript(int index)
    {
        // A stored element that is not an HN_Action throws InvalidCastException here.
        return (HN_Action)fList[index];
    }

    public override void BlockAccess()
    {
        base.BlockAccess();
    }

    public override void BlockAccessToGroups()
    {
        HN_GroupList groups = HN_GroupList.GetContent(Manager, TypeObject);
        int actionCount = Count;
        int groupCount = groups.Count;
        // Walking from the end means removing the current action never shifts an action still
        // waiting to be checked.
        for (int actionIndex = actionCount - 1; actionIndex >= 0; actionIndex--)
        {
            HN_Action action = (HN_Action)fList[actionIndex];
            if (action == null)
            {
                continue;
            }

            for (int groupIndex = groupCount - 1; groupIndex >= 0; groupIndex--)
            {
                HN_Group group = groups.op_Subscript(groupIndex);
                // One restricted group that holds the action is enough; the break stops the same
                // action from being removed and disposed twice.
                if (HPermissionManagement.Base.HPermissionRepository.Default.HasGroupRestriction((int)TypeObject, group.Code) && group.Contains(action, false))
                {
                    fList.Remove(action);
                    ((System.IDisposable)action).Dispose();
                    break;
                }
            }
        }
    }
}
