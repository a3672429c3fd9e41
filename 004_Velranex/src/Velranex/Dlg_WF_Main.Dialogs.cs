using System;
using System.Windows.Forms;
using HDialogs;
using HDialogs.Drawing;
using HDialogsControllers;
using HDialogsDataModels;
using HDrawingGeneratorContainer;
using Kernel.dotnet;

namespace Velranex
{
	/// <summary>
	/// The ribbon's commands that open the dialogs of the other parts: the glass tables, the
	/// drawing generator, the drawing editor and the data integrator's compare and merge.
	/// </summary>
	public partial class Dlg_WF_Main
	{
		/// <summary>Permanent data, Glass: a glass table in the glass table dialog.</summary>
		private void PermanentDataGlass_Click(object sender, EventArgs e)
		{
			HN_GlassTable.Open(this);
		}

		/// <summary>Modules, Drawings: the drawing generator in a window of its own.</summary>
		private void MI_Drawings_Click(object sender, EventArgs e)
		{
			Form window = new Form { Text = MI_Drawings.Text, ClientSize = new System.Drawing.Size(1000, 700), StartPosition = FormStartPosition.CenterParent };
			GraphicsForm view = new GraphicsForm { Dock = DockStyle.Fill };
			window.Controls.Add(view);
			new HN_DrawingGeneratorPresenter(view);
			window.Show(this);
		}

		/// <summary>
		/// Permanent data, Drawing: the drawing editor in the edit panel, with its ribbon tab for
		/// as long as it is shown there.
		/// </summary>
		private void PermanentDataDrawing_Click(object sender, EventArgs e)
		{
			Dlg_WU_DrawingEditor editor = new HN_DrawingController(new HN_DrawingModel(new HN_Scene())).CreateView();
			editor.Dock = DockStyle.Fill;
			// The edit panel shows in the selected tab: the drawing's tab.
			ShowPermanentDataTab(_RB_Btn_PermanentData_Drawing.Name, _RB_Btn_PermanentData_Drawing.Text);
			Panel panel = PanelEditListContainer;
			panel.Controls.Clear();
			panel.Controls.Add(editor);
			AddRibbonTab(editor);
			editor.ParentChanged += (s, a) =>
			{
				if (editor.Parent == null)
				{
					TryRemoveRibbonTab(editor.GetRibbonTabItem().Name);
				}
			};
		}

		/// <summary>Data integrator: a record of the kind compared with the data being integrated.</summary>
		private void IntegratePermanentData(string kind, DevComponents.DotNetBar.BaseItem item)
		{
			HN_DataIntegrator.Integrate(this, kind, item.Text);
		}
	}
}
