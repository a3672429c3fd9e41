using System;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Velranex
{
	public partial class Dlg_WF_Main
	{
		/// <summary>
		/// The Framework command of the tree's popup: the 3-D framework editor on the framework of
		/// the selected construction, between the framework instance's creation and release.
		/// </summary>
		private unsafe void MI_Framework_Click(object sender, EventArgs e)
		{
			HN_EditedObject construction = OpenSelectedConstruction();
			if (construction == null)
			{
				return;
			}
			global::Module1.Create3DFrameworkInstance();
			try
			{
				FrameworkPtr framework = new FrameworkPtr(global::Module1.VelranexObject_Framework(construction.GetHPObject()));
				using (FwkEditor3D.FwkEditor3DDlg dialog = new FwkEditor3D.FwkEditor3DDlg(framework, new M_Error()))
				{
					dialog.ShowDialog(this);
				}
			}
			finally
			{
				global::Module1.Release3DFrameworkInstance();
			}
		}
	}
}
