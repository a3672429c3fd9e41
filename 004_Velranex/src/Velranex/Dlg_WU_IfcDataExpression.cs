/*
 * Shows one expression row: a label, an editable combo box of values and an icon that marks which
 * kind of value is chosen. Both combo events re-run the icon selection, so the icon follows picked
 * entries and typed text alike.
 */
#nullable disable

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Velranex
{
    public class Dlg_WU_IfcDataExpression : UserControl
    {
        private unsafe H_VariableExpression* m_calculatedVarExpression;
        /// <summary>
        /// Combo indexes of the calculated and recorded entries; -1 means the list holds no such
        /// entry.
        /// </summary>
        private int m_calValueIndex;
        private int m_recValueIndex;
        private IContainer components;
        private Label labelName;
        private PictureBox pictureValueState;
        private ComboBox comboBoxExpressionValue;
        private ImageList imageListValueType;


        /// <summary>
        /// Picks image 0 for the calculated entry, 1 for the recorded entry, otherwise 2. The -1
        /// guards matter because typed text leaves SelectedIndex at -1: with m_recValueIndex = -1
        /// and free text, the recorded branch is skipped and image 2 shows.
        /// </summary>
        private void SetValueTypeIconByIndex()
        {
            if (m_calValueIndex != -1 && comboBoxExpressionValue.SelectedIndex == m_calValueIndex)
            {
                pictureValueState.Image = imageListValueType.Images[0];
            }
            else if (m_recValueIndex != -1 && comboBoxExpressionValue.SelectedIndex == m_recValueIndex)
            {
                pictureValueState.Image = imageListValueType.Images[1];
            }
            else
            {
                pictureValueState.Image = imageListValueType.Images[2];
            }
            pictureValueState.Invalidate();
        }

        private void InitializeComponent()
        {
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_IfcDataExpression));
            labelName = new Label();
            pictureValueState = new PictureBox();
            comboBoxExpressionValue = new ComboBox();
            imageListValueType = new ImageList(components);
            ((System.ComponentModel.ISupportInitialize)(pictureValueState)).BeginInit();
            SuspendLayout();

            labelName.AutoSize = true;
            labelName.Location = new Point(3, 6);
            labelName.Name = "labelName";
            labelName.Size = new Size(35, 13);
            labelName.TabIndex = 0;
            labelName.Text = "label1";

            pictureValueState.Location = new Point(444, 2);
            pictureValueState.Name = "pictureValueState";
            pictureValueState.Size = new Size(20, 20);
            pictureValueState.TabIndex = 2;
            pictureValueState.TabStop = false;

            comboBoxExpressionValue.FormattingEnabled = true;
            comboBoxExpressionValue.Location = new Point(163, 2);
            comboBoxExpressionValue.MaxLength = 255;
            comboBoxExpressionValue.Name = "comboBoxExpressionValue";
            comboBoxExpressionValue.Size = new Size(260, 21);
            comboBoxExpressionValue.TabIndex = 3;
            comboBoxExpressionValue.SelectedIndexChanged += new System.EventHandler(comboBoxExpressionValue_SelectedIndexChanged);
            comboBoxExpressionValue.TextChanged += new System.EventHandler(comboBoxExpressionValue_TextChanged);

            imageListValueType.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListValueType.ImageStream")));
            imageListValueType.TransparentColor = Color.Transparent;
            imageListValueType.Images.SetKeyName(0, "Settings-32.png");
            imageListValueType.Images.SetKeyName(1, "Save-32.png");
            imageListValueType.Images.SetKeyName(2, "Gender Neutral User-32.png");

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(comboBoxExpressionValue);
            Controls.Add(pictureValueState);
            Controls.Add(labelName);
            Name = "Dlg_WU_IfcDataExpression";
            Size = new Size(480, 24);
            ((System.ComponentModel.ISupportInitialize)(pictureValueState)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private void comboBoxExpressionValue_TextChanged(object sender, EventArgs e) => SetValueTypeIconByIndex();

        private void comboBoxExpressionValue_SelectedIndexChanged(object sender, EventArgs e) => SetValueTypeIconByIndex();

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                // Kept in finally so the base control is disposed even if disposing components
                // throws.
                base.Dispose(disposing);
            }
        }
    }
}
