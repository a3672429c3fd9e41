/*
 * Adds three read-only columns to a picker grid and its backing DataTable: creation date, supplier
 * address name and supplier address code. It also fills a row from a selected order and sizes the
 * grid's columns to their content. AppendTranslatedColumnsTo must run before UpdateDataObject,
 * because the row is written by the column names the table gains there. Headers are translated
 * through HN_Translation using the WU_LSTORDE context.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Velranex
{
	public class HN_OrderPickerColumnProvider : IHN_AdditionalPickerColumnProvider
	{
		private void AddColumn(DataGridView dataGridView, DataTable Table, string name, Type dataType, HN_Translation translation, int translationId)
		{
			DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			// Using the same name binds the grid column to the DataColumn added below, and the
			// untranslated name is the fallback header passed to TransGridColumn.
			dataGridViewTextBoxColumn.DataPropertyName = name;
			dataGridViewTextBoxColumn.HeaderText = name;
			dataGridViewTextBoxColumn.Name = name + "Column";
			dataGridViewTextBoxColumn.ReadOnly = true;
			dataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			dataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewTextBoxColumn.Width = 50;
			DataColumn dataColumn = new DataColumn();
			dataColumn.ColumnName = name;
			dataColumn.DataType = dataType;

			Table.Columns.Add(dataColumn);
			dataGridView.Columns.Add(dataGridViewTextBoxColumn);
			dataGridViewTextBoxColumn.HeaderText = translation.TransGridColumn(dataGridViewTextBoxColumn, translationId, dataGridViewTextBoxColumn.HeaderText);
		}

		public virtual void AppendTranslatedColumnsTo(DataGridView dataGridView, DataTable Table)
		{
			int i;
			HN_Translation hN_Translation = new HN_Translation("WU_LSTORDE");
			AddColumn(dataGridView, Table, "Created", typeof(DateTime), hN_Translation, 1);
			AddColumn(dataGridView, Table, "Addr_Name", typeof(string), hN_Translation, 2);
			AddColumn(dataGridView, Table, "Addr_dbid", typeof(string), hN_Translation, 3);
			// The loop covers every column in the grid, including columns added before this call,
			// not just the three added here.
			for (i = 0; i < dataGridView.Columns.Count; i++)
			{
				dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				dataGridView.Columns[i].FillWeight = 100;
			}
			((IDisposable)hN_Translation).Dispose();
			dataGridView.ScrollBars = ScrollBars.Both;
			dataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
			// Only the right padding is set, to 15 pixels, and the other sides stay zero.
			Padding columnHeadersDefaultCellStyle_Padding = default(Padding);
			columnHeadersDefaultCellStyle_Padding.Right = 15;
			dataGridView.ColumnHeadersDefaultCellStyle.Padding = columnHeadersDefaultCellStyle_Padding;
		}

		public virtual void UpdateDataObject(DataRow aDataRow, HN_EditedObject SelectedObject)
		{
			using (HN_Translation hN_Translation = new HN_Translation("WU_LSTJOB"))
			{
				// SelectedObject is expected to be an HN_Order; for any other type the as-cast
				// gives null and the next line throws.
				HN_Order o = SelectedObject as HN_Order;
				object value = o.CreationDate;
				aDataRow["Created"] = value;
				aDataRow["Addr_Name"] = o.SupplierAddressName;
				aDataRow["Addr_dbid"] = o.SupplierAddress.Code;
			}
		}

		public virtual void ResizeColumnsToContent(DataGridView dataGridView, int indexOfDescriptionColumn)
		{
			dataGridView.SuspendLayout();
			int totalWidth = 0;
			foreach (DataGridViewColumn column in dataGridView.Columns)
			{
				if (!column.Visible)
				{
					continue;
				}
				// Hidden columns are skipped, so only visible columns count toward the total.
				totalWidth += column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, fixedHeight: true);
			}
			// For example, on a 400-pixel grid, visible columns wanting 420 exceed 396, so every
			// column keeps its content width; if they want only 300, the description column fills
			// the spare width.
			if (totalWidth > dataGridView.Width - 4)
			{
				dataGridView.Columns[indexOfDescriptionColumn].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
				dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			}
			else
			{
				dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
				dataGridView.Columns[indexOfDescriptionColumn].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			}
			dataGridView.ResumeLayout();
		}
	}
}
