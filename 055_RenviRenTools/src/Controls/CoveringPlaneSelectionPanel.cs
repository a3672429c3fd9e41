/*
 * Shows a docked phase panel with one button that asks the assigned manager to begin a complex
 * division definition. The button starts disabled. It is then enabled or disabled from the
 * manager's covering-plane selection-changed event. That event subscription moves whenever Manager
 * is reassigned. Manager must be set before a click, because the click handler calls it without a
 * check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RenviRen.Common.Panels;

namespace RenviRen.Tools.Controls
{
    public class CoveringPlaneSelectionPanel : RenviRenPhasePanel
    {
        private ExtendedDivisionManager _manager;
        public ExtendedDivisionManager Manager
        {
            get { return _manager; }
            set
            {
                // Detach from the previous manager so that a replaced manager no longer toggles
                // this button.
                if (_manager != null)
                {
                    _manager.CoveringPlaneSelectionChanged -= HandleCoveringPlaneSelectionChanged;
                }
                // The value must not be null, since the next line subscribes on it without a
                // check.
                _manager = value;
                _manager.CoveringPlaneSelectionChanged += HandleCoveringPlaneSelectionChanged;
            }
        }

        private void HandleCoveringPlaneSelectionChanged(int selectionCount)
        {
            // For example, a count of 0 disables the button and a count of 3 enables it.
            btnComplexDefinition.Enabled = (selectionCount > 0);
        }

        public CoveringPlaneSelectionPanel()
        {
            InitializeComponent();
            // This runs after InitializeComponent, which sets the designer's default caption; in
            // the opposite order, the localized text would be overwritten.
            Localize();
            Dock = DockStyle.Fill;
        }

        private void Localize()
        {
            btnComplexDefinition.Text = RenviRenToolsLocalization.ComplexGridDefinition;
        }

        private void btnComplexDefinition_Click(object sender, EventArgs e)
        {
            _manager.BeginComplexDivisionDefinition();
        }

        #region Component Designer generated code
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnComplexDefinition = new DevComponents.DotNetBar.ButtonX();
            this.bgPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.btnComplexDefinition);
            this.bgPanel.Size = new System.Drawing.Size(237, 115);
            // 
            // bgPanel.Style
            // 
            this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bgPanel.Style.GradientAngle = 90;
            // 
            // btnComplexDefinition
            // 
            this.btnComplexDefinition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnComplexDefinition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnComplexDefinition.Enabled = false;
            this.btnComplexDefinition.Location = new System.Drawing.Point(16, 17);
            this.btnComplexDefinition.Name = "btnComplexDefinition";
            this.btnComplexDefinition.Size = new System.Drawing.Size(192, 23);
            this.btnComplexDefinition.TabIndex = 60;
            this.btnComplexDefinition.Text = "Complex Division Definition...";
            this.btnComplexDefinition.Click += new System.EventHandler(this.btnComplexDefinition_Click);
            // 
            // CoveringPlaneSelectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CoveringPlaneSelectionPanel";
            this.Size = new System.Drawing.Size(237, 115);
            this.bgPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DevComponents.DotNetBar.ButtonX btnComplexDefinition;

    }

}
