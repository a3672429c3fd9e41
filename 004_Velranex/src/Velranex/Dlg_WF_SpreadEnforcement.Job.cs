using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	/// <summary>
	/// The spreading and enforcement of the prices of a job: one row per phase and job item of the
	/// job's tree, and the job's totals at the foot.
	/// </summary>
	public partial class Dlg_WF_SpreadEnforcement
	{
		public Dlg_WF_SpreadEnforcement(HN_Manager manager, HN_Job job)
		{
			m_Manager = manager;
			m_CurrentJob = job;
			m_iNbDec = 2;
			InitializeComponent();
		}

		/// <summary>The headings of the rows' values, in the order of the values in a row.</summary>
		internal Label[] Headings => new[] { LBL_Description, LBL_UnitPrice, LBL_Qty, LBL_TotalPrice, LBL_Spreading, LBL_UnitEnforced, LBL_TotalEnforced, LBL_FinalUnitPrice, LBL_FinalTotalPrice };

		private void Dlg_WF_SpreadEnforcement_Load(object sender, EventArgs e)
		{
			// Scaled to the screen's font, the dialog keeps within the screen.
			Bounds = Rectangle.Intersect(Bounds, Screen.FromControl(this).WorkingArea);
			Translate();
			m_Manager.CursorWait();
			BuildJobItemStructure(m_Manager.TreeViewGroup.Nodes, false, null);
			Dlg_WU_SpreadEnforcementJob footer = new Dlg_WU_SpreadEnforcementJob(m_Manager, m_CurrentJob, m_iNbDec, this);
			PNL_JobFooterReceptor.Controls.Add(footer);
			InitControlsFromObject();
			SetEnableControlOnEnforcementLevel();
			m_Manager.CursorDefault();
			CheckSpreadingIfDiscountAndMultiVat();
		}

		/// <summary>The rows are made while the wait cursor shows; a row at a time keeps the window painting.</summary>
		private void IncrementProgressBar()
		{
			Application.DoEvents();
		}
	}
}
