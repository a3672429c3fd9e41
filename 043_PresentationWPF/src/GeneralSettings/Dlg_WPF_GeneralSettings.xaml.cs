/*
 * Builds the general settings window and connects its tabs to their settings. The constructor
 * translates the captions and sets the window icon. It then gives each tab's user control either a
 * new logic object or the dimension settings taken from the passed configuration, so each control
 * can fill its fields. On OK, every tab control writes its values back, then any subscribers to
 * the parts-list save event run, and the dialog closes with a true result. Cancel closes with
 * false and saves nothing. The parts-list tab holds a Windows Forms control added from outside,
 * and its saving is left to the event's subscribers.
 */
using Kernel.dotnet;
using Presentation.WPF.UserControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Presentation.WPF.GeneralSettings
{
    /// <summary>
    /// Interaction logic for Dlg_WPF_GeneralSettings.xaml
    /// </summary>
    public partial class Dlg_WPF_GeneralSettings : Window
    {
        Presentation.Winforms.Translation.H_Translate translate;

        public Dlg_WPF_GeneralSettings(HN_UserConfiguration configuration)
        {
            InitializeComponent();
            Translate();
            SetWindowIcon();


            HDialogControllers.HN_PrinterSetupLogic printerSetupLogic = new HDialogControllers.HN_PrinterSetupLogic();
            _printerSetupControl.InitializeControlsFromUserConfig(printerSetupLogic);

            HDialogControllers.HN_DxfConfigurationLogic dxfConfigurationLogic = new HDialogControllers.HN_DxfConfigurationLogic();
            _dxfConfigControl.InitializeControlsFromUserConfig(dxfConfigurationLogic);

            _dimensionConfigControl.InitializeControlsFromUserConfig(configuration.GetOtherConfiguration().GetDimensionConfiguration());
            HDialogControllers.HN_TitleBlocksLogic titleBlocksLogic = new HDialogControllers.HN_TitleBlocksLogic();
            _stylesControl._titleBlocksControl.InitializeControlsFromUserConfig(titleBlocksLogic);

        }

        void SetWindowIcon()
        {
            // Window.Icon needs a WPF ImageSource, so the brand icon goes through a GDI bitmap
            // handle and is wrapped as a BitmapSource.
            System.Drawing.Bitmap bitmap = HN_Utils.GetBrandIcon().ToBitmap();
            IntPtr hBitmap = bitmap.GetHbitmap();
            this.Icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        void Translate()
        {
            translate = new Presentation.Winforms.Translation.H_Translate("GENERAL_SETTINGS");
            // Each caption is looked up by the section name and a numeric id, with the English
            // text passed alongside.
            Title = translate.TranslateMessage("GENERAL_SETTINGS", 000, "CAD Module Settings");
            tabStyles.Header = translate.TranslateMessage("GENERAL_SETTINGS", 001, "Styles");
            tabPrinterSetup.Header = translate.TranslateMessage("GENERAL_SETTINGS", 002, "Printer Setup");
            tabDxfConfig.Header = translate.TranslateMessage("GENERAL_SETTINGS", 003, "Output Configuration");
            tabDimensionConfig.Header = translate.TranslateMessage("GENERAL_SETTINGS", 004, "Dimension Configuration");
            tabPartsListConfig.Header = translate.TranslateMessage("GENERAL_SETTINGS", 025, "Parts List");
            bt_OK.Content = translate.TranslateMessage("GENERAL_SETTINGS", 016, "OK");
            bt_Cancel.Content = translate.TranslateMessage("GENERAL_SETTINGS", 017, "Cancel");
        }

        public event Action SavePartsListConfigEvent;

        private void bt_OK_OnClick(object sender, RoutedEventArgs e)
        {
            _dxfConfigControl.SaveToUserConfiguration();
            _dimensionConfigControl.SaveToUserConfiguration();
            _stylesControl.SaveToUserConfiguration();
            _printerSetupControl.SaveToUserConfiguration();
            // The null check lets OK work when nobody has subscribed; the parts-list save runs
            // only after the other four tabs have saved.
            if (SavePartsListConfigEvent != null)
            {
                SavePartsListConfigEvent();
            }

            // Setting DialogResult on a window shown with ShowDialog makes that call return true
            // to the caller.
            DialogResult = true;
            Close();
        }

        private void bt_Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// This is the only code that fills the parts-list panel; it adds the hosted Windows Forms
        /// control as a child of that panel.
        /// </summary>
        public void AddWinformsControlToGrid(System.Windows.Forms.Integration.WindowsFormsHost control)
        {
            _PartsListWinforms.Children.Add(control);
        }
    }
}
