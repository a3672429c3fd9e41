/*
 * A Windows Forms dialog for reviewing which controls of a target form or activator are hidden or
 * disabled, toggling them, and writing the result back into the selected dialog permission. One of
 * the Initialize overloads must be called after construction. It builds an
 * HDialogPermissionController from the selected permission's current control permissions and binds
 * two read-only grids to the controller's HiddenControls and DisabledControls lists. The toggle
 * buttons change controller modes. Save assigns the controller's ControlsPermission back to the
 * permission, sets its checked flag and closes the dialog.
 */
using HPermissionManagement.Base;
using HPermissionManagement.EditPermission;
using Presentation.Winforms.Translation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HPermissionManagement.EditDialogPermissions
{
    public class HDialogPermissionView : Form
    {
        HDialogPermissionController controller;
        /// <summary>
        /// Whole permission view model; only its SelectedDialogPermission at Initialize time is
        /// edited and saved.
        /// </summary>
        HPermissionViewModel permissionVieModel;
        HDialogPermissionViewModel dialogPermissionViewModel;

        private IContainer components;
        private Panel velranexPanelV21;
        private Button showHideControlsButton;
        private GroupBox velranexGroupBoxV23;
        private BindingSource disabledControlsBindingSource;
        private DataGridView velranexDataGridView1;
        private BindingSource hiddenControlsBindingSource;
        private Panel velranexPanelV24;
        private Button saveDialogPermissionsButton;
        private GroupBox velranexGroupBoxV22;
        private DataGridView disabledControlsDataGridView;
        private Panel velranexPanelV22;
        private Button enableDisableControlsButton;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn keyDataGridViewTextBoxColumn;

        public HDialogPermissionView()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it overwrites the designer captions of
            // controls that must already exist.
            Translate();
        }

        private void Translate()
        {
            string item = "WU_R_HDPV";
            Translation translatorInterface = Translation.syrotecTranslationInterface;
            // Begin and End bracket one translation section; indices 0 to 4 pick each caption
            // within it.
            translatorInterface.Begin(item);
            velranexGroupBoxV22.Text = translatorInterface.TranslateComponent(velranexGroupBoxV22, 0);
            velranexGroupBoxV23.Text = translatorInterface.TranslateComponent(velranexGroupBoxV23, 1);
            showHideControlsButton.Text = translatorInterface.TranslateComponent(showHideControlsButton, 2);
            enableDisableControlsButton.Text = translatorInterface.TranslateComponent(enableDisableControlsButton, 3);
            saveDialogPermissionsButton.Text = translatorInterface.TranslateComponent(saveDialogPermissionsButton, 4);
            translatorInterface.End();
        }

        public void Initialize(Form form, HPermissionViewModel permissionVieModel)
        {
            this.permissionVieModel = permissionVieModel;
            // Captured once, so a later change of selection does not redirect what Save writes to.
            this.dialogPermissionViewModel = permissionVieModel.SelectedDialogPermission;

            // ToList builds a new list, so controller edits reach the view model only when Save
            // assigns them back.
            controller = new HDialogPermissionController(form, permissionVieModel, dialogPermissionViewModel.DialogPermission.ControlsPermission.ToList());
            // Rebinds both grids whenever the controller reports a change, so they show the
            // controller's current lists after a toggle.
            controller.PropertyChanged += (s, e) =>
            {
                hiddenControlsBindingSource.DataSource = controller.HiddenControls;
                disabledControlsBindingSource.DataSource = controller.DisabledControls;
            };
            // Initial binding; the handler above only fires on later changes.
            hiddenControlsBindingSource.DataSource = controller.HiddenControls;
            disabledControlsBindingSource.DataSource = controller.DisabledControls;
            updateButtonsState();
        }

        /// <summary>
        /// Same setup as the Form overload, with an HIActivator as the target.
        /// </summary>
        public void Initialize(HIActivator dialog, HPermissionViewModel permissionVieModel)
        {
            this.permissionVieModel = permissionVieModel;
            this.dialogPermissionViewModel = permissionVieModel.SelectedDialogPermission;

            controller = new HDialogPermissionController(dialog, permissionVieModel, dialogPermissionViewModel.DialogPermission.ControlsPermission.ToList());
            controller.PropertyChanged += (s, e) =>
            {
                hiddenControlsBindingSource.DataSource = controller.HiddenControls;
                disabledControlsBindingSource.DataSource = controller.DisabledControls;
            };
            hiddenControlsBindingSource.DataSource = controller.HiddenControls;
            disabledControlsBindingSource.DataSource = controller.DisabledControls;
            updateButtonsState();
        }

        private void showHideControlsButton_Click(object sender, EventArgs e)
        {
            controller.ToggleShowHideMode();
            updateButtonsState();
        }

        private void enableDisableControlsButton_Click(object sender, EventArgs e)
        {
            controller.ToggleEnableDisableMode();
            updateButtonsState();
        }

        private void updateButtonsState()
        {
        }

        private void saveDialogPermissionsButton_Click(object sender, EventArgs e)
        {
            dialogPermissionViewModel.DialogPermission.ControlsPermission = controller.ControlsPermission;

            // IsChecked is true if there is at least one control permission or at least one
            // disabled control. For example, zero of each gives false. Closing the dialog without
            // Save leaves the view model untouched.
            var isChecked = false;
            if (controller.ControlsPermission.Count > 0)
                isChecked = true;
            if (controller.DisabledControls.Count > 0)
                isChecked = true;
            dialogPermissionViewModel.IsChecked = isChecked;
            this.Close();
        }

        /// <summary>
        /// components owns the two binding sources created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the hidden-controls group is docked top, the save panel bottom, and the
        /// disabled-controls group fills the rest. Each grid shows a single read-only column bound
        /// to the item's Name.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            this.velranexPanelV21 = new Panel();
            this.showHideControlsButton = new Button();
            this.velranexGroupBoxV23 = new GroupBox();
            this.velranexDataGridView1 = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.hiddenControlsBindingSource = new BindingSource(this.components);
            this.velranexPanelV24 = new Panel();
            this.saveDialogPermissionsButton = new Button();
            this.velranexGroupBoxV22 = new GroupBox();
            this.disabledControlsDataGridView = new DataGridView();
            this.keyDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.disabledControlsBindingSource = new BindingSource(this.components);
            this.velranexPanelV22 = new Panel();
            this.enableDisableControlsButton = new Button();
            this.velranexPanelV21.SuspendLayout();
            this.velranexGroupBoxV23.SuspendLayout();
            ((ISupportInitialize)this.velranexDataGridView1).BeginInit();
            ((ISupportInitialize)this.hiddenControlsBindingSource).BeginInit();
            this.velranexPanelV24.SuspendLayout();
            this.velranexGroupBoxV22.SuspendLayout();
            ((ISupportInitialize)this.disabledControlsDataGridView).BeginInit();
            ((ISupportInitialize)this.disabledControlsBindingSource).BeginInit();
            this.velranexPanelV22.SuspendLayout();
            this.SuspendLayout();
            // 
            // velranexPanelV21
            // 
            this.velranexPanelV21.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.velranexPanelV21.BackColor = SystemColors.Window;
            this.velranexPanelV21.Controls.Add(this.showHideControlsButton);
            this.velranexPanelV21.Dock = DockStyle.Bottom;
            this.velranexPanelV21.Location = new Point(3, 218);
            this.velranexPanelV21.Name = "velranexPanelV21";
            this.velranexPanelV21.Size = new Size(212, 28);
            this.velranexPanelV21.TabIndex = 10;
            // 
            // showHideControlsButton
            // 
            this.showHideControlsButton.AccessibleRole = AccessibleRole.PushButton;
            this.showHideControlsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.showHideControlsButton.BackColor = Color.Transparent;
            this.showHideControlsButton.Location = new Point(26, 3);
            this.showHideControlsButton.MinimumSize = new Size(0, 20);
            this.showHideControlsButton.Name = "showHideControlsButton";
            this.showHideControlsButton.Size = new Size(162, 20);
            this.showHideControlsButton.TabIndex = 0;
            this.showHideControlsButton.Text = "Show / hide controls";
            this.showHideControlsButton.UseVisualStyleBackColor = false;
            this.showHideControlsButton.Click += new EventHandler(this.showHideControlsButton_Click);
            // 
            // velranexGroupBoxV23
            // 
            this.velranexGroupBoxV23.Controls.Add(this.velranexDataGridView1);
            this.velranexGroupBoxV23.Controls.Add(this.velranexPanelV21);
            this.velranexGroupBoxV23.Dock = DockStyle.Top;
            this.velranexGroupBoxV23.Location = new Point(0, 0);
            this.velranexGroupBoxV23.Name = "velranexGroupBoxV23";
            this.velranexGroupBoxV23.Size = new Size(218, 249);
            this.velranexGroupBoxV23.TabIndex = 2;
            this.velranexGroupBoxV23.TabStop = false;
            this.velranexGroupBoxV23.Text = "Hidden controls";
            // 
            // velranexDataGridView1
            // 
            this.velranexDataGridView1.AllowUserToAddRows = false;
            this.velranexDataGridView1.AllowUserToDeleteRows = false;
            this.velranexDataGridView1.AllowUserToResizeRows = false;
            this.velranexDataGridView1.AutoGenerateColumns = false;
            this.velranexDataGridView1.BackgroundColor = SystemColors.Window;
            this.velranexDataGridView1.BorderStyle = BorderStyle.None;
            this.velranexDataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.velranexDataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.velranexDataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.velranexDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.velranexDataGridView1.ColumnHeadersVisible = false;
            this.velranexDataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.velranexDataGridView1.DataSource = this.hiddenControlsBindingSource;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.velranexDataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.velranexDataGridView1.Dock = DockStyle.Fill;
            this.velranexDataGridView1.GridColor = SystemColors.WindowText;
            this.velranexDataGridView1.Location = new Point(3, 16);
            this.velranexDataGridView1.Margin = new Padding(0);
            this.velranexDataGridView1.MinimumSize = new Size(50, 50);
            this.velranexDataGridView1.Name = "velranexDataGridView1";
            this.velranexDataGridView1.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.velranexDataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.velranexDataGridView1.RowHeadersVisible = false;
            this.velranexDataGridView1.RowHeadersWidth = 20;
            this.velranexDataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.velranexDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.velranexDataGridView1.Size = new Size(212, 202);
            this.velranexDataGridView1.TabIndex = 11;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.HeaderText = "Key";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // hiddenControlsBindingSource
            // 
            this.hiddenControlsBindingSource.DataSource = typeof(HControlPermissionViewModel);
            // 
            // velranexPanelV24
            // 
            this.velranexPanelV24.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.velranexPanelV24.BackColor = SystemColors.Control;
            this.velranexPanelV24.Controls.Add(this.saveDialogPermissionsButton);
            this.velranexPanelV24.Dock = DockStyle.Bottom;
            this.velranexPanelV24.Location = new Point(0, 570);
            this.velranexPanelV24.Name = "velranexPanelV24";
            this.velranexPanelV24.Size = new Size(218, 55);
            this.velranexPanelV24.TabIndex = 5;
            // 
            // saveDialogPermissionsButton
            // 
            this.saveDialogPermissionsButton.AccessibleRole = AccessibleRole.PushButton;
            this.saveDialogPermissionsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.saveDialogPermissionsButton.BackColor = Color.Transparent;
            this.saveDialogPermissionsButton.Location = new Point(28, 23);
            this.saveDialogPermissionsButton.MinimumSize = new Size(0, 20);
            this.saveDialogPermissionsButton.Name = "saveDialogPermissionsButton";
            this.saveDialogPermissionsButton.Size = new Size(163, 20);
            this.saveDialogPermissionsButton.TabIndex = 1;
            this.saveDialogPermissionsButton.Text = "Save dialog permissions";
            this.saveDialogPermissionsButton.UseVisualStyleBackColor = false;
            this.saveDialogPermissionsButton.Click += new EventHandler(this.saveDialogPermissionsButton_Click);
            // 
            // velranexGroupBoxV22
            // 
            this.velranexGroupBoxV22.Controls.Add(this.disabledControlsDataGridView);
            this.velranexGroupBoxV22.Controls.Add(this.velranexPanelV22);
            this.velranexGroupBoxV22.Dock = DockStyle.Fill;
            this.velranexGroupBoxV22.Location = new Point(0, 249);
            this.velranexGroupBoxV22.Name = "velranexGroupBoxV22";
            this.velranexGroupBoxV22.Size = new Size(218, 321);
            this.velranexGroupBoxV22.TabIndex = 6;
            this.velranexGroupBoxV22.TabStop = false;
            this.velranexGroupBoxV22.Text = "Disabled controls";
            // 
            // disabledControlsDataGridView
            // 
            this.disabledControlsDataGridView.AllowUserToAddRows = false;
            this.disabledControlsDataGridView.AllowUserToDeleteRows = false;
            this.disabledControlsDataGridView.AllowUserToResizeRows = false;
            this.disabledControlsDataGridView.AutoGenerateColumns = false;
            this.disabledControlsDataGridView.BackgroundColor = SystemColors.Window;
            this.disabledControlsDataGridView.BorderStyle = BorderStyle.None;
            this.disabledControlsDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.disabledControlsDataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = SystemColors.Window;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.disabledControlsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.disabledControlsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.disabledControlsDataGridView.ColumnHeadersVisible = false;
            this.disabledControlsDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.keyDataGridViewTextBoxColumn});
            this.disabledControlsDataGridView.DataSource = this.disabledControlsBindingSource;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = SystemColors.Window;
            dataGridViewCellStyle5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.False;
            this.disabledControlsDataGridView.DefaultCellStyle = dataGridViewCellStyle5;
            this.disabledControlsDataGridView.Dock = DockStyle.Fill;
            this.disabledControlsDataGridView.GridColor = SystemColors.WindowText;
            this.disabledControlsDataGridView.Location = new Point(3, 16);
            this.disabledControlsDataGridView.Margin = new Padding(0);
            this.disabledControlsDataGridView.MinimumSize = new Size(50, 50);
            this.disabledControlsDataGridView.Name = "disabledControlsDataGridView";
            this.disabledControlsDataGridView.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.disabledControlsDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.disabledControlsDataGridView.RowHeadersVisible = false;
            this.disabledControlsDataGridView.RowHeadersWidth = 20;
            this.disabledControlsDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.disabledControlsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.disabledControlsDataGridView.Size = new Size(212, 275);
            this.disabledControlsDataGridView.TabIndex = 1;
            // 
            // keyDataGridViewTextBoxColumn
            // 
            this.keyDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.keyDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.keyDataGridViewTextBoxColumn.HeaderText = "Key";
            this.keyDataGridViewTextBoxColumn.Name = "keyDataGridViewTextBoxColumn";
            this.keyDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // disabledControlsBindingSource
            // 
            this.disabledControlsBindingSource.DataSource = typeof(HControlPermissionViewModel);
            // 
            // velranexPanelV22
            // 
            this.velranexPanelV22.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.velranexPanelV22.BackColor = SystemColors.Window;
            this.velranexPanelV22.Controls.Add(this.enableDisableControlsButton);
            this.velranexPanelV22.Dock = DockStyle.Bottom;
            this.velranexPanelV22.Location = new Point(3, 291);
            this.velranexPanelV22.Name = "velranexPanelV22";
            this.velranexPanelV22.Size = new Size(212, 27);
            this.velranexPanelV22.TabIndex = 0;
            // 
            // enableDisableControlsButton
            // 
            this.enableDisableControlsButton.AccessibleRole = AccessibleRole.PushButton;
            this.enableDisableControlsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.enableDisableControlsButton.BackColor = Color.Transparent;
            this.enableDisableControlsButton.Location = new Point(25, 3);
            this.enableDisableControlsButton.MinimumSize = new Size(0, 20);
            this.enableDisableControlsButton.Name = "enableDisableControlsButton";
            this.enableDisableControlsButton.Size = new Size(163, 20);
            this.enableDisableControlsButton.TabIndex = 1;
            this.enableDisableControlsButton.Text = "Enable / disable controls";
            this.enableDisableControlsButton.UseVisualStyleBackColor = false;
            this.enableDisableControlsButton.Click += new EventHandler(this.enableDisableControlsButton_Click);
            // 
            // HDialogPermissionView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(218, 625);
            this.Controls.Add(this.velranexGroupBoxV22);
            this.Controls.Add(this.velranexPanelV24);
            this.Controls.Add(this.velranexGroupBoxV23);
            this.ForeColor = SystemColors.WindowText;
            this.Name = "HDialogPermissionView";
            this.Text = "Affected controls";
            this.velranexPanelV21.ResumeLayout(false);
            this.velranexGroupBoxV23.ResumeLayout(false);
            ((ISupportInitialize)this.velranexDataGridView1).EndInit();
            ((ISupportInitialize)this.hiddenControlsBindingSource).EndInit();
            this.velranexPanelV24.ResumeLayout(false);
            this.velranexGroupBoxV22.ResumeLayout(false);
            ((ISupportInitialize)this.disabledControlsDataGridView).EndInit();
            ((ISupportInitialize)this.disabledControlsBindingSource).EndInit();
            this.velranexPanelV22.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
