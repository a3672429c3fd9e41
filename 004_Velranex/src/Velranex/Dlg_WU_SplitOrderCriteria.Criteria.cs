namespace Velranex
{
	public unsafe partial class Dlg_WU_SplitOrderCriteria
	{
		/// <summary>One tab per set of the criteria; the first set takes the first tab.</summary>
		private void InitControlsFromObject()
		{
			if (m_SplitOrderCriteria == null)
			{
				return;
			}
			H_List* sets = global::Module1.SplitOrderCriteria_Sets(m_SplitOrderCriteria);
			int count = global::Module1.List_Count(sets);
			for (int i = 0; i < count; i++)
			{
				H_SplitOrderCriteriaItemSet* set = (H_SplitOrderCriteriaItemSet*)global::Module1.List_Get(sets, i);
				if (i == 0)
				{
					Dlg_WU_SplitOrderCriteriaSet control = new Dlg_WU_SplitOrderCriteriaSet(set, tabItem, m_pManager);
					control.Dock = System.Windows.Forms.DockStyle.Fill;
					tabItem.Controls.Add(control);
				}
				else
				{
					AddNewCriteriaTab(set);
				}
			}
		}

		/// <summary>Adds a new, empty set to the criteria and a tab for it.</summary>
		private void BTN_Add_new_criteria_Click(object sender, System.EventArgs e)
		{
			if (m_SplitOrderCriteria != null)
			{
				AddNewCriteriaTab(global::Module1.SplitOrderCriteria_AddSet(m_SplitOrderCriteria));
			}
		}
	}
}
