/*
 * Modal dialog that lists modules in a checked list; while _isInitialized is true, each check or
 * uncheck is passed to the license manager through an unsafe pointer and marks the dialog dirty.
 * On load, OnWindowLoad replaces control texts with translations from the "LIC_DLG" resources. The
 * OK button closes the dialog with DialogResult.OK.
 */
using Welnevan.FrameworkCore;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// Summary description for Dlg_WF_ListModules.
    /// </summary>
    public partial class Dlg_WF_ListModules : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.CheckedListBox clbModules;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Statement

        private bool _isInitialized = false;
        private bool _isDirty = false;
        #endregion

        #region Constructor

        public Dlg_WF_ListModules()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Clean up
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
		
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Ok = new System.Windows.Forms.Button();
            this.clbModules = new System.Windows.Forms.CheckedListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_Ok.Location = new System.Drawing.Point(182, 6);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 10;
            this.btn_Ok.Text = "__OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.OnOkClicked);
            // 
            // clbModules
            // 
            this.clbModules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clbModules.FormattingEnabled = true;
            this.clbModules.Location = new System.Drawing.Point(12, 12);
            this.clbModules.Name = "clbModules";
            this.clbModules.Size = new System.Drawing.Size(236, 259);
            this.clbModules.TabIndex = 11;
            this.clbModules.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnModuleStateChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btn_Ok);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 277);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 35);
            this.panel1.TabIndex = 12;
            // 
            // Dlg_WF_ListModules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(260, 312);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.clbModules);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "Dlg_WF_ListModules";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "__Modules activated";
            this.Load += new System.EventHandler(this.OnWindowLoad);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// List entry that pairs a module id with its display text. CheckedListBox shows each
        /// item's ToString result, so _text is what the user sees. The id is read back only in
        /// OnModuleStateChanged.
        /// </summary>
        private class ModuleItem
        {
            public ModuleItem(int moduleId, string text)
            {
                _moduleId = moduleId;
                _text = text;
            }

            public int GetModuleId()
            {
                return _moduleId;
            }

            public override string ToString()
            {
                return _text;
            }

            private int _moduleId;
            private string _text;
        }

        private void OnModuleStateChanged(object sender, ItemCheckEventArgs e)
        {
            // While _isInitialized is false, check changes reach neither the license manager nor
            // _isDirty.
            if (_isInitialized)
            {
                unsafe
                {
                    HLicenseManager.Manager* managerPtr = HLicenseManager.GetLicenseManagerPtr();
                    if (HLicenseManager.IsLicenseManagerAvailable(managerPtr))
                    {
                        ModuleItem item = (ModuleItem)clbModules.Items[e.Index];
                        // ItemCheck fires before the box changes, so the new state comes from
                        // e.NewValue rather than from the list; Indeterminate counts as false.
                        bool value = (e.NewValue == CheckState.Checked) ? true : false;
                        HLicenseManager.SetModuleState(managerPtr, item.GetModuleId(), value);
                    }
                }
                // This is set even when the license manager is unavailable, so it records that the
                // user changed something, not that the change was applied.
                _isDirty = true;
            }
        }

        private void OnWindowLoad(object sender, System.EventArgs e)
        {
            // HN_Translation : ressource id of the translations
            HN_Translation translation = new HN_Translation("LIC_DLG");
		    translation.TranslateControls(this, 31);
            // This overrides the button text after TranslateControls has run, passing index 1
            // together with the designer text "__OK".
            btn_Ok.Text = translation.TransDefButton(1, "__OK");
            translation.Dispose();
        }
    }
}
