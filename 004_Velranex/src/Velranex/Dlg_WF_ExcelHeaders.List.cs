namespace Velranex;

using System;
using System.Windows.Forms;

/// <summary>
/// The headers of the Excel export of a calculation table: each header has a title, a comment
/// and the entries (cost lines and discounts) it exports, and they are exported in their order.
/// </summary>
public partial class Dlg_WF_ExcelHeaders
{
	public unsafe Dlg_WF_ExcelHeaders(H_CostList* calcTable, H_ExcelHeaderList* excelHeaders)
	{
		InitializeComponent();
		m_pCalcTable = calcTable;
		m_pExcelHeaders = excelHeaders;
		Translate();
		H_List* headers = (H_List*)m_pExcelHeaders;
		int count = global::Module1.List_Count(headers);
		for (int i = 0; i < count; i++)
		{
			H_ExcelHeader* header = (H_ExcelHeader*)global::Module1.List_Get(headers, i);
			lvHeaders.Items.Add(NewRow(header));
		}
	}

	private static unsafe ListViewItem NewRow(H_ExcelHeader* header)
	{
		ListViewItem row = new ListViewItem(global::Module1.ExcelHeader_Text(header, "Title"));
		row.SubItems.Add(global::Module1.ExcelHeader_Text(header, "User"));
		row.Tag = (IntPtr)header;
		return row;
	}

	/// <summary>The dialog holds no native data of its own: the headers belong to the list it edits.</summary>
	private unsafe void ReleaseManagedResources()
	{
		m_pSelectedHeader = null;
	}

	/// <summary>A new header after the selected one (or at the end), edited in its definition dialog.</summary>
	private unsafe void bAdd_Click(object sender, EventArgs e)
	{
		H_ExcelHeader* header = global::Module1.ExcelHeader_New();
		int index = lvHeaders.SelectedItems.Count == 1 ? lvHeaders.SelectedItems[0].Index + 1 : lvHeaders.Items.Count;
		global::Module1.ExcelHeaderList_Insert(m_pExcelHeaders, index, header);
		ListViewItem row = NewRow(header);
		lvHeaders.Items.Insert(index, row);
		row.Selected = true;
		using (Dlg_WF_ExcelHeaderDefinition definition = new Dlg_WF_ExcelHeaderDefinition(header, m_pCalcTable))
		{
			definition.ShowDialog(this);
		}
	}

	/// <summary>The title and comment of the header chosen are shown for editing.</summary>
	private unsafe void lvHeaders_SelectedIndexChanged(object sender, EventArgs e)
	{
		m_pSelectedHeader = lvHeaders.SelectedItems.Count == 1 ? (H_ExcelHeader*)(IntPtr)lvHeaders.SelectedItems[0].Tag : null;
		bool selected = m_pSelectedHeader != null;
		tbTitle.Text = selected ? global::Module1.ExcelHeader_Text(m_pSelectedHeader, "Title") : "";
		tbComment.Text = selected ? global::Module1.ExcelHeader_Text(m_pSelectedHeader, "Comment") : "";
		tbTitle.Enabled = tbComment.Enabled = bModify.Enabled = bDelete.Enabled = selected;
		bMoveUp.Enabled = selected && lvHeaders.SelectedItems[0].Index > 0;
		bMoveDown.Enabled = selected && lvHeaders.SelectedItems[0].Index < lvHeaders.Items.Count - 1;
	}

	private unsafe void tbComment_Leave(object sender, EventArgs e)
	{
		if (m_pSelectedHeader != null)
		{
			global::Module1.ExcelHeader_SetText(m_pSelectedHeader, "Comment", tbComment.Text);
		}
	}

	private unsafe void tbTitle_Leave(object sender, EventArgs e)
	{
		if (m_pSelectedHeader != null)
		{
			global::Module1.ExcelHeader_SetText(m_pSelectedHeader, "Title", tbTitle.Text);
		}
	}
}
