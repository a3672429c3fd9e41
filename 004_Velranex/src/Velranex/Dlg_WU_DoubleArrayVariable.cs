/*
 * A WinForms user control for editing a variable that holds a list of real numbers. It has a name
 * box and either a free-text expression box or a grid of indexed values, which is bound through a
 * BindingSource of HN_DoubleItem rows. The host stores a native H_VariableExpression pointer with
 * Init and reads it back through GetVarExpr or GetVarDoubleArrayExpr. Name, expression and
 * checkbox edits, as well as mode switches, all go through RefreshNode.
 * BeforeInitControlsFromObject and AfterInitControlsFromObject bracket control loading so that
 * loading itself triggers no refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HDialogs;

namespace Velranex
{
  public partial class Dlg_WU_DoubleArrayVariable : UserControl, IDlg_WU_VariableExpr
  {
    /// <summary>
    /// Defaults to false, so RefreshNode does nothing until AfterInitControlsFromObject has run
    /// once.
    /// </summary>
    bool m_bCallRefreshNode;
    bool m_bDirectAddition;
    bool m_bFirstExit;
    unsafe H_VariableExpression* m_pVariableExpression;
    DevComponents.DotNetBar.ContextMenuBar contextMenuBar1;
    DevComponents.DotNetBar.ButtonItem MI_DoubleArray;
    BindingSource bindingSourceDoubleArray;
    private DataGridViewTextBoxColumn Index;
    private Button btnSwitch;
    private System.Windows.Forms.GroupBox gbDoubleArrayVariable;
    private DataGridViewTextBoxColumn Value;
    private Label lblV;
    private CheckBox chkExportVariable;
    private TextBox tbName;
    private Label lblValue;
    private Label lblName;
    private TextBox tbExpr;
    private ToolTip toolTip1;
    private DataGridView dataGridViewDoubleArray;
    private DevComponents.DotNetBar.ButtonItem cmiAppendLine;
    private DevComponents.DotNetBar.ButtonItem cmiInsertLine;
    private DevComponents.DotNetBar.ButtonItem cmiDeleteLine;
    private DevComponents.DotNetBar.ButtonItem cmiRepeatLine;
    private System.ComponentModel.IContainer components;

    public Dlg_WU_DoubleArrayVariable()
    {
      // Label, menu and column texts take translation indices 0 to 10, and each call is given the
      // designer text as well.
      using (HN_Translation Translation = new HN_Translation("WU_DBARVAR"))
      {
        m_bDirectAddition = true;
        m_bFirstExit = true;
        InitializeComponent();
        this.lblV.Text = Translation.InitTranslateTransStatic(this.lblV, 0, this.lblV.Text);
        this.chkExportVariable.Text = Translation.InitTranslateTransStatic(this.chkExportVariable, 1, this.chkExportVariable.Text);
        this.gbDoubleArrayVariable.Text = Translation.InitTranslateTransStatic(this.gbDoubleArrayVariable, 2, this.gbDoubleArrayVariable.Text);
        this.lblValue.Text = Translation.InitTranslateTransStatic(this.lblValue, 3, this.lblValue.Text);
        this.lblName.Text = Translation.InitTranslateTransStatic(this.lblName, 4, this.lblName.Text);
        this.cmiAppendLine.Text = Translation.TransStatic(5, this.cmiAppendLine.Text);
        this.cmiInsertLine.Text = Translation.TransStatic(6, this.cmiInsertLine.Text);
        this.cmiDeleteLine.Text = Translation.TransStatic(7, this.cmiDeleteLine.Text);
        this.cmiRepeatLine.Text = Translation.TransStatic(8, this.cmiRepeatLine.Text);
        this.Index.HeaderText = Translation.TransStatic(9, this.Index.HeaderText);
        this.Value.HeaderText = Translation.TransStatic(10, this.Value.HeaderText);
        Translation.InitEventOnTranslationControlsWU(Controls);
        this.btnSwitch.Image = Dlg_WF_Main.Manager.IconList22x20.op_Subscript(38);
        using (HN_Translation TranslationJob = new HN_Translation("WU_JOB"))
        {
          if (TranslationJob != null)
          {
            this.toolTip1.SetToolTip(this.btnSwitch, TranslationJob.TransMess(1027, "__Switch entry mode"));
          }
        }
      }
    }
    public unsafe H_VariableDoubleArrayExpression* GetVarDoubleArrayExpr()
    {
      // The pointer stored by Init is reinterpreted without any check, so it must really point to
      // a double-array expression.
      return (H_VariableDoubleArrayExpression*)this.GetVarExpr();
    }
    public virtual void EnableData([MarshalAs(UnmanagedType.U1)] bool enable)
    {
      this.Enabled = enable;
    }
    public virtual void EnableDefaultData([MarshalAs(UnmanagedType.U1)] bool enable)
    {
      tbName.Enabled = enable;
    }
    /// <summary>
    /// Sets each item's Index to its position so the Index column reads 0, 1, 2 and so on. For
    /// example, after the middle row of three is removed, the remaining rows become 0 and 1.
    /// </summary>
    public void ReNumberDoubleArray()
    {
      // Binding is suspended while the items change, so the grid is not refreshed once per item.
      this.bindingSourceDoubleArray.SuspendBinding();
      for (Int32 li_List = 0; li_List < this.bindingSourceDoubleArray.Count; li_List = li_List + 1)
      {
        ((HN_DoubleItem)this.bindingSourceDoubleArray[li_List]).Index = li_List;
      }
      this.bindingSourceDoubleArray.ResumeBinding();
    }
    public virtual unsafe void Init(H_VariableExpression* AVarExpr)
    {
      this.m_pVariableExpression = AVarExpr;
    }
    /// <summary>
    /// Casts the main form's embedded form to Dlg_WU_Job, so this works only while that page is the
    /// one embedded.
    /// </summary>
    public virtual void RefreshNode()
    {
      if ((m_bCallRefreshNode))
      {
        ((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
      }
    }
    public virtual void BeforeInitControlsFromObject()
    {
      this.m_bCallRefreshNode = false;
    }
    public virtual void AfterInitControlsFromObject()
    {
      this.m_bCallRefreshNode = true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool DoValidation()
    {
      // No content is rejected here; validation always succeeds.
      return true;
    }
    public virtual unsafe H_VariableExpression* GetVarExpr()
    {
      return this.m_pVariableExpression;
    }
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this.lblV = new System.Windows.Forms.Label();
      this.chkExportVariable = new System.Windows.Forms.CheckBox();
      this.tbName = new System.Windows.Forms.TextBox();
      this.lblValue = new System.Windows.Forms.Label();
      this.lblName = new System.Windows.Forms.Label();
      this.tbExpr = new System.Windows.Forms.TextBox();
      this.dataGridViewDoubleArray = new System.Windows.Forms.DataGridView();
      this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.bindingSourceDoubleArray = new System.Windows.Forms.BindingSource(this.components);
      this.cmiAppendLine = new DevComponents.DotNetBar.ButtonItem();
      this.cmiInsertLine = new DevComponents.DotNetBar.ButtonItem();
      this.cmiDeleteLine = new DevComponents.DotNetBar.ButtonItem();
      this.cmiRepeatLine = new DevComponents.DotNetBar.ButtonItem();
      this.btnSwitch = new System.Windows.Forms.Button();
      this.gbDoubleArrayVariable = new System.Windows.Forms.GroupBox();
      this.contextMenuBar1 = new DevComponents.DotNetBar.ContextMenuBar();
      this.MI_DoubleArray = new DevComponents.DotNetBar.ButtonItem();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDoubleArray)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDoubleArray)).BeginInit();
      this.gbDoubleArrayVariable.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
      this.SuspendLayout();
      // 
      // lblV
      // 
      this.lblV.AutoSize = true;
      this.lblV.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lblV.Location = new System.Drawing.Point(134, 37);
      this.lblV.Name = "lblV";
      this.lblV.Size = new System.Drawing.Size(17, 13);
      this.lblV.TabIndex = 3;
      this.lblV.Text = "V:";
      // 
      // chkExportVariable
      // 
      this.chkExportVariable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.chkExportVariable.AutoSize = true;
      this.chkExportVariable.Location = new System.Drawing.Point(134, 235);
      this.chkExportVariable.Name = "chkExportVariable";
      this.chkExportVariable.Size = new System.Drawing.Size(97, 17);
      this.chkExportVariable.TabIndex = 4;
      this.chkExportVariable.Text = "Export Variable";
      this.chkExportVariable.Visible = false;
      this.chkExportVariable.Click += new System.EventHandler(this.tbExpr_TextChanged);
      // 
      // tbName
      // 
      this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbName.BackColor = System.Drawing.SystemColors.Window;
      this.tbName.ForeColor = System.Drawing.SystemColors.WindowText;
      this.tbName.Location = new System.Drawing.Point(106, 23);
      this.tbName.MinimumSize = new System.Drawing.Size(4, 20);
      this.tbName.Name = "tbName";
      this.tbName.Size = new System.Drawing.Size(273, 20);
      this.tbName.TabIndex = 1;
      this.tbName.WordWrap = false;
      this.tbName.TextChanged += new System.EventHandler(this.tbExpr_TextChanged);
      // 
      // lblValue
      // 
      this.lblValue.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lblValue.Location = new System.Drawing.Point(8, 51);
      this.lblValue.Name = "lblValue";
      this.lblValue.Size = new System.Drawing.Size(95, 15);
      this.lblValue.TabIndex = 42;
      this.lblValue.Text = "Value :";
      // 
      // lblName
      // 
      this.lblName.ForeColor = System.Drawing.SystemColors.WindowText;
      this.lblName.Location = new System.Drawing.Point(8, 25);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(95, 15);
      this.lblName.TabIndex = 40;
      this.lblName.Text = "Name :";
      // 
      // tbExpr
      // 
      this.tbExpr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbExpr.BackColor = System.Drawing.SystemColors.Window;
      this.tbExpr.ForeColor = System.Drawing.SystemColors.WindowText;
      this.tbExpr.Location = new System.Drawing.Point(153, 49);
      this.tbExpr.MinimumSize = new System.Drawing.Size(4, 20);
      this.tbExpr.Name = "tbExpr";
      this.tbExpr.Size = new System.Drawing.Size(226, 20);
      this.tbExpr.TabIndex = 2;
      this.tbExpr.WordWrap = false;
      this.tbExpr.TextChanged += new System.EventHandler(this.tbExpr_TextChanged);
      // 
      // dataGridViewDoubleArray
      // 
      this.dataGridViewDoubleArray.AllowUserToAddRows = false;
      this.dataGridViewDoubleArray.AllowUserToDeleteRows = false;
      this.dataGridViewDoubleArray.AllowUserToResizeRows = false;
      this.dataGridViewDoubleArray.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridViewDoubleArray.AutoGenerateColumns = false;
      this.dataGridViewDoubleArray.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dataGridViewDoubleArray.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
      DataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewDoubleArray.ColumnHeadersDefaultCellStyle = DataGridViewCellStyle1;
      this.dataGridViewDoubleArray.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewDoubleArray.ColumnHeadersVisible = false;
      this.dataGridViewDoubleArray.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.Value});
      this.contextMenuBar1.SetContextMenuEx(this.dataGridViewDoubleArray, this.MI_DoubleArray);
      this.bindingSourceDoubleArray.DataSource = typeof(HN_DoubleItem);
      this.dataGridViewDoubleArray.DataSource = this.bindingSourceDoubleArray;
      DataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      DataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      DataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      DataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
      DataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      DataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      DataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dataGridViewDoubleArray.DefaultCellStyle = DataGridViewCellStyle2;
      this.dataGridViewDoubleArray.GridColor = System.Drawing.SystemColors.WindowText;
      this.dataGridViewDoubleArray.Location = new System.Drawing.Point(134, 49);
      this.dataGridViewDoubleArray.MultiSelect = false;
      this.dataGridViewDoubleArray.Name = "dataGridViewDoubleArray";
      DataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      DataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
      DataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      DataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      DataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
      DataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      DataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dataGridViewDoubleArray.RowHeadersDefaultCellStyle = DataGridViewCellStyle3;
      this.dataGridViewDoubleArray.RowHeadersVisible = false;
      this.dataGridViewDoubleArray.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGridViewDoubleArray.RowTemplate.DividerHeight = 1;
      this.dataGridViewDoubleArray.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewDoubleArray.Size = new System.Drawing.Size(245, 182);
      this.dataGridViewDoubleArray.TabIndex = 3;
      // 
      // Index
      // 
      this.Index.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      this.Index.Frozen = true;
      this.Index.HeaderText = "";
      this.Index.DataPropertyName = "Index";
      this.Index.Name = "Index";
      this.Index.ReadOnly = true;
      this.Index.Width = 30;
      // 
      // Value
      // 
      this.Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.Value.HeaderText = "";
      this.Value.DataPropertyName = "Value";
      this.Value.Name = "Value";
      // 
      // cmiAppendLine
      // 
      this.cmiAppendLine.Name = "cmiAppendLine";
      this.cmiAppendLine.Text = "Append Line";
      this.cmiAppendLine.Click += new System.EventHandler(this.cmiAppendLine_Click);
      // 
      // cmiInsertLine
      // 
      this.cmiInsertLine.Name = "cmiInsertLine";
      this.cmiInsertLine.Text = "Insert Line";
      this.cmiInsertLine.Click += new System.EventHandler(this.cmiInsertLine_Click);
      // 
      // cmiDeleteLine
      // 
      this.cmiDeleteLine.Name = "cmiDeleteLine";
      this.cmiDeleteLine.Text = "Delete Line";
      this.cmiDeleteLine.Click += new System.EventHandler(this.cmiDeleteLine_Click);
      // 
      // cmiRepeatLine
      // 
      this.cmiRepeatLine.Name = "cmiRepeatLine";
      this.cmiRepeatLine.Text = "Repeat Line";
      this.cmiRepeatLine.Click += new System.EventHandler(this.cmiRepeatLine_Click);
      // 
      // btnSwitch
      // 
      this.btnSwitch.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnSwitch.ForeColor = System.Drawing.SystemColors.WindowText;
      this.btnSwitch.Location = new System.Drawing.Point(106, 47);
      this.btnSwitch.Name = "btnSwitch";
      this.btnSwitch.Size = new System.Drawing.Size(20, 20);
      this.btnSwitch.TabIndex = 1;
      this.btnSwitch.TabStop = false;
      this.btnSwitch.Click += new System.EventHandler(this.btnSwitch_Click);
      // 
      // gbDoubleArrayVariable
      // 
      this.gbDoubleArrayVariable.BackColor = System.Drawing.Color.Transparent;
      this.gbDoubleArrayVariable.Controls.Add(this.contextMenuBar1);
      this.gbDoubleArrayVariable.Controls.Add(this.lblV);
      this.gbDoubleArrayVariable.Controls.Add(this.tbExpr);
      this.gbDoubleArrayVariable.Controls.Add(this.btnSwitch);
      this.gbDoubleArrayVariable.Controls.Add(this.dataGridViewDoubleArray);
      this.gbDoubleArrayVariable.Controls.Add(this.lblName);
      this.gbDoubleArrayVariable.Controls.Add(this.tbName);
      this.gbDoubleArrayVariable.Controls.Add(this.lblValue);
      this.gbDoubleArrayVariable.Controls.Add(this.chkExportVariable);
      this.gbDoubleArrayVariable.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbDoubleArrayVariable.Location = new System.Drawing.Point(0, 0);
      this.gbDoubleArrayVariable.Name = "gbDoubleArrayVariable";
      this.gbDoubleArrayVariable.Size = new System.Drawing.Size(390, 260);
      this.gbDoubleArrayVariable.TabIndex = 53;
      this.gbDoubleArrayVariable.TabStop = false;
      this.gbDoubleArrayVariable.Text = "List of real numbers";
      this.gbDoubleArrayVariable.EnabledChanged += new System.EventHandler(this.gbDoubleArrayVariable_EnabledChanged);
      // 
      // contextMenuBar1
      // 
      this.contextMenuBar1.DockSide = DevComponents.DotNetBar.eDockSide.Document;
      this.contextMenuBar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.MI_DoubleArray});
      this.contextMenuBar1.Location = new System.Drawing.Point(8, 75);
      this.contextMenuBar1.Name = "contextMenuBar1";
      this.contextMenuBar1.Size = new System.Drawing.Size(88, 25);
      this.contextMenuBar1.Stretch = true;
      this.contextMenuBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerAware;
      this.contextMenuBar1.TabIndex = 43;
      this.contextMenuBar1.TabStop = false;
      this.contextMenuBar1.Text = "contextMenuBar1";
      // 
      // MI_DoubleArray
      // 
      this.MI_DoubleArray.AutoExpandOnClick = true;
      this.MI_DoubleArray.Name = "MI_DoubleArray";
      this.MI_DoubleArray.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cmiAppendLine,
            this.cmiInsertLine,
            this.cmiDeleteLine,
            this.cmiRepeatLine});
      this.MI_DoubleArray.Text = "MI_DoubleArray";
      // 
      // Dlg_WU_DoubleArrayVariable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.Controls.Add(this.gbDoubleArrayVariable);
      this.ForeColor = System.Drawing.SystemColors.WindowText;
      this.MinimumSize = new System.Drawing.Size(50, 50);
      this.Name = "Dlg_WU_DoubleArrayVariable";
      this.Size = new System.Drawing.Size(390, 260);
      this.Tag = "Array of real numbers";
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDoubleArray)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDoubleArray)).EndInit();
      this.gbDoubleArrayVariable.ResumeLayout(false);
      this.gbDoubleArrayVariable.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// True shows the grid and hides the V label and expression box, and false does the reverse.
    /// The grid and the expression box share the same row, so exactly one of them is visible.
    /// </summary>
    private void SwitchExprValue([MarshalAs(UnmanagedType.U1)] bool AbCheck)
    {
      this.dataGridViewDoubleArray.Visible = AbCheck;
      this.lblV.Visible = !AbCheck;
      this.tbExpr.Visible = !AbCheck;
      this.RefreshNode();
    }
    private void btnSwitch_Click(object sender, EventArgs e)
    {
      // Toggles the mode based on whether the grid is currently visible.
      this.SwitchExprValue(!this.dataGridViewDoubleArray.Visible);
    }
    private void gbDoubleArrayVariable_EnabledChanged(object sender, EventArgs e)
    {
      // Tests the user control's own Enabled, so disabling the control (for example through
      // EnableData(false)) also disables the docked group box and empties the list.
      if (!Enabled)
      {
        bindingSourceDoubleArray.Clear();
      }
    }
    /// <summary>
    /// Shared handler for name text changes, expression text changes and export-checkbox clicks.
    /// </summary>
    private void tbExpr_TextChanged(object sender, EventArgs e)
    {
      this.RefreshNode();
    }
    /// <summary>
    /// When disposing is true, the components container is disposed, which releases the tooltip and
    /// binding source. The base class is disposed in the finally block even if that step throws.
    /// </summary>
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          InternalDispose();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          InternalNativeDispose();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
    private void InternalNativeDispose()
    {
    }
    private void InternalDispose()
    {
      // The field is copied to a local and null-checked before it is disposed.
      System.ComponentModel.IContainer lcontainers = components;
      if (lcontainers != null)
      {
        lcontainers.Dispose();
      }
      InternalNativeDispose();
    }
  }
}
