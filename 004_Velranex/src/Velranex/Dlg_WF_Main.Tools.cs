using System;
using System.IO;

namespace Velranex
{
	/// <summary>
	/// The ribbon's and the tree popup's commands on the current object (edit, save, lock,
	/// unlock), on the tree (expand) and on the program (exit, the picture cache).
	/// </summary>
	public partial class Dlg_WF_Main
	{
		/// <summary>Edit: the current object opened for editing.</summary>
		private void MI_MenuEditEdit_Click(object sender, EventArgs e)
		{
			EditCurrentObjectDelegate_DoClick();
		}

		/// <summary>Save: the embedded editor's input written to the current object, which is stored.</summary>
		private void MI_Save_Click(object sender, EventArgs e)
		{
			HN_EditedObject current = Manager.CurrentEditedObject;
			if (current != null && current.Opened && InvokeValidation())
			{
				current.SaveVELRANEXObjectToDB(true);
				Manager.RefreshTextLabel(current);
			}
		}

		/// <summary>Lock: the current object locked for this user.</summary>
		private void MI_MenuEditLock_Click(object sender, EventArgs e)
		{
			HN_EditedObject current = Manager.CurrentEditedObject;
			if (current != null && current.LockDataInDatabase())
			{
				Manager.RefreshTextLabel(current);
				CheckPopUpMenu((HN_TreeNode)TrwGroup.SelectedNode, true);
			}
		}

		/// <summary>Unlock: the entry chosen in the tree released by this user.</summary>
		private void MI_MenuEditUnlock_Click(object sender, EventArgs e)
		{
			if (TrwGroup.SelectedNode != null)
			{
				Manager.UnlockCurrentObject(false);
			}
		}

		/// <summary>Expand all: every entry below the one chosen in the tree shown.</summary>
		private void MI_ExpandAll_Click(object sender, EventArgs e)
		{
			TrwGroup.SelectedNode?.ExpandAll();
		}

		/// <summary>Data exit: the program ends.</summary>
		private void MI_DataExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>Delete construction pictures cache: the cached pictures go; the empty cache is made again.</summary>
		private void MI_DeleteConstructionPicturesCache_Click(object sender, EventArgs e)
		{
			string folder = PictureManager.Instance.CacheFolder;
			if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
			PictureManager.Instance.ApplyConfiguration();
		}
	}
}
