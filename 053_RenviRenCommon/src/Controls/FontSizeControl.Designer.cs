using DevComponents.DotNetBar;

namespace RenviRen.Common.Controls
{
    partial class FontSizeControl
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelX1 = new LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbTextSize = new DelayedLimitedTextBoxX(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelX1
            // 
            this.labelX1.Location = new System.Drawing.Point(76, 1);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(22, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "mm";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::RenviRen.Common.Properties.Resources.text_size;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 28);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // tbTextSize
            // 
            // 
            // 
            // 
            this.tbTextSize.Border.Class = "TextBoxBorder";
            this.tbTextSize.DefaultValue = 0D;
            this.tbTextSize.DoubleValue = 8D;
            this.tbTextSize.EqualityCheck = true;
            this.tbTextSize.IntValue = 8;
            this.tbTextSize.Location = new System.Drawing.Point(38, 3);
            this.tbTextSize.MaxValue = 100D;
            this.tbTextSize.MinValue = 1D;
            this.tbTextSize.Name = "tbTextSize";
            this.tbTextSize.OnlyInteger = false;
            this.tbTextSize.Size = new System.Drawing.Size(32, 20);
            this.tbTextSize.TabIndex = 4;
            this.tbTextSize.Text = "8";
            this.tbTextSize.Timeout = 1000;
            this.tbTextSize.ValueChanged += new System.EventHandler(this.tbTextSize_ValueChanged);
            // 
            // FontSizeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbTextSize);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelX1);
            this.Name = "FontSizeControl";
            this.Size = new System.Drawing.Size(100, 28);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private LabelX labelX1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DelayedLimitedTextBoxX tbTextSize;
        public event System.Action<double> TextSizeChanged;

        public double TextSize
        {
            get { return this.tbTextSize.DoubleValue; }
            set
            {
                if (value > tbTextSize.MaxValue)
                {
                    tbTextSize.DoubleValue = tbTextSize.MaxValue;
                }
                else if (value < tbTextSize.MinValue)
                {
                    tbTextSize.DoubleValue = tbTextSize.MinValue;
                }
                else
                {
                    tbTextSize.DoubleValue = value;
                }
            }
        }

        public void LocalizeControls()
        {
            this.labelX1.Text = FrameworkLocalization.Instance["mm"];
        }

        private void tbTextSize_ValueChanged(object sender, System.EventArgs e)
        {
            if (TextSizeChanged != null) TextSizeChanged(this.TextSize);
        }
    }
}
