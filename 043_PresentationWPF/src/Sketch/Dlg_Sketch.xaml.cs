/*
 * Shows a WPF dialog that lists a job's sketch length parts. The user can filter and sort them,
 * preview one profile, and save or print the selected parts as drawings. TextChanged rebuilds the
 * shown list from the manager's full part list, filtering on the field named by sortBy and filling
 * a suggestion list. The sort methods refilter first and then reorder the shown items, flipping a
 * direction toggle that all columns share. Drawings are generated lazily, only for parts with none
 * loaded, and printing keeps the selection and a page counter in fields so the PrintPage callback
 * can draw one sketch per page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Kernel.dotnet;
using Kernel.dotnet.Sketch;
using PrintDialog = System.Windows.Forms.PrintDialog;
using System.Drawing.Drawing2D;
using ListBox = System.Windows.Controls.ListBox;
using DialogResult = System.Windows.Forms.DialogResult;



namespace Presentation.WPF.Sketch
{
    /// <summary>
    ///     Interaction logic for Dlg_Sketch.xaml
    /// </summary>
    public partial class Dlg_Sketch : Window
    {
        /// <summary>
        /// One-based position in m_selectedSketches of the next sketch PrintPage draws; reset to 1
        /// before each print and advanced after every page, even one that fails.
        /// </summary>
        private int m_printedPageNumber;
        /// <summary>
        /// Selection stored when printing starts and read by PrintPage as the list of sketches to
        /// print.
        /// </summary>
        private IList m_selectedSketches;
        /// <summary>
        /// Page bounds height and width from the chosen page settings, in the hundredths of an inch
        /// that System.Drawing printing uses, passed to GetDrawing for every page.
        /// </summary>
        private double m_printableAreaHeight;
        private double m_printableAreaWidth;
        /// <summary>
        /// When true, each selected sketch is printed as its own one-page print job; when false,
        /// all go into one job, one sketch per page.
        /// </summary>
        private bool m_splitDocument;
        private HN_Localization _localisationManager;
        /// <summary>
        /// Sort direction toggle shared by every column: 0 makes the next sort ascending and 1
        /// descending, and each sort flips it, so clicking Id and then Length sorts Id ascending
        /// and Length descending.
        /// </summary>
        private int i;

        /// <summary>
        ///     Sketch manager of the dialog.
        /// </summary>
        public HN_SketchManager Manager { get; set; }
        /// <summary>
        /// Built in the constructor from the brand color's red, green and blue values.
        /// </summary>
        public SolidColorBrush BrandColor { get; set; }
        /// <summary>
        /// Key of the field used by filtering, suggestions and the search label; one of Id, Job
        /// Name, Length, Angle or WorkCount, set by the sort methods.
        /// </summary>
        private string sortBy = "Id";

        /// <summary>
        /// Creates the manager and localizer before InitializeComponent and TranslateControls,
        /// because TranslateControls reads the controls that InitializeComponent creates and
        /// translates them through the localizer.
        /// </summary>
        public Dlg_Sketch(IntPtr pJob)
        {
            Manager = new HN_SketchManager(pJob);
            _localisationManager = new HN_Localization("SKETCHDLG");
            InitializeComponent();
            TranslateControls();

            ProfilePreview.SetScene(Manager.GetSceneWithProfilePreview());
            // Starts with the manager's full list; TextChanged and the sort methods later replace
            // it with filtered or reordered lists.
            SketchListView.ItemsSource = Manager.SketchLengthPartList;

            // Lets the window receive keyboard input when it is shown modeless from a Windows
            // Forms host.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(this);
            Icon = HN_Utils.GetBrandIconAsImageSource();
            var brandColor = HN_Utils.GetBrandColor();
            // FromRgb sets full alpha, so the brush is opaque whatever alpha the brand color has.
            BrandColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(brandColor.R, brandColor.G, brandColor.B));
            // Makes the window its own data context, so bindings can reach BrandColor.
            DataContext = this;

            
            // Bugfix for brush rendering in the main content of viewer (first call is correct but all other calls return the first brush)
            Loaded += (sender, e) =>
            {
                WindowState = WindowState.Minimized;
                WindowState = WindowState.Normal;
            };
        }
        /// <summary>
        /// Refilters the list on every edit of the filter box.
        /// </summary>
        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextChanged(sender as TextBox);
        }
        /// <summary>
        /// Sets the field key so that the filter and its label follow the clicked column, refilters
        /// with TextChanged, then reorders the remaining items, so sorting keeps the current filter
        /// text. Ids compare as strings, so "10" sorts before "9".
        /// </summary>
        private void SortById()
        {
            sortBy = "Id";
            // Replaces the translated label set in TranslateControls with this untranslated text.
            filterCriteria.Text = "Search by: " + sortBy;
            TextChanged(txtFilter);
            // Reads the filtered items back from the view, since TextChanged has just replaced
            // ItemsSource.
            var queryLinqProducts = SketchListView.Items.OfType<HN_SketchLengthPart>().ToList();
            
            if (i == 0)
            {
                queryLinqProducts = queryLinqProducts.OrderBy(o => o.Id).ToList();
                SketchListView.ItemsSource = queryLinqProducts;
                i = 1;
            }
            else
            {
                var queryLinqProductsDesc = queryLinqProducts.OrderByDescending(o => o.Id).ToList();
                SketchListView.ItemsSource = queryLinqProductsDesc;
                i = 0;
            }
        }
        /// <summary>
        /// Same steps as SortById with Job_Name as the key; names compare with the default string
        /// comparer, which follows the current culture.
        /// </summary>
        private void SortByJob_Name()
        {
            sortBy = "Job Name";
            filterCriteria.Text = "Search by: " + sortBy;
         
            TextChanged(txtFilter);
            var queryLinqProducts = SketchListView.Items.OfType<HN_SketchLengthPart>().ToList();
            if (i == 0)
            {
                queryLinqProducts = queryLinqProducts.OrderBy(o => o.Job_Name).ToList();
                SketchListView.ItemsSource = queryLinqProducts;
                i = 1;
            }
            else
            {
                var queryLinqProductsDesc = queryLinqProducts.OrderByDescending(o => o.Job_Name).ToList();
                SketchListView.ItemsSource = queryLinqProductsDesc;
                i = 0;
            }
            
        }
        /// <summary>
        /// Same steps as SortById, keyed on the number inside the length text.
        /// </summary>
        private void SortByLength()
        {
            sortBy = "Length";
            filterCriteria.Text = "Search by: " + sortBy;
           
            TextChanged(txtFilter);
            var queryLinqProducts = SketchListView.Items.OfType<HN_SketchLengthPart>().ToList();
            if (i == 0)
            {
                // The length text ("<number>mm") is compared by its number, so "20mm" sorts before
                // "100mm". A length without "mm" throws in GetTextWithoutM.
                queryLinqProducts = queryLinqProducts.OrderBy(o => GetTextWithoutM(o.Length)).ToList();
                SketchListView.ItemsSource = queryLinqProducts;
                i = 1;
            }
            else
            {
                var queryLinqProductsDesc = queryLinqProducts.OrderByDescending(o => GetTextWithoutM(o.Length)).ToList();
                SketchListView.ItemsSource = queryLinqProductsDesc;
                i = 0;
            }
        }
        /// <summary>
        /// Same steps as SortById, keyed on the angle text.
        /// </summary>
        private void SortByAngle()
        {
            sortBy = "Angle";
            filterCriteria.Text = "Search by: " + sortBy;
            
            TextChanged(txtFilter);
            var queryLinqProducts = SketchListView.Items.OfType<HN_SketchLengthPart>().ToList();
            if (i == 0)
            {
                // The angle text is compared as a string, so "100" sorts before "20".
                queryLinqProducts = queryLinqProducts.OrderBy(o => o.Angle).ToList();
                SketchListView.ItemsSource = queryLinqProducts;
                i = 1;
            }
            else
            {
                var queryLinqProductsDesc = queryLinqProducts.OrderByDescending(o => o.Angle).ToList();
                SketchListView.ItemsSource = queryLinqProductsDesc;
                i = 0;
            }
        }
        private void SortByWorkCount()
        {
            sortBy = "WorkCount";
            filterCriteria.Text = "Search by: " + sortBy;
            
            TextChanged(txtFilter);
            var queryLinqProducts = SketchListView.Items.OfType<HN_SketchLengthPart>().ToList();
            if (i == 0)
            {
                // Works is parsed as an integer, so "9" sorts before "10"; a value that is not a
                // whole number throws FormatException out of the header click.
                queryLinqProducts = queryLinqProducts.OrderBy(o => int.Parse(o.Works)).ToList();
                SketchListView.ItemsSource = queryLinqProducts;
                i = 1;
            }
            else
            {
                var queryLinqProductsDesc = queryLinqProducts.OrderByDescending(o => int.Parse(o.Works)).ToList();
                SketchListView.ItemsSource = queryLinqProductsDesc;
                i = 0;
            }
        }

        /// <summary>
        ///     This event handler is called when user clicked on save button. It is the same as saving the sketch under specific
        ///     path.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">EventArgs instance.</param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // An unchecked box saves through a single dialog with numbered names; a checked or
            // undetermined box asks for a file for each part.
            if (checkBox.IsChecked == false)
            {
                SaveSelectedItemAuto(sender, e);
                return;
            }
            else
            {
                var selectedItems = SketchListView.SelectedItems;
                if (SketchListView.SelectedItems.Count > 0)
                {
                    // Counter for the "(n)" name suffix; local to this method and separate from
                    // the sort toggle field of the same name.
                    int i = 1;
                    foreach (var item in selectedItems)
                    {


                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        // Only a selection of several parts gets numbers, so two parts of job A
                        // are offered as A_DXF(1) and A_DXF(2), and a single part as A_DXF.
                        if (selectedItems.Count > 1)
                        {
                            saveFileDialog.FileName = ((Kernel.dotnet.Sketch.HN_SketchLengthPart)(item)).Job_Name + "_DXF" + "(" + i + ")";
                        }
                        else
                        {
                            saveFileDialog.FileName = ((Kernel.dotnet.Sketch.HN_SketchLengthPart)(item)).Job_Name + "_DXF";
                        }
                        i = i + 1;
                        saveFileDialog.DefaultExt = ".dxf";
                        saveFileDialog.Filter = "Sketch DXF|*.dxf";


                        // Cancelling skips only this part; the loop continues with the next part's
                        // dialog.
                        Boolean? result = saveFileDialog.ShowDialog();


                        if (result == true)
                        {

                            HN_SketchLengthPart selectedItem = (HN_SketchLengthPart)item;


                            if (selectedItem != null)
                            {
                                // Generates the drawing if needed; on failure the message is
                                // shown, drawingLoaded stays unset and the part is not saved.
                                SafeLazyLoadingDrawing(selectedItem);
                                if ((bool)selectedItem.drawingLoaded)
                                {
                                    Manager.SaveSketch(selectedItem, saveFileDialog.FileName);
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show("Please select an Item.", "Selection Required", MessageBoxButton.OK);

                }
            }


        }

        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HN_SketchLengthPart selectedItem = (HN_SketchLengthPart)SketchListView.SelectedItem;
            if (selectedItem != null)
            {
                SafeLazyLoadingDrawing(selectedItem);
                // A generation error is reported by SafeLazyLoadingDrawing and leaves drawingLoaded
                // false, so the preview is skipped.
                if ((bool)selectedItem.drawingLoaded)
                {
                    Manager.DrawProfilePreviewFrom(selectedItem);
                    ProfilePreview.ZoomAll();
                    BarName.Text = selectedItem.sBarName;
                }
            }
        }

        /// <summary>
        /// Builds the drawing in three manager steps, in this order: head template, drawing for
        /// save, drawing with head. drawingLoaded is set only after all three succeed, so an
        /// exception leaves it unset and a later call tries again.
        /// </summary>
        private bool LoadDrawing(HN_SketchLengthPart lengthPart)
        {
            // The head template path is resolved against the application's base folder.
            Manager.LoadHeadDxf(lengthPart, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sketch", "Templates", "WIC_D.dxf"));
            Manager.MakeDrawingForSave(lengthPart); // Necessary for loading the base profile
            Manager.MakeDrawingWithHead(lengthPart);
            lengthPart.drawingLoaded = true;
            return (bool)lengthPart.drawingLoaded;
        }

        private void LazyLoadDrawing(HN_SketchLengthPart lengthPart)
        {
            // A part already drawn is reused, so selecting, saving and printing the same part
            // generate its drawing only once.
            if (!(bool)lengthPart.drawingLoaded)
            {
                LoadDrawing(lengthPart);
            }
        }

        /// <summary>
        /// Wraps LazyLoadDrawing for the save and selection paths, turning a generation error into
        /// a message box with the part's Id. The print path calls LazyLoadDrawing directly, so
        /// errors there reach the print error handler instead.
        /// </summary>
        private void SafeLazyLoadingDrawing(HN_SketchLengthPart lengthPart)
        {
            try
            {
                LazyLoadDrawing(lengthPart);
            }
            catch (Exception exception)
            {
                string messageBoxText = _localisationManager.Translate(14,"Error occured during generation drawings!") + "\nID: " + lengthPart.Id + "\n" + exception.Message;
                MessageBoxResult result = MessageBox.Show(messageBoxText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the defaults offered in the print dialog: landscape A3, small left and top
        /// margins and the best resolution the printer lists.
        /// </summary>
        private PrinterSettings GetPresetPrinterSettings()
        {
            PrinterSettings printerSettings = new PrinterSettings();
            printerSettings.DefaultPageSettings.Landscape = true;
            //set paper size
            IEnumerable<PaperSize> paperSizes = printerSettings.PaperSizes.Cast<PaperSize>();
            PaperSize firstSize = paperSizes.FirstOrDefault(size => size.Kind == PaperKind.A3);
            printerSettings.DefaultPageSettings.PaperSize = firstSize;
            //set margins
            printerSettings.DefaultPageSettings.Margins = new Margins(12, 0, 12, 0);
            //set High Quality color printing 
            var resolutions = from System.Drawing.Printing.PrinterResolution r
                                  in printerSettings.PrinterResolutions
                              orderby r.X descending, r.Y descending
                              select r;
            // Resolutions are ordered by horizontal and then vertical dots, so the first one is
            // the highest.
            PrinterResolution firstQuality = resolutions.FirstOrDefault();
            printerSettings.DefaultPageSettings.PrinterResolution = firstQuality;
            return printerSettings;
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SketchListView.SelectedItems.Count > 0)
                {
                    // Starts at the first selected sketch; PrintPage advances the counter.
                    m_printedPageNumber = 1;
                    m_splitDocument = checkBox.IsChecked ?? false;
                    // Stores a reference to the list itself, not a copy, for PrintPage to read.
                    m_selectedSketches = SketchListView.SelectedItems;
                    PrinterSettings printerSettings = GetPresetPrinterSettings();

                    PrintDocument pd = new PrintDocument();
                    pd.PrintPage += new PrintPageEventHandler(PrintPage);
                    using (PrintDialog pdlg = new PrintDialog())
                    {
                        pdlg.Document = pd;
                        pdlg.PrinterSettings = printerSettings;
                        DialogResult dlgResult = pdlg.ShowDialog();

                        if (dlgResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // Takes over the choices made in the dialog, such as printer, paper
                            // and orientation.
                            pd.PrinterSettings = pdlg.PrinterSettings;
                            pd.DefaultPageSettings = pdlg.PrinterSettings.DefaultPageSettings;
                            // The full page bounds, not the margin area, are recorded for
                            // rendering; PrintPage then scales the image into the margin bounds.
                            m_printableAreaHeight = pd.DefaultPageSettings.Bounds.Height;
                            m_printableAreaWidth = pd.DefaultPageSettings.Bounds.Width;
                            // Every job is named after the first selected sketch's job, even when
                            // the selection spans several jobs.
                            string m_printableDocumentName = ((HN_SketchLengthPart)m_selectedSketches[0]).Job_Name;
                            if (m_splitDocument)
                            {
                                // Each Print call raises PrintPage once, which prints the sketch
                                // at the counter and advances it, so the jobs follow the loop
                                // order; three sketches give jobs named A(1), A(2) and A(3).
                                foreach (HN_SketchLengthPart selectedSketch in m_selectedSketches)
                                {
                                    LazyLoadDrawing(selectedSketch);
                                    pd.DocumentName = $"{m_printableDocumentName}({m_printedPageNumber})";
                                    pd.Print();
                                }
                            }
                            else
                            {
                                pd.DocumentName = m_printableDocumentName;
                                // One job; PrintPage keeps asking for more pages until the counter
                                // reaches the selection count.
                                pd.Print();
                            }
                        }
                        
                    }
                }
                else
                {
                    MessageBoxResult result = MessageBox.Show("Please select an Item.", "Selection Required",
                        MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                string messageBoxText = _localisationManager.Translate(13, "Error occured during the print!") + "\n" + ex.Message;
                MessageBoxResult result = MessageBox.Show(messageBoxText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void PrintPage(object o, PrintPageEventArgs e)
        {
            e.HasMorePages = false;
            try
            {
                // More pages follow only in a combined job while sketches remain; with three
                // sketches, pages 1 and 2 set it and page 3 does not.
                if (m_printedPageNumber < m_selectedSketches.Count && !m_splitDocument)
                {
                    e.HasMorePages = true;
                }
                HN_SketchLengthPart selectedSketch = (HN_SketchLengthPart)m_selectedSketches[m_printedPageNumber - 1];
                LazyLoadDrawing(selectedSketch);
                // Renders a bitmap for the recorded page height and width; a null result leaves
                // the page blank.
                byte[] data = Manager.GetDrawing(selectedSketch, m_printableAreaHeight, m_printableAreaWidth);

                if (data != null)
                {
                    using (MemoryStream stream = new MemoryStream(data))
                    using (System.Drawing.Image img = new Bitmap(stream))
                    {
                        // Draw with antialiasing: Print better quality but takes a while
                        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                        e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                        e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        // DrawImage with a rectangle scales the bitmap to fill that rectangle.
                        e.Graphics.DrawImage(img, e.MarginBounds);// Draw the bitmap only in the printable area
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Advanced even when drawing fails, so in a split print the next Print call takes
                // the next sketch.
                m_printedPageNumber++;
            }
        }
        /// <summary>
        /// Rebuilds the shown list from the filter text and refills the suggestion list for the
        /// last typed term. A null text box only clears and hides the suggestions.
        /// </summary>
        private void TextChanged(TextBox txtBox)
        {
            TextBox textbox = txtBox;
            SketchListBox.Items.Clear();

            if (textbox != null)
            {
                
                var filterNamesString = new List<string>();
                bool noOptionSelected = !(filterNamesString.Any());
                string strCurrentFilterText = textbox.Text;

                // Splits the text at each '+' into terms, so "12+34+5" gives "12", "34" and "5".
                while (strCurrentFilterText.Contains('+'))
                {

                    filterNamesString.Add(strCurrentFilterText.Substring(0, strCurrentFilterText.IndexOf('+')));
                    strCurrentFilterText = strCurrentFilterText.Remove(0, strCurrentFilterText.IndexOf('+') + 1);

                }

                // A trailing '+' adds no empty final term, but an empty term between two '+' signs
                // stays and matches every part, because StartsWith("") is true.
                if (strCurrentFilterText != "")
                    filterNamesString.Add(strCurrentFilterText);



                if (Manager != null)
                {
                    List<HN_SketchLengthPart> newSketches = new List<HN_SketchLengthPart>();
                    newSketches.Clear();

                    bool nothingToDeleteFromFilteredSketch = !(newSketches.Any());

                    // Filters from the manager's full list, so shortening the filter brings parts
                    // back.
                    foreach (HN_SketchLengthPart lengthpart in Manager.SketchLengthPartList)// Bugfix: iterate over all items even if items have been deleted
                    {
                        string strToCheck = "";
                        // Uses the field chosen by the last sort, so the filter follows the sorted
                        // column.
                        switch (sortBy)
                        {
                            case "Id":
                                strToCheck = lengthpart.Id;
                                break;
                            case "Job Name":
                                strToCheck = lengthpart.Job_Name;
                                break;
                            case "Length":
                                strToCheck = lengthpart.Length;
                                break;
                            case "Angle":
                                strToCheck = lengthpart.Angle;
                                break;
                            case "WorkCount":
                                strToCheck = lengthpart.Works;
                                break;
                            default:
                                strToCheck = lengthpart.Id;
                                break;
                        }
                        // An empty filter box lists every part.
                        if (noOptionSelected && textbox.Text == "")
                        {
                            newSketches.Add(lengthpart);
                        }
                        else
                        {
                            // A part is kept when its field starts with any term, compared
                            // case-sensitively under the current culture.
                            foreach (var fname in filterNamesString)
                            {
                                if (strToCheck.StartsWith(fname))
                                {
                                    newSketches.Add(lengthpart);
                                    break;
                                }
                            }

                            // Suggestions come only from the last term. A field that starts with
                            // it but is not equal to it is offered, so with "1+2" an Id "25" is
                            // suggested and "2" is not. The term list always has an entry when the
                            // text is not empty, so this index is valid.
                            if (filterNamesString[filterNamesString.Count - 1] != strToCheck && strToCheck.StartsWith(filterNamesString[filterNamesString.Count - 1]))
                            {
                                FillSketchListBox(lengthpart, sortBy);
                            }
                        }
                    }
                    SketchListView.ItemsSource = newSketches;

                }
            }
            // The suggestion list is shown only while it has entries.
            if (!SketchListBox.Items.IsEmpty)
            {
                SketchListBox.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                SketchListBox.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            // Clicks whose source is not a column header, or a header with no column, are ignored.
            if (headerClicked == null || headerClicked.Column == null)
            {
                return;
            }
            // The headers are translated in TranslateControls, so the clicked column is mapped
            // back to its untranslated key.
            switch (GetColumnKey(headerClicked.Column))
            {
                case "Id":
                    {
                        SortById();
                        break;
                    }
                case "Job Name":
                    {
                        SortByJob_Name();
                        break;
                    }
                case "Length":
                    {
                        SortByLength();
                        break;
                    }
                case "Angle":
                    {
                        SortByAngle();
                        break;
                    }
                // The key here is spelled with a space, while SortByWorkCount stores "WorkCount",
                // the spelling used by the filter and suggestions.
                case "Work Count":
                    {
                        SortByWorkCount();
                        break;
                    }
                // Any other header sorts by Id.
                default:
                    {
                        SortById();
                        break;
                    }
            }
        }
        private string GetColumnKey(GridViewColumn column)
        {
            // Matches by column object rather than header text, so translation has no effect; any
            // other column falls back to its header text, which the click handler sorts by Id.
            if (column == m_Id) return "Id";
            if (column == m_JobName) return "Job Name";
            if (column == m_Length) return "Length";
            if (column == m_Angle) return "Angle";
            if (column == m_Works) return "Work Count";
            return column.Header as string;
        }
        /// <summary>
        /// Cuts the text at the first "mm" and parses the rest with the current culture's number
        /// format, so "12.5mm" gives 12.5 where the decimal separator is a dot.
        /// </summary>
        private double GetTextWithoutM(string s)
        {
            string s_test = s;
            s_test = s_test.Remove(s_test.IndexOf("mm"));
            double counteMm = Convert.ToDouble(s_test);
            return counteMm;
        }

        /// <summary>
        /// Filter
        /// </summary>
        public void FillSketchListBox(HN_SketchLengthPart lengthPart, string sortby)
        {
            // Adds the part's value for the field key to the suggestion list unless an equal
            // string is already there. Keys use the "WorkCount" spelling, and any other key adds
            // nothing.
            switch (sortby)
            {
                case "Id":
                    {
                        if (!SketchListBox.Items.Contains(lengthPart.Id))
                            SketchListBox.Items.Add(lengthPart.Id);
                        break;
                    }
                case "Job Name":
                    {
                        if (!SketchListBox.Items.Contains(lengthPart.Job_Name))
                            SketchListBox.Items.Add(lengthPart.Job_Name);
                        break;
                    }
                case "Length":
                    {
                        if (!SketchListBox.Items.Contains(lengthPart.Length))
                            SketchListBox.Items.Add(lengthPart.Length);
                        break;
                    }
                case "Angle":
                    {
                        if (!SketchListBox.Items.Contains(lengthPart.Angle))
                            SketchListBox.Items.Add(lengthPart.Angle);
                        break;
                    }
                case "WorkCount":
                    {
                        if (!SketchListBox.Items.Contains(lengthPart.Works))
                            SketchListBox.Items.Add(lengthPart.Works);
                        break;
                    }
            }
        }
        private void SketchListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Suggestions are the field strings added by FillSketchListBox; with no selection the
            // filter text is left as it is.
            if ((string)this.SketchListBox.SelectedItem != null)
            {
                // Replaces only the last term with the chosen suggestion: "12+3" with "345" chosen
                // gives "12+345".
                if (txtFilter.Text.Contains("+"))
                {
                    string strsSketchListBox = (string)this.SketchListBox.SelectedItem;
                    int tempstrLastIndexOf = txtFilter.Text.LastIndexOf("+");
                    // Removes everything after the last '+' and keeps the '+' itself.
                    txtFilter.Text = txtFilter.Text.Remove(tempstrLastIndexOf + 1, txtFilter.Text.Count() - (tempstrLastIndexOf + 1));
                    txtFilter.Text = txtFilter.Text + strsSketchListBox;

                }
                else
                {
                    //clean suggest and add selected
                    txtFilter.Text = (string)this.SketchListBox.SelectedItem;
                }
            }
            // Empties the suggestions once one is taken or the selection is cleared.
            SketchListBox.Items.Clear();
        }

        /// <summary>
        /// Translate all string-values on the GUI to the currently selected language.
        /// </summary>
        private void TranslateControls()
        {
            // Passes each control's current text as the fallback, with a fixed index per control.
            // The column headers change here, which is why GetColumnKey identifies columns by
            // object. Indexes 13 to 15 are used by message boxes elsewhere in this class.
            Title = _localisationManager.Translate(0, Title);
            SaveButton.ToolTip = _localisationManager.Translate(1, SaveButton.ToolTip.ToString());
            PrintButton.ToolTip = _localisationManager.Translate(2, PrintButton.ToolTip.ToString());
            ExitButton.ToolTip = _localisationManager.Translate(3, ExitButton.ToolTip.ToString());
            checkBox.Content = _localisationManager.Translate(4, checkBox.Content.ToString());
            m_Id.Header = _localisationManager.Translate(5, m_Id.Header.ToString());
            m_JobName.Header = _localisationManager.Translate(6, m_JobName.Header.ToString());
            m_Length.Header = _localisationManager.Translate(7, m_Length.Header.ToString());
            m_Angle.Header = _localisationManager.Translate(8, m_Angle.Header.ToString());
            m_Works.Header = _localisationManager.Translate(9, m_Works.Header.ToString());
            filterCriteria.Text = _localisationManager.Translate(10, filterCriteria.Text);
            checkBox.ToolTip = _localisationManager.Translate(11, checkBox.ToolTip.ToString());
            filterCriteria.ToolTip = _localisationManager.Translate(12, filterCriteria.ToolTip.ToString());
        }

        /// <summary>
        /// Asks for a file name once, for the first selected part, then saves every selected part
        /// into that folder under that base name with its position number.
        /// </summary>
        private void SaveSelectedItemAuto(object sender, RoutedEventArgs e)
        {
            var selectedItems = SketchListView.SelectedItems;
            // Checks that the list has items, not that any are selected; with nothing selected the
            // loop does nothing and no message appears.
            if (SketchListView.Items.Count > 0)
            {
                int i = 1;
                string fileName_final = "";
                string fileName_PathFinal = "";
                foreach (var item in selectedItems)
                {


                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.FileName = ((Kernel.dotnet.Sketch.HN_SketchLengthPart)(item)).Job_Name + "_DXF";

                    saveFileDialog.DefaultExt = ".dxf";
                    saveFileDialog.Filter = "Sketch DXF|*.dxf";

                    Boolean? result = false;

                    // Only the first part opens a dialog; cancelling it ends the whole save.
                    if (i == 1)
                    {
                        result = saveFileDialog.ShowDialog();
                        if (result != true)
                        {
                            break;
                        }
                        // Rebuilds the folder from every path segment except the last, so
                        // "C:\out\A_DXF.dxf" gives "C:\out\".
                        string[] PathName = saveFileDialog.FileName.Split('\\');
                        string fullPathN = "";
                        int countN = PathName.Length - 1;
                        for (int j = 0; j < countN; j++)
                        {
                            fullPathN = fullPathN + PathName[j] + "\\";
                        }

                        int z = 0;
                        string fileName = "";
                        // WPF's file dialog stores DefaultExt without its leading dot, so this
                        // looks for ".dxf"; a name without it is kept whole.
                        z = saveFileDialog.SafeFileName.LastIndexOf("." + saveFileDialog.DefaultExt);

                        if (z >= 0)
                        {
                            fileName = saveFileDialog.SafeFileName.Substring(0, saveFileDialog.SafeFileName.LastIndexOf("." + saveFileDialog.DefaultExt));
                        }
                        else
                        {
                            fileName = saveFileDialog.SafeFileName;
                        }
                        fileName_final = fileName;
                        fileName_PathFinal = fullPathN;
                    }
                    else
                    {
                        // Later parts reuse the first dialog's folder and base name without
                        // asking.
                        result = true;


                    }

                    if (result == true)
                    {

                        HN_SketchLengthPart selectedItem = (HN_SketchLengthPart)item;

                        if (selectedItem != null)
                        {
                            string FileNameCount;
                            // Every file, the first one included, gets its position number: A_DXF
                            // chosen in C:\out\ gives C:\out\A_DXF(1).dxf, then
                            // C:\out\A_DXF(2).dxf.
                            FileNameCount = fileName_PathFinal + fileName_final + "(" + i + ")" + "." + saveFileDialog.DefaultExt;


                            SafeLazyLoadingDrawing(selectedItem);
                            if ((bool)selectedItem.drawingLoaded)
                            {
                                Manager.SaveSketch(selectedItem, FileNameCount);
                            }

                        }
                    }
                    // The number advances for every selected part, so a part whose drawing fails
                    // leaves a gap in the numbering.
                    i = i + 1;
                }

            }
            else
            {
                MessageBoxResult result = MessageBox.Show(_localisationManager.Translate(15, "_There is no Items"), "", MessageBoxButton.OK);

            }

        }
    }
}
