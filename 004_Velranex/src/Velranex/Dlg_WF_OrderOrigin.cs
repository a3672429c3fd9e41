/*
 * Read-only dialog that shows order origin text above an OK button. On load it translates the
 * caption under WF_ORDORIG, hooks translation events on its controls and moves focus to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	public class Dlg_WF_OrderOrigin : Form
	{
		private Panel panel1;
		private Button BT_Ok;
		/// <summary>
		/// Multiline with word wrap off and scrollbars both ways, so long lines scroll sideways
		/// instead of wrapping.
		/// </summary>
		private TextBox TXT_Origin;
		private Container components;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (this.components != null)
					{
						((IDisposable)this.components).Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		private void Dlg_WF_SupplierSelection_Load(object sender, EventArgs e)
		{
			HN_Translation hNTranslation = new HN_Translation("WF_ORDORIG");
			this.Text = hNTranslation.TransStatic(0, "__Order Origin");
			hNTranslation.InitEventOnTranslationControls(base.Controls);
			this.BT_Ok.Focus();
			if (hNTranslation != null)
			{
				((IDisposable)hNTranslation).Dispose();
			}
		}

		private void InitializeComponent()
		{
			this.panel1 = new Panel();
			this.BT_Ok = new Button();
			this.TXT_Origin = new TextBox();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.BT_Ok);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 204);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(557, 35);
			this.panel1.TabIndex = 1;
			this.BT_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BT_Ok.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BT_Ok.BackColor = System.Drawing.Color.Transparent;
			this.BT_Ok.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.BT_Ok.Location = new System.Drawing.Point(479, 6);
			this.BT_Ok.Name = "BT_Ok";
			this.BT_Ok.Size = new System.Drawing.Size(75, 23);
			this.BT_Ok.TabIndex = 0;
			this.BT_Ok.Text = "Ok";
			this.BT_Ok.UseVisualStyleBackColor = false;
			this.TXT_Origin.BackColor = SystemColors.Window;
			this.TXT_Origin.BorderStyle = BorderStyle.None;
			this.TXT_Origin.Dock = DockStyle.Fill;
			this.TXT_Origin.ForeColor = System.Drawing.SystemColors.WindowText;
			this.TXT_Origin.Location = new System.Drawing.Point(0, 0);
			this.TXT_Origin.MinimumSize = new Size(4, 20);
			this.TXT_Origin.Multiline = true;
			this.TXT_Origin.Name = "TXT_Origin";
			this.TXT_Origin.ReadOnly = true;
			this.TXT_Origin.ScrollBars = ScrollBars.Both;
			this.TXT_Origin.Size = new System.Drawing.Size(557, 204);
			this.TXT_Origin.TabIndex = 0;
			this.TXT_Origin.WordWrap = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			base.ClientSize = new System.Drawing.Size(557, 239);
			base.Controls.Add(this.TXT_Origin);
			base.Controls.Add(this.panel1);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			base.MaximizeBox = false;
			this.MinimumSize = new Size(330, 160);
			base.Name = "Dlg_WF_OrderOrigin";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "__Order Origin";
			base.Load += new EventHandler(this.Dlg_WF_SupplierSelection_Load);
			this.panel1.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
