/*
 * Runs glass import or export through Excel, chosen by the Export flag; the buttons for the other
 * three data types are disabled. Export opens Dlg_ExcelExportGlass without waiting, hands it this
 * dialog's HN_GlassIO and closes this one. Import asks for a workbook and reads it with
 * CollectGlassDataForImport. It then sets DataModified and shows a summary built from the per-row
 * results, while any exception is shown as an import failure. Both paths end by closing the
 * window.
 */
using Kernel.dotnet;
using Kernel.dotnet.GlassIO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Presentation.WPF.ExcelIO
{
     public partial class Dlg_SelectExportDataType : Window
     {
          private bool _export;
          private string _txtExport;
          private string _txtImport;
          private string _txtImportRow;
          private string _txtImportSucces;
          private string _txtImportFailure;

          public HN_GlassIO _GlassIO { get; set; }
          /// <summary>
          /// Set to true only when CollectGlassDataForImport returns without throwing, even if some
          /// rows failed.
          /// </summary>
          public bool DataModified { get; set; }

          /// <summary>
          /// Setting it also switches the title between the export and import texts.
          /// </summary>
          public bool Export
          {
               get { return _export; }
               set
               {
                    _export = value;
                    setTitle(_export);
               }
          }

          public SolidColorBrush BrandColor { get; private set; }

          /// <summary>
          /// Export is assigned last because its setter takes the title from texts that
          /// TranslateControls loads.
          /// </summary>
          public Dlg_SelectExportDataType(bool export = true)
          {
               InitializeComponent();
               SetBranding();

               _GlassIO = new HN_GlassIO();

               TranslateControls();
               DataContext = this;

               Export = export;
          }


          private void ExcelGlassExport(object sender, RoutedEventArgs e)
          {
               var glass = new Dlg_ExcelExportGlass(_GlassIO);
               glass.WindowStartupLocation = WindowStartupLocation.CenterScreen;
               // Show does not wait, so this dialog closes at once while the glass dialog keeps
               // working with the same _GlassIO.
               glass.Show();

               Close();
          }


          private void ExcelGlassImport(object sender, RoutedEventArgs e)
          {
               Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
               // A single filter entry matches all three Excel extensions.
               dlg.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";

               // Show open file dialog box
               Nullable<bool> result = dlg.ShowDialog();

               // Process open file dialog box results
               if (result == true)
               {
                    try
                    {
                         var importInfo = _GlassIO.CollectGlassDataForImport(dlg.FileName.ToString());
                         DataModified = true;
                         showImportMessages(ref importInfo);
                    }
                    catch (System.Exception error)
                    {
                         // Failure text and exception message go on separate lines, under the
                         // import title.
                         System.Windows.MessageBox.Show(_txtImportFailure + "\n" + error.Message, _txtImport, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
               }

               // Reached after success, failure or cancel alike.
               Close();
          }


          private void SetBranding()
          {
               var icon = HN_Utils.GetBrandIconAsImageSource();
               Icon = icon;
               Icon = icon;
               var brandColor = HN_Utils.GetBrandColor();
               BrandColor = new SolidColorBrush(Color.FromRgb(brandColor.R, brandColor.G, brandColor.B));

          }


          private void TranslateControls()
          {
               var localization = new HN_Localization("DLG_SELECT_EXPORT_DATA_TYPE");

               string TxtGlassCaption = localization.Translate(1, "__Glass");
               string TxtLengthCaption = localization.Translate(2, "__Length Article");
               string TxtPieceCaption = localization.Translate(3, "__Piece Article");
               string TxtSurfaceCaption = localization.Translate(4, "__Surface Finish");

               _txtExport = localization.Translate(5, "__Export");
               _txtImport = localization.Translate(6, "__Import");
               _txtImportRow = localization.Translate(7, "__Import row:");
               _txtImportSucces = localization.Translate(8, "__Import success! Loaded rows: ");
               _txtImportFailure = localization.Translate(9, "__Import failure");

               _btnGlass.Content = TxtGlassCaption;
               _btnLengthArticle.Content = TxtLengthCaption;
               // Only the glass button stays enabled.
               _btnLengthArticle.IsEnabled = false;
               _btnPieceArticle.Content = TxtPieceCaption;
               _btnPieceArticle.IsEnabled = false;
               _btnSurfacefinish.Content = TxtSurfaceCaption;
               _btnSurfacefinish.IsEnabled = false;
          }


          private void setTitle(bool export)
          {
               if (Export)
               {
                    Title = _txtExport;
               }
               else
               {
                    Title = _txtImport;
               }
          }


          private void _btnGlass_Click(object sender, RoutedEventArgs e)
          {
               if (Export)
               {
                    ExcelGlassExport(sender, e);
               }
               else
               {
                    ExcelGlassImport(sender, e);
               }

          }


          /// <summary>
          /// Rows whose exit code is NO get their steps appended while fewer than 20 steps have
          /// been written. The limit counts steps, not rows, so one row with 25 steps is written in
          /// full, and the next failing row adds "..." and ends the loop. Any failing row makes the
          /// text start with the failure text. Otherwise it starts with the success text and ends
          /// with the row count, e.g. 3 good rows give the success text followed by 3.
          /// </summary>
          private void showImportMessages(ref Dictionary<int, HN_ImportInfo> importRowsInfo)
          {
               int infoLimit = 20;
               int rowCount = 0;
               StringBuilder sb = new StringBuilder();
               bool showAsFailure = false;
               int infoCount = 0;

               foreach (var row in importRowsInfo)
               {
                    if (row.Value.ImportExitCode == HN_ImportInfo.ExitCode.NO)
                    {
                         if (infoCount < infoLimit)
                         {
                              showAsFailure = true;
                              sb = AddErrorsToMessage(sb, row, ref infoCount, infoLimit);
                         }
                         else
                         {
                              sb = sb.AppendLine("...");
                              break;
                         }
                    }
                    // Counts every visited row, failed or not; the count is shown only on success.
                    rowCount++;
               }

               if (showAsFailure)
               {
                    sb = sb.Insert(0, _txtImportFailure);
               }
               else
               {
                    sb = sb.Insert(0, _txtImportSucces);
                    sb.Append(rowCount);
               }

               System.Windows.MessageBox.Show(sb.ToString(), _txtImport, MessageBoxButton.OK, MessageBoxImage.Information);
          }


          private StringBuilder AddErrorsToMessage(StringBuilder sb, KeyValuePair<int, HN_ImportInfo> row, ref int infoCount, int infoLimit)
          {
               // Each failing row starts a new line with the row label and its key, and each step
               // follows on its own tab-indented line. infoCount rises by one per step, which is
               // what the caller's limit checks.
               sb = sb.Append("\n");
               sb = sb.Append(_txtImportRow);
               sb = sb.Append(" ");
               sb = sb.Append(row.Key.ToString());

               foreach (var info in row.Value.InformationSteps)
               {
                    sb = sb.Append("\n");
                    sb = sb.Append("\t");
                    sb = sb.Append(info);
                    infoCount++;
               }

               return sb;
          }
     }
}
