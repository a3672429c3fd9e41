/*
 * A modal dialog asks which machine type, PMC or saw, should be forced for the given machine ID,
 * with all texts taken from the localization table. Pressing apply stores the choice and sets
 * DialogResult, which closes the dialog, after which the caller reads MachineType.
 */
using Kernel.dotnet;
using System.Windows;
using System.Windows.Controls;

namespace Presentation.WPF.Machine
{
    /// <summary>
    /// Logique d'interaction pour Dlg_MachineForceUpdateType.xaml
    /// </summary>
    public partial class Dlg_MachineForceUpdateType : Window
    {
        /// <summary>
        /// Stays 0 unless evDone has run.
        /// </summary>
        private int _machineType;

        private HN_Localization _loc = new HN_Localization("WU_MACHINE");

        public int MachineType { get { return _machineType; } }

        public Dlg_MachineForceUpdateType(string machineId)
        {
            InitializeComponent();
            
            Title = _loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineForceUpdateType);
            rb_PMC.Content = _loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineForceUpdateType_PMC);
            rb_SAW.Content=_loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineForceUpdateType_Saw);
            btnApply.Content=_loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineForceUpdateType_Apply);
            btnCancel.Content=_loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineForceUpdateType_Cancel);
            // The machine ID is passed as a format argument into the translated question.
            textBox.Text = _loc.Translate((int)Ccl_MachineTranslation.__Dlg_MachineForceUpdateType_QuestionMark, machineId);
        }

        private void evDone(object sender, RoutedEventArgs e)
        {

            // IsChecked is a nullable bool, so anything other than an explicit check on the saw
            // option, including neither option being checked, yields PMC.
            _machineType = rb_SAW.IsChecked == true ? (int)Ccl_MachineTypeEnum.KOM_SAW: (int)Ccl_MachineTypeEnum.KOM_PMC;

            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true.
            this.DialogResult = true;
        }
    }
}
