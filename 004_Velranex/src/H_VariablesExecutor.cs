/*
 * Applies variable restrictions for a dialog by clearing caller-owned flags. SetDialog must come
 * first, since both queries use the stored dialog name.
 */
using System.Linq;

public class H_VariablesExecutor
{
	private string dialog;

	public unsafe void Execute(bool* canEdit, bool* canAccess, string variableName, int variableType)
	{
		// A restriction matches by expression type or by key. Flags are only cleared, so the
		// caller's starting values survive when nothing matches.
		foreach (HPermissionManagement.Base.HVariablePermission item in from v in HPermissionManagement.Base.HPermissionRepository.Default.VariableRestrictionsForDialog(dialog)
			where v.ExpressionType == variableType || v.Key == variableName
			select v)
		{
			if (!item.Editable)
			{
				*(sbyte*)canEdit = 0;
			}
			if (!item.Visible)
			{
				*(sbyte*)canAccess = 0;
			}
		}
	}

	public unsafe void ExecuteVariableType(bool* canEdit, int variableType)
	{
		foreach (HPermissionManagement.Base.HVariablePermission item in from v in HPermissionManagement.Base.HPermissionRepository.Default.VariableRestrictionsForDialog(dialog)
			where v.ExpressionType == variableType
			select v)
		{
			if (!item.Editable)
			{
				*(sbyte*)canEdit = 0;
				// Stops at the first non-editable match, since the only flag is already cleared.
				break;
			}
		}
	}

	public void SetDialog(string dialog)
	{
		this.dialog = dialog;
	}
}
