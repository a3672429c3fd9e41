using System.Data;
using System.Windows.Forms;

namespace Velranex
{
	/// <summary>Adds a kind's own columns to the list of a picker of permanent data and fills them for each object.</summary>
	public interface IHN_AdditionalPickerColumnProvider
	{
		void AppendTranslatedColumnsTo(DataGridView dataGridView, DataTable Table);

		void UpdateDataObject(DataRow aDataRow, HN_EditedObject SelectedObject);

		void ResizeColumnsToContent(DataGridView dataGridView, int indexOfDescriptionColumn);
	}
}
