/*
 * Dialog that collects a distance for each transport means and exports a report for each selected
 * job item as a PDF file. The constructor translates the captions, builds an HN_EPDManager from
 * the job pointer, loads its transport list, subscribes to its job-item-selected event and then
 * adds one label and text box row for each nonempty transport name. Print validates those text
 * boxes and passes the parsed distances to the manager. For each job item it processes, it renders
 * the manager's report template through the report generator into the Epd/Documents folder. Skip
 * and the print buttons advance the manager's selection, and the dialog ends once no next item
 * remains or after a print-all or sum-all run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Schema;
using Kernel.dotnet;
using Kernel.dotnet.EPD;
using Kernel.dotnet.wrapper;
using Presentation.Winforms.ReportGenerator;
using Presentation.WPF.Email;

namespace Presentation.WPF.EPD
{
  public partial class Dlg_WPF_EPDExport : System.Windows.Window
  {
    #region Fields
    /// <summary>
    /// Set by SkipJobItem when the manager has no next job item; OnSkipButtonClick reads it to end
    /// the dialog.
    /// </summary>
    private bool _close = false;
    #endregion

    #region Members

    /// <summary>
    /// Holds one pair per nonempty transport name, in TransportList order. Each label caption is
    /// the name followed by ": ", which Print cuts off to get the transport key back.
    /// </summary>
    private List<Tuple<Label, TextBox>> TransportDistanceTextBoxes { get; set; }

    public HN_EPDManager Manager { get; set; }

    #endregion

    #region Constructor
    /// <summary>
    /// The order is required: the manager must exist before RegisterEvents and InitControls use it,
    /// and InitTransportList must fill TransportList before InitMaterialComboBoxes reads it.
    /// </summary>
    public Dlg_WPF_EPDExport(IntPtr pJob)
    {
      InitializeComponent();
      TranslateControls();

      Manager = new HN_EPDManager(pJob);

      SetWindowIcon();

      Manager.InitTransportList();
      RegisterEvents();
      InitControls();
    }

    private void SetWindowIcon()
    {
      // Converts the brand icon to a GDI bitmap handle and wraps that handle in a WPF BitmapSource
      // so it can serve as the window icon.
      System.Drawing.Bitmap bitmap = HN_Utils.GetBrandIcon().ToBitmap();
      IntPtr hBitmap = bitmap.GetHbitmap();

      ImageSource wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                 hBitmap, IntPtr.Zero, Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());

      this.Icon = wpfBitmap;
    }

    private void RegisterEvents()
    {
      Manager.OnJobItemSelectedEvent += new OnJobItemSelectedHandler(OnJobItemSelected);
    }

    /// <summary>
    /// Refreshes the four information labels for the newly selected item, and a null info clears
    /// them. Each caption is rebuilt as the translated prefix (the label's current text is passed
    /// as the second Translate argument), a space and the value. Print later cuts the file name
    /// back out after the first ": ".
    /// </summary>
    internal void OnJobItemSelected(HN_EPDJobInfo pJobInfo, bool pIsEnabled)
    {
      HN_Localization translator = new HN_Localization("EPDEXPORT");
      _epdFileNameLabel.Content = pJobInfo == null ? string.Empty : translator.Translate(3, _epdFileNameLabel.Content.ToString()) + " " + pJobInfo.FileName;
      _jobNumberLabel.Content = pJobInfo == null ? string.Empty : translator.Translate(5, _jobNumberLabel.Content.ToString()) + " " + pJobInfo.JobNumber;
      _itemNumberLabel.Content = pJobInfo == null ? string.Empty : translator.Translate(4, _itemNumberLabel.Content.ToString()) + " " + pJobInfo.JobItemNumber;
      _descriptionLabel.Content = pJobInfo == null ? string.Empty : translator.Translate(6, _descriptionLabel.Content.ToString()) + " " + pJobInfo.Description;
    }

    private void InitControls()
    {
      InitMaterialComboBoxes();
      InitButtonState();
    }

    /// <summary>
    /// Index starts at 1 and advances only when a row is added, so the controls go into grid rows
    /// 1, 2, 3 and so on, and the generated names stay consecutive even when empty names are
    /// skipped.
    /// </summary>
    private void InitMaterialComboBoxes()
    {
      TransportDistanceTextBoxes = new List<Tuple<Label, TextBox>>();

      int index = 1;

      foreach (string transport in Manager.TransportList)
      {
        string name;

        // An empty transport name gets no grid row and no pair.
        if (transport != string.Empty)
        {
          RowDefinition gridRow = new RowDefinition();

          _transportGrid.RowDefinitions.Add(gridRow);

          name = "_transportLabel" + index;
          Label leftSideTransportLabel = new Label
          {
            Name = name,
            Content = transport + ": ",
          };

          Grid.SetRow(leftSideTransportLabel, index);
          Grid.SetColumn(leftSideTransportLabel, 0);

          name = "_distanceTextBox" + index;
          TextBox rightSideTransportTextBox = new TextBox
          {
            Name = name,
            Text = "",
            HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
            VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
            Width = 120,
          };
          Grid.SetRow(rightSideTransportTextBox, index);
          Grid.SetColumn(rightSideTransportTextBox, 1);

          _transportGrid.Children.Add(leftSideTransportLabel);
          _transportGrid.Children.Add(rightSideTransportTextBox);

          Tuple<Label, TextBox> leftRightGridPair = new Tuple<Label, TextBox>(leftSideTransportLabel, rightSideTransportTextBox);
          TransportDistanceTextBoxes.Add(leftRightGridPair);

          index++;
        }
      }
    }

    private void InitButtonState()
    {
      bool isEnabled = (Manager.InitJobItem());
    }

    private void TranslateControls()
    {
      // Each Translate call takes a numeric text index and the caption defined in XAML.
      HN_Localization translator = new HN_Localization("EPDEXPORT");

      this.Title = translator.Translate(0, Title);

      this._distanceGroupBox.Header = translator.Translate(10, _distanceGroupBox.Header.ToString());
      this._transportMeansLabel.Content = translator.Translate(8, _transportMeansLabel.Content.ToString());
      this._distanceLabel.Content = translator.Translate(9, _distanceLabel.Content.ToString());

      this._exportInformationGroupBox.Header = translator.Translate(27, _exportInformationGroupBox.Header.ToString());
      this._epdFileNameLabel.Content = translator.Translate(3, _epdFileNameLabel.Content.ToString());
      this._jobNumberLabel.Content = translator.Translate(5, _jobNumberLabel.Content.ToString());
      this._itemNumberLabel.Content = translator.Translate(4, _itemNumberLabel.Content.ToString());
      this._descriptionLabel.Content = translator.Translate(6, _descriptionLabel.Content.ToString());

      this._targetmarketLabel.Content = translator.Translate(38, _targetmarketLabel.Content.ToString());
      this._calculationMethodLabel.Content = translator.Translate(39, _calculationMethodLabel.Content.ToString());
      this._Agreement.Content = translator.Translate(43, _Agreement.Content.ToString());
      this._InfoText.Text= translator.Translate(44, _InfoText.Text.ToString());

      this._printButton.Content = translator.Translate(28, _printButton.Content.ToString());
      this._printAllButton.Content = translator.Translate(49, _printAllButton.Content.ToString());
      this._skipButton.Content = translator.Translate(29, _skipButton.Content.ToString());
      this._cancelButton.Content = translator.Translate(30, _cancelButton.Content.ToString());

      this._sumAllButton.Content = translator.Translate(46, _sumAllButton.Content.ToString());
    }

    #endregion
    #region Methods
    /// <summary>
    /// When the manager cannot advance to another selected job item, _close is set so that the skip
    /// handler ends the dialog.
    /// </summary>
    private void SkipJobItem()
    {
      if (Manager.SetNextSelectedJobItem() == false)
      {
        _close = true;
      }
    }

    private bool TransportDistanceValuesAreValid()
    {
      foreach (Tuple<Label, TextBox> transportDistance in TransportDistanceTextBoxes)
      {
        if (transportDistance.Item2.Text != string.Empty)
        {
          try
          {
            Convert.ToDouble(transportDistance.Item2.Text);
          }
          catch (FormatException)
          {
            MessageBox.Show(HN_Localization.Translate("EPDEXPORT", 31, "__The value introduced in the transport distance text box is not valid"),
                            HN_Localization.Translate("EPDEXPORT", 35, "__Error in the format of the parameters"),
                            MessageBoxButton.YesNo, MessageBoxImage.Hand);
            transportDistance.Item2.Focus();
            return false;
          }
        }
      }
      return true;
    }

    /// <summary>
    /// With printAll the export repeats for each following selected job item. SumEPD goes to the
    /// manager's collection and template lookup, and the loop then runs once. A single print with
    /// both flags false leaves the dialog open when a next item exists; otherwise, and after
    /// print-all or sum, the dialog closes.
    /// </summary>
    private void Print(bool printAll, bool sumEPD)
    {
      if (TransportDistanceValuesAreValid())
      {
        // Set transport distances
        List<KeyValuePair<string, double>> list = new List<KeyValuePair<string, double>>();
        int index = 0;
        foreach (Tuple<Label, TextBox> transportDistance in TransportDistanceTextBoxes)
        {
          if (transportDistance.Item2.Text != string.Empty)
          {
            string transportTypeString = transportDistance.Item1.Content.ToString();
            // Drops everything from the first ':' on, so a caption "Truck: " becomes the key
            // "Truck". Every caption built in InitMaterialComboBoxes contains the colon.
            transportTypeString = transportTypeString.Remove(transportTypeString.IndexOf(':'));
            list.Add(new KeyValuePair<string, double>(transportTypeString, Convert.ToDouble(transportDistance.Item2.Text)));
          }
          index++;
        }
        Manager.SetTransportDistanceList(list);

        // The body runs at least once, for the current item, and with printAll it repeats while
        // the manager can advance. A pass whose InitializeEPDCollection returns false exports
        // nothing, but the loop still advances.
        do
        {
          // Initialize data and create epd
          if (Manager.InitializeEPDCollection(sumEPD, list))
          {
            string epdFileName = _epdFileNameLabel.Content as string;
            // For a caption such as "File: A/1", Substring(i + 1) keeps " A/1", and the leading
            // space is trimmed later. When ": " is absent, i is -1 and the whole caption is kept.
            int i = epdFileName.IndexOf(": ");
            epdFileName = epdFileName.Substring(i + 1);

            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            string reportPath = Manager.GetEPDTemplateTextID(sumEPD);
            // Without a template the cursor is reset and the whole print stops: later items are
            // not processed and the dialog stays open.
            if (reportPath == null)
            {
              System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
              MessageBox.Show(HN_Localization.Translate("EPDEXPORT", 47, "__No report set for this export"), HN_Localization.Translate("EPDEXPORT", 28, "__Print"), MessageBoxButton.OK, MessageBoxImage.Hand);
              return;
            }

            // Create epd directory if it doesn't exist
            string epdDirectory;
            // Documents are written under the Velranex directory in Epd/Documents, which is
            // created on first use.
            epdDirectory = HN_Utils.GetVelranexDirectory();
            epdDirectory = System.IO.Path.Combine(epdDirectory, "Epd");
            epdDirectory = System.IO.Path.Combine(epdDirectory, "Documents");
            if (System.IO.Directory.Exists(epdDirectory) == false)
            {
              System.IO.Directory.CreateDirectory(epdDirectory);
            }

            // Slashes are turned into underscores so the file name is not read as a subfolder
            // path, e.g. " A/1" becomes "A_1".
            epdDirectory = System.IO.Path.Combine(epdDirectory, epdFileName.Replace("/", "_").Trim());

            //Open the dialog
            H_DbIdPtr dbId = H_DbIdPtr.Create(reportPath);
            // The generator is driven without being shown. The job item (if any) and the current
            // job are registered as data objects, the report is set read-only and exported as PDF
            // to the path, and then the form and the database id are released.
            MainForm reportGeneratorDialog = new MainForm(dbId);

            // Email requests raised by the generator open the send-email dialog.
            reportGeneratorDialog.SendEmailHandler += new EventHandler(EmailDialogHelper.OpenViewSendEmailHandler);

            H_JobItemPtr jobItemPtr = Manager.GetJobItemObject();
            if (jobItemPtr != null)
              reportGeneratorDialog.AddObject("JobItem", new JobItem(jobItemPtr));
            reportGeneratorDialog.AddObject("Job", new Job(HN_JobPtr.GetCurrentJob()));
            reportGeneratorDialog.SetReadOnly();
            reportGeneratorDialog.ExportReportAsFile(epdDirectory, Presentation.Winforms.ReportGenerator.eExportType.HtmlToPdf, true, true);
            reportGeneratorDialog.Dispose();

            dbId.Release();

            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;

            // Both material lists are cleared after each successful export, before the next item
            // is initialised.
            Manager.DeleteMaterialList();
            Manager.JobItemDeleteMaterialList();
          }
        }
        while (printAll && Manager.SetNextSelectedJobItem());

        // Because of short-circuiting, SetNextSelectedJobItem is called here only after a single
        // print. If it advances, the dialog stays open for the next item.
        if (!printAll && !sumEPD && Manager.SetNextSelectedJobItem())
        {
          return;
        }
        Close();
      }
    }
    #endregion
    #region Events

    #region Private events

    private void OnPrintButtonClick(object sender, RoutedEventArgs e)
    {
      Print(false, false);
    }

    private void OnPrintAllButtonClick(object sender, RoutedEventArgs e)
    {
      Print(true, false);
    }

    private void OnSumAllButtonClick(object sender, RoutedEventArgs e)
    {
      Print(false, true);
    }

    private void OnSkipButtonClick(object sender, RoutedEventArgs e)
    {
      SkipJobItem();
      if (_close)
      {
        // Setting DialogResult closes a window that was opened with ShowDialog.
        DialogResult = true;
      }
    }
    #endregion
    #endregion

        private void _Agreement_Checked(object sender, RoutedEventArgs e)
        {
            // Comparing with true makes a null (indeterminate) check state count as unchecked, so
            // all three print buttons stay disabled until the agreement is ticked.
            _printButton.IsEnabled = _Agreement.IsChecked == true ? true : false;
            _printAllButton.IsEnabled = _Agreement.IsChecked == true ? true : false;
            _sumAllButton.IsEnabled = _Agreement.IsChecked == true ? true : false;
        }
    }
}
