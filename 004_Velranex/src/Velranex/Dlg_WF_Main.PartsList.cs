using System;

namespace Velranex
{
	public partial class Dlg_WF_Main
	{
		/// <summary>Job, Part list: the parts list of the job shown in the job editor.</summary>
		private void MI_JobPartList_Click(object sender, EventArgs e)
		{
			if (!SetDatatoExecution())
			{
				return;
			}
			using (Dlg_WF_PartsList view = new Dlg_WF_PartsList())
			using (HN_PartsListPresenter presenter = new HN_PartsListPresenter(view, new HN_PartsListModel(Manager.CurrentEditedJob)))
			{
				presenter.BindModelAndView();
				view.ShowDialog(this);
			}
		}
	}
}
