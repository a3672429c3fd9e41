/*
 * Shows a Dlg_WU_Order view inside PNL_Main above a bottom strip of OK and Cancel buttons,
 * translates the captions under WF_ORDER on load, and restores the window position on load and
 * saves it on dispose. InitializeEditPermissionMode builds the layout and sizes the client area
 * from the hosted view's minimum size. The Resize handler then keeps the hosted view as large as
 * PNL_Main, and m_bNotEventOnResize mutes it while code sets sizes itself. On closing, the user is
 * asked whether to save: Yes runs the save chain on m_Order, Cancel keeps the form open. After the
 * form has closed, m_Order.Close is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
	public partial class Dlg_WF_Order : Form, HPermissionManagement.HIPermission
	{
		private System.Windows.Forms.Button BT_Cancel;
		private System.Windows.Forms.Panel PNL_Main;
		private Panel panel1;
		private Button BT_Ok;
		private Container components;
		private Dlg_WU_Order localFormMadeByPermissionView;
		/// <summary>
		/// 1 while code changes sizes itself so the Resize handler does nothing; 0 lets Resize pass
		/// the panel size on to the hosted view.
		/// </summary>
		private int m_bNotEventOnResize;
		private HN_Order m_Order;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.SaveWindowPosition();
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

		public virtual void InitializeEditPermissionMode()
		{
			// InitializeComponent sets ClientSize, which raises Resize, and the flag keeps the
			// handler from acting before the view exists.
			m_bNotEventOnResize = 1;
			InitializeComponent();
			m_bNotEventOnResize = 0;
			Dlg_WU_Order formMadeByPermissionView = new Dlg_WU_Order();
			this.localFormMadeByPermissionView = formMadeByPermissionView;
			formMadeByPermissionView.InitializeEditPermissionMode();
			this.localFormMadeByPermissionView.Location = new Point(0, 0);
			this.PNL_Main.Location = new Point(0, 0);
			this.m_bNotEventOnResize = 1;
			// The width is the view's minimum width and the height adds the button strip's height,
			// so the view fits exactly above panel1.
			base.ClientSize = new Size(this.localFormMadeByPermissionView.MinimumSize.Width, this.panel1.Size.Height + this.localFormMadeByPermissionView.MinimumSize.Height);
			this.m_bNotEventOnResize = 0;
			Point location = this.panel1.Location;
			Size size = this.panel1.Size;
			// PNL_Main covers the area above panel1, so its height equals panel1's top edge, its
			// Location.Y.
			this.PNL_Main.Size = new Size(size.Width, location.Y);
			this.localFormMadeByPermissionView.Size = this.localFormMadeByPermissionView.MinimumSize;
			this.PNL_Main.Controls.Clear();
			this.PNL_Main.Controls.Add(this.localFormMadeByPermissionView);
			this.PNL_Main.Visible = true;
			// The current outer size becomes the floor, so the window cannot shrink below the
			// hosted view.
			this.MinimumSize = base.Size;
		}

		public virtual string GetDialogName()
		{
			return "Order";
		}

		public virtual bool HasVariables()
		{
			return false;
		}

		public virtual void ClearLanguageText()
		{
			if (this != null)
			{
				((IDisposable)this).Dispose();
			}
		}

		private void Dlg_WF_Order_Load(object sender, EventArgs e)
		{
			HN_Translation hNTranslation = new HN_Translation("WF_ORDER");
			this.BT_Cancel.Text = hNTranslation.TransDefButton(2, this.BT_Cancel.Text);
			this.BT_Ok.Text = hNTranslation.TransDefButton(1, this.BT_Ok.Text);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.Text = hNTranslation.TransStatic(0, "__Order");
			this.RestoreWindowPosition();
			hNTranslation.InitEventOnTranslationControls(base.Controls);
			if (hNTranslation != null)
			{
				((IDisposable)hNTranslation).Dispose();
			}
		}

		private void Dlg_WF_Order_Resize(object sender, EventArgs e)
		{
			if (this.m_bNotEventOnResize == 0)
			{
				if (this.localFormMadeByPermissionView != null)
				{
					this.localFormMadeByPermissionView.Size = this.PNL_Main.Size;
					return;
				}
				// Used when no permission view was created: the form owned by m_Order is resized
				// instead.
				if ((Dlg_WU_Order)this.m_Order.LocalForm != null)
				{
					((Dlg_WU_Order)this.m_Order.LocalForm).Size = this.PNL_Main.Size;
				}
			}
		}

		private void Dlg_WF_Order_Closed(object sender, FormClosedEventArgs e)
		{
			this.m_Order.Close();
		}

		private void Dlg_WF_Order_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The prompt is skipped only when DialogResult is Cancel and the close reason is not
			// UserClosing.
			if (base.DialogResult != DialogResult.Cancel || e.CloseReason == CloseReason.UserClosing)
			{
				HN_Translation hNTranslation = new HN_Translation("WF_ORDER");
				DialogResult dialogResult = MessageBox.Show(this, hNTranslation.TransStatic(1, "__Do you want to save the changes on the order?"), hNTranslation.TransStatic(0, "__Order"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				// Control values are copied into the objects first, so the write and the database
				// save store the edited values.
				if (dialogResult == DialogResult.Yes)
				{
					((Dlg_WU_Order)this.m_Order.LocalForm).SaveControlsToObjects();
					this.m_Order.WritePropertyToVELRANEXObject();
					this.m_Order.SaveVELRANEXObjectToDB();
					this.m_Order.SaveChildObject(false);
					this.m_Order.RestoreDefaultOutputCurrency();
					e.Cancel = false;
				}
				else if (dialogResult == DialogResult.Cancel)
				{
					// Cancelling the event keeps the dialog open with the edits still in place.
					e.Cancel = true;
				}
				else
				{
					// No discards the edits and lets the form close.
					e.Cancel = false;
				}
				if (hNTranslation != null)
				{
					((IDisposable)hNTranslation).Dispose();
				}
			}
		}

		private void InitializeComponent()
		{
			this.BT_Cancel = new System.Windows.Forms.Button();
			this.PNL_Main = new System.Windows.Forms.Panel();
			this.panel1 = new Panel();
			this.BT_Ok = new Button();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.BT_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BT_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.BT_Cancel.BackColor = System.Drawing.Color.Transparent;
			this.BT_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BT_Cancel.Location = new System.Drawing.Point(1111, 11);
			this.BT_Cancel.Margin = new Padding(6, 6, 6, 6);
			this.BT_Cancel.Name = "BT_Cancel";
			this.BT_Cancel.Size = new System.Drawing.Size(138, 42);
			this.BT_Cancel.TabIndex = 1;
			this.BT_Cancel.Text = "Cancel";
			this.BT_Cancel.UseVisualStyleBackColor = false;
			this.PNL_Main.AutoScroll = true;
			this.PNL_Main.AutoSize = true;
			this.PNL_Main.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.PNL_Main.Dock = DockStyle.Fill;
			this.PNL_Main.Location = new System.Drawing.Point(0, 0);
			this.PNL_Main.Margin = new Padding(6, 6, 6, 6);
			this.PNL_Main.MinimumSize = new Size(1258, 1045);
			this.PNL_Main.Name = "PNL_Main";
			this.PNL_Main.Size = new System.Drawing.Size(1260, 1048);
			this.PNL_Main.TabIndex = 5;
			this.PNL_Main.Text = "PNL_Main";
			this.PNL_Main.Visible = false;
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.BT_Cancel);
			this.panel1.Controls.Add(this.BT_Ok);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 1048);
			this.panel1.Margin = new Padding(6, 6, 6, 6);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1260, 65);
			this.panel1.TabIndex = 4;
			this.BT_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BT_Ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.BT_Ok.BackColor = System.Drawing.Color.Transparent;
			this.BT_Ok.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.BT_Ok.Location = new System.Drawing.Point(963, 11);
			this.BT_Ok.Margin = new Padding(6, 6, 6, 6);
			this.BT_Ok.Name = "BT_Ok";
			this.BT_Ok.Size = new System.Drawing.Size(138, 42);
			this.BT_Ok.TabIndex = 0;
			this.BT_Ok.Text = "Ok";
			this.BT_Ok.UseVisualStyleBackColor = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(11f, 24f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			base.ClientSize = new System.Drawing.Size(1260, 1113);
			base.Controls.Add(this.PNL_Main);
			base.Controls.Add(this.panel1);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			base.Margin = new Padding(6, 6, 6, 6);
			this.MinimumSize = new Size(1269, 1008);
			base.Name = "Dlg_WF_Order";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "__Order";
			base.FormClosing += new FormClosingEventHandler(this.Dlg_WF_Order_FormClosing);
			base.FormClosed += new FormClosedEventHandler(this.Dlg_WF_Order_Closed);
			base.Load += new EventHandler(this.Dlg_WF_Order_Load);
			base.Resize += new EventHandler(this.Dlg_WF_Order_Resize);
			this.panel1.ResumeLayout(false);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
