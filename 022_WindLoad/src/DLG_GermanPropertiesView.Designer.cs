using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
namespace WindLoad
{
    partial class DLG_GermanPropertiesView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.velranexGroupBoxCalcMethod = new System.Windows.Forms.GroupBox();
            this.velranexRadioButtonStandard = new System.Windows.Forms.RadioButton();
            this.velranexRadioButtonSimplified = new System.Windows.Forms.RadioButton();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.velranexGroupBoxCalcMethod.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTop.Controls.Add(this.velranexGroupBoxCalcMethod);
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(427, 94);
            this.panelTop.TabIndex = 0;
            // 
            // velranexGroupBoxCalcMethod
            // 
            this.velranexGroupBoxCalcMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.velranexGroupBoxCalcMethod.Controls.Add(this.velranexRadioButtonStandard);
            this.velranexGroupBoxCalcMethod.Controls.Add(this.velranexRadioButtonSimplified);
            this.velranexGroupBoxCalcMethod.Location = new System.Drawing.Point(8, 3);
            this.velranexGroupBoxCalcMethod.Name = "velranexGroupBoxCalcMethod";
            this.velranexGroupBoxCalcMethod.Size = new System.Drawing.Size(414, 91);
            this.velranexGroupBoxCalcMethod.TabIndex = 1;
            this.velranexGroupBoxCalcMethod.TabStop = false;
            this.velranexGroupBoxCalcMethod.Text = "__Calculation Method";


            this.velranexRadioButtonStandard.AutoSize = true;
            this.velranexRadioButtonStandard.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonStandard.Checked = true;
            this.velranexRadioButtonStandard.Location = new System.Drawing.Point(12, 19);
            this.velranexRadioButtonStandard.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonStandard.Name = "velranexRadioButtonStandard";
            this.velranexRadioButtonStandard.Size = new System.Drawing.Size(308, 20);
            this.velranexRadioButtonStandard.TabIndex = 4;
            this.velranexRadioButtonStandard.TabStop = true;
            this.velranexRadioButtonStandard.Text = "__Regelverfahren nach Abschnitt 10.3 DIN 1055-4:2005-03";
            this.velranexRadioButtonStandard.UseVisualStyleBackColor = false;
            this.velranexRadioButtonStandard.CheckedChanged += new System.EventHandler(this.velranexRadioButtonStandard_CheckedChanged);
            // 
            // velranexRadioButtonSimplified
            // 
            this.velranexRadioButtonSimplified.AutoSize = true;
            this.velranexRadioButtonSimplified.BackColor = System.Drawing.Color.Transparent;
            this.velranexRadioButtonSimplified.Location = new System.Drawing.Point(12, 45);
            this.velranexRadioButtonSimplified.MinimumSize = new System.Drawing.Size(0, 20);
            this.velranexRadioButtonSimplified.Name = "velranexRadioButtonSimplified";
            this.velranexRadioButtonSimplified.Size = new System.Drawing.Size(275, 20);
            this.velranexRadioButtonSimplified.TabIndex = 3;
            this.velranexRadioButtonSimplified.Text = "__Tabellenverfahren nach Tab. 2 DIN 1055:2005-03";
            this.velranexRadioButtonSimplified.UseVisualStyleBackColor = false;
            this.velranexRadioButtonSimplified.CheckedChanged += new System.EventHandler(this.velranexRadioButtonSimplified_CheckedChanged);
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.Location = new System.Drawing.Point(0, 94);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(427, 403);
            this.panelMain.TabIndex = 1;
            // 
            // DLG_GermanPropertiesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelTop);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "DLG_GermanPropertiesView";
            this.Size = new System.Drawing.Size(427, 500);
            this.Load += new System.EventHandler(this.DLG_GermanPropertiesView_Load);
            this.panelTop.ResumeLayout(false);
            this.velranexGroupBoxCalcMethod.ResumeLayout(false);
            this.velranexGroupBoxCalcMethod.PerformLayout();
            this.ResumeLayout(false);

        }
        


        #endregion

        protected Panel   panelTop;
        protected Panel   panelMain;
        protected GroupBox velranexGroupBoxCalcMethod;
        private RadioButton velranexRadioButtonStandard;
        private RadioButton velranexRadioButtonSimplified;


    }
}
