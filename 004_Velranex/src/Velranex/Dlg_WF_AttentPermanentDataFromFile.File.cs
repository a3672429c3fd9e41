using System;
using System.Windows.Forms;

namespace Velranex
{
	/// <summary>
	/// Changes the database ids of the permanent data as a file lists them (an old and a new code
	/// on each line); the codes the kernel could not change are listed with their error.
	/// </summary>
	public partial class Dlg_WF_AttentPermanentDataFromFile
	{
		private void btn_LoadFile_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "*.txt;*.csv|*.txt;*.csv|*.*|*.*" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				dataGridView_Errors.Rows.Clear();
				foreach (string[] error in global::Module1.PermanentData_ChangeIdsFromFile(dialog.FileName, cb_DuplicateData.Checked))
				{
					dataGridView_Errors.Rows.Add(error[0], error[1]);
				}
			}
		}
	}
}
