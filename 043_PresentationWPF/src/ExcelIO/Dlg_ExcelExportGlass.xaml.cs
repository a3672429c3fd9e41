/*
 * Lets the user pick glass records and write them to an Excel workbook. On construction it takes
 * the caller's HN_GlassIO and loads the glass list from it, dropping entries that carry an error
 * message. It also fills a language combo, applies the brand icon and colour, translates the texts
 * and binds the window to itself. The select-all button sets the Export flag on every entry
 * through setSellectAllGlass, and its state and captions live in a static nested class. Export
 * asks for a file, passes the checked ids and the chosen language to CollectGlassDataForExport,
 * then calls ExportGlass with the file name and closes.
 */
using Kernel.dotnet;
using Kernel.dotnet.GlassIO;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Presentation.WPF.ExcelIO
{
     public partial class Dlg_ExcelExportGlass : Window
     {
          /// <summary>
          /// Static, so the select state and captions are shared by every instance of this dialog
          /// and outlast it; a new dialog starts with whatever _selectAll the previous one left.
          /// </summary>
          protected static class btnSelectAllState
          {
               static public bool _selectAll = true;
               static public string _selectAllText = "_Select All";
               static public string _unselectAllText = "_Unelect All";
          }


          /// <summary>
          /// Combo item pairing an eLanguageCode value with its translated name.
          /// </summary>
          public class LanguageOption
          {
               public int id { get; set; }
               public string description { get; set; }
          }

          private ObservableCollection<LanguageOption> _languageOptions;
          private ObservableCollection<Glass4Export> _glassEntries;

          public HN_GlassIO _GlassIO { get; set; }
          public SolidColorBrush BrandColor { get; private set; }

          private HN_Localization _languangesManager;

          /// <summary>
          /// Header texts read through the binding to this window; they raise no change
          /// notification, so the constructor fills them before DataContext is set.
          /// </summary>
          private string _txtGlassDbId;
          public string TxtGlassDbId { get { return _txtGlassDbId; } set { _txtGlassDbId = value; } }

          private string _txtGlassDesc;
          public string TxtGlassDesc { get { return _txtGlassDesc; } set { _txtGlassDesc = value; } }

          private string _txtGlassSupp;
          public string TxtGlassSupp { get { return _txtGlassSupp; } set { _txtGlassSupp = value; } }

          private string _txtExport;
          public string TxtExport { get { return _txtExport; } set { _txtExport = value; } }

          public string TxtExportCompleted { get; set; }

          /// <summary>
          /// Order matters: InitializeCustom needs the controls created by InitializeComponent.
          /// TranslateControls runs after setSellectAllGlass, so the translated caption replaces
          /// the default one. DataContext is set last, so bindings read the filled texts and
          /// BrandColor.
          /// </summary>
          public Dlg_ExcelExportGlass(HN_GlassIO glassIO)
          {
               InitializeComponent();

               InitializeCustom(glassIO);
               SetBranding();

               TranslateControls();
               DataContext = this;
          }


          private void InitializeCustom(HN_GlassIO glassIO)
          {
               _GlassIO = new HN_GlassIO();
               _GlassIO = glassIO;

               _languangesManager = new HN_Localization("LNGU_TYP");
               confiugureLvGlassTable();
               configureCmbLanguages();
               // Applies the shared select state to every loaded entry and to the button caption.
               setSellectAllGlass(btnSelectAllState._selectAll);
          }


          private void confiugureLvGlassTable()
          {
               var connectErr = _GlassIO.GetGlass4Export();
               // Entries with a non-null ErrorMsg are dropped, so they never appear in the list
               // and cannot be exported.
               connectErr = connectErr.Where(p => p.ErrorMsg == null).ToList();

               _glassEntries = new ObservableCollection<Glass4Export>(connectErr);
               _glassEntries.All(x => x.Export = btnSelectAllState._selectAll);
               _glassEntries.OrderBy(x => x.DbId);

               lvGlassTable.ItemsSource = _glassEntries;

               // Sorting happens on the default view: by DbId, then Description, then Supplier,
               // all ascending. _glassEntries itself keeps its loaded order, and that is the order
               // in which ids are gathered at export.
               var view = (CollectionView)CollectionViewSource.GetDefaultView(lvGlassTable.ItemsSource);
               view.SortDescriptions.Add(new System.ComponentModel.SortDescription("DbId", System.ComponentModel.ListSortDirection.Ascending));
               view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Description", System.ComponentModel.ListSortDirection.Ascending));
               view.SortDescriptions.Add(new System.ComponentModel.SortDescription("Supplier", System.ComponentModel.ListSortDirection.Ascending));


          }


          private void configureCmbLanguages()
          {
               _languageOptions = new ObservableCollection<LanguageOption>();
               // Each eLanguageCode value becomes one option, named from the LNGU_TYP table or
               // "Translation not found" when the table lacks that id.
               foreach (int enumValue in System.Enum.GetValues(typeof(eLanguageCode)))
               {
                    int languageId = enumValue;
                    string translate = _languangesManager.Translate(languageId, "Translation not found");
                    LanguageOption opt = new LanguageOption { id = languageId, description = translate };
                    _languageOptions.Add(opt);
               }

               cmbLanguages.ItemsSource = _languageOptions;

               int defaultLanguageId = (int)HN_UserConfiguration.GetInstance().GetProgramLanguage();
               // Preselects the program language; the result is null, leaving the combo empty,
               // when no option has that id.
               LanguageOption defualtSelection = _languageOptions.FirstOrDefault(o => o.id == defaultLanguageId);
               cmbLanguages.SelectedItem = defualtSelection;

               // Enabled only for users with special rights, but hidden in every case, so an
               // export uses the preselected language.
               cmbLanguages.IsEnabled = false;
               if (HN_UserConfiguration.GetInstance().HasSpecialRights())
               {
                    cmbLanguages.IsEnabled = true;
               }

               cmbLanguages.Visibility = Visibility.Hidden;
          }


          private void SetBranding()
          {
               var icon = HN_Utils.GetBrandIconAsImageSource();
               Icon = icon;
               Icon = icon;
               var brandColor = HN_Utils.GetBrandColor();
               // Copies only R, G and B, and FromRgb makes the brush fully opaque.
               BrandColor = new SolidColorBrush(Color.FromRgb(brandColor.R, brandColor.G, brandColor.B));
          }


          /// <summary>
          /// Loads the RTF into a WinForms RichTextBox, returns its plain text and disposes the
          /// box.
          /// </summary>
          public static string ConvertToText(string rtf)
          {
               using (var rtBox = new System.Windows.Forms.RichTextBox())
               {
                    rtBox.Rtf = rtf;
                    return rtBox.Text;
               }
          }


          private void TranslateControls()
          {
               // Texts come from the DLG_EXCEL_EXPORT_GLASS table by numeric id; the second
               // argument is the fallback.
               var localization = new HN_Localization("DLG_EXCEL_EXPORT_GLASS");

               string TxtSettings = localization.Translate(0, "__Excel export configuration");
               string TxtLanguages = localization.Translate(1, "__Languages desc.");
               string TxtLanguagesChoice = localization.Translate(2, "__Chosed languages");
               string TxtExportData = localization.Translate(3, "__Export data");

               // Overwrites the static captions, so later toggles also show translated text.
               btnSelectAllState._selectAllText = localization.Translate(5, "__Select all");
               btnSelectAllState._unselectAllText = localization.Translate(6, "__Unselect all");

               TxtExport = localization.Translate(4, "__Export");
               TxtGlassDbId = localization.Translate(7, "__Glass Id");
               TxtGlassDesc = localization.Translate(8, "__Description");
               TxtGlassSupp = localization.Translate(9, "__Supplier");
               TxtExportCompleted = localization.Translate(10, "__export completed.");


               Title = TxtSettings;
               btnExportNew.Content = TxtExport;

               // The caption names the opposite action: when everything is selected, the button
               // offers to unselect.
               if (btnSelectAllState._selectAll)
               {
                    btnSelectAll.Content = btnSelectAllState._unselectAllText;
               }
               else
               {
                    btnSelectAll.Content = btnSelectAllState._selectAllText;
               }
          }


          private void ExportExcel()
          {
               Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
               dlg.DefaultExt = "xlsx";
               // Description and pattern alternate, separated by '|', which gives three choices.
               dlg.Filter = " \tExcel Files(.xlsx) | *.xlsx | Excel Files(.xls)|*.xls| Excel Files(*.xlsm) | *.xlsm";

               // Deferred query: it is evaluated at ToList after the save dialog closes, so it
               // uses the Export flags as they are at that moment.
               var glassEntryIds = _glassEntries.Where(glass => glass.Export).Select(glass => glass.DbId);

               Nullable<bool> result = dlg.ShowDialog();
               // On cancel ShowDialog returns false, and the window closes without exporting.
               if (result == true)
               {
                    var timer = System.Diagnostics.Stopwatch.StartNew();
                    var selectedLanguage = (LanguageOption)cmbLanguages.SelectedItem;
                    try
                    {
                         // A failure while collecting data is shown to the user and no file is
                         // exported.
                         _GlassIO.CollectGlassDataForExport(glassEntryIds.ToList<string>(), selectedLanguage.id);
                    }
                    catch (System.Exception error)
                    {
                         // After a collect failure the message is shown and the window closes, so
                         // ExportGlass is never called.
                         System.Windows.MessageBox.Show(error.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                         Close();
                         return;
                    }
                    timer.Stop();
                    // Integer division gives whole seconds, e.g. 2500 ms becomes 2.
                    long timeAdditionalCalculation = timer.ElapsedMilliseconds / 1000;

                    timer = System.Diagnostics.Stopwatch.StartNew();
                    // Only the file name is passed; this runs after the collect step on the same
                    // _GlassIO instance.
                    _GlassIO.ExportGlass(dlg.FileName.ToString());
                    timer.Stop();
                    long timeSavingTime = timer.ElapsedMilliseconds / 1000;

                    System.Windows.MessageBox.Show(TxtExportCompleted, TxtExport);
               }

               Close();
          }


          private void btnExport_Click(object sender, RoutedEventArgs e)
          {
               ExportExcel();
          }


          /// <summary>
          /// Each click flips the shared flag, then applies it to all entries and to the caption.
          /// </summary>
          private void btnSelectAll_Click(object sender, RoutedEventArgs e)
          {
               btnSelectAllState._selectAll = !btnSelectAllState._selectAll;
               setSellectAllGlass(btnSelectAllState._selectAll);
          }

          private void setSellectAllGlass(bool selectAll)
          {
               btnSelectAllState._selectAll = selectAll;

               if (selectAll)
               {
                    btnSelectAll.Content = btnSelectAllState._unselectAllText;
               }
               else
               {
                    btnSelectAll.Content = btnSelectAllState._selectAllText;
               }


               foreach (var glass in _glassEntries)
               {
                    glass.Export = selectAll;
               }

               // Refresh re-reads the view, so the check boxes show the new Export values.
               CollectionViewSource.GetDefaultView(lvGlassTable.ItemsSource).Refresh();
          }
     }
}
