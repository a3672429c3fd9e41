using System;
using System.Windows.Forms;
using Kernel.dotnet;
using Presentation.Winforms.Translation;

namespace Presentation.Winforms.Forms
{
    partial class ActionDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.Label lbSide;
        private Label lbRowType;
        private System.Windows.Forms.Label lbInsP;
        private System.Windows.Forms.Label lbComment;
        private Panel pnHeader;
        private Panel pnFooter;
        private Button btOK;
        private RichTextBox rtbComment;
        private PictureBox pbAddVariable;
        private FlowLayoutPanel flpLineActionVariable;
        private ComboBox cbSide;
        private TextBox tbType;
        private ComboBox cbInsertionPoint;
        private ComboBox cbRowType;
        private PictureBox pbInsp;
        private PictureBox pbRowType;
        private PictureBox pbSide;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionDialog));
            this.lbType = new System.Windows.Forms.Label();
            this.lbSide = new System.Windows.Forms.Label();
            this.lbRowType = new System.Windows.Forms.Label();
            this.lbInsP = new System.Windows.Forms.Label();
            this.lbComment = new System.Windows.Forms.Label();
            this.pnHeader = new System.Windows.Forms.Panel();
            this.pbInsp = new System.Windows.Forms.PictureBox();
            this.pbRowType = new System.Windows.Forms.PictureBox();
            this.pbSide = new System.Windows.Forms.PictureBox();
            this.cbInsertionPoint = new System.Windows.Forms.ComboBox();
            this.cbRowType = new System.Windows.Forms.ComboBox();
            this.cbSide = new System.Windows.Forms.ComboBox();
            this.tbType = new System.Windows.Forms.TextBox();
            this.pnFooter = new System.Windows.Forms.Panel();
            this.btOK = new System.Windows.Forms.Button();
            this.rtbComment = new System.Windows.Forms.RichTextBox();
            this.pbAddVariable = new System.Windows.Forms.PictureBox();
            this.flpLineActionVariable = new System.Windows.Forms.FlowLayoutPanel();
            this.pnHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInsp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRowType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSide)).BeginInit();
            this.pnFooter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddVariable)).BeginInit();
            this.SuspendLayout();
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.Location = new System.Drawing.Point(12, 15);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(46, 13);
            this.lbType.TabIndex = 0;
            this.lbType.Text = "_Type : ";
            // 
            // lbSide
            // 
            this.lbSide.AutoSize = true;
            this.lbSide.Location = new System.Drawing.Point(12, 51);
            this.lbSide.Name = "lbSide";
            this.lbSide.Size = new System.Drawing.Size(43, 13);
            this.lbSide.TabIndex = 1;
            this.lbSide.Text = "_Side : ";
            // 
            // lbRowType
            // 
            this.lbRowType.AutoSize = true;
            this.lbRowType.Location = new System.Drawing.Point(12, 78);
            this.lbRowType.Name = "lbRowType";
            this.lbRowType.Size = new System.Drawing.Size(68, 13);
            this.lbRowType.TabIndex = 2;
            this.lbRowType.Text = "_RowType : ";
            // 
            // lbInsP
            // 
            this.lbInsP.AutoSize = true;
            this.lbInsP.Location = new System.Drawing.Point(12, 105);
            this.lbInsP.Name = "lbInsP";
            this.lbInsP.Size = new System.Drawing.Size(42, 13);
            this.lbInsP.TabIndex = 3;
            this.lbInsP.Text = "_Insp : ";
            // 
            // lbComment
            // 
            this.lbComment.AutoSize = true;
            this.lbComment.Location = new System.Drawing.Point(11, 42);
            this.lbComment.Name = "lbComment";
            this.lbComment.Size = new System.Drawing.Size(66, 13);
            this.lbComment.TabIndex = 4;
            this.lbComment.Text = "_Comment : ";
            // 
            // pnHeader
            // 
            this.pnHeader.Controls.Add(this.pbInsp);
            this.pnHeader.Controls.Add(this.pbRowType);
            this.pnHeader.Controls.Add(this.pbSide);
            this.pnHeader.Controls.Add(this.cbInsertionPoint);
            this.pnHeader.Controls.Add(this.cbRowType);
            this.pnHeader.Controls.Add(this.cbSide);
            this.pnHeader.Controls.Add(this.tbType);
            this.pnHeader.Controls.Add(this.lbSide);
            this.pnHeader.Controls.Add(this.lbType);
            this.pnHeader.Controls.Add(this.lbInsP);
            this.pnHeader.Controls.Add(this.lbRowType);
            this.pnHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnHeader.Location = new System.Drawing.Point(0, 0);
            this.pnHeader.Name = "pnHeader";
            this.pnHeader.Size = new System.Drawing.Size(634, 144);
            this.pnHeader.TabIndex = 5;
            // 
            // pbInsp
            // 
            this.pbInsp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbInsp.Image = ((System.Drawing.Image)(resources.GetObject("pbInsp.Image")));
            this.pbInsp.Location = new System.Drawing.Point(402, 102);
            this.pbInsp.Name = "pbInsp";
            this.pbInsp.Size = new System.Drawing.Size(22, 21);
            this.pbInsp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbInsp.TabIndex = 11;
            this.pbInsp.TabStop = false;
            this.pbInsp.Click += new System.EventHandler(this.pbInsp_Click);
            // 
            // pbRowType
            // 
            this.pbRowType.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbRowType.Image = ((System.Drawing.Image)(resources.GetObject("pbRowType.Image")));
            this.pbRowType.Location = new System.Drawing.Point(403, 75);
            this.pbRowType.Name = "pbRowType";
            this.pbRowType.Size = new System.Drawing.Size(22, 21);
            this.pbRowType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbRowType.TabIndex = 10;
            this.pbRowType.TabStop = false;
            this.pbRowType.Click += new System.EventHandler(this.pbRowType_Click);
            // 
            // pbSide
            // 
            this.pbSide.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbSide.Image = ((System.Drawing.Image)(resources.GetObject("pbSide.Image")));
            this.pbSide.Location = new System.Drawing.Point(403, 48);
            this.pbSide.Name = "pbSide";
            this.pbSide.Size = new System.Drawing.Size(22, 21);
            this.pbSide.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSide.TabIndex = 9;
            this.pbSide.TabStop = false;
            this.pbSide.Click += new System.EventHandler(this.pbSide_Click);
            // 
            // cbInsertionPoint
            // 
            this.cbInsertionPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInsertionPoint.FormattingEnabled = true;
            this.cbInsertionPoint.Location = new System.Drawing.Point(115, 102);
            this.cbInsertionPoint.Name = "cbInsertionPoint";
            this.cbInsertionPoint.Size = new System.Drawing.Size(281, 21);
            this.cbInsertionPoint.TabIndex = 8;
            this.cbInsertionPoint.SelectedIndexChanged += new System.EventHandler(this.cbInsertionPoint_SelectedIndexChanged);
            // 
            // cbRowType
            // 
            this.cbRowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRowType.FormattingEnabled = true;
            this.cbRowType.Location = new System.Drawing.Point(115, 75);
            this.cbRowType.Name = "cbRowType";
            this.cbRowType.Size = new System.Drawing.Size(281, 21);
            this.cbRowType.TabIndex = 7;
            this.cbRowType.SelectedIndexChanged += new System.EventHandler(this.cbRowType_SelectedIndexChanged);
            // 
            // cbSide
            // 
            this.cbSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSide.FormattingEnabled = true;
            this.cbSide.Location = new System.Drawing.Point(115, 48);
            this.cbSide.Name = "cbSide";
            this.cbSide.Size = new System.Drawing.Size(281, 21);
            this.cbSide.TabIndex = 6;
            this.cbSide.SelectedIndexChanged += new System.EventHandler(this.cbSide_SelectedIndexChanged);
            // 
            // tbType
            // 
            this.tbType.Location = new System.Drawing.Point(115, 12);
            this.tbType.Name = "tbType";
            this.tbType.ReadOnly = true;
            this.tbType.Size = new System.Drawing.Size(100, 20);
            this.tbType.TabIndex = 4;
            // 
            // pnFooter
            // 
            this.pnFooter.Controls.Add(this.btOK);
            this.pnFooter.Controls.Add(this.rtbComment);
            this.pnFooter.Controls.Add(this.pbAddVariable);
            this.pnFooter.Controls.Add(this.lbComment);
            this.pnFooter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnFooter.Location = new System.Drawing.Point(0, 144);
            this.pnFooter.Name = "pnFooter";
            this.pnFooter.Size = new System.Drawing.Size(634, 145);
            this.pnFooter.TabIndex = 7;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(547, 114);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 7;
            this.btOK.Text = "_Close";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // rtbComment
            // 
            this.rtbComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbComment.Location = new System.Drawing.Point(115, 39);
            this.rtbComment.Name = "rtbComment";
            this.rtbComment.Size = new System.Drawing.Size(507, 69);
            this.rtbComment.TabIndex = 6;
            this.rtbComment.Text = "";
            this.rtbComment.Validated += new System.EventHandler(this.rtbComment_Validated);
            // 
            // pbAddVariable
            // 
            this.pbAddVariable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbAddVariable.Image = global::Presentation.Winforms.Properties.Resources.Plus_32;
            this.pbAddVariable.Location = new System.Drawing.Point(6, 4);
            this.pbAddVariable.Name = "pbAddVariable";
            this.pbAddVariable.Size = new System.Drawing.Size(22, 22);
            this.pbAddVariable.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbAddVariable.TabIndex = 5;
            this.pbAddVariable.TabStop = false;
            this.pbAddVariable.Click += new System.EventHandler(this.pbAddVariable_Click);
            // 
            // flpLineActionVariable
            // 
            this.flpLineActionVariable.AutoSize = true;
            this.flpLineActionVariable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpLineActionVariable.Dock = System.Windows.Forms.DockStyle.Top;
            this.flpLineActionVariable.Location = new System.Drawing.Point(0, 144);
            this.flpLineActionVariable.Margin = new System.Windows.Forms.Padding(0);
            this.flpLineActionVariable.Name = "flpLineActionVariable";
            this.flpLineActionVariable.Size = new System.Drawing.Size(634, 0);
            this.flpLineActionVariable.TabIndex = 8;
            // 
            // ActionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(634, 291);
            this.Controls.Add(this.pnFooter);
            this.Controls.Add(this.flpLineActionVariable);
            this.Controls.Add(this.pnHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(650, 800);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(650, 330);
            this.Name = "ActionDialog";
            this.ShowIcon = false;
            this.Text = "_Edit the Action";
            this.Activated += new System.EventHandler(this.ActionDialog_Activated);
            this.pnHeader.ResumeLayout(false);
            this.pnHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbInsp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRowType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSide)).EndInit();
            this.pnFooter.ResumeLayout(false);
            this.pnFooter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAddVariable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
