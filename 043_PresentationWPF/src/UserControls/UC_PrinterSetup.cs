using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HDialogControllers;
using Presentation.Winforms.Translation;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// The printer page of the CAD module settings: the printer drawings are printed on, its paper
    /// and the orientation.
    /// </summary>
    public class UC_PrinterSetup : UserControl
    {
        private readonly ComboBox _printers = new ComboBox { Margin = new Thickness(2) };
        private readonly ComboBox _papers = new ComboBox { Margin = new Thickness(2) };
        private readonly CheckBox _landscape = new CheckBox { Margin = new Thickness(2) };
        private readonly Label _printerLabel = new Label();
        private readonly Label _paperLabel = new Label();
        private HN_PrinterSetupLogic _logic;

        public UC_PrinterSetup()
        {
            Grid grid = new Grid { Margin = new Thickness(5) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(250) });
            for (int i = 0; i < 3; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Add(grid, _printerLabel, 0, 0);
            Add(grid, _printers, 0, 1);
            Add(grid, _paperLabel, 1, 0);
            Add(grid, _papers, 1, 1);
            Add(grid, _landscape, 2, 1);
            Content = grid;
            _printers.SelectionChanged += (s, e) => FillPapers(null);
        }

        private static void Add(Grid grid, UIElement element, int row, int column)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, column);
            grid.Children.Add(element);
        }

        public void InitializeControlsFromUserConfig(HN_PrinterSetupLogic logic)
        {
            _logic = logic;
            H_Translate translate = new H_Translate("GENERAL_SETTINGS");
            _printerLabel.Content = translate.TranslateMessage("GENERAL_SETTINGS", 20, "Printer");
            _paperLabel.Content = translate.TranslateMessage("GENERAL_SETTINGS", 21, "Paper");
            _landscape.Content = translate.TranslateMessage("GENERAL_SETTINGS", 22, "Landscape");

            List<string> printers = PrinterSettings.InstalledPrinters.Cast<string>().ToList();
            _printers.ItemsSource = printers;
            _printers.SelectedItem = printers.Contains(logic.PrinterName) ? logic.PrinterName : printers.FirstOrDefault();
            FillPapers(logic.PaperSize);
            _landscape.IsChecked = logic.Landscape;
        }

        private void FillPapers(string selected)
        {
            List<string> papers = new List<string>();
            string printer = _printers.SelectedItem as string;
            if (printer != null)
            {
                PrinterSettings settings = new PrinterSettings { PrinterName = printer };
                papers.AddRange(settings.PaperSizes.Cast<PaperSize>().Select(p => p.PaperName));
            }
            _papers.ItemsSource = papers;
            _papers.SelectedItem = selected != null && papers.Contains(selected) ? selected : papers.FirstOrDefault();
        }

        public void SaveToUserConfiguration()
        {
            if (_logic == null)
                return;
            _logic.PrinterName = _printers.SelectedItem as string;
            _logic.PaperSize = _papers.SelectedItem as string;
            _logic.Landscape = _landscape.IsChecked == true;
        }
    }
}
