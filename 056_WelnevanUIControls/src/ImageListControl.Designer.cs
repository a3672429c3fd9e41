namespace Welnevan.UIControls
{
    partial class ImageListControl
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.itemContainer = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // itemContainer
            // 
            this.itemContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemContainer.Location = new System.Drawing.Point(0, 0);
            this.itemContainer.Name = "panel1";
            this.itemContainer.Size = new System.Drawing.Size(174, 148);
            this.itemContainer.TabIndex = 0;
            this.itemContainer.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.itemContainer_ControlAdded);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(157, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 148);
            this.vScrollBar.TabIndex = 1;
            this.vScrollBar.Visible = false;
            // 
            // ImageListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.itemContainer);
            this.DoubleBuffered = true;
            this.Name = "ImageListControl";
            this.Size = new System.Drawing.Size(174, 148);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel itemContainer;
        private System.Windows.Forms.VScrollBar vScrollBar;
    }
}
