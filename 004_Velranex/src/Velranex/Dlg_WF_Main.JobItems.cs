using System;
using System.Linq;

namespace Velranex
{
	public partial class Dlg_WF_Main
	{
		/// <summary>
		/// Append job item, Empty (the tree's popup in the job mode): the kernel makes an empty item
		/// of the job, which the manager places after the item chosen, or at the end of the job or
		/// phase chosen.
		/// </summary>
		private unsafe void MI_AppendJobItemEmpty_Click(object sender, EventArgs e)
		{
			HN_TreeNode node = TrwGroup.SelectedNode as HN_TreeNode;
			if (Manager.TreeViewMode != E_TREE_VIEW_MODE.TVM_JOB || Manager.CurrentEditedJob == null || node == null || !InvokeValidation())
			{
				return;
			}
			HN_Item item = new HN_Item(global::Module1.VelranexObject_NewCode((int)VELRANEX_pt_type.E_PT_JOBITEM), "", Manager) { JobParent = Manager.CurrentEditedJob };
			item.OpenVELRANEXObjectFromDB(false);
			item.InternalSave();
			bool chosenItem = node.ItemData is HN_Item;
			HN_TreeNode parent = chosenItem ? node.Parent : node;
			Manager.NewJobItemValidation(item, parent.ItemData as HN_Phase, parent, node, false, !chosenItem);
			// The kernel job keeps the item in its item list, where the tree placed it.
			HN_JobItemList items = Manager.CurrentEditedJob.JobItemList;
			global::Module1.JobItems_Insert(global::Module1.H_Job_JobItems(Manager.CurrentEditedJob.GetJob()), Enumerable.Range(0, items.Count).First(i => items[i] == item), item.GetHPObject());
		}
	}
}
