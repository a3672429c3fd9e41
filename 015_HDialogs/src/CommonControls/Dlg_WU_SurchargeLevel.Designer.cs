namespace HDialogs.CommonControls
{
    partial class Dlg_WU_SurchargeLevel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingRowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvSurchargeLevels = new EvnoroComponents.VelranexDataGridView();
            this.columnHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmManageRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurchargeLevels)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSurchargeLevels
            // 
            this.dgvSurchargeLevels.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            alternatingRowsStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            alternatingRowsStyle.SelectionBackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            alternatingRowsStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dgvSurchargeLevels.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgvSurchargeLevels.BackgroundColor = System.Drawing.Color.FromArgb(251, 252, 248);
            this.dgvSurchargeLevels.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSurchargeLevels.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvSurchargeLevels.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            columnHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSurchargeLevels.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvSurchargeLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSurchargeLevels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnHeader,
            this.columnLevel,
            this.columnValue});
            this.dgvSurchargeLevels.ContextMenuStrip = this.cmManageRow;
            defaultStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            defaultStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultStyle.SelectionBackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            defaultStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            defaultStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSurchargeLevels.DefaultCellStyle = defaultStyle;
            this.dgvSurchargeLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSurchargeLevels.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvSurchargeLevels.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.dgvSurchargeLevels.HighlightSelectedColumnHeaders = false;
            this.dgvSurchargeLevels.Location = new System.Drawing.Point(5, 5);
            this.dgvSurchargeLevels.Margin = new System.Windows.Forms.Padding(5);
            this.dgvSurchargeLevels.MinimumSize = new System.Drawing.Size(100, 60);
            this.dgvSurchargeLevels.MultiSelect = false;
            this.dgvSurchargeLevels.Name = "dgvSurchargeLevels";
            this.dgvSurchargeLevels.PaintEnhancedSelection = false;
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            rowHeadersStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSurchargeLevels.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvSurchargeLevels.RowHeadersVisible = false;
            this.dgvSurchargeLevels.RowHeadersWidth = 20;
            this.dgvSurchargeLevels.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvSurchargeLevels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSurchargeLevels.ShowCellErrors = false;
            this.dgvSurchargeLevels.ShowEditingIcon = false;
            this.dgvSurchargeLevels.ShowRowErrors = false;
            this.dgvSurchargeLevels.Size = new System.Drawing.Size(286, 144);
            this.dgvSurchargeLevels.TabIndex = 0;
            this.dgvSurchargeLevels.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSurchargeLevels_CellEndEdit);
            this.dgvSurchargeLevels.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvSurchargeLevels_CellMouseDown);
            this.dgvSurchargeLevels.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvSurchargeLevels_CellValidating);
            this.dgvSurchargeLevels.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSurchargeLevels_CellValueChanged);
            this.dgvSurchargeLevels.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvSurchargeLevels_DataError);
            this.dgvSurchargeLevels.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvSurchargeLevels_RowsAdded);
            // 
            // columnHeader
            // 
            this.columnHeader.HeaderText = "";
            this.columnHeader.Name = "columnHeader";
            this.columnHeader.ReadOnly = true;
            this.columnHeader.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.columnHeader.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.columnHeader.Width = 25;
            // 
            // columnLevel
            // 
            this.columnLevel.DataPropertyName = "Level";
            this.columnLevel.HeaderText = "Level";
            this.columnLevel.Name = "columnLevel";
            this.columnLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnValue
            // 
            this.columnValue.DataPropertyName = "Value";
            this.columnValue.HeaderText = "Value";
            this.columnValue.Name = "columnValue";
            this.columnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cmManageRow
            // 
            this.cmManageRow.Name = "cmManageRow";
            this.cmManageRow.Size = new System.Drawing.Size(61, 4);
            // 
            // Dlg_WU_SurchargeLevel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.dgvSurchargeLevels);
            this.MinimumSize = new System.Drawing.Size(0, 120);
            this.Name = "Dlg_WU_SurchargeLevel";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(296, 154);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSurchargeLevels)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private EvnoroComponents.VelranexDataGridView dgvSurchargeLevels;
        private System.Windows.Forms.ContextMenuStrip cmManageRow;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnHeader;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnValue;
    }
}
