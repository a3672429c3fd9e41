/*
 * Shows three node-type pickers and three edit icons for one angle expression. The constructor
 * casts the expression and then calls LoadComboBoxItems, which fills the pickers with translated
 * node types and preselects the expression's current values. After that, changing a picker writes
 * the chosen integer key back to the matching node type. Clicking an icon asks the expression to
 * edit that node.
 */
using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.UserControls
{
	public class DoubleVariableAngle : UserControl
	{
		#region Fields(1)
		/// <summary>
		/// Expression that every handler reads or writes; it stays null when the parameterless
		/// constructor is used.
		/// </summary>
		H_DoubleVariableAngleExpressionPtr _doubleVariable;
		#endregion Fields

		#region Constructors(2)
		public DoubleVariableAngle()
		{
			InitializeComponent();
		}
		/// <summary>
		/// The argument must be an angle expression for the cast below. InitializeComponent has to
		/// run first because LoadComboBoxItems uses the controls it creates.
		/// </summary>
		public DoubleVariableAngle(H_DoubleVariableExpressionPtr doubleExpression)
		{

			InitializeComponent();
			_doubleVariable = (H_DoubleVariableAngleExpressionPtr)doubleExpression;
			this.LoadComboBoxItems();

		}
	#endregion Constructors

		#region Methods(9)

		private void LoadComboBoxItems()
		{
			string category = "KNTPT_TYPE";
			Winforms.Translation.H_Translate translate = new Winforms.Translation.H_Translate(category);
			translate.Begin();

			this.cbFirstNode.ValueMember = "Key";
			this.cbFirstNode.DisplayMember = "Value";
			this.cbSecondNode.ValueMember = "Key";
			this.cbSecondNode.DisplayMember = "Value";
            this.cbThirdNode.ValueMember = "Key";
            this.cbThirdNode.DisplayMember = "Value";

            // Keys are the node-type codes stored on the expression and values are their
            // translated names. Key 5 is looked up under a different category and number than keys
            // 1 to 4.
            Dictionary<int, String> dict = new Dictionary<int, string>(){  
                                {4, translate.TranslateMessage(category, 4, "_Node point")},  
                                {1, translate.TranslateMessage(category, 1, "_Intersection: plane / line")}, 
                                {2, translate.TranslateMessage(category, 2, "_Intersection: line / line")},
                                {3, translate.TranslateMessage(category, 3, "_Point with an offset")},
                                { 5, translate.TranslateMessage("COMBOBOX", 50, "_Point variable")}               
                            }; 

			// The handler is detached while binding and preselecting, so loading the current value
			// does not write back into the expression. It is reattached once the picker shows that
			// value.
			this.cbFirstNode.SelectedIndexChanged -= cbFirstNode_SelectedIndexChanged;
			// Each picker gets its own BindingSource over the same dictionary, so choosing in one
			// picker does not move the selection in the others.
			this.cbFirstNode.DataSource = new System.Windows.Forms.BindingSource(dict, null);
			this.cbFirstNode.SelectedValue = _doubleVariable.FirstNodeType;
			this.cbFirstNode.SelectedIndexChanged += cbFirstNode_SelectedIndexChanged;

			this.cbSecondNode.SelectedIndexChanged -= cbSecondNode_SelectedIndexChanged;
			this.cbSecondNode.DataSource = new System.Windows.Forms.BindingSource(dict, null);
			this.cbSecondNode.SelectedValue = _doubleVariable.SecondNodeType;
			this.cbSecondNode.SelectedIndexChanged += cbSecondNode_SelectedIndexChanged;

            this.cbThirdNode.SelectedIndexChanged -= cbThirdNode_SelectedIndexChanged;
            this.cbThirdNode.DataSource = new System.Windows.Forms.BindingSource(dict, null);
            this.cbThirdNode.SelectedValue = _doubleVariable.ThirdNodeType;
            this.cbThirdNode.SelectedIndexChanged += cbThirdNode_SelectedIndexChanged;

			this.lbFirstNode.Text = translate.TranslateMessage("ACTIONTX", 16,"_First node");
            this.lbSecondNode.Text = translate.TranslateMessage("ACTIONTX", 17, "_Second node");
            this.lbThirdNode.Text = translate.TranslateMessage("ACTIONTX", 18, "_Third node");

			translate.End();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out rows 27 pixels apart at y 10, 37 and 64. Pickers anchor left and right so they
		/// stretch with the control, and edit icons anchor right so they stay beside them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoubleVariableAngle));
            this.cbFirstNode = new System.Windows.Forms.ComboBox();
			this.cbSecondNode = new System.Windows.Forms.ComboBox();
			this.lbFirstNode = new System.Windows.Forms.Label();
			this.lbSecondNode = new System.Windows.Forms.Label();
			this.pbEditFirstNode = new System.Windows.Forms.PictureBox();
			this.pbEditSecondNode = new System.Windows.Forms.PictureBox();
			this.pbEditThirdNode = new System.Windows.Forms.PictureBox();
			this.lbThirdNode = new System.Windows.Forms.Label();
			this.cbThirdNode = new System.Windows.Forms.ComboBox();

			((System.ComponentModel.ISupportInitialize)(this.pbEditFirstNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbEditSecondNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbEditThirdNode)).BeginInit();
			this.SuspendLayout();
            // 
			// cbFirstNode
            // 
			this.cbFirstNode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cbFirstNode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbFirstNode.FormattingEnabled = true;
            this.cbFirstNode.Location = new System.Drawing.Point(98, 10);
			this.cbFirstNode.Name = "cbFirstNode";
			this.cbFirstNode.Size = new System.Drawing.Size(307, 21);
			this.cbFirstNode.TabIndex = 0;
			this.cbFirstNode.SelectedIndexChanged += cbFirstNode_SelectedIndexChanged;
            // 
            // cbSecondNode
            // 
			this.cbSecondNode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cbSecondNode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbSecondNode.FormattingEnabled = true;
			this.cbSecondNode.Location = new System.Drawing.Point(98, 37);
			this.cbSecondNode.Name = "cbSecondNode";
			this.cbSecondNode.Size = new System.Drawing.Size(307, 21);
			this.cbSecondNode.TabIndex = 1;
			this.cbSecondNode.SelectedIndexChanged += cbSecondNode_SelectedIndexChanged;
            // 
            // lbFirstNode
            // 
			this.lbFirstNode.AutoSize = true;
			this.lbFirstNode.Location = new System.Drawing.Point(3, 13);
			this.lbFirstNode.Name = "lbFirstNode";
			this.lbFirstNode.Size = new System.Drawing.Size(61, 13);
			this.lbFirstNode.TabIndex = 2;
			this.lbFirstNode.Text = "_First Node";
            // 
            // lbSecondNode
            // 
			this.lbSecondNode.AutoSize = true;
			this.lbSecondNode.Location = new System.Drawing.Point(3, 40);
			this.lbSecondNode.Name = "lbSecondNode";
			this.lbSecondNode.Size = new System.Drawing.Size(79, 13);
			this.lbSecondNode.TabIndex = 3;
			this.lbSecondNode.Text = "_Second Node";
            // 
            // pbEditFirstNode
            // 
			this.pbEditFirstNode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.pbEditFirstNode.Cursor = Cursors.Hand;
			this.pbEditFirstNode.Image = ((System.Drawing.Image)(resources.GetObject("pbEditFirstNode.Image")));
			this.pbEditFirstNode.Location = new System.Drawing.Point(411, 10);
			this.pbEditFirstNode.Name = "pbEditFirstNode";
			this.pbEditFirstNode.Size = new System.Drawing.Size(22, 21);
			this.pbEditFirstNode.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbEditFirstNode.TabIndex = 10;
			this.pbEditFirstNode.TabStop = false;
			this.pbEditFirstNode.Click += pbEditFirstNode_Click;
            // 
            // pbEditSecondNode
            // 
			this.pbEditSecondNode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.pbEditSecondNode.Cursor = Cursors.Hand;
			this.pbEditSecondNode.Image = ((System.Drawing.Image)(resources.GetObject("pbEditSecondNode.Image")));
			this.pbEditSecondNode.Location = new System.Drawing.Point(411, 37);
			this.pbEditSecondNode.Name = "pbEditSecondNode";
			this.pbEditSecondNode.Size = new System.Drawing.Size(22, 21);
			this.pbEditSecondNode.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbEditSecondNode.TabIndex = 11;
			this.pbEditSecondNode.TabStop = false;
			this.pbEditSecondNode.Click += pbEditSecondNode_Click;
            // 
            // pbEditThirdNode
            // 
			this.pbEditThirdNode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.pbEditThirdNode.Cursor = Cursors.Hand;
			this.pbEditThirdNode.Image = ((System.Drawing.Image)(resources.GetObject("pbEditThirdNode.Image")));
			this.pbEditThirdNode.Location = new System.Drawing.Point(411, 64);
			this.pbEditThirdNode.Name = "pbEditThirdNode";
			this.pbEditThirdNode.Size = new System.Drawing.Size(22, 21);
			this.pbEditThirdNode.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbEditThirdNode.TabIndex = 14;
			this.pbEditThirdNode.TabStop = false;
			this.pbEditThirdNode.Click += pbEditThirdNode_Click;
            // 
            // lbThirdNode
            // 
			this.lbThirdNode.AutoSize = true;
			this.lbThirdNode.Location = new System.Drawing.Point(3, 67);
			this.lbThirdNode.Name = "lbThirdNode";
			this.lbThirdNode.Size = new System.Drawing.Size(66, 13);
			this.lbThirdNode.TabIndex = 13;
			this.lbThirdNode.Text = "_Third Node";
            // 
            // cbThirdNode
            // 
			this.cbThirdNode.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.cbThirdNode.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbThirdNode.FormattingEnabled = true;
			this.cbThirdNode.Location = new System.Drawing.Point(98, 64);
			this.cbThirdNode.Name = "cbThirdNode";
			this.cbThirdNode.Size = new System.Drawing.Size(307, 21);
			this.cbThirdNode.TabIndex = 12;
			this.cbThirdNode.SelectedIndexChanged += cbThirdNode_SelectedIndexChanged;
            // 
            // DoubleVariableAngle
            // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pbEditThirdNode);
			this.Controls.Add(this.lbThirdNode);
			this.Controls.Add(this.cbThirdNode);
			this.Controls.Add(this.pbEditSecondNode);
			this.Controls.Add(this.pbEditFirstNode);
			this.Controls.Add(this.lbSecondNode);
			this.Controls.Add(this.lbFirstNode);
			this.Controls.Add(this.cbSecondNode);
			this.Controls.Add(this.cbFirstNode);
			this.MaximumSize = new System.Drawing.Size(1000, 70);
			this.MinimumSize = new System.Drawing.Size(440, 90);
			this.Name = "DoubleVariableAngle";
			this.Size = new System.Drawing.Size(440, 90);
			((System.ComponentModel.ISupportInitialize)(this.pbEditFirstNode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbEditSecondNode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbEditThirdNode)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cbFirstNode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedValue holds the dictionary key, so choosing the line / line intersection
			// stores 2.
			_doubleVariable.FirstNodeType = (Int32)cbFirstNode.SelectedValue;
		}
		private void cbSecondNode_SelectedIndexChanged(object sender, EventArgs e)
		{
			_doubleVariable.SecondNodeType = (Int32)cbSecondNode.SelectedValue;
		}
		private void cbThirdNode_SelectedIndexChanged(object sender, EventArgs e)
		{
			_doubleVariable.ThirdNodeType = (Int32)cbThirdNode.SelectedValue;
		}
		private void pbEditFirstNode_Click(object sender, EventArgs e)
		{
			_doubleVariable.EditFirstNode();
		}
		private void pbEditSecondNode_Click(object sender, EventArgs e)
		{
			_doubleVariable.EditSecondNode();
		}
		private void pbEditThirdNode_Click(object sender, EventArgs e)
		{
			_doubleVariable.EditThirdNode();
		}
		#endregion Methods

        private IContainer components;
        private ComboBox cbFirstNode;
        private ComboBox cbSecondNode;
        private Label lbFirstNode;
		private Label lbSecondNode;
		private PictureBox pbEditFirstNode;
		private PictureBox pbEditSecondNode;
		private PictureBox pbEditThirdNode;
		private Label lbThirdNode;
		private ComboBox cbThirdNode;
	}
}
