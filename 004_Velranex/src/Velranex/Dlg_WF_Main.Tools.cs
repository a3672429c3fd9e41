using System;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Presentation.Winforms.CadModule;

namespace Velranex
{
	/// <summary>
	/// The ribbon's and the tree popup's commands on the current object (edit, save, lock,
	/// unlock), on the tree (expand) and on the program (exit, printer setup, the picture cache).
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

		/// <summary>
		/// File, Printer setup: the margins, frame and colour of printing on the default printer's
		/// page, kept by the application (in HIMETRIC, hundredths of a millimetre).
		/// </summary>
		private unsafe void MI_PrinterSetup_Click(object sender, EventArgs e)
		{
			PageSettings page = new PrinterSettings().DefaultPageSettings;
			// The page settings measure in hundredths of an inch.
			Func<double, int> himetric = hundredthsOfInch => (int)Math.Round(hundredthsOfInch * 25.4);
			Func<string, double, int> kept = (name, value) => (int)(global::Module1.PrintSetup_Get(_hpObjectKept, name) ?? value);
			int left = himetric(page.Margins.Left), right = himetric(page.Margins.Right), top = himetric(page.Margins.Top), bottom = himetric(page.Margins.Bottom);
			int width = himetric(page.PaperSize.Width), height = himetric(page.PaperSize.Height);
			using (Dlg_WF_PrintSetup dialog = new Dlg_WF_PrintSetup(page.PrinterSettings.PrinterName, left, right, top, bottom,
				kept("LeftMargin", left), kept("RightMargin", right), kept("TopMargin", top), kept("BottomMargin", bottom), width, height, page.Landscape,
				kept("CustomMargin", 1) == 1, kept("Frame", 0) == 1, kept("Color", 1) == 1, width / 100.0, height / 100.0, RegionInfo.CurrentRegion.IsMetric, false, page.PrinterSettings.SupportsColor))
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					global::Module1.PrintSetup_Set(_hpObjectKept, "LeftMargin", dialog.GetLeftMargin_HIMETRIC());
					global::Module1.PrintSetup_Set(_hpObjectKept, "RightMargin", dialog.GetRightMargin_HIMETRIC());
					global::Module1.PrintSetup_Set(_hpObjectKept, "TopMargin", dialog.GetTopMargin_HIMETRIC());
					global::Module1.PrintSetup_Set(_hpObjectKept, "BottomMargin", dialog.GetBottomMargin_HIMETRIC());
					global::Module1.PrintSetup_Set(_hpObjectKept, "CustomMargin", dialog.UseCustomMargin() ? 1 : 0);
					global::Module1.PrintSetup_Set(_hpObjectKept, "Frame", dialog.PrintFrame() ? 1 : 0);
					global::Module1.PrintSetup_Set(_hpObjectKept, "Color", dialog.UseColor() ? 1 : 0);
				}
			}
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
