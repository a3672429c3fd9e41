/*
 * Binds a DXF/DWG/PDF output settings panel to an IHN_DxfConfigurationLogic controller.
 * InitializeControlsFromUserConfig stores the controller, copies its values into the checkboxes,
 * text boxes and combo boxes, and must run before any button handler or SaveToUserConfiguration,
 * since all of these use the stored controller. While the panel is open, only the DXF and DWG
 * folder pickers write to the controller at once. The PDF folder and every other edit reach it
 * only when SaveToUserConfiguration pushes the whole panel back. The checked state of the DXF and
 * DWG checkboxes decides whether their matching "with blocks" boxes can be used.
 */
using System.Collections.Generic;

using System.Windows.Controls;

using HDialogControllers;
using System.Windows;
using System.Windows.Forms;
using System.IO;

namespace Presentation.WPF.UserControls
{
    public partial class UC_DxfConfiguration : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Null until InitializeControlsFromUserConfig assigns it.
        /// </summary>
        private IHN_DxfConfigurationLogic _dxfController;

        /// <summary>
        /// Rebuilt on each InitializeComboboxes call. A position in this list is the text mode
        /// number the controller stores.
        /// </summary>
        private List<string> textModeList;

        private Presentation.Winforms.Translation.H_Translate translate;

        /// <summary>
        /// Captions are set in the constructor, but no controller data is loaded until
        /// InitializeControlsFromUserConfig is called.
        /// </summary>
        public UC_DxfConfiguration()
        {
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Each caption is looked up by section and number, with the English text passed as the
        /// fallback. One number can serve several controls, so 12 gives all three "File path:"
        /// labels the same text.
        /// </summary>
        private void Translate()
        {
            translate = new Presentation.Winforms.Translation.H_Translate("CFGDATEI");

            gb_DrawingOutput.Header         = translate.TranslateMessage("CFGDATEI", 37, "Drawing output");
            lb_Name.Content                 = translate.TranslateMessage("CFGDATEI", 43, "Name:");
            cb_Print.Content                = translate.TranslateMessage("CFGDATEI", 33, "Print");
            cb_Dwg.Content                  = translate.TranslateMessage("CFGDATEI", 34, "DWG");
            cb_Dxf.Content                  = translate.TranslateMessage("CFGDATEI", 35, "DXF");
            cb_Pdf.Content                  = translate.TranslateMessage("CFGDATEI", 36, "PDF");
            cb_DwgWithBlocks.Content        = translate.TranslateMessage("CFGDATEI", 38, "With blocks");
            cb_DxfWithBlocks.Content        = translate.TranslateMessage("CFGDATEI", 38, "With blocks");

            gb_Dxf.Header                   = translate.TranslateMessage("CFGDATEI", 35, "DXF");
            lb_TextMode.Content             = translate.TranslateMessage("CFGDATEI", 21, "Text mode:");
            lb_DxfFile.Content              = translate.TranslateMessage("CFGDATEI", 22, "Dxf File:");
            lb_DxfFilePath.Content          = translate.TranslateMessage("CFGDATEI", 12, "File path:");
            bt_LayerImport.Content          = translate.TranslateMessage("CFGDATEI", 24, "Layer import");
            bt_LayerControl.Content         = translate.TranslateMessage("CFGDATEI", 25, "Layer control");

            gb_Dwg.Header                   = translate.TranslateMessage("CFGDATEI", 34, "DWG");
            lb_DwgFile.Content              = translate.TranslateMessage("CFGDATEI", 26, "Dwg file:");
            lb_DwgFilePath.Content          = translate.TranslateMessage("CFGDATEI", 12, "File path:");
            lb_DwgVersion.Content           = translate.TranslateMessage("CFGDATEI", 27, "DWG version:");
            lb_2Dimensional.Content         = translate.TranslateMessage("CFGDATEI", 29, "2-dimensional:");

            gb_Pdf.Header                   = translate.TranslateMessage("CFGDATEI", 36, "PDF");
            lb_PdfFilePath.Content          = translate.TranslateMessage("CFGDATEI", 12, "File path:");
        }

        public void InitializeControlsFromUserConfig(IHN_DxfConfigurationLogic dxfController)
        {
            _dxfController = dxfController;

            tb_DrawingName.Text                 = _dxfController.GetBatchDrawingName();

            cb_Print.IsChecked                  = _dxfController.GetBatchPrintFlag();
            cb_Dwg.IsChecked                    = _dxfController.GetBatchDwgFlag();
            cb_Dxf.IsChecked                    = _dxfController.GetBatchDxfFlag();
            cb_Pdf.IsChecked                    = _dxfController.GetBatchPdfFlag();
            cb_2Dimensional.IsChecked           = _dxfController.Get2Dimensional();
            cb_DwgWithBlocks.IsChecked          = _dxfController.GetBatchDwgOutWithBlocks();
            cb_DxfWithBlocks.IsChecked          = _dxfController.GetBatchDxfOutWithBlocks();

            tb_DxfFilePath.Text                 = _dxfController.GetDxfFilePath();
            // The controller holds a full file path, but the box shows only the bare name. A
            // stored "C:\out\plan.dxf" is shown as "plan", and SaveToUserConfiguration adds the
            // folder and extension back.
            tb_DxfFile.Text                     = Path.GetFileNameWithoutExtension(_dxfController.GetDxfFile());

            tb_DwgFilePath.Text                 = _dxfController.GetDwgFilePath();
            tb_DwgFile.Text                     = Path.GetFileNameWithoutExtension(_dxfController.GetDwgFile());

            tb_PdfFilePath.Text                 = _dxfController.GetBatchPdfPath();

            // Runs after the DXF and DWG checkboxes have been filled, so the "with blocks" boxes
            // match the loaded flags.
            EnableDisableWithBlocksCheckBoxes();

            InitializeComboboxes();
        }

        /// <summary>
        /// Sets up both combo boxes and selects the controller's current values, so _dxfController
        /// must already be assigned.
        /// </summary>
        public void InitializeComboboxes()
        {       
            textModeList = new List<string>{"OEM", "ANSI"};

            // Id is the value stored by the controller and Name is what is shown. The list is
            // ordered by name, not by Id.
            List<object> dwgVersionList = new List<object>()
            {
                new { Id = 4, Name = "R12" },
                new { Id = 3, Name = "R13" },
                new { Id = 2, Name = "R14" },
                new { Id = 1, Name = "R2000"},
                new { Id = 8, Name = "R2004"},
                new { Id = 9, Name = "R2007"},
                new { Id = 10, Name = "R2010" }
            };
            int textMode            = _dxfController.GetTextMode();
            int dwgVersion          = _dxfController.GetDwgVersion();

            cbx_TextMode.ItemsSource = textModeList;
            cbx_DwgVersion.ItemsSource = dwgVersionList;
            cbx_DwgVersion.DisplayMemberPath = "Name";
            cbx_DwgVersion.SelectedValuePath = "Id";
            // Text mode is matched by position: 0 selects "OEM" and 1 selects "ANSI".
            cbx_TextMode.SelectedIndex = textMode;
            // DWG version is matched by Id through SelectedValuePath, not by position. A stored 8
            // selects "R2004", the fifth entry.
            cbx_DwgVersion.SelectedValue = dwgVersion;
        }

        /// <summary>
        /// Each "with blocks" checkbox can be used only while its format checkbox is checked.
        /// Unchecking a format disables its box but keeps that box's checked state, which is still
        /// saved.
        /// </summary>
        public void EnableDisableWithBlocksCheckBoxes()
        {
            if (cb_Dxf.IsChecked.Value)
            {
                cb_DxfWithBlocks.IsEnabled = true;
            }
            else
            {
                cb_DxfWithBlocks.IsEnabled = false;
            }

            if (cb_Dwg.IsChecked.Value)
            {
                cb_DwgWithBlocks.IsEnabled = true;
            }
            else
            {
                cb_DwgWithBlocks.IsEnabled = false;
            }
        }

        /// <summary>
        /// Unlike the DXF and DWG pickers, this one only fills the text box. The PDF path reaches
        /// the controller in SaveToUserConfiguration.
        /// </summary>
        private void bt_PdfFile_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog     = new FolderBrowserDialog();
            DialogResult result                         = folderBrowserDialog.ShowDialog();

            // On any result other than OK, the text box keeps its previous path.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                tb_PdfFilePath.Text                     = folderBrowserDialog.SelectedPath;
            }
        }

        private void bt_DxfFile_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog     = new FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tb_DxfFilePath.Text                     = folderBrowserDialog.SelectedPath;
                // The folder goes to the controller right away, as well as being written again on
                // save.
                _dxfController.SetDxfFilePath(tb_DxfFilePath.Text);
            }
        }

        private void bt_DwgFile_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog     = new FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                tb_DwgFilePath.Text                     = folderBrowserDialog.SelectedPath;
                // The folder goes to the controller right away, as well as being written again on
                // save.
                _dxfController.SetDwgFilePath(tb_DwgFilePath.Text);
            }
        }

        private void bt_LayerControl_Click(object sender, RoutedEventArgs e)
        {
            _dxfController.OpenArticlePropertiesVisibilityDialog();
        }

        /// <summary>
        /// Wired to the DWG checkbox so its "with blocks" box follows each change.
        /// </summary>
        private void cb_Dwg_CheckedChange(object sender, RoutedEventArgs e)
        {
            EnableDisableWithBlocksCheckBoxes();
        }

        private void cb_Dxf_CheckedChange(object sender, RoutedEventArgs e)
        {
            EnableDisableWithBlocksCheckBoxes();
        }

        /// <summary>
        /// Lets the user pick one .dxf file and passes its full path to the controller's layer
        /// import.
        /// </summary>
        private void bt_LayerImport_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog fileDialogDxf        = new Microsoft.Win32.OpenFileDialog();
            fileDialogDxf.Filter                                = "Dxf Files|*.dxf";

            // ShowDialog returns a nullable bool, so only an explicit true counts as a choice and
            // a cancel does nothing.
            if (fileDialogDxf.ShowDialog() == true)
            {
                _dxfController.OnImportLayer(fileDialogDxf.FileName);
            }
        }

        /// <summary>
        /// Copies every control back into the controller, overwriting whatever the picker handlers
        /// set earlier.
        /// </summary>
        public void SaveToUserConfiguration()
        {
            _dxfController.SetBatchDrawingName(tb_DrawingName.Text);
            _dxfController.SetBatchPrintFlag(cb_Print.IsChecked.Value);
            _dxfController.SetBatchDwgFlag(cb_Dwg.IsChecked.Value);
            _dxfController.SetBatchDxfFlag(cb_Dxf.IsChecked.Value);
            _dxfController.SetBatchPdfFlag(cb_Pdf.IsChecked.Value);
            _dxfController.SetBatchDwgOutWithBlocks(cb_DwgWithBlocks.IsChecked.Value);
            _dxfController.SetBatchDxfOutWithBlocks(cb_DxfWithBlocks.IsChecked.Value);
            _dxfController.set2Dimensional(cb_2Dimensional.IsChecked.Value);

            _dxfController.SetBatchPdfPath(tb_PdfFilePath.Text);

            // The selected position is stored as the text mode number, the reverse of
            // InitializeComboboxes.
            _dxfController.SetTextMode(cbx_TextMode.SelectedIndex);
            // The selected entry's Id is stored, not its position or name.
            _dxfController.SetDwgVersion((int)cbx_DwgVersion.SelectedValue);

            _dxfController.SetDxfFilePath(tb_DxfFilePath.Text);
            // The path is set first and then read back through the controller, so the file is
            // built from what the controller now holds. Path "C:\out" and name "plan" give
            // "C:\out\plan.dxf".
            _dxfController.SetDxfFile(_dxfController.GetDxfFilePath() + "\\" + tb_DxfFile.Text + ".dxf");
            _dxfController.SetDwgFilePath(tb_DwgFilePath.Text);
            // Built the same way as the DXF file, with a ".dwg" extension.
            _dxfController.SetDwgFile(_dxfController.GetDwgFilePath() + "\\" + tb_DwgFile.Text + ".dwg");
        }
    }
}
