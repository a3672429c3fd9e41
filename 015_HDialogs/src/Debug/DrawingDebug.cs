/*
 * A debug form that holds a single HGraphicsViewerControl at a fixed position and size, with no
 * behavior beyond building that layout.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HDialogs.Debug
{
    public class DrawingDebug : Form
    {
        private System.ComponentModel.IContainer components;
        private HGraphicsViewer.HGraphicsViewerControl hGraphicsViewerControl1;

        public DrawingDebug()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.hGraphicsViewerControl1 = new HGraphicsViewer.HGraphicsViewerControl();
            this.SuspendLayout();
            // 
            // hGraphicsViewerControl1
            // 
            this.hGraphicsViewerControl1.BackColor = System.Drawing.Color.Gray;
            this.hGraphicsViewerControl1.Location = new System.Drawing.Point(12, 12);
            this.hGraphicsViewerControl1.Name = "hGraphicsViewerControl1";
            this.hGraphicsViewerControl1.Size = new System.Drawing.Size(695, 476);
            this.hGraphicsViewerControl1.TabIndex = 0;
            // 
            // DrawingDebug
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 500);
            this.Controls.Add(this.hGraphicsViewerControl1);
            this.Name = "DrawingDebug";
            this.Text = "DrawingDebug";
            this.ResumeLayout(false);

        }
    }
}
