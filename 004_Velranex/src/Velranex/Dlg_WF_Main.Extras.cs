using System;
using System.Windows.Forms;
using Presentation.StaticConstruction.Controller;
using StaticConstructionModel = Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction;

namespace Velranex
{
	/// <summary>
	/// The ribbon's commands that open the program's dialogs on what the application keeps (the
	/// general options, the automatic saves, the statics settings) or on the current job or
	/// construction (the spreading and enforcement, the documents to print, the statics wizard).
	/// </summary>
	public partial class Dlg_WF_Main
	{
		private HN_StaticsGlobalConfig m_StaticsGlobalConfig;

		/// <summary>Extras, General options: the options of the order numbers.</summary>
		private unsafe void MI_GeneralOptions_Click(object sender, EventArgs e)
		{
			Module1.OptionGeneralSetting(global::Module1.OrderNumberConfig_Get(_hpObjectKept));
		}

		/// <summary>Extras, Load auto save: a job saved automatically is loaded again.</summary>
		private void MI_LoadAutoSave_Click(object sender, EventArgs e)
		{
			using (Dlg_WF_LoadAutoSave dialog = new Dlg_WF_LoadAutoSave(Manager))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					RefreshBrowser();
				}
			}
		}

		/// <summary>Extras, Attend permanent data: the codes of the permanent data are changed as a file lists them.</summary>
		private void MI_AttendPermanentData_Click(object sender, EventArgs e)
		{
			if (!InvokeValidation())
			{
				return;
			}
			using (Dlg_WF_AttentPermanentDataFromFile dialog = new Dlg_WF_AttentPermanentDataFromFile())
			{
				dialog.ShowDialog(this);
			}
			RefreshBrowser();
		}

		/// <summary>Extras, Export ASCII: the permanent data of the kind chosen written to the file chosen.</summary>
		private void MI_ExportASCII_Click(object sender, EventArgs e)
		{
			using (Dlg_WF_ExportAscii dialog = new Dlg_WF_ExportAscii(Manager))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					global::Module1.PermanentData_ExportAscii((int)dialog.CurrentObjectType, dialog.Path + dialog.FileName);
				}
			}
		}

		/// <summary>Extras, Calc var create: a new calculation variable of the user.</summary>
		private void MI_CalcVarCreate_Click(object sender, EventArgs e)
		{
			using (Dlg_WF_CalcVarDef dialog = new Dlg_WF_CalcVarDef(Manager, CalcVariables(false, false), CalcVariables(false, true)))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					global::Module1.CalcVariable_Create(false, dialog.AlphaCode, dialog.Description);
				}
			}
		}

		/// <summary>Extras, Calc disc create: a new calculation discount of the user.</summary>
		private void MI_CalcDiscCreate_Click(object sender, EventArgs e)
		{
			using (Dlg_WF_CalcDiscDef dialog = new Dlg_WF_CalcDiscDef(Manager, CalcVariables(true, false), CalcVariables(true, true)))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					global::Module1.CalcVariable_Create(true, dialog.AlphaDiscount, dialog.Description);
				}
			}
		}

		/// <summary>The calculation variables (or discounts) the kernel holds, the user's or the system's.</summary>
		private static HN_SelectItemList CalcVariables(bool discounts, bool system)
		{
			HN_SelectItemList list = new HN_SelectItemList();
			foreach (string[] variable in global::Module1.CalcVariable_List(discounts, system))
			{
				list.Add(new HN_SelectCalcVar(variable[0], variable[1]));
			}
			return list;
		}

		/// <summary>Job, Spreading / enforcement: the prices of the current job's items spread and enforced.</summary>
		private void MI_JobSpreadingEnforcement_Click(object sender, EventArgs e)
		{
			if (!SetDatatoExecution())
			{
				return;
			}
			using (Dlg_WF_SpreadEnforcement dialog = new Dlg_WF_SpreadEnforcement(Manager, Manager.CurrentEditedJob))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Job, Print all documents: the documents chosen are printed for the current job.</summary>
		private void BTN_PrintAllDocuments_Click(object sender, EventArgs e)
		{
			if (!SetDatatoExecution())
			{
				return;
			}
			using (Dlg_WF_PrintAllDocuments dialog = new Dlg_WF_PrintAllDocuments(Manager, true))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Job, Output drawing / Output DXF: the drawings of the current job's items printed or written to files.</summary>
		private unsafe void MI_JobOutputDrawing_Click(object sender, EventArgs e)
		{
			if (!SetDatatoExecution())
			{
				return;
			}
			H_Job* job = Manager.CurrentEditedJob.GetJob();
			using (Dlg_WF_DrawingSelection dialog = new Dlg_WF_DrawingSelection(Manager, global::Module1.H_Job_JobItems(job), global::Module1.H_Job_Results(job)))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Permanent data, Static construction: the statics settings of every country.</summary>
		private unsafe void StaticsSettings_Click(object sender, EventArgs e)
		{
			if (m_StaticsGlobalConfig == null)
			{
				m_StaticsGlobalConfig = new HN_StaticsGlobalConfig(global::Module1.StaticsGlobalConfig_Get(_hpObjectKept));
			}
			using (Dlg_WF_StaticsGlobalConfig dialog = new Dlg_WF_StaticsGlobalConfig(m_StaticsGlobalConfig))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>Modules, Static construction: the statics wizard over the selected construction.</summary>
		private unsafe void MI_StaticConstruction_Click(object sender, EventArgs e)
		{
			HN_EditedObject construction = OpenSelectedConstruction();
			if (construction == null)
			{
				return;
			}
			using (StaticConstructionModel model = new StaticConstructionModel(global::Module1.VelranexObject_StaticConstruction(construction.GetHPObject())))
			{
				StaticConstructionMainController wizard = new StaticConstructionMainController(model);
				using (Form window = new Form { Text = MI_StaticConstruction.Text + " " + construction.Code, ClientSize = new System.Drawing.Size(1100, 750), StartPosition = FormStartPosition.CenterParent })
				{
					wizard.MainForm.Dock = DockStyle.Fill;
					window.Controls.Add(wizard.MainForm);
					window.ShowDialog(this);
				}
			}
		}

		/// <summary>The construction chosen in the tree, opened from the database; null when the entry is none.</summary>
		private HN_EditedObject OpenSelectedConstruction()
		{
			HN_TreeNode node = TreeViewGroup.SelectedNode as HN_TreeNode;
			if (node == null || node.TypeObject != VELRANEX_pt_type.VELRANEX_PT_CONSTRUCTION)
			{
				return null;
			}
			node.ItemData.OpenVELRANEXObjectFromDB(true);
			return node.ItemData;
		}
	}
}
