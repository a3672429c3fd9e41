#region
using System.Windows.Forms;
#endregion
namespace FwkEditor3D.Forms.Dimensions {
	partial class GridDimensionForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.btn_up = new RadioButton();
			this.btn_left = new RadioButton();
			this.tb_dimension = new TextBox();
			this.labelUnit = new Label();
			this.btn_down = new RadioButton();
			this.btn_right = new RadioButton();
			this.btn_both = new RadioButton();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();

			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
			this.flowLayoutPanel1.Controls.Add(this.btn_up);
			this.flowLayoutPanel1.Controls.Add(this.btn_left);
			this.flowLayoutPanel1.Controls.Add(this.tb_dimension);
			this.flowLayoutPanel1.Controls.Add(this.labelUnit);
			this.flowLayoutPanel1.Controls.Add(this.btn_down);
			this.flowLayoutPanel1.Controls.Add(this.btn_right);
			this.flowLayoutPanel1.Controls.Add(this.btn_both);
			this.flowLayoutPanel1.Dock = DockStyle.Fill;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);

			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(257, 34);
			this.flowLayoutPanel1.TabIndex = 0;
			// 
			// btn_up
			// 
			this.btn_up.Appearance = Appearance.Button;
			this.btn_up.CausesValidation = false;
			this.btn_up.FlatAppearance.BorderSize = 0;
			this.btn_up.FlatStyle = FlatStyle.Flat;
			this.btn_up.Image = global::FwkEditor3D.Properties.Resources.up;
			this.btn_up.Location = new System.Drawing.Point(3, 3);
			this.btn_up.Name = "btn_up";
			this.btn_up.Size = new System.Drawing.Size(25, 25);
			this.btn_up.TabIndex = 2;
			this.btn_up.TabStop = true;
			this.btn_up.Tag = Framework3D.EOrientation.UP;
			this.btn_up.UseVisualStyleBackColor = true;
			this.btn_up.Click += new System.EventHandler(this.btn_Click);
			this.btn_up.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.btn_up.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			// 
			// btn_left
			// 
			this.btn_left.Appearance = Appearance.Button;
			this.btn_left.CausesValidation = false;
			this.btn_left.FlatAppearance.BorderSize = 0;
			this.btn_left.FlatStyle = FlatStyle.Flat;
			this.btn_left.Image = global::FwkEditor3D.Properties.Resources.left;
			this.btn_left.Location = new System.Drawing.Point(34, 3);
			this.btn_left.Name = "btn_left";
			this.btn_left.Size = new System.Drawing.Size(25, 25);
			this.btn_left.TabIndex = 3;
			this.btn_left.Tag = Framework3D.EOrientation.LEFT;
			this.btn_left.UseVisualStyleBackColor = true;
			this.btn_left.Click += new System.EventHandler(this.btn_Click);
			this.btn_left.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.btn_left.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			// 
			// tb_dimension
			// 
			this.tb_dimension.Location = new System.Drawing.Point(65, 4);
			this.tb_dimension.Margin = new Padding(3, 4, 3, 3);
			this.tb_dimension.Name = "tb_dimension";
			this.tb_dimension.Size = new System.Drawing.Size(50, 20);
			this.tb_dimension.TabIndex = 1;
			this.tb_dimension.TextAlign = HorizontalAlignment.Right;
			this.tb_dimension.TextChanged += new System.EventHandler(this.tb_dimension_TextChanged);


			// 
			// labelUnit
			// 
			this.labelUnit.AutoSize = true;
			this.labelUnit.Dock = DockStyle.Left;
			this.labelUnit.Location = new System.Drawing.Point(121, 0);
			this.labelUnit.Name = "labelUnit";
			this.labelUnit.Size = new System.Drawing.Size(32, 31);
			this.labelUnit.TabIndex = 11;
			this.labelUnit.Text = "_Unit";
			this.labelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			// 
			// btn_down
			// 
			this.btn_down.Appearance = Appearance.Button;
			this.btn_down.CausesValidation = false;
			this.btn_down.FlatAppearance.BorderSize = 0;
			this.btn_down.FlatStyle = FlatStyle.Flat;
			this.btn_down.Image = global::FwkEditor3D.Properties.Resources.down;
			this.btn_down.Location = new System.Drawing.Point(159, 3);
			this.btn_down.Name = "btn_down";
			this.btn_down.Size = new System.Drawing.Size(25, 25);
			this.btn_down.TabIndex = 4;
			this.btn_down.Tag = Framework3D.EOrientation.DOWN;
			this.btn_down.UseVisualStyleBackColor = true;
			this.btn_down.Click += new System.EventHandler(this.btn_Click);
			this.btn_down.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.btn_down.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			// 
			// right
			// 
			this.btn_right.Appearance = Appearance.Button;
			this.btn_right.CausesValidation = false;
			this.btn_right.FlatAppearance.BorderSize = 0;
			this.btn_right.FlatStyle = FlatStyle.Flat;
			this.btn_right.Image = global::FwkEditor3D.Properties.Resources.right;
			this.btn_right.Location = new System.Drawing.Point(190, 3);
			this.btn_right.Name = "btn_right";
			this.btn_right.Size = new System.Drawing.Size(25, 25);
			this.btn_right.TabIndex = 5;
			this.btn_right.Tag = Framework3D.EOrientation.RIGHT;
			this.btn_right.UseVisualStyleBackColor = true;
			this.btn_right.Click += new System.EventHandler(this.btn_Click);
			this.btn_right.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.btn_right.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
			// 
			// btn_both
			// 
			this.btn_both.Appearance = Appearance.Button;
			this.btn_both.CausesValidation = false;
			this.btn_both.FlatAppearance.BorderSize = 0;
			this.btn_both.FlatStyle = FlatStyle.Flat;
			this.btn_both.Image = global::FwkEditor3D.Properties.Resources.v_inside;
			this.btn_both.Location = new System.Drawing.Point(221, 3);
			this.btn_both.Name = "btn_both";
			this.btn_both.Size = new System.Drawing.Size(25, 25);
			this.btn_both.TabIndex = 6;
			this.btn_both.Tag = Framework3D.EOrientation.BOTH;
			this.btn_both.UseVisualStyleBackColor = true;
			this.btn_both.Click += new System.EventHandler(this.btn_Click);
			this.btn_both.MouseEnter += new System.EventHandler(this.btn_MouseEnter);
			this.btn_both.MouseLeave += new System.EventHandler(this.btn_MouseLeave);

			// 
			// GridDimensionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(257, 34);
			this.Controls.Add(this.flowLayoutPanel1);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "GridDimensionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "GridDimensionForm";
			this.Load += new System.EventHandler(ConstraintBlockDimensionForm_Load);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private FlowLayoutPanel flowLayoutPanel1;
		private TextBox tb_dimension;
		private Label labelUnit;
		private RadioButton btn_down;
		private RadioButton btn_up;
		private RadioButton btn_left;
		private RadioButton btn_right;
		private RadioButton btn_both;

	}
}
