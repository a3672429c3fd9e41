/*
 * Dialog that edits a native list of Excel headers in place, mirrored row by row in lvHeaders.
 * Move Up and Move Down reorder the list view and the native array with the same index pair so
 * both stay aligned. Delete removes the selected header from the native list and its row from the
 * view. Modify opens a definition dialog on the selected header together with the cost list.
 * GetExcelHeaders returns the same list pointer, so callers see every edit.
 */
namespace Velranex;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;

public partial class Dlg_WF_ExcelHeaders : Form
{
	/// <summary>
	/// Cost list handed to the header definition dialog on Modify.
	/// </summary>
	private unsafe H_CostList* m_pCalcTable;

	private unsafe H_ExcelHeaderList* m_pExcelHeaders;

	/// <summary>
	/// Header acted on by Modify and Delete; neither touches the native list while it is null.
	/// </summary>
	private unsafe H_ExcelHeader* m_pSelectedHeader;

	private Container components;

	private Button bAdd;

	private Button bModify;

	private Button bDelete;

	private Button bMoveUp;

	private Button bMoveDown;

	private Button bOK;

	private Button bCancel;

	private Label lDescription;

	private Label lTitle;

	private Label lComment;

	private TextBox tbComment;

	private TextBox tbTitle;

	private Panel panelBar;

	private ListView lvHeaders;

	private ColumnHeader chTitle;

	private ColumnHeader chUser;

	private Panel panelMain;

	public unsafe H_ExcelHeaderList* GetExcelHeaders()
	{
		return m_pExcelHeaders;
	}

	private void Translate()
	{
		// Form texts are looked up by numeric id in one translation section, and button captions
		// in another.
		HN_Translation hN_Translation = new HN_Translation("WF_EXCELHE");
		using (HN_Translation buttonTranslation = new HN_Translation("BUTT_TXT"))
		{
			if (buttonTranslation != null)
			{
				bOK.Text = buttonTranslation.TransMess(1, "__OK");
				bCancel.Text = buttonTranslation.TransMess(2, "__Cancel");
				bAdd.Text = buttonTranslation.TransMess(95, "__Add");
				bModify.Text = buttonTranslation.TransMess(12, "__Modify");
				bDelete.Text = buttonTranslation.TransMess(13, "__Delete");
				bMoveUp.Text = buttonTranslation.TransMess(96, "__Move Up");
				bMoveDown.Text = buttonTranslation.TransMess(97, "__Move Down");
			}
			hN_Translation.TranslateLabel(lDescription, 0);
			hN_Translation.TranslateColumnHeader(lvHeaders.Columns[0], 1);
			hN_Translation.TranslateColumnHeader(lvHeaders.Columns[1], 2);
			hN_Translation.TranslateLabel(lTitle, 3);
			hN_Translation.TranslateLabel(lComment, 4);
			hN_Translation.TranslateForm(this, 5);
		}
		// The empty using disposes the form translation only after every label and column header
		// has used it.
		using (hN_Translation)
		{
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// On the finalizer path only the base cleanup runs. The finally makes sure the base
		// dispose still runs if ReleaseManagedResources throws.
		if (!disposing)
		{
			base.Dispose(disposing: false);
			return;
		}
		try
		{
			ReleaseManagedResources();
		}
		finally
		{
			base.Dispose(disposing: true);
		}
	}

	private unsafe void bDelete_Click(object sender, EventArgs e)
	{
		// Needs exactly one selected row. The native header is removed only when a selected header
		// pointer is set, but the row leaves the list view either way.
		if (lvHeaders.SelectedItems.Count == 1)
		{
			H_ExcelHeader* selectedHeader = m_pSelectedHeader;
			if (selectedHeader != (H_ExcelHeader*)null)
			{
				global::Module1.krf((H_List*)m_pExcelHeaders, selectedHeader);
			}
			ListViewItem listViewItem = lvHeaders.SelectedItems[0];
			lvHeaders.Items.Remove(listViewItem);
		}
	}

	private unsafe void bModify_Click(object sender, EventArgs e)
	{
		H_ExcelHeader* selectedHeader = m_pSelectedHeader;
		if (selectedHeader != (H_ExcelHeader*)null)
		{
			using Dlg_WF_ExcelHeaderDefinition dlg_WF_ExcelHeaderDefinition = new Dlg_WF_ExcelHeaderDefinition(selectedHeader, m_pCalcTable);
			dlg_WF_ExcelHeaderDefinition.ShowDialog();
		}
	}

	private void tbTitle_TextChanged(object sender, EventArgs e)
	{
		if (lvHeaders.SelectedItems.Count == 1)
		{
			// Typing changes only the list view text of the selected row.
			lvHeaders.SelectedItems[0].Text = tbTitle.Text;
		}
	}

	private unsafe void bMoveDown_Click(object sender, EventArgs e)
	{
		if (lvHeaders.SelectedItems.Count == 1)
		{
			ListViewItem listViewItem = lvHeaders.SelectedItems[0];
			int index;
			// oldIndex keeps the old position and index the new one. Moving row 2 down gives oldIndex 2 and
			// index 3, and kre is passed both.
			int oldIndex = (index = listViewItem.Index);
			index++;
			// The row is removed before it is inserted, so index is its final position. kre then
			// gets the same pair to reorder the native array.
			lvHeaders.Items.Remove(listViewItem);
			lvHeaders.Items.Insert(index, listViewItem);
			global::Module1.kre((H_Parray*)m_pExcelHeaders, oldIndex, index);
			lvHeaders.Focus();
		}
	}

	private unsafe void bMoveUp_Click(object sender, EventArgs e)
	{
		if (lvHeaders.SelectedItems.Count == 1)
		{
			ListViewItem listViewItem = lvHeaders.SelectedItems[0];
			int index;
			int oldIndex = (index = listViewItem.Index);
			// Mirrors Move Down with the target one row higher: moving row 2 up gives oldIndex 2
			// and index 1.
			index--;
			lvHeaders.Items.Remove(listViewItem);
			lvHeaders.Items.Insert(index, listViewItem);
			global::Module1.kre((H_Parray*)m_pExcelHeaders, oldIndex, index);
			lvHeaders.Focus();
		}
	}

	private void Dlg_WF_ExcelHeaders_KeyDown(object sender, KeyEventArgs e)
	{
		// Escape presses Cancel and Return presses OK; their DialogResult values set the form's
		// result.
		if (e.KeyCode == Keys.Escape)
		{
			bCancel.PerformClick();
		}
		else if (e.KeyCode == Keys.Return)
		{
			bOK.PerformClick();
		}
	}

	/// <summary>
	/// panelMain holds the list, the title and comment boxes and the edit buttons; OK and Cancel
	/// sit in a bottom-docked panelBar. Modify, Delete and both move buttons start disabled.
	/// </summary>
	private void InitializeComponent()
	{
		this.bAdd = new System.Windows.Forms.Button();
		this.bModify = new System.Windows.Forms.Button();
		this.bDelete = new System.Windows.Forms.Button();
		this.bMoveUp = new System.Windows.Forms.Button();
		this.bMoveDown = new System.Windows.Forms.Button();
		this.panelMain = new System.Windows.Forms.Panel();
		this.lvHeaders = new System.Windows.Forms.ListView();
		this.chTitle = new System.Windows.Forms.ColumnHeader();
		this.chUser = new System.Windows.Forms.ColumnHeader();
		this.tbComment = new System.Windows.Forms.TextBox();
		this.tbTitle = new System.Windows.Forms.TextBox();
		this.lDescription = new System.Windows.Forms.Label();
		this.lTitle = new System.Windows.Forms.Label();
		this.lComment = new System.Windows.Forms.Label();
		this.panelBar = new System.Windows.Forms.Panel();
		this.bCancel = new System.Windows.Forms.Button();
		this.bOK = new System.Windows.Forms.Button();
		this.panelMain.SuspendLayout();
		this.panelBar.SuspendLayout();
		base.SuspendLayout();
		this.bAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bAdd.BackColor = System.Drawing.Color.Transparent;
		this.bAdd.Location = new System.Drawing.Point(251, 28);
		this.bAdd.Name = "bAdd";
		this.bAdd.Size = new System.Drawing.Size(75, 23);
		this.bAdd.TabIndex = 36;
		this.bAdd.Text = "_Add";
		this.bAdd.UseVisualStyleBackColor = false;
		this.bAdd.Click += new System.EventHandler(bAdd_Click);
		this.bModify.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bModify.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bModify.BackColor = System.Drawing.Color.Transparent;
		this.bModify.Enabled = false;
		this.bModify.Location = new System.Drawing.Point(251, 57);
		this.bModify.Name = "bModify";
		this.bModify.Size = new System.Drawing.Size(75, 23);
		this.bModify.TabIndex = 37;
		this.bModify.Text = "_Modify";
		this.bModify.UseVisualStyleBackColor = false;
		this.bModify.Click += new System.EventHandler(bModify_Click);
		this.bDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bDelete.BackColor = System.Drawing.Color.Transparent;
		this.bDelete.Enabled = false;
		this.bDelete.Location = new System.Drawing.Point(251, 86);
		this.bDelete.Name = "bDelete";
		this.bDelete.Size = new System.Drawing.Size(75, 23);
		this.bDelete.TabIndex = 38;
		this.bDelete.Text = "_Delete";
		this.bDelete.UseVisualStyleBackColor = false;
		this.bDelete.Click += new System.EventHandler(bDelete_Click);
		this.bMoveUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bMoveUp.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bMoveUp.BackColor = System.Drawing.Color.Transparent;
		this.bMoveUp.Enabled = false;
		this.bMoveUp.Location = new System.Drawing.Point(251, 167);
		this.bMoveUp.Name = "bMoveUp";
		this.bMoveUp.Size = new System.Drawing.Size(75, 23);
		this.bMoveUp.TabIndex = 39;
		this.bMoveUp.Text = "_Move Up";
		this.bMoveUp.UseVisualStyleBackColor = false;
		this.bMoveUp.Click += new System.EventHandler(bMoveUp_Click);
		this.bMoveDown.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bMoveDown.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bMoveDown.BackColor = System.Drawing.Color.Transparent;
		this.bMoveDown.Enabled = false;
		this.bMoveDown.Location = new System.Drawing.Point(251, 196);
		this.bMoveDown.Name = "bMoveDown";
		this.bMoveDown.Size = new System.Drawing.Size(75, 23);
		this.bMoveDown.TabIndex = 40;
		this.bMoveDown.Text = "_Move Down";
		this.bMoveDown.UseVisualStyleBackColor = false;
		this.bMoveDown.Click += new System.EventHandler(bMoveDown_Click);
		this.panelMain.Controls.Add(this.lvHeaders);
		this.panelMain.Controls.Add(this.tbComment);
		this.panelMain.Controls.Add(this.tbTitle);
		this.panelMain.Controls.Add(this.bMoveDown);
		this.panelMain.Controls.Add(this.lDescription);
		this.panelMain.Controls.Add(this.bMoveUp);
		this.panelMain.Controls.Add(this.bDelete);
		this.panelMain.Controls.Add(this.lTitle);
		this.panelMain.Controls.Add(this.bModify);
		this.panelMain.Controls.Add(this.lComment);
		this.panelMain.Controls.Add(this.bAdd);
		this.panelMain.Controls.Add(this.panelBar);
		this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelMain.Location = new System.Drawing.Point(0, 0);
		this.panelMain.Name = "panelMain";
		this.panelMain.Size = new System.Drawing.Size(338, 385);
		this.panelMain.TabIndex = 41;
		this.lvHeaders.BackColor = System.Drawing.SystemColors.Window;
		this.lvHeaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[2] { this.chTitle, this.chUser });
		this.lvHeaders.ForeColor = System.Drawing.SystemColors.WindowText;
		this.lvHeaders.FullRowSelect = true;
		this.lvHeaders.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lvHeaders.Location = new System.Drawing.Point(12, 28);
		this.lvHeaders.MultiSelect = false;
		this.lvHeaders.Name = "lvHeaders";
		this.lvHeaders.Size = new System.Drawing.Size(233, 191);
		this.lvHeaders.TabIndex = 47;
		this.lvHeaders.UseCompatibleStateImageBehavior = false;
		this.lvHeaders.View = System.Windows.Forms.View.Details;
		this.lvHeaders.SelectedIndexChanged += new System.EventHandler(lvHeaders_SelectedIndexChanged);
		this.chTitle.Text = "_Title";
		this.chTitle.Width = 120;
		this.chUser.Text = "_User";
		this.chUser.Width = 96;
		this.tbComment.BackColor = System.Drawing.SystemColors.Window;
		this.tbComment.ForeColor = System.Drawing.SystemColors.WindowText;
		this.tbComment.Location = new System.Drawing.Point(88, 252);
		this.tbComment.Multiline = true;
		this.tbComment.Name = "tbComment";
		this.tbComment.Size = new System.Drawing.Size(238, 92);
		this.tbComment.TabIndex = 45;
		this.tbComment.Leave += new System.EventHandler(tbComment_Leave);
		this.tbTitle.BackColor = System.Drawing.SystemColors.Window;
		this.tbTitle.ForeColor = System.Drawing.SystemColors.WindowText;
		this.tbTitle.Location = new System.Drawing.Point(88, 226);
		this.tbTitle.Name = "tbTitle";
		this.tbTitle.Size = new System.Drawing.Size(238, 20);
		this.tbTitle.TabIndex = 44;
		this.tbTitle.TextChanged += new System.EventHandler(tbTitle_TextChanged);
		this.tbTitle.Leave += new System.EventHandler(tbTitle_Leave);
		this.lDescription.BackColor = System.Drawing.Color.Transparent;
		this.lDescription.ForeColor = System.Drawing.SystemColors.WindowText;
		this.lDescription.Location = new System.Drawing.Point(12, 12);
		this.lDescription.Name = "lDescription";
		this.lDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.lDescription.Size = new System.Drawing.Size(314, 14);
		this.lDescription.TabIndex = 43;
		this.lDescription.Text = "_Add, delete or modify a header:";
		this.lTitle.BackColor = System.Drawing.Color.Transparent;
		this.lTitle.ForeColor = System.Drawing.SystemColors.WindowText;
		this.lTitle.Location = new System.Drawing.Point(12, 228);
		this.lTitle.Name = "lTitle";
		this.lTitle.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.lTitle.Size = new System.Drawing.Size(86, 16);
		this.lTitle.TabIndex = 43;
		this.lTitle.Text = "_Title:";
		this.lComment.BackColor = System.Drawing.Color.Transparent;
		this.lComment.ForeColor = System.Drawing.SystemColors.WindowText;
		this.lComment.Location = new System.Drawing.Point(12, 251);
		this.lComment.Name = "lComment";
		this.lComment.RightToLeft = System.Windows.Forms.RightToLeft.No;
		this.lComment.Size = new System.Drawing.Size(86, 16);
		this.lComment.TabIndex = 42;
		this.lComment.Text = "_Comment:";
		this.panelBar.BackColor = System.Drawing.SystemColors.Control;
		this.panelBar.Controls.Add(this.bCancel);
		this.panelBar.Controls.Add(this.bOK);
		this.panelBar.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelBar.Location = new System.Drawing.Point(0, 350);
		this.panelBar.Name = "panelBar";
		this.panelBar.Size = new System.Drawing.Size(338, 35);
		this.panelBar.TabIndex = 46;
		this.bCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bCancel.BackColor = System.Drawing.Color.Transparent;
		this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.bCancel.Location = new System.Drawing.Point(260, 6);
		this.bCancel.Name = "bCancel";
		this.bCancel.Size = new System.Drawing.Size(75, 23);
		this.bCancel.TabIndex = 35;
		this.bCancel.Text = "_Cancel";
		this.bCancel.UseVisualStyleBackColor = false;
		this.bOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		this.bOK.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.bOK.BackColor = System.Drawing.Color.Transparent;
		this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.bOK.Location = new System.Drawing.Point(179, 6);
		this.bOK.Name = "bOK";
		this.bOK.Size = new System.Drawing.Size(75, 23);
		this.bOK.TabIndex = 34;
		this.bOK.Text = "_OK";
		this.bOK.UseVisualStyleBackColor = false;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Window;
		base.ClientSize = new System.Drawing.Size(338, 385);
		base.Controls.Add(this.panelMain);
		this.ForeColor = System.Drawing.SystemColors.WindowText;
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		base.Name = "Dlg_WF_ExcelHeaders";
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "_Excel Headers";
		this.KeyDown += new System.Windows.Forms.KeyEventHandler(Dlg_WF_ExcelHeaders_KeyDown);
		this.panelMain.ResumeLayout(false);
		this.panelMain.PerformLayout();
		this.panelBar.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
