using System.Collections.Generic;
using System.IO;
using System.Linq;
using HPermissionManagement.Base;
using HPermissionManagement.Persistence;
using Presentation.Winforms.Translation;
using Velranex;

/// <summary>
/// The role of the user, which decides what the permission management lets them do. Its
/// permissions are kept in the user rights (021's permission backup), one entry per role, which the
/// main window reads at its start: the user has the role whose permissions were saved last.
/// </summary>
public class HN_Role : HN_EditedObject
{
	public HN_Role(string code, string description, HN_Manager manager)
		: base(code, description, VELRANEX_pt_type.E_PT_ROLE, manager)
	{
	}

	public override IDlg_WU_ManagedAncestor LocalForm
	{
		get
		{
			if (m_LocalForm == null)
			{
				m_LocalForm = new Dlg_WU_Role(this);
			}
			return m_LocalForm;
		}
	}

	/// <summary>The role's name in the languages, as the permission view shows and edits it.</summary>
	public LanguageItemListWrapper Name
	{
		get
		{
			LanguageItemListWrapper name = LanguageItemListWrapper.Instance.CreateNewLanguageItemList();
			name.SetTextInCurrentLanguage(Description, IsBrandData());
			return name;
		}
	}

	/// <summary>
	/// The role's permissions as its entry in the user rights holds them (the role saved last, whose
	/// permissions are in force, in full); none restricted for a role not saved.
	/// </summary>
	public HPermission ReadPermission()
	{
		PersistenceObject rights = LoadUserRights();
		RolePersistence role = rights?.Roles.FirstOrDefault(r => r.Key == Code);
		if (role == null)
		{
			return new HPermission();
		}
		return role == rights.Roles.Last() ? rights.Repository.GetPermission() : new HPermission { MenuItemPermissions = role.PermissionCodes.Select(c => new HMenuItemPermission(c, c)).ToList() };
	}

	/// <summary>Keeps the role's permissions as the user rights, in force, beside the other roles' entries.</summary>
	public void SavePermission(HPermission permission)
	{
		HPermissionRepository repository = new HPermissionRepository();
		repository.Store(permission);
		RolePersistence role = new RolePersistence(Code, Description, permission.MenuItemPermissions.Select(m => m.Key).ToList());
		List<RolePersistence> roles = LoadUserRights()?.Roles ?? new List<RolePersistence>();
		roles.RemoveAll(r => r.Key == Code);
		roles.Add(role);
		new PersistenceManager().SavePermission(new PersistenceObject { Repository = repository, Roles = roles }, global::Module1.UserRights_File());
	}

	/// <summary>The user rights the role editor saved; null when none were saved.</summary>
	public static PersistenceObject LoadUserRights()
	{
		string file = global::Module1.UserRights_File();
		return File.Exists(file) ? new PersistenceManager().LoadPermission(file) : null;
	}
}
