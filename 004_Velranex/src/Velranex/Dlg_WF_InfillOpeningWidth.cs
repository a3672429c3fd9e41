/*
 * Shows a read-only grid of edited infills and their opening dimensions in a WinForms dialog. The
 * constructor stores four visibility flags, builds the controls, hides the grid columns whose flag
 * is false, and then translates the texts. The caller fills the grid through setValue, which hands
 * each list entry to InsertObject. InsertObject appends a row to Table, and the grid displays it
 * through its binding to dataSet. Disposing clears Table.
 */
namespace Velranex {

public class Dlg_WF_InfillOpeningWidth : global::System.Windows.Forms.Form
{
  /// <summary>
  /// Each of the four flags is read only by hideColumn during construction; a false flag hides the
  /// matching grid column.
  /// </summary>
  private bool m_hasTotalOpeningWidth;

  private bool m_hasMainSashOpeningWidth;

  private bool m_hasHandleheight;

  private bool m_hasOpeningHeight;

  private global::System.Windows.Forms.Panel panel1;

  private global::System.Windows.Forms.DataGridView Infill_List;

  private global::System.Windows.Forms.Panel panel2;

  private global::System.Windows.Forms.Button m_btnClose;

  /// <summary>
  /// The grid binds to dataSet with DataMember "Table", so rows added to Table show up in the grid
  /// with no further call.
  /// </summary>
  public global::System.Data.DataSet dataSet;

  public global::System.Data.DataTable Table;

  public global::System.Data.DataColumn InfillDataSet;

  public global::System.Data.DataColumn MainSashOpeningWidthDataSet;

  public global::System.Data.DataColumn TotalOpeningWidthDataSet;

  public global::System.Data.DataColumn HandleHeightDataSet;

  public global::System.Data.DataColumn OpeningHeightDataSet;

  private global::System.Windows.Forms.DataGridViewTextBoxColumn infillDataGridViewTextBoxColumn;

  private global::System.Windows.Forms.DataGridViewTextBoxColumn mainSashOpeningWidthDataGridViewTextBoxColumn;

  private global::System.Windows.Forms.DataGridViewTextBoxColumn totalOpeningWidthDataGridViewTextBoxColumn;

  private global::System.Windows.Forms.DataGridViewTextBoxColumn HandleHeightDataGridViewTextBoxColumn;

  private global::System.Windows.Forms.DataGridViewTextBoxColumn OpeningHeightDataGridViewTextBoxColumn;

  private global::System.ComponentModel.Container components;

    public Dlg_WF_InfillOpeningWidth(bool hasTotalOpeningWidth, bool hasMainSashOpeningWidth, bool hasHandleheight, bool hasOpeningHeight) {
        // If any step throws, the finally block disposes the half-built form before the exception
        // propagates.
        bool constructed = false;
        try {
            this.m_hasTotalOpeningWidth = hasTotalOpeningWidth;
            this.m_hasMainSashOpeningWidth = hasMainSashOpeningWidth;
            this.m_hasHandleheight = hasHandleheight;
            this.m_hasOpeningHeight = hasOpeningHeight;
            this.InitializeComponent();
            // This must run after InitializeComponent, because the grid columns it touches are
            // created there.
            this.hideColumn();
            this.makeTranslations();
            constructed = true;
        } finally {
            if (!constructed) {
                // This calls the base implementation directly, so the override below, which clears
                // Table, is skipped.
                base.Dispose(true);
            }
        }
    }

    /// <summary>
    /// It only ever sets Visible to false, so it never shows a column again.
    /// </summary>
    public void hideColumn() {
        if (!this.m_hasTotalOpeningWidth) {
            this.totalOpeningWidthDataGridViewTextBoxColumn.Visible = false;
        }
        if (!this.m_hasMainSashOpeningWidth) {
            this.mainSashOpeningWidthDataGridViewTextBoxColumn.Visible = false;
        }
        if (!this.m_hasHandleheight) {
            this.HandleHeightDataGridViewTextBoxColumn.Visible = false;
        }
        if (!this.m_hasOpeningHeight) {
            this.OpeningHeightDataGridViewTextBoxColumn.Visible = false;
        }
    }

    public void makeTranslations() {
        // Each text is passed with a fixed index and its current value, and the returned string
        // replaces it: 0, 1, 2, 5 and 6 are column headers, 3 is the close button and 4 is the
        // form title.
        global::HN_Translation translation = new global::HN_Translation("WF_OPENDIM");
        this.infillDataGridViewTextBoxColumn.HeaderText = translation.TransGridColumn(this.infillDataGridViewTextBoxColumn, 0, this.infillDataGridViewTextBoxColumn.HeaderText);
        this.m_btnClose.Text = translation.InitTranslateTransStatic(this.m_btnClose, 3, this.m_btnClose.Text);
        this.Text = translation.TransForm(this, 4, this.Text);
        this.totalOpeningWidthDataGridViewTextBoxColumn.HeaderText = translation.TransGridColumn(this.totalOpeningWidthDataGridViewTextBoxColumn, 1, this.totalOpeningWidthDataGridViewTextBoxColumn.HeaderText);
        this.mainSashOpeningWidthDataGridViewTextBoxColumn.HeaderText = translation.TransGridColumn(this.mainSashOpeningWidthDataGridViewTextBoxColumn, 2, this.mainSashOpeningWidthDataGridViewTextBoxColumn.HeaderText);
        this.HandleHeightDataGridViewTextBoxColumn.HeaderText = translation.TransGridColumn(this.HandleHeightDataGridViewTextBoxColumn, 5, this.HandleHeightDataGridViewTextBoxColumn.HeaderText);
        this.OpeningHeightDataGridViewTextBoxColumn.HeaderText = translation.TransGridColumn(this.OpeningHeightDataGridViewTextBoxColumn, 6, this.OpeningHeightDataGridViewTextBoxColumn.HeaderText);
        if (translation != null) {
            ((global::System.IDisposable)(translation)).Dispose();
        }
    }

    public void InsertObject(global::HN_EditedInfill fCurrentObject) {
        // The string keys must match the DataColumn names set in InitializeComponent, or the
        // DataRow indexer throws.
        global::System.Data.DataRow row = this.Table.NewRow();
        row["Infill"] = fCurrentObject.Number;
        row["TotalOpeningWidth"] = fCurrentObject.TotalOpeningWidth;
        row["MainSashOpeningWidth"] = fCurrentObject.MainSashOpeningWidth;
        row["HandleHeight"] = fCurrentObject.HandleHeight;
        row["OpeningHeight"] = fCurrentObject.OpeningHeight;
        this.Table.Rows.Add(row);
    }

    /// <summary>
    /// Rows are appended and existing ones are never cleared, so a second call adds the same
    /// infills again. A null or empty list adds nothing. With Count 3, indices 0, 1 and 2 are cast
    /// and inserted, and an entry of another type throws InvalidCastException.
    /// </summary>
    public void setValue(global::HN_List list) {
        if ((list != null)) {
            int index = 0;
            int count = list.Count;
            if (0 < count) {
                do {
                    global::HN_EditedInfill fCurrentObject = ((global::HN_EditedInfill)(list[index]));
                    this.InsertObject(fCurrentObject);
                    index = (index + 1);
                } while (index < count);
            }
        }
    }

    [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()]
    protected override void Dispose(bool disposing) {
        // When disposing is true, the finally block still runs base.Dispose(true) after the
        // return, and also runs if the release throws.
        if (disposing) {
            try {
                this.ReleaseManagedResources();
                return;
            } finally {
                base.Dispose(true);
            }
        }
        try {
            this.ReleaseUnmanagedResources();
        } finally {
            base.Dispose(false);
        }
    }

    private void ReleaseManagedResources() {
        global::System.ComponentModel.Container components = this.components;
        if ((components != null)) {
            ((global::System.IDisposable)(components)).Dispose();
        }
        // Table is cleared on both dispose paths, because the managed release also calls this
        // method.
        this.ReleaseUnmanagedResources();
    }

    private void ReleaseUnmanagedResources() {
        this.Table.Clear();
    }

    /// <summary>
    /// AutoGenerateColumns is off, so each grid column is bound to a Table column only by its
    /// DataPropertyName. The close button's Cancel DialogResult ends a modal ShowDialog.
    /// </summary>
    private void InitializeComponent() {
        this.panel1 = new global::System.Windows.Forms.Panel();
        this.Infill_List = new global::System.Windows.Forms.DataGridView();
        this.dataSet = new global::System.Data.DataSet();
        this.Table = new global::System.Data.DataTable();
        this.InfillDataSet = new global::System.Data.DataColumn();
        this.MainSashOpeningWidthDataSet = new global::System.Data.DataColumn();
        this.TotalOpeningWidthDataSet = new global::System.Data.DataColumn();
        this.HandleHeightDataSet = new global::System.Data.DataColumn();
        this.OpeningHeightDataSet = new global::System.Data.DataColumn();
        this.panel2 = new global::System.Windows.Forms.Panel();
        this.m_btnClose = new global::System.Windows.Forms.Button();
        this.infillDataGridViewTextBoxColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.mainSashOpeningWidthDataGridViewTextBoxColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.totalOpeningWidthDataGridViewTextBoxColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.HandleHeightDataGridViewTextBoxColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.OpeningHeightDataGridViewTextBoxColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.panel1.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.Infill_List)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.dataSet)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Table)).BeginInit();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        this.panel1.Controls.Add(this.Infill_List);
        this.panel1.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new global::System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new global::System.Drawing.Size(534, 139);
        this.panel1.TabIndex = 2;
        this.Infill_List.AllowUserToAddRows = false;
        this.Infill_List.AllowUserToDeleteRows = false;
        this.Infill_List.AllowUserToResizeRows = false;
        this.Infill_List.Anchor = (global::System.Windows.Forms.AnchorStyles)(((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) | global::System.Windows.Forms.AnchorStyles.Left) | global::System.Windows.Forms.AnchorStyles.Right);
        this.Infill_List.AutoGenerateColumns = false;
        this.Infill_List.AutoSizeColumnsMode = global::System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.Infill_List.BackgroundColor = global::System.Drawing.SystemColors.Window;
        this.Infill_List.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
        this.Infill_List.CellBorderStyle = global::System.Windows.Forms.DataGridViewCellBorderStyle.None;
        this.Infill_List.ClipboardCopyMode = global::System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
        this.Infill_List.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.Infill_List.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
                    this.infillDataGridViewTextBoxColumn,
                    this.mainSashOpeningWidthDataGridViewTextBoxColumn,
                    this.totalOpeningWidthDataGridViewTextBoxColumn,
                    this.HandleHeightDataGridViewTextBoxColumn,
                    this.OpeningHeightDataGridViewTextBoxColumn});
        this.Infill_List.DataMember = "Table";
        this.Infill_List.DataSource = this.dataSet;
        this.Infill_List.GridColor = global::System.Drawing.SystemColors.WindowText;
        this.Infill_List.Location = new global::System.Drawing.Point(0, 0);
        this.Infill_List.MultiSelect = false;
        this.Infill_List.Name = "Infill_List";
        this.Infill_List.ReadOnly = true;
        this.Infill_List.RowHeadersVisible = false;
        this.Infill_List.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.Infill_List.Size = new global::System.Drawing.Size(534, 139);
        this.Infill_List.TabIndex = 2;
        this.dataSet.DataSetName = "dataSet";
        this.dataSet.Tables.AddRange(new global::System.Data.DataTable[] {
                    this.Table});
        this.Table.Columns.AddRange(new global::System.Data.DataColumn[] {
                    this.InfillDataSet,
                    this.MainSashOpeningWidthDataSet,
                    this.TotalOpeningWidthDataSet,
                    this.HandleHeightDataSet,
                    this.OpeningHeightDataSet});
        this.Table.TableName = "Table";
        this.InfillDataSet.Caption = "__Infill";
        this.InfillDataSet.ColumnName = "Infill";
        this.MainSashOpeningWidthDataSet.Caption = "__Main sash opening width";
        this.MainSashOpeningWidthDataSet.ColumnName = "MainSashOpeningWidth";
        this.TotalOpeningWidthDataSet.Caption = "__Total opening width";
        this.TotalOpeningWidthDataSet.ColumnName = "TotalOpeningWidth";
        this.HandleHeightDataSet.Caption = "__Handle height";
        this.HandleHeightDataSet.ColumnName = "HandleHeight";
        this.OpeningHeightDataSet.Caption = "__Opening height";
        this.OpeningHeightDataSet.ColumnName = "OpeningHeight";
        this.panel2.Controls.Add(this.m_btnClose);
        this.panel2.Dock = global::System.Windows.Forms.DockStyle.Bottom;
        this.panel2.Location = new global::System.Drawing.Point(0, 139);
        this.panel2.Name = "panel2";
        this.panel2.Size = new global::System.Drawing.Size(534, 43);
        this.panel2.TabIndex = 3;
        this.m_btnClose.Anchor = (global::System.Windows.Forms.AnchorStyles)(global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
        this.m_btnClose.BackColor = global::System.Drawing.Color.Transparent;
        this.m_btnClose.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        this.m_btnClose.Location = new global::System.Drawing.Point(447, 11);
        this.m_btnClose.Name = "m_btnClose";
        this.m_btnClose.Size = new global::System.Drawing.Size(75, 23);
        this.m_btnClose.TabIndex = 13;
        this.m_btnClose.Text = "__Close";
        this.m_btnClose.UseVisualStyleBackColor = false;
        this.infillDataGridViewTextBoxColumn.DataPropertyName = "Infill";
        this.infillDataGridViewTextBoxColumn.HeaderText = "_Infill";
        this.infillDataGridViewTextBoxColumn.Name = "infillDataGridViewTextBoxColumn";
        this.infillDataGridViewTextBoxColumn.ReadOnly = true;
        this.mainSashOpeningWidthDataGridViewTextBoxColumn.DataPropertyName = "MainSashOpeningWidth";
        this.mainSashOpeningWidthDataGridViewTextBoxColumn.HeaderText = "_MainSashOpeningWidth";
        this.mainSashOpeningWidthDataGridViewTextBoxColumn.Name = "mainSashOpeningWidthDataGridViewTextBoxColumn";
        this.mainSashOpeningWidthDataGridViewTextBoxColumn.ReadOnly = true;
        this.totalOpeningWidthDataGridViewTextBoxColumn.DataPropertyName = "TotalOpeningWidth";
        this.totalOpeningWidthDataGridViewTextBoxColumn.HeaderText = "_TotalOpeningWidth";
        this.totalOpeningWidthDataGridViewTextBoxColumn.Name = "totalOpeningWidthDataGridViewTextBoxColumn";
        this.totalOpeningWidthDataGridViewTextBoxColumn.ReadOnly = true;
        this.HandleHeightDataGridViewTextBoxColumn.DataPropertyName = "HandleHeight";
        this.HandleHeightDataGridViewTextBoxColumn.HeaderText = "_HandleHeight";
        this.HandleHeightDataGridViewTextBoxColumn.Name = "HandleHeightDataGridViewTextBoxColumn";
        this.HandleHeightDataGridViewTextBoxColumn.ReadOnly = true;
        this.OpeningHeightDataGridViewTextBoxColumn.DataPropertyName = "OpeningHeight";
        this.OpeningHeightDataGridViewTextBoxColumn.HeaderText = "_OpeningHeight";
        this.OpeningHeightDataGridViewTextBoxColumn.Name = "OpeningHeightDataGridViewTextBoxColumn";
        this.OpeningHeightDataGridViewTextBoxColumn.ReadOnly = true;
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = global::System.Drawing.SystemColors.Window;
        this.ClientSize = new global::System.Drawing.Size(534, 182);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.panel2);
        this.ForeColor = global::System.Drawing.SystemColors.WindowText;
        this.MinimumSize = new global::System.Drawing.Size(550, 220);
        this.Name = "Dlg_WF_InfillOpeningWidth";
        this.ShowInTaskbar = false;
        this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "__Infills opening widths";
        this.panel1.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.Infill_List)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.dataSet)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Table)).EndInit();
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}

}
