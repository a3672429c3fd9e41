/*
 * Builds the IFC data editor dialog: a fixed-size form with OK and Cancel buttons above a tab
 * control, into which tab pages and group boxes can be added, each named from a native string.
 * Translate swaps in localized captions. The form holds two native list pointers, and native
 * resources are released on both dispose paths.
 */
#nullable disable

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    public partial class Dlg_WF_IfcDataEditor : Form
    {
        private Button buttonCancel;
        private TabControl tabMetaData;
        private static string ConstructionTabName = "Construction";
        private static string FlowPanelName = "FlowPanel";
        private Button buttonOk;
        private unsafe H_VariableVeListDefinition* m_referenceList;
        private unsafe H_VariableVeListDefinition* m_resultList;
        private IContainer components;

        /// <summary>
        /// Creates a group box whose name and caption both come from the native string. It attaches
        /// the box to the given parent and returns it so callers can nest further controls inside.
        /// </summary>
        private unsafe Control CreateGroupContainer(H_String* name, Control parentCtrl)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = Module1.Char_To_String(global::Module1.kch(name));
            groupBox.Text = groupBox.Name;
            parentCtrl.Controls.Add(groupBox);
            return groupBox;
        }

        /// <summary>
        /// Returns the flow panel rather than the tab page, so anything the caller adds stacks top
        /// to bottom inside the page. The page's Name equals its caption, so it can be looked up by
        /// that text in the parent's Controls collection.
        /// </summary>
        private unsafe Control CreateTabContainer(H_String* name, Control parentCtrl)
        {
            TabPage tabPage = new TabPage(Module1.Char_To_String(global::Module1.kch(name)));
            tabPage.Name = tabPage.Text;
            tabPage.UseVisualStyleBackColor = true;
            parentCtrl.Controls.Add(tabPage);

            FlowLayoutPanel flowPanel = new FlowLayoutPanel();
            flowPanel.Name = FlowPanelName;
            flowPanel.Dock = DockStyle.Fill;
            flowPanel.FlowDirection = FlowDirection.TopDown;
            tabPage.Controls.Add(flowPanel);
            return flowPanel;
        }

        private void Translate()
        {
            // Each current text is passed as the second argument of the lookup under the
            // "IFCDAT_DLG" key, and the returned string replaces it.
            using (HN_Translation translation = new HN_Translation("IFCDAT_DLG"))
            {
                buttonCancel.Text = translation.TransDefButton(2, buttonCancel.Text);
                buttonOk.Text = translation.TransDefButton(1, buttonOk.Text);
                Text = translation.TransStatic(0, Text);
            }
        }

        private void InitializeComponent()
        {
            buttonCancel = new Button();
            buttonOk = new Button();
            tabMetaData = new TabControl();
            SuspendLayout();

            buttonCancel.BackColor = Color.Transparent;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ForeColor = SystemColors.ControlText;
            buttonCancel.Location = new Point(261, 499);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 73;
            buttonCancel.Text = "_Cancel";
            buttonCancel.UseVisualStyleBackColor = false;

            buttonOk.BackColor = Color.Transparent;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.ForeColor = SystemColors.ControlText;
            buttonOk.Location = new Point(130, 499);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 72;
            buttonOk.Text = "_Ok";
            buttonOk.UseVisualStyleBackColor = false;

            tabMetaData.Location = new Point(0, 48);
            tabMetaData.Name = "tabMetaData";
            tabMetaData.SelectedIndex = 0;
            tabMetaData.Size = new Size(483, 431);
            tabMetaData.TabIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            ClientSize = new Size(484, 562);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(tabMetaData);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "Dlg_WF_IfcDataEditor";
            Text = "_IFC Data Editor";
            ResumeLayout(false);
        }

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
                    // Native resources are released in both branches, so the finalizer path
                    // (disposing false) frees them too, while managed components are disposed only
                    // on an explicit Dispose.
                    ReleaseNativeResources();
                }
                else
                {
                    ReleaseNativeResources();
                }
            }
            finally
            {
                // Kept in finally so the base form is disposed even if releasing native resources
                // throws.
                base.Dispose(disposing);
            }
        }
    }
}
