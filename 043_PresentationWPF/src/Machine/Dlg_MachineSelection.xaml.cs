/*
 * A dialog lists every machine from the manager in a read-only grid and lets the user pick some.
 * The columns are built in code at construction, and the initial selection is cleared. OK or a row
 * double-click hands the selected rows to the manager, which writes them into the user
 * configuration, and then closes the dialog; Cancel closes without saving. A mouse-down handler
 * unselects a clicked row that was already selected.
 */
using Kernel.dotnet;
using Kernel.dotnet.Machine;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Presentation.WPF.Machine
{
    /// <summary>
    /// Logique d'interaction pour Dlg_MachineSelection.xaml
    /// </summary>
    public partial class Dlg_MachineSelection : Window
    {
        #region Private fields

        /// <summary>
        /// Supplies the machine list and receives the selection; it is dereferenced in the
        /// constructor, so it must be non-null.
        /// </summary>
        private HN_MachineManagementManager _manager;

        #endregion

        #region Private members

        private HN_Localization _loc = new HN_Localization("WU_MACHINE");

        #endregion

        public Dlg_MachineSelection(HN_MachineManagementManager manager)
        {
            this._manager = manager;
            InitializeComponent();
            TranslateControls();
            InitializeGrids();

            // ToList builds a separate list, so later changes to AllMachinesList do not reach the
            // grid.
            _allMachinesDgrd.ItemsSource = manager.AllMachinesList.ToList();
            // Ensures no row starts out selected.
            _allMachinesDgrd.SelectedItems.Clear();
        }

        private void TranslateControls()
        {
            Title = _loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineSelection);
        }

        private void InitializeGrids()
        {
            // Both columns use a star weight of 3, so they share the width equally.
            _allMachinesDgrd.Columns.Add(new DataGridTextColumn()
            {
                Header = _loc.Translate((int)Ccl_MachineTranslation.__MachineName),
                Binding = new System.Windows.Data.Binding("MachineName"),
                IsReadOnly = true,
                Width = new DataGridLength(3, DataGridLengthUnitType.Star)
            });


            _allMachinesDgrd.Columns.Add(new DataGridTextColumn()
            {
                Header = _loc.Translate((int)Ccl_MachineTranslation.__MachineTypeId),
                Binding = new System.Windows.Data.Binding("MachineTypes"),
                IsReadOnly = true,
                Width = new DataGridLength(3, DataGridLengthUnitType.Star)
            });
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {

            // OfType drops any selected item that is not an HN_MachineRankingItem.
            _manager.PutSelectedMachinesInTheUserConfiguration(_allMachinesDgrd.SelectedItems.OfType<HN_MachineRankingItem>().ToList());

            Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void _allMachinesDgrd_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == null)
                return;
            var dataGrid = sender as DataGrid;
            // With nothing selected there is no selection to toggle off.
            if (dataGrid?.SelectedItems == null || dataGrid.SelectedItems.Count <= 0)
                return;

            // Walks up from the clicked element to its row; the result is null when the click
            // lands outside a row, such as on a header.
            var row = ItemsControl.ContainerFromElement(sender as DataGrid, e.OriginalSource as DependencyObject) as DataGridRow;
            if (row != null && row.IsSelected)
            {
                row.IsSelected = false;
            }
        }

        private void _allMachinesDgrd_Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Saves the selection exactly as OK does.
            _manager.PutSelectedMachinesInTheUserConfiguration(_allMachinesDgrd.SelectedItems.OfType<HN_MachineRankingItem>().ToList());
            Close();
        }
    }
}
