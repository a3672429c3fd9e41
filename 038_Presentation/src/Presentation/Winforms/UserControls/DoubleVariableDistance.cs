/*
 * Edits the two node types of a distance expression. Pickers bound to translated node-type names
 * show the current values, and a picker change stores the chosen key on the expression. Each edit
 * icon resets the cursor and then hands its node to the expression's edit call. All of this is
 * wired only when the control is built through the expression constructor.
 */
using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.UserControls
{
	public class DoubleVariableDistance : UserControl
	{
		#region Fields(1)
		/// <summary>
		/// Set only by the expression constructor; it is null otherwise.
		/// </summary>
		H_DoubleVariableDistanceExpressionPtr _doubleVariable;
		#endregion Fields

		#region Constructors(2)
		public DoubleVariableDistance()
		{
			InitializeComponent();
		}
		public DoubleVariableDistance(H_DoubleVariableExpressionPtr doubleExpression)
		{

			InitializeComponent();
			// The cast needs an expression of the distance kind, and the controls must already
			// exist before LoadComboBoxItems binds them.
			_doubleVariable = (H_DoubleVariableDistanceExpressionPtr)doubleExpression;
			this.LoadComboBoxItems();

		}
		#endregion Constructors

		#region Methods(7)

		private void LoadComboBoxItems()
		{
			string category = "KNTPT_TYPE";
			Winforms.Translation.H_Translate translate = new Winforms.Translation.H_Translate(category);
			translate.Begin();

			this.cbFirstNode.ValueMember = "Key";
			this.cbFirstNode.DisplayMember = "Value";
			this.cbSecondNode.ValueMember = "Key";
			this.cbSecondNode.DisplayMember = "Value";

            Dictionary<int, String> dict = new Dictionary<int, string>(){  
                                {4, translate.TranslateMessage(category, 4, "_Node point")},  
                                {1, translate.TranslateMessage(category, 1, "_Intersection: plane / line")}, 
                                {2, translate.TranslateMessage(category, 2, "_Intersection: line / line")},
                                {3, translate.TranslateMessage(category, 3, "_Point with an offset")},
                                { 5, translate.TranslateMessage("COMBOBOX", 50, "_Point variable")}               
                            }; 

			// Detaching while the data source and preselection are set keeps the initial value
			// from being written back as if the user had picked it.
			this.cbFirstNode.SelectedIndexChanged -= cbFirstNode_SelectedIndexChanged;
			// Separate BindingSource instances keep the two pickers from sharing one current
			// position over the shared dictionary.
			this.cbFirstNode.DataSource = new System.Windows.Forms.BindingSource(dict, null);
			this.cbFirstNode.SelectedValue = _doubleVariable.FirstNodeType;
			this.cbFirstNode.SelectedIndexChanged += cbFirstNode_SelectedIndexChanged;

			this.cbSecondNode.SelectedIndexChanged -= cbSecondNode_SelectedIndexChanged;
			this.cbSecondNode.DataSource = new System.Windows.Forms.BindingSource(dict, null);
			this.cbSecondNode.SelectedValue = _doubleVariable.SecondNodeType;
			this.cbSecondNode.SelectedIndexChanged += cbSecondNode_SelectedIndexChanged;
            
			this.lbFirstNode.Text = translate.TranslateMessage("ACTIONTX", 16,"_First node");
            this.lbSecondNode.Text = translate.TranslateMessage("ACTIONTX", 17, "_Second node");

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
		/// Places two rows at y 10 and 37 in a control 70 pixels high. Pickers stretch left and
		/// right, and the edit icons stay anchored to the right edge.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoubleVariableDistance));
            this.cbFirstNode = new System.Windows.Forms.ComboBox();
			this.cbSecondNode = new System.Windows.Forms.ComboBox();
			this.lbFirstNode = new System.Windows.Forms.Label();
			this.lbSecondNode = new System.Windows.Forms.Label();
			this.pbEditFirstNode = new System.Windows.Forms.PictureBox();
			this.pbEditSecondNode = new System.Windows.Forms.PictureBox();

			((System.ComponentModel.ISupportInitialize)(this.pbEditFirstNode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbEditSecondNode)).BeginInit();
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
            // DoubleVariableDistance
            // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pbEditSecondNode);
			this.Controls.Add(this.pbEditFirstNode);
			this.Controls.Add(this.lbSecondNode);
			this.Controls.Add(this.lbFirstNode);
			this.Controls.Add(this.cbSecondNode);
			this.Controls.Add(this.cbFirstNode);
			this.MaximumSize = new System.Drawing.Size(1000, 70);
			this.MinimumSize = new System.Drawing.Size(440, 70);
			this.Name = "DoubleVariableDistance";
			this.Size = new System.Drawing.Size(440, 70);
			((System.ComponentModel.ISupportInitialize)(this.pbEditFirstNode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbEditSecondNode)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cbFirstNode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Unboxes the dictionary key, so choosing the point variable entry stores 5.
			_doubleVariable.FirstNodeType = (Int32)cbFirstNode.SelectedValue;
		}
		private void cbSecondNode_SelectedIndexChanged(object sender, EventArgs e)
		{
			_doubleVariable.SecondNodeType = (Int32)cbSecondNode.SelectedValue;
		}
		private void pbEditFirstNode_Click(object sender, EventArgs e)
		{
			// Switches the current cursor from the icon's hand to the arrow before the edit call
			// takes over.
			Cursor.Current = Cursors.Arrow;
			_doubleVariable.EditFirstNode();
		}
		private void pbEditSecondNode_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.Arrow;
		    _doubleVariable.EditSecondNode();
		}
		#endregion Methods

        private IContainer components;
        private ComboBox cbFirstNode;
        private ComboBox cbSecondNode;
        private Label lbFirstNode;
		private Label lbSecondNode;
		private PictureBox pbEditFirstNode;
		private PictureBox pbEditSecondNode;
	}
}
