/*
 * Shows two colors side by side. A one-row table splits the control into two equal-width halves,
 * each filled by a panel whose back color SetColors sets separately and SetColor sets to a single
 * value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.UserControls
{
	public class DualColorPanel : UserControl
	{
		#region Constructors(1)
		public DualColorPanel()
		{
			InitializeComponent();
		}
		#endregion Constructors

		#region Methods(4)

		public void SetColors(Color leftColor, Color rightColor)
		{
			this.pLeftColor.BackColor = leftColor;
			this.pRightColor.BackColor = rightColor;
		}
		public void SetColor(Color sameColor)
		{
			this.pLeftColor.BackColor = sameColor;
			this.pRightColor.BackColor = sameColor;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.tlDualColor = new System.Windows.Forms.TableLayoutPanel();
			this.pLeftColor = new System.Windows.Forms.Panel();
			this.pRightColor = new System.Windows.Forms.Panel();
			this.tlDualColor.SuspendLayout();
			this.SuspendLayout();
            // 
			// tlDualColor
            // 
			this.tlDualColor.ColumnCount = 2;

			this.tlDualColor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlDualColor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlDualColor.Controls.Add(this.pLeftColor, 0, 0);
			this.tlDualColor.Controls.Add(this.pRightColor, 1, 0);
			this.tlDualColor.Dock = DockStyle.Fill;
			this.tlDualColor.Location = new Point(0, 0);
			this.tlDualColor.Margin = new System.Windows.Forms.Padding(0);
			this.tlDualColor.Name = "tlDualColor";
			this.tlDualColor.RowCount = 1;
			this.tlDualColor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tlDualColor.Size = new Size(41, 20);
			this.tlDualColor.TabIndex = 0;
            // 
			// pLeftColor
            // 
			this.pLeftColor.Dock = DockStyle.Fill;
			this.pLeftColor.Location = new Point(0, 0);
			this.pLeftColor.Margin = new System.Windows.Forms.Padding(0);
			this.pLeftColor.Name = "pLeftColor";
			this.pLeftColor.Size = new Size(20, 20);
			this.pLeftColor.TabIndex = 0;
            // 
			// pRightColor
            // 
			this.pRightColor.Dock = DockStyle.Fill;
			this.pRightColor.Location = new Point(20, 0);
			this.pRightColor.Margin = new System.Windows.Forms.Padding(0);
			this.pRightColor.Name = "pRightColor";
			this.pRightColor.Size = new Size(21, 20);
            this.pRightColor.TabIndex = 1;
            // 
            // DualColorPanel
            // 
		    this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.tlDualColor);
			this.Name = "DualColorPanel";
			this.Size = new Size(41, 20);
			this.tlDualColor.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Methods
        
        private IContainer components;
        private TableLayoutPanel tlDualColor;
        private Panel pLeftColor;
        private Panel pRightColor;

	}
}
