using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Velranex
{
	public partial class Dlg_WF_Order
	{
		private const string PositionKey = @"HKEY_CURRENT_USER\Software\Evnoro\Velranex\Settings\Dlg_WF_Order";

		/// <summary>The dialog as the permission editor of 021 makes it (InitializeEditPermissionMode builds it).</summary>
		public Dlg_WF_Order()
		{
		}

		/// <summary>The order in a window of its own: its editor fills the dialog above the buttons.</summary>
		public Dlg_WF_Order(HN_Order order)
		{
			m_bNotEventOnResize = 1;
			InitializeComponent();
			m_Order = order;
			Dlg_WU_Order editor = (Dlg_WU_Order)order.LocalForm;
			base.ClientSize = new Size(editor.MinimumSize.Width, panel1.Size.Height + editor.MinimumSize.Height);
			PNL_Main.Controls.Clear();
			PNL_Main.Controls.Add(editor);
			editor.Dock = DockStyle.Fill;
			editor.InitControlsFromObject();
			PNL_Main.Visible = true;
			m_bNotEventOnResize = 0;
		}

		/// <summary>The window's place and size are kept for the next time it opens.</summary>
		private void SaveWindowPosition()
		{
			if (WindowState == FormWindowState.Normal && Width > 0)
			{
				Registry.SetValue(PositionKey, "Bounds", string.Join(",", Left, Top, Width, Height));
			}
		}

		private void RestoreWindowPosition()
		{
			string[] bounds = (Registry.GetValue(PositionKey, "Bounds", null) as string)?.Split(',');
			if (bounds != null && bounds.Length == 4 && int.TryParse(bounds[0], out int left) && int.TryParse(bounds[1], out int top)
				&& int.TryParse(bounds[2], out int width) && int.TryParse(bounds[3], out int height))
			{
				StartPosition = FormStartPosition.Manual;
				Bounds = new Rectangle(left, top, width, height);
			}
		}
	}
}
