using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// A form that the main window embeds in its edit panel: the root list of a data kind or the
    /// editor of one object.
    /// </summary>
    public interface IDlg_WU_ManagedAncestor
    {
        /// <summary>Puts the form into the main window's edit panel.</summary>
        void InsertFormInPanel();

        bool FindRecord(string aCode, bool bStartBeging, bool bCompleteCode, bool bSearchByCode);

        void RebuildList(HN_List pCurrentList);

        void RefreshList(HN_EditedObject selectedObject);

        void InsertObject(HN_EditedObject currentObject);

        void DeleteRow(HN_EditedObject selectedObject);

        int SelectedRowCount();

        DataGridViewSelectedRowCollection SelectedRow();

        /// <summary>The grid of a list form; null for an editor.</summary>
        DataGridView GetListView();

        /// <summary>False (and the user is told why) when the data entered cannot be kept.</summary>
        bool CheckValidityOfDialogInputData();

        bool IsList { get; }

        bool NoEventOnList { get; set; }
    }
}
