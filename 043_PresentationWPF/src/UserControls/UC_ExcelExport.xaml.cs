/*
 * Provides an item control for one Excel header in the header list, with an edit button and a
 * remove button. Each button raises an event with the control itself as sender, so a handler can
 * read the header from the control's Tag. Remove fires only after the user confirms it in a
 * dialog. Both tooltips are translated in the constructor.
 */
using System;
using System.Windows;
using Kernel.dotnet;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// Logique d'interaction pour UC_ExcelExport.xaml
    /// </summary>
    public partial class UC_ExcelExportModel : System.Windows.Controls.UserControl
    {
        #region Parameters
        /// <summary>
        /// Raised only after the user confirms the removal; nothing is raised when no handler is
        /// attached.
        /// </summary>
        public event EventHandler<RoutedEventArgs> OnRemove;
        public event EventHandler<RoutedEventArgs> OnEdit;

        #endregion

        #region Ctors
        public UC_ExcelExportModel()
        {
            InitializeComponent();
            HN_Localization localization = new HN_Localization(UC_EXCEL.C_ID);
            editButton.ToolTip = localization.Translate(UC_EXCEL._ID.EDIT, UC_EXCEL.S_ID.__EDIT);
            removeButton.ToolTip = localization.Translate(UC_EXCEL._ID.REMOVE, UC_EXCEL.S_ID.__REMOVE);
        }
        #endregion

        #region Callbacks
        private void removeButton_Click(object sender, RoutedEventArgs e)
        {
            // Lessen ambiguity by asking the user to confirm this action.
            HN_Localization localization = new HN_Localization(UC_EXCEL.C_ID);
            bool isRemove = MessageBox.Show(localization.Translate(UC_EXCEL._ID.DO_YOU_REALLY_WANT_TO_REMOVE_THIS_COST_AND_DISCOUNT_FROM_THE_EXCEL_FILE, UC_EXCEL.S_ID.__DOYOUREALLYWANTTOREMOVETHISCOSTANDDISCOUNTFROMTHEEXCELFILE), localization.Translate(UC_EXCEL._ID.QUESTION,UC_EXCEL.S_ID.__QUESTION), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

            if (isRemove == true)
            {
                if (OnRemove != null)
                {
                    OnRemove(this, e);
                }
            }
        }

        /// <summary>
        /// Raised straight away with no confirmation, passing the original event arguments.
        /// </summary>
        private void editButton_Click(object sender, RoutedEventArgs e)
        {
            if (OnEdit != null)
            {
                OnEdit(this, e);
            }
        }
        #endregion
    }
}
