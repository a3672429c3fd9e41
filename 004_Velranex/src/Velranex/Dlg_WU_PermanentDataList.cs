using System.Windows.Forms;

namespace Velranex
{
	/// <summary>
	/// The root list of the main window: the objects and groups below the entry chosen in the tree
	/// (at the root, while it displays all data, every object of the kind), one row each with the
	/// object in its first cell. A row double-clicked shows its object as the tree's entry does.
	/// </summary>
	public class Dlg_WU_PermanentDataList : UserControl, IDlg_WU_ManagedAncestorList
	{
		private readonly HN_Manager m_pManager;
		private readonly DataGridView m_Grid = new Grid
		{
			Name = "DGV_List",
			Dock = DockStyle.Fill,
			ReadOnly = true,
			AllowUserToAddRows = false,
			RowHeadersVisible = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect,
			AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
		};

		public Dlg_WU_PermanentDataList(HN_Manager manager)
		{
			m_pManager = manager;
			Dock = DockStyle.Fill;
			m_Grid.Columns.Add("Code", "__Code");
			m_Grid.Columns.Add("Description", "__Description");
			m_Grid.CellFormatting += (s, e) =>
			{
				if (e.ColumnIndex == 0 && e.Value is HN_EditedObject anObject)
				{
					e.Value = anObject.Code;
					e.FormattingApplied = true;
				}
			};
			m_Grid.CellDoubleClick += (s, e) =>
			{
				if (e.RowIndex >= 0)
				{
					m_pManager.SelectNodeFromObject((HN_EditedObject)m_Grid.Rows[e.RowIndex].Cells[0].Value, true);
				}
			};
			Controls.Add(m_Grid);
		}

		public HN_TreeNode CurrentNode { get; set; }

		public bool IsList => true;

		public bool NoEventOnList { get; set; }

		public void InsertFormInPanel()
		{
			Panel panel = m_pManager.PanelEditListContainer;
			panel.Controls.Clear();
			panel.Controls.Add(this);
		}

		public void RebuildList(HN_List pCurrentList)
		{
			m_Grid.Rows.Clear();
			if (m_pManager.DisplayingRootList && m_pManager.RootDisplayAllData)
			{
				for (int i = 0; i < pCurrentList.Count; i++)
				{
					InsertObject(pCurrentList[i]);
				}
			}
			else if (CurrentNode != null)
			{
				foreach (HN_TreeNode node in CurrentNode.Nodes)
				{
					InsertObject(node.ItemData);
				}
			}
			Unselect();
		}

		public void InsertObject(HN_EditedObject currentObject)
		{
			m_Grid.Rows.Add(currentObject, currentObject.Description);
			Unselect();
		}

		/// <summary>No row is chosen but by the user (or FindRecord): the commands act on the tree's entry then.</summary>
		private void Unselect()
		{
			Unselect(m_Grid);
		}

		private static void Unselect(DataGridView grid)
		{
			grid.CurrentCell = null;
			grid.ClearSelection();
		}

		/// <summary>The grid, which chooses no row of its own when the list moves to another panel.</summary>
		private class Grid : DataGridView
		{
			protected override void OnBindingContextChanged(System.EventArgs e)
			{
				base.OnBindingContextChanged(e);
				Unselect(this);
			}
		}

		public void RefreshList(HN_EditedObject selectedObject)
		{
			foreach (DataGridViewRow row in m_Grid.Rows)
			{
				if (row.Cells[0].Value == selectedObject)
				{
					row.Cells[1].Value = selectedObject.Description;
				}
			}
		}

		public void DeleteRow(HN_EditedObject selectedObject)
		{
			for (int i = m_Grid.Rows.Count - 1; i >= 0; i--)
			{
				if (m_Grid.Rows[i].Cells[0].Value == selectedObject)
				{
					m_Grid.Rows.RemoveAt(i);
				}
			}
		}

		/// <summary>Selects the first row whose code is the code (or starts with it); false when none is.</summary>
		public bool FindRecord(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode)
		{
			Unselect();
			foreach (DataGridViewRow row in m_Grid.Rows)
			{
				string code = ((HN_EditedObject)row.Cells[0].Value).Code;
				if (bStartBeging ? code.StartsWith(aCode) : code == aCode)
				{
					row.Selected = true;
					return true;
				}
			}
			return false;
		}

		public int SelectedRowCount()
		{
			return m_Grid.SelectedRows.Count;
		}

		public DataGridViewSelectedRowCollection SelectedRow()
		{
			return m_Grid.SelectedRows;
		}

		public DataGridView GetListView()
		{
			return m_Grid;
		}

		public bool CheckValidityOfDialogInputData()
		{
			return true;
		}
	}
}
