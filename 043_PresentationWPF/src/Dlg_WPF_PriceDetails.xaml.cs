/*
 * Shows a job's cost details as an editable grid, one layout per Excel header in the left list,
 * and lets the user restyle, reshape and export it. Selecting a header in the list runs
 * ApplyView_Click, which builds m_doc from the job, cost list and header. GenerateColumns then
 * fills dataGrid from m_doc.Cells: row 0 holds the column headers, element 0 of each row holds the
 * row header, and grid column k maps to element k+1. The ribbon buttons pass through selectedCells
 * and button_Click to change the document's cells and set Changed. saveCurrentsChanges and
 * RibbonWindow_Closing copy the view settings and cell styles back into the header, and the
 * constructor and the closing handler read and write the window and splitter sizes in the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Kernel.dotnet;
using DevComponents.WpfRibbon;
using DevComponents.WpfEditors;
using DevComponents.WPF.Controls;
using Presentation.WPF.UserControls;
using Microsoft.Win32;

namespace Presentation.WPF
{
    /// <summary>
    /// Logique d'interaction pour Dlg_WPF_PriceDetails.xaml
    /// </summary>


    public partial class Dlg_WPF_PriceDetails : RibbonWindow, INotifyPropertyChanged
    {
        #region Members
        /// <summary>
        /// Registry location for the layout values: two splitter widths with their unit types, plus
        /// the window height and width. The constructor reads them and RibbonWindow_Closing writes
        /// them.
        /// </summary>
        private const string REGISTRY_KEY = "HKEY_CURRENT_USER\\Software\\Evnoro\\Velranex\\Settings\\Dlg_WPF_PriceDetails";

        /// <summary>
        /// Document currently shown in the grid; null until a header is selected. It is released
        /// and set back to null whenever it is replaced, when its header is removed, and on close.
        /// In column layout the last element of each row is the sum; in row layout the last row is
        /// the sum.
        /// </summary>
        HN_ExcelDocumentPtr                 m_doc = null;

        /// <summary>
        /// Started by GenerateColumns; the body of the thread only marshals its work back to the UI
        /// thread.
        /// </summary>
        private Thread                      workerThread = null;
        /// <summary>
        /// Reset to false by each GenerateColumns call and checked once at the start of
        /// GenerateColumnsWorker.
        /// </summary>
        private bool                        stopProcess;

        #endregion

        #region Parameters
        public HN_JobPtr                                Job { get; set; }
        public HN_ExcelHeaderListPtr                    ExcelHeaderList { get; set; }
        public HN_CostListPtr                           CostList { get; set; }
        public HN_ExcelHeaderPtr                        ExcelHeader { get; set; }
        public System.Windows.Media.Color               BrandColor { get; set; }

        /// <summary>
        /// Builds a new wrapper tree on every read, so each dialog opened from EditButton_Click or
        /// addHeaderButton_Click gets its own check states, separate from earlier ones.
        /// </summary>
        private CostListCS          CostListCS
        {
            get
            {
                CostListCS ls = new CostListCS();
                CostList.CostList.ForEach(c => ls.Add(new CostNodeCS(c)));
                return ls;
            }
        }

        /// <summary>
        /// Font sizes offered by the size combo box; filled once by initPoliceList.
        /// </summary>
        public ObservableCollection<int> PoliceSizeList
        {
            get
            {
                return policeSizeList;
            }
            set
            {
                policeSizeList = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("PoliceSizeList"));
            }
        }
        private ObservableCollection<int> policeSizeList = new ObservableCollection<int>();

        /// <summary>
        /// Whether the left header list is shown; toggled by hideButton_Click.
        /// </summary>
        public bool IsListViewVisible
        {
            get
            {
                return isListViewVisible;
            }
            set
            {
                isListViewVisible = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("IsListViewVisible"));
            }
        }
        private bool isListViewVisible;

        /// <summary>
        /// True while the grid is being rebuilt. GenerateColumnsWorker pumps messages between steps
        /// only while it is set.
        /// </summary>
        public bool LoadingData
        {
            get
            {
                return loadingData;
            }
            set
            {
                loadingData = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("LoadingData"));
            }
        }
        private bool loadingData;

        /// <summary>
        /// True while the header edit dialog is open. In that state ApplyView_Click keeps the
        /// current ShowSum, FitToWidth and ByColumn instead of loading them from the header, and
        /// saveCurrentsChanges does not prompt.
        /// </summary>
        public bool Edit
        {
            get
            {
                return edit;
            }
            set
            {
                edit = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Edit"));
            }
        }
        private bool edit;

        /// <summary>
        /// Set by every style, layout or entry change. While it is set, switching views or closing
        /// the window prompts to save; saveCurrentsChanges clears it.
        /// </summary>
        public bool Changed
        {
            get
            {
                return changed;
            }
            set
            {
                changed = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Changed"));
            }
        }
        private bool changed;

        /// <summary>
        /// Raises no change notification. It is set to true once styles have been written into a
        /// header or a header has been removed, and it also makes RibbonWindow_Closing prompt.
        /// </summary>
        public bool ToSave
        {
            get
            {
                return toSave;
            }
            set
            {
                toSave = value;
            }
        }
        private bool toSave;

        /// <summary>
        /// Mirrors the size of the first selected cell; see selectedCellsChanged.
        /// </summary>
        public int SelectedPoliceSize
        {
            get { return selectedPoliceSize; }
            set
            {
                selectedPoliceSize = value;
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedPoliceSize"));
            }
        }
        int selectedPoliceSize;

        public bool Bold
        {
            get { return bold; }
            set
            {
                bold = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Bold"));
            }
        }
        bool bold;

        public bool Italic
        {
            get { return italic; }
            set
            {
                italic = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Italic"));
            }
        }
        bool italic;

        /// <summary>
        /// Mirrors the first selected cell's alignment, or the alignment last applied from the
        /// ribbon.
        /// </summary>
        public HN_ContentAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Alignment"));
            }
        }
        HN_ContentAlignment alignment;

        /// <summary>
        /// Decides which colour the colour selector applies: false applies the font colour, true
        /// the fill colour. It has no notification because only code reads it.
        /// </summary>
        public bool Fill
        {
            get { return fill; }
            set
            {
                fill = value;
            }
        }
        bool fill;

        /// <summary>
        /// Font colour swatch, updated from the selected cell or from the colour picker.
        /// </summary>
        public Brush CurrentColor
        {
            get { return currentColor; }
            set
            {
                currentColor = value;
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CurrentColor"));
            }
        }
        Brush currentColor;

        /// <summary>
        /// Fill colour swatch, updated the same way as CurrentColor.
        /// </summary>
        public Brush CurrentFillColor
        {
            get { return currentFillColor; }
            set
            {
                currentFillColor = value;
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("CurrentFillColor"));
            }
        }
        Brush currentFillColor;

        /// <summary>
        /// Whether the sum column (column layout) or the sum row (row layout) is shown.
        /// </summary>
        public bool ShowSum
        {
            get { return showSum; }
            set
            {
                showSum = value;
                if(PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ShowSum"));
            }
        }
        bool showSum;

        /// <summary>
        /// True sizes the columns to their content (Auto); false gives every column a fixed width
        /// of 80. See gridDataFitWidth.
        /// </summary>
        public bool FitToWidth
        {
            get { return fitToWidth; }
            set
            {
                fitToWidth = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FitToWidth"));
            }
        }
        bool fitToWidth;

        /// <summary>
        /// True means the document is in the orientation the builder produced. Going to row layout
        /// calls m_doc.Permute, and the row and column delete buttons, sum handling and selection
        /// mapping all branch on this flag.
        /// </summary>
        public bool ByColumn
        {
            get
            {
                return byColumn;
            }
            set
            {
                byColumn = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ByColumn"));
            }
        }
        private bool byColumn = true;

        /// <summary>
        /// Tooltip text for the row delete buttons, exposed as a property so the bound templates
        /// pick up the translation.
        /// </summary>
        public string RowButtonToolTip
        {
            get { return rowButtonToolTip; }
            set
            {
                rowButtonToolTip = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("RowButtonToolTip"));
            }
        }
        string rowButtonToolTip;

        public string ColumnButtonToolTip
        {
            get { return columnButtonToolTip; }
            set
            {
                columnButtonToolTip = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ColumnButtonToolTip"));
            }
        }
        string columnButtonToolTip;
        #endregion

        #region Events
        /// <summary>
        /// Raised by every notifying setter and, with "ExcelHeaderList", to refresh the header list
        /// after it changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Ctors

        /// <summary>
        /// Fields are set directly before InitializeComponent so the first bindings see the
        /// defaults. initPoliceList runs first so the default size 11 is already in the list.
        /// TranslateControls needs the named controls, so it must follow InitializeComponent.
        /// </summary>
        public Dlg_WPF_PriceDetails(HN_CostListPtr pCostList, HN_ExcelHeaderListPtr pExcelHeadersList, HN_JobPtr job)
        {
            selectedPoliceSize = 11;
            bold = false;

            edit = false;

            Fill = false;

            changed = false;
            ToSave = false;

            isListViewVisible = true;
            loadingData = false;

            alignment = HN_ContentAlignment.CENTER_LEFT;

            currentColor = new SolidColorBrush(Colors.Black);
            currentFillColor = new SolidColorBrush(Colors.White);
            initPoliceList();
            InitializeComponent();
            TranslateControls();

            m_doc = null;

            dataGrid.Visibility = Visibility.Hidden;
            dataGrid.AutoGenerateColumns = false;
            this.DataContext = this;

            ExcelHeader = null;

            Job = job;
            CostList = pCostList;
            ExcelHeaderList = pExcelHeadersList;

            System.Drawing.Color brand = HN_Utils.GetBrandColor();
            BrandColor = Color.FromRgb(brand.R, brand.G, brand.B);

            this.DataContext = this;

            // Registry.GetValue returns null when the key does not exist and the -1 default when
            // the key exists but the value does not. Both cases leave the XAML sizes in place.
            object CostListViewSplitterDistanceCol0 = Registry.GetValue(REGISTRY_KEY, "GeneralSplitterDistance0", -1);
            object CostListViewSplitterDistanceCol1 = Registry.GetValue(REGISTRY_KEY, "GeneralSplitterDistance1", -1);

            object CostListViewWindowSizeHeight = Registry.GetValue(REGISTRY_KEY, "WindowSizeHeight", -1);
            object CostListViewWindowSizeWidth = Registry.GetValue(REGISTRY_KEY, "WindowSizeWidth", -1);


            // Both splitter values must exist before either is applied.
            if ((CostListViewSplitterDistanceCol0 != null) && (CostListViewSplitterDistanceCol1 != null))
            {
                double doubleValue;

                // Values come back as strings (see RibbonWindow_Closing), so they are parsed; -1
                // means nothing was stored.
                if (double.TryParse(CostListViewSplitterDistanceCol0.ToString(), out doubleValue) && doubleValue != -1)
                {
                    // The unit type is stored as the enum name, for example "Star" or "Pixel", and
                    // Enum.Parse turns it back. A stored 250 with "Star" gives GridLength(250,
                    // Star); a missing type falls back to Pixel.
                    object CostListViewSplitterDistanceCol0UnitType = Registry.GetValue(REGISTRY_KEY, "GeneralSplitterDistance0Type", GridUnitType.Pixel);
                    grid.ColumnDefinitions[0].Width = new GridLength(doubleValue, (GridUnitType)Enum.Parse(typeof(GridUnitType), CostListViewSplitterDistanceCol0UnitType.ToString()));
                }
                if (double.TryParse(CostListViewSplitterDistanceCol1.ToString(), out doubleValue) && doubleValue != -1)
                {
                    object CostListViewSplitterDistanceCol1UnitType = Registry.GetValue(REGISTRY_KEY, "GeneralSplitterDistance1Type", GridUnitType.Pixel);
                    grid.ColumnDefinitions[1].Width = new GridLength(doubleValue, (GridUnitType)Enum.Parse(typeof(GridUnitType), CostListViewSplitterDistanceCol1UnitType.ToString()));
                }
            }
            if ((CostListViewWindowSizeHeight != null) && (CostListViewWindowSizeWidth != null))
            {
                double doubleValue;

                // Width and height are each applied on their own, so a value that fails to parse
                // leaves only that dimension at its XAML size.
                if (double.TryParse(CostListViewWindowSizeWidth.ToString(), out doubleValue) && doubleValue != -1)
                {
                    Width = doubleValue;
                }
                if (double.TryParse(CostListViewWindowSizeHeight.ToString(), out doubleValue) && doubleValue != -1)
                {
                    Height = doubleValue;
                }
            }

            Icon = HN_Utils.GetBrandIconAsImageSource();
        }

        /// <summary>
        /// Each Translate call takes a numeric id and fallback text. Several ids are reused for
        /// both a header and a tooltip, so one translation serves both.
        /// </summary>
        private void TranslateControls()
        {
            HN_Localization localization = new HN_Localization("PRICE_DETA");

            this.Title = localization.Translate(0, "__Price Details");

            homeRibbonTab.Header = localization.Translate(1, "__Home");
            fontRibbonTab.Header = localization.Translate(2, "__Font");
            policeSizeComBox.ToolTip = localization.Translate(3, "__Font Size");
            decreaseButton.ToolTip = localization.Translate(4, "__Decrease Font Size");
            increaseButton.ToolTip = localization.Translate(5, "__Increase Font Size");
            boldButton.ToolTip = localization.Translate(6, "__Bold");
            italicButton.ToolTip = localization.Translate(7, "__Italic");
            fillColorButton.ToolTip = localization.Translate(8, "__Fill Color");
            colorButton.ToolTip = localization.Translate(9, "__Font Color");

            leftAlignmentButton.ToolTip = localization.Translate(10, "__Align Left");
            rightAlignmentButton.ToolTip = localization.Translate(11, "__Align Right");
            centerAlignmentButton.ToolTip = localization.Translate(12, "__Center");
            justifyAlignmentButton.ToolTip = localization.Translate(13, "__Justify");
            alignmentRibbonTab.Header = localization.Translate(14, "__Alignment");

            numbersRibbonTab.Header = localization.Translate(15, "__Decimal Numbers");
            addDecimalButton.ToolTip = localization.Translate(16, "__Add decimal");
            addDecimalButton.Header = localization.Translate(16, "__Add decimal");
            removeDecimalButton.ToolTip = localization.Translate(17, "__Remove decimal");
            removeDecimalButton.Header = localization.Translate(17, "__Remove decimal");

            formatRibbonTab.Header = localization.Translate(18, "__Format");
            columns.Header = localization.Translate(19, "__Align by column");
            columns.ToolTip = localization.Translate(19, "__Align by column");
            lines.Header = localization.Translate(20, "__Align by row");
            lines.ToolTip = localization.Translate(20, "__Align by row");

            calculationRibbonTab.Header = localization.Translate(21, "__Calculation");
            sigmaButton.Header = localization.Translate(22, "__Display Sum Column");
            sigmaButton.ToolTip = localization.Translate(22, "__Display Total Job");
            btnExportToExcel.Header = localization.Translate(23, "__Export to Excel");
            btnExportToExcel.ToolTip = localization.Translate(23, "__Export to Excel");

            addHeaderButton.ToolTip = localization.Translate(24, "__Add Item");
            // The delete tooltips go through notifying properties rather than controls, because
            // the delete buttons are reached through bindings.
            ColumnButtonToolTip = localization.Translate(25, "__Delete Column");
            RowButtonToolTip = localization.Translate(26, "__Delete Row");
            hideButton.ToolTip = localization.Translate(27, "__Hide left side");
            fitButton.ToolTip = localization.Translate(30, "__Compresse the grid");
        }

        /// <summary>
        /// Appends 17 sizes from 8 to 72, in ascending order, to the existing collection. Calling
        /// it twice would duplicate them.
        /// </summary>
        public void initPoliceList()
        {
            PoliceSizeList.Add(8);
            PoliceSizeList.Add(9);
            PoliceSizeList.Add(10);
            PoliceSizeList.Add(11);
            PoliceSizeList.Add(12);
            PoliceSizeList.Add(13);
            PoliceSizeList.Add(14);
            PoliceSizeList.Add(16);
            PoliceSizeList.Add(18);
            PoliceSizeList.Add(20);
            PoliceSizeList.Add(22);
            PoliceSizeList.Add(24);
            PoliceSizeList.Add(26);
            PoliceSizeList.Add(28);
            PoliceSizeList.Add(36);
            PoliceSizeList.Add(48);
            PoliceSizeList.Add(72);
        }
        #endregion

        /// <summary>
        /// Loads the ribbon state (size, bold, italic, alignment, colours) from the first selected
        /// cell only. DisplayIndex + 1 skips the row header element, so grid column 0 reads element
        /// 1. The cell colours are strings that ColorConverter parses, such as "#FF000000".
        /// </summary>
        private void selectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (dataGrid.SelectedCells.Count == 0)
                return;

            DataGridCellInfo cell = dataGrid.SelectedCells[0];
            ObservableVectorCellCS informationVector = cell.Item as ObservableVectorCellCS;
            HN_ExcelCellPtr informationCell = informationVector[cell.Column.DisplayIndex + 1];

            SelectedPoliceSize = informationCell.Size;
            Bold = informationCell.Bold;
            Italic = informationCell.Italic;

            Alignment = informationCell.Alignment;

            CurrentColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(informationCell.Color));
            CurrentFillColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(informationCell.FillColor));
        }
        /// <summary>
        /// Toggles ShowSum instead of reading the button's check state, so the property and the
        /// button stay in step only if they start in step.
        /// </summary>
        private void sigmaButton_Checked(object sender, RoutedEventArgs e)
       {
            ShowSum = !ShowSum;
            ShowSumCells();
            Changed = true;
        }

       /// <summary>
       /// In column layout, hides or shows the last grid column. In row layout, appends the
       /// document's last row (the sum) to the grid items or removes the last item. It then sets
       /// the Visible flag on the sum cells: the last element of every row in column layout, or
       /// every element of the last row in row layout.
       /// </summary>
       private void ShowSumCells()
        {
              if(dataGrid.Columns.Count > 0)
              {
                    if(byColumn)
                        dataGrid.Columns[dataGrid.Columns.Count - 1].Visibility = ShowSum ? Visibility.Visible : System.Windows.Visibility.Hidden;
                    else
                    {
                        // Rows 1 to Count-2 are already in the grid, so appending Cells[Count-1]
                        // puts the sum row last.
                        int myInt = m_doc.Cells.Count;
                        if (ShowSum)
                            dataGrid.Items.Add(m_doc.Cells[myInt-1]);
                        else
                            dataGrid.Items.RemoveAt(dataGrid.Items.Count - 1);
                    }
                 
              if (byColumn)
              {
                    // Covers row 0 as well, so the sum header cell follows the same flag.
                    for (int i = 0; i < m_doc.Cells.Count; i++)
                    {
                        m_doc.Cells[i][m_doc.Cells[i].Count - 1].Visible = ShowSum;
                    }
                }
              else
              {
                    for (int i = 0; i < m_doc.Cells[m_doc.Cells.Count - 1].Count; i++)
                    {
                       m_doc.Cells[m_doc.Cells.Count-1][i].Visible = ShowSum;
                   }
            }
       }
       }

        /// <summary>
        /// Sets LoadingData and pumps messages before starting the thread so the busy state can
        /// render. Because the worker immediately uses Dispatcher.Invoke, the grid is still built
        /// on the UI thread.
        /// </summary>
        private void GenerateColumns()
        {
            LoadingData = true;

            System.Windows.Forms.Application.DoEvents();

            stopProcess = false;

            workerThread = new Thread(GenerateColumnsWorker);
            workerThread.Start();

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Rebuilds the grid from scratch inside one Dispatcher.Invoke call. Invoke blocks this
        /// thread until the UI work is done, so LoadingData is only cleared after the grid is
        /// filled.
        /// </summary>
        private void GenerateColumnsWorker()
        {
            if (!stopProcess)
            {
                Dispatcher.Invoke(
                 new Action(delegate
                 {
                     // Both are cleared because the column set and the row objects come from
                     // m_doc, which may have been permuted or rebuilt since the last fill.
                     dataGrid.Columns.Clear();
                     dataGrid.Items.Clear();

                     if (m_doc.Cells.Count > 0)
                     {
                         ObservableVectorCellCS firstRow = m_doc.Cells[0];

                         // Starts at 1 because element 0 is the row header. A first row of 5
                         // elements gives 4 grid columns bound to [1] through [4].
                         for (int i = 1; i < firstRow.Count; i++)
                         {
                             Binding testBinding = new Binding();
                             // The indexer path binds each UC_CellText's CellItem to element i of
                             // the row object, which is an ObservableVectorCellCS.
                             testBinding.Path = new PropertyPath(string.Format("[{0}]", i));

                             FrameworkElementFactory spTestFactory = new FrameworkElementFactory(typeof(UserControls.UC_CellText));
                             spTestFactory.SetBinding(UserControls.UC_CellText.CellItemProperty, testBinding);

                             DataTemplate cellTemplate = new DataTemplate { VisualTree = spTestFactory };
                             // Sealing fixes the template before the column shares it across all
                             // rows.
                             cellTemplate.Seal();

                             DataGridTemplateColumn templateColumn = new DataGridTemplateColumn();
                             templateColumn.CellTemplate = cellTemplate;

                             // Column headers come from row 0, element i.
                             templateColumn.Header = m_doc.Cells[0][i].Value;

                             // In column layout the last element is the sum, so its column starts
                             // hidden unless ShowSum is set.
                             if(byColumn && i == firstRow.Count - 1 && !ShowSum)
                             {
                                 templateColumn.Visibility = System.Windows.Visibility.Hidden;
                             }
                             dataGrid.Columns.Add(templateColumn);

                             // Pumps messages after each column so a large document does not
                             // freeze the window.
                             if (LoadingData)
                                 System.Windows.Forms.Application.DoEvents();
                         }

                         System.Windows.Forms.Application.DoEvents();

                         // Starts at 1 because row 0 supplies the column headers. Every other row,
                         // including the sum row, is added.
                         for (int i = 1; i < m_doc.Cells.Count; i++)
                         {
                             dataGrid.Items.Add(m_doc.Cells[i]);

                             if (LoadingData)
                                 System.Windows.Forms.Application.DoEvents();
                         }

                         // In row layout the last added row is the sum row; it is dropped when
                         // sums are hidden.
                         if (!byColumn && !ShowSum)
                         {
                             dataGrid.Items.RemoveAt(dataGrid.Items.Count - 1);
                         }
                         if (LoadingData)
                             System.Windows.Forms.Application.DoEvents();

                         // Applies the current width mode to the new columns; the columns take the
                         // default width otherwise.
                         gridDataFitWidth();

                         dataGrid.Visibility = Visibility.Visible;
                     }
                 }
         )
         );
            }
            else
            {
                workerThread.Abort();
            }

            LoadingData = false;
        }

        /// <summary>
        /// Grid row i shows document row i + 1, because row 0 is the header row. Its header is
        /// element 0 of that row, so grid row 0 is labelled with Cells[1][0].
        /// </summary>
        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            int i = e.Row.GetIndex();

            if (i < m_doc.Cells.Count)
            {
                if (byColumn)
                {
                    e.Row.Header = m_doc.Cells[i + 1][0].Value;
                }
                else
                {
                    if (ShowSum)
                        e.Row.Header = m_doc.Cells[i + 1][0].Value;
                    else
                        e.Row.Header = m_doc.Cells[i + 1][0].Value;
                }
            }
        }

        /// <summary>
        /// Switches to row layout: transposes the document and rebuilds the grid.
        /// </summary>
        private void lines_Click(object sender, RoutedEventArgs e)
        {
            if ((m_doc != null))
            {
                ByColumn = false;
                m_doc.Permute();
                GenerateColumns();
                Changed = true;
            }
        }

        /// <summary>
        /// Switches back to column layout with the same Permute call, then rebuilds.
        /// </summary>
        private void columns_Click(object sender, RoutedEventArgs e)
        {
            if ((m_doc != null))
            {
                ByColumn = true;
                m_doc.Permute();

                GenerateColumns();
                Changed = true;
            }
        }

        /// <summary>
        /// In row layout the header entries are the columns, so the column header's delete button
        /// appears on hover. The enumerator moves to the first Button child of the header grid.
        /// </summary>
        private void GridColumn_MouseEnter(object sender, MouseEventArgs e)
        {
            if ((bool)(lines.IsChecked))
            {
                System.Collections.IEnumerator enumerator = ((Grid)sender).Children.GetEnumerator();
                if (enumerator.MoveNext())
                    while (!enumerator.Current.GetType().Equals(typeof(Button)))
                        enumerator.MoveNext();

                if (enumerator.Current != null)
                    if (enumerator.Current.GetType().Equals(typeof(Button)))
                    {
                        Button button = (Button)enumerator.Current;
                        button.Visibility = Visibility.Visible;
                    }
            }
        }

        /// <summary>
        /// Hides the column delete button again; same search as GridColumn_MouseEnter.
        /// </summary>
        private void GridColumn_MouseLeave(object sender, MouseEventArgs e)
        {
            if ((bool)(lines.IsChecked))
            {
                System.Collections.IEnumerator enumerator = ((Grid)sender).Children.GetEnumerator();
                if (enumerator.MoveNext())
                    while (!enumerator.Current.GetType().Equals(typeof(Button)))
                        enumerator.MoveNext();

                if (enumerator.Current != null)
                    if (enumerator.Current.GetType().Equals(typeof(Button)))
                    {
                        Button button = (Button)enumerator.Current;
                        button.Visibility = Visibility.Hidden;
                    }
            }
        }

        /// <summary>
        /// In column layout the header entries are the rows, so the row header's delete button
        /// appears on hover instead.
        /// </summary>
        private void GridRow_MouseEnter(object sender, MouseEventArgs e)
        {
            if (byColumn)
            {
                System.Collections.IEnumerator enumerator = ((Grid)sender).Children.GetEnumerator();
                if (enumerator.MoveNext())
                    while (!enumerator.Current.GetType().Equals(typeof(Button)))
                        enumerator.MoveNext();

                if (enumerator.Current != null)
                    if (enumerator.Current.GetType().Equals(typeof(Button)))
                    {
                        Button button = (Button)enumerator.Current;
                        button.Visibility = Visibility.Visible;
                    }
            }
        }

        private void GridRow_MouseLeave(object sender, MouseEventArgs e)
        {
            if (byColumn)
            {
                System.Collections.IEnumerator enumerator = ((Grid)sender).Children.GetEnumerator();
                if (enumerator.MoveNext())
                    while (!enumerator.Current.GetType().Equals(typeof(Button)))
                        enumerator.MoveNext();

                if (enumerator.Current != null)
                    if (enumerator.Current.GetType().Equals(typeof(Button)))
                    {
                        Button button = (Button)enumerator.Current;
                        button.Visibility = Visibility.Hidden;
                    }
            }
        }

        /// <summary>
        /// Flips the toolbar state, then applies bold to the selection through button_Click, which
        /// decides the new cell value from the cells themselves.
        /// </summary>
        private void boldButton_Click(object sender, RoutedEventArgs e)
        {
            Bold = !Bold;
            button_Click(BUTTON_TYPE.BOLD, new Parameters());
        }

        private void italicButton_Click(object sender, RoutedEventArgs e)
        {
            Italic = !Italic;
            button_Click(BUTTON_TYPE.ITALIC, new Parameters());
        }

        /// <summary>
        /// The picker opens only when a header is loaded, but Fill is set either way so the next
        /// pick applies the font colour.
        /// </summary>
        private void colorButton_Click(object sender, RoutedEventArgs e)
        {
            if (ExcelHeader != null)
            {
                colorSelector.Visibility = Visibility.Visible;
            }
            Fill = false;
        }

        /// <summary>
        /// Sets Fill so the next pick from colorSelector applies the fill colour.
        /// </summary>
        private void fillColorButton_Click(object sender, RoutedEventArgs e)
        {
            if (ExcelHeader != null)
            {
                colorSelector.Visibility = Visibility.Visible;
            }
            Fill = true;
           
        }

        /// <summary>
        /// Changing SelectedIndex raises the combo's selection change, which runs sizeChanged and
        /// applies the new size.
        /// </summary>
        private void increaseButton_Click(object sender, RoutedEventArgs e)
        {
            if (policeSizeComBox.SelectedIndex < policeSizeComBox.Items.Count)
                policeSizeComBox.SelectedIndex++;
        }

        private void decreaseButton_Click(object sender, RoutedEventArgs e)
        {
            if (policeSizeComBox.SelectedIndex > 0)
                policeSizeComBox.SelectedIndex--;
        }

        /// <summary>
        /// SelectedValue is an int because the combo lists PoliceSizeList; the value is unboxed and
        /// applied to the selection.
        /// </summary>
        private void sizeChanged(object sender, SelectionChangedEventArgs e)
        {
            Parameters param = new Parameters();
            param._size = (int)policeSizeComBox.SelectedValue;
            button_Click(BUTTON_TYPE.SIZE, param);
        }

        /// <summary>
        /// Operations dispatched by button_Click; only SIZE, COLOR, FILLCOLOR and ALIGNEMNT read a
        /// Parameters field.
        /// </summary>
        enum BUTTON_TYPE
        {
            SIZE,
            COLOR,
            FILLCOLOR,
            BOLD,
            ITALIC,
            ALIGNEMNT,
            ADD_DECIMAL,
            RMV_DECIMAL
        }

        /// <summary>
        /// Carries the one value an operation needs; the other fields stay at their defaults.
        /// </summary>
        struct Parameters
        {
            public int _size;
            public string _color;
            public string _fillColor;
            public HN_ContentAlignment _alignement;
        }

        /// <summary>
        /// Updates the ribbon's alignment state, then applies the same alignment to every selected
        /// cell.
        /// </summary>
        private void ManagementAlignment(object sender, RoutedEventArgs e, HN_ContentAlignment alignment)
        {
            Alignment = alignment;
            Parameters param = new Parameters();
            param._alignement = alignment;
            button_Click(BUTTON_TYPE.ALIGNEMNT, param);
        }

        private void colorSelector_MouseLeave(object sender, MouseEventArgs e)
        {
            colorSelector.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hides the picker, then applies the chosen colour. Color.ToString gives the "#AARRGGBB"
        /// form, which is parsed for the swatch and stored as is on the cells.
        /// </summary>
        private void colorSelector_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            colorSelector.Visibility = Visibility.Hidden;
            Color? colorSelected = colorSelector.SelectedColor;
            if (colorSelected != null)
            {
                Parameters param = new Parameters();
                if (!Fill)
                {
                    CurrentColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(colorSelected.ToString()));
                    param._color = colorSelected.ToString();
                    button_Click(BUTTON_TYPE.COLOR, param);
                }
                else
                {
                    CurrentFillColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString(colorSelected.ToString()));
                    param._fillColor = colorSelected.ToString();
                    button_Click(BUTTON_TYPE.FILLCOLOR, param);
                }
            }
        }

        /// <summary>
        /// Needs both a header and a built document; button_Click itself checks only that the
        /// selection is not empty.
        /// </summary>
        private void addDecimalButton_Click(object sender, RoutedEventArgs e)
        {
            if ((ExcelHeader != null) && (m_doc != null))
            {
                button_Click(BUTTON_TYPE.ADD_DECIMAL, new Parameters());
            }
        }

        private void removeDecimalButton_Click(object sender, RoutedEventArgs e)
        {
            if ((ExcelHeader != null) && (m_doc != null))
            {
                button_Click(BUTTON_TYPE.RMV_DECIMAL, new Parameters());
            }
        }

        /// <summary>
        /// Maps the grid selection to document cells. A single selected cell expands to its whole
        /// entry: in column layout, elements 1 to Count-2 of its row (header and sum left out); in
        /// row layout, that column across rows 1 to Count-2. With a row of 6 elements, clicking any
        /// data cell yields elements 1 to 4. If sums are shown and the clicked cell lies in the sum
        /// column or sum row, only that cell is returned.
        /// </summary>
        private List<HN_ExcelCellPtr> selectedCells()
        {
            List<HN_ExcelCellPtr> list = new List<HN_ExcelCellPtr>();
            int count = dataGrid.SelectedCells.Count;

            if (count != 0)
            {
                if (count == 1)
                {
                    DataGridCellInfo cell = dataGrid.SelectedCells[0];
                    ObservableVectorCellCS informationVector = cell.Item as ObservableVectorCellCS;
                    HN_ExcelCellPtr informationCell = informationVector[cell.Column.DisplayIndex + 1];

                    if (ShowSum && ((byColumn && ((cell.Column.DisplayIndex + 1) == informationVector.Count - 1)) || (!byColumn && m_doc.Cells.IndexOf(informationVector) == m_doc.Cells.Count - 1)))
                    {
                        list.Add(informationCell);
                    }
                    else
                    {
                        if (byColumn)
                        {
                            for (int j = 1; j < informationVector.Count - 1; j++)
                                list.Add(informationVector[j]);
                        }
                        else
                        {
                            for (int j = 1; j < m_doc.Cells.Count - 1; j++)
                                list.Add(m_doc.Cells[j][cell.Column.DisplayIndex + 1]);
                        }
                    }
                }
                else
                {
                    // The selection is read as a row-major rectangle. columnCount counts cells
                    // until a DisplayIndex is no greater than the first one, which marks the start
                    // of the next row. With 6 cells, 3 per row, columnCount is 3 and lineCount is
                    // 2.
                    DataGridCellInfo cell = dataGrid.SelectedCells[0];
                    int firstIndex = cell.Column.DisplayIndex;
                    int columnCount = 1;

                    for (; columnCount < dataGrid.SelectedCells.Count; columnCount++)
                    {
                        cell = dataGrid.SelectedCells[columnCount];
                        if (cell.Column.DisplayIndex <= firstIndex)
                            break;
                    }
                    int lineCount = dataGrid.SelectedCells.Count/ columnCount;
                    if (byColumn)
                    {
                        // A selection that ends at the last grid column while sums are shown
                        // targets the sum. With 5 grid columns that is element 5 only; otherwise
                        // elements 0 to 4 of each selected row are added.
                        bool showSum = (ShowSum && firstIndex + columnCount == dataGrid.Columns.Count);
                        int firstLoopIndex = showSum ? dataGrid.Columns.Count : 0;
                        int secondLoopIndex = showSum ? dataGrid.Columns.Count + 1 : dataGrid.Columns.Count;

                        for (int i = 0; i < lineCount; i++)
                        {
                            // The first cell of each selected row, at position i * columnCount,
                            // gives the row object.
                            DataGridCellInfo firstCell = dataGrid.SelectedCells[i * columnCount];
                            ObservableVectorCellCS informationVector = firstCell.Item as ObservableVectorCellCS;
                            for (int j = firstLoopIndex; j < secondLoopIndex; j++)
                            {
                                HN_ExcelCellPtr informationCell = informationVector[j];
                                list.Add(informationCell);
                            }
                        }

                    }
                    else
                    {
                        DataGridCellInfo firstCell = dataGrid.SelectedCells[0];
                        // Finds which document row the selection starts on, to tell whether it is
                        // the sum row.
                        int firstIndexToFind = m_doc.Cells.IndexOf(firstCell.Item as ObservableVectorCellCS);
                        bool showSum = (ShowSum && firstIndexToFind == m_doc.Cells.Count - 1);
                        // The sum row gives the range [Count-1, Count); any other row gives every
                        // data row [1, Count-1). For each selected column i, element i + 1 is
                        // added.
                        int firstLoopIndex = showSum ? m_doc.Cells.Count - 1 : 1;
                        int secondLoopIndex = showSum ? m_doc.Cells.Count : m_doc.Cells.Count - 1;

                        for (int i = firstIndex; i < firstIndex + columnCount; i++)
                        {
                            for (int j = firstLoopIndex; j < secondLoopIndex; j++)
                            {
                                list.Add(m_doc.Cells[j][i + 1]);
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Applies one operation to every cell from selectedCells. For bold and italic, value ends
        /// up true only if every cell already has the style, and each cell is then set to !value.
        /// With 3 cells of which 2 are bold, value is false and all three become bold; with all 3
        /// bold, all three are unbolded.
        /// </summary>
        private void button_Click(BUTTON_TYPE type, Parameters param)
        {
            List<HN_ExcelCellPtr> list = selectedCells();
            if (list.Count == 0)
                return;

            bool value = true;

            if (type == BUTTON_TYPE.BOLD)
                value = list[0].Bold;
            else if (type == BUTTON_TYPE.ITALIC)
                value = list[0].Italic;

            for (int i = 0; i < list.Count; i++)
            {
                if (type == BUTTON_TYPE.BOLD)
                    value = value && list[i].Bold;
                else if (type == BUTTON_TYPE.ITALIC)
                    value = value && list[i].Italic;
            }

            foreach (HN_ExcelCellPtr informationCell in list)
            {
                switch (type)
                {
                    case BUTTON_TYPE.BOLD:
                        informationCell.Bold = !value;
                        break;
                    case BUTTON_TYPE.ITALIC:
                        informationCell.Italic = !value;
                        break;
                    case BUTTON_TYPE.SIZE:
                        informationCell.Size = param._size;
                        break;
                    case BUTTON_TYPE.COLOR:
                        informationCell.Color = param._color;
                        break;
                    case BUTTON_TYPE.FILLCOLOR:
                        informationCell.FillColor = param._fillColor;
                        break;
                    case BUTTON_TYPE.ALIGNEMNT:
                        informationCell.Alignment = param._alignement;
                        break;
                    case BUTTON_TYPE.ADD_DECIMAL:
                        informationCell.AddDecimalPlace();
                        break;
                    case BUTTON_TYPE.RMV_DECIMAL:
                        informationCell.RemoveDecimalPlace();
                        break;
                }
            }

            // Any applied change marks the view as changed, which leads to the save prompt.
            Changed = true;
        }

        /// <summary>
        /// Runs when the header list selection changes. It first offers to save the outgoing view,
        /// because ExcelHeader still points at the old header. It then releases the old document,
        /// builds a DETAILED one for the new header, and rebuilds the grid.
        /// </summary>
        private void ApplyView_Click(object sender, SelectionChangedEventArgs e)
        {
            saveCurrentsChanges();

            LoadingData = true;

            ExcelHeader = listView.SelectedItem as HN_ExcelHeaderPtr;

            // A cleared selection leaves the previous document and grid in place.
            if (ExcelHeader == null)
            {
                LoadingData = false;
                return;
            }

            if (m_doc != null)
            {
                // The grid is emptied before Release, because its rows reference the old
                // document's row objects.
                dataGrid.Columns.Clear();
                dataGrid.Items.Clear();
                m_doc.Release();
                m_doc = null;
            }

            System.Windows.Forms.Application.DoEvents();

            m_doc = HN_H_ExcelDocumentBuilder.BuildExcelDocument(Job, CostList, ExcelHeader, HN_H_ExcelDocumentBuilder.Layout.DETAILED);
            System.Windows.Forms.Application.DoEvents();

            // During an edit the current view settings are kept; otherwise the header's saved
            // settings are loaded.
            if (!Edit)
            {
                ShowSum = ExcelHeader.ShowSum;
                FitToWidth = ExcelHeader.FitToWidth;
                ByColumn = ExcelHeader.ByColumn;
            }

            System.Windows.Forms.Application.DoEvents();

            // The builder's output is used as column layout, so row layout needs one Permute.
            if (ByColumn == false)
            {
                m_doc.Permute();
            }

            GenerateColumns();
        }

        /// <summary>
        /// Walks the tree recursively and checks every node whose Name equals an entry's
        /// Description. It also expands the node's immediate parent so the checked node can be
        /// seen. Used to show the header's current entries before the selection dialog opens.
        /// </summary>
        static void CheckCostIfInEntries(CostNodeCS node, List<HN_ExcelHeaderEntryPtr> entryList)
        {
            HN_ExcelHeaderEntryPtr foundEntry = entryList.Find(e => e.Description == node.Name);
            if (foundEntry != null)
            {
                node.IsChecked = true;
                if (node.Parent != null && !node.Parent.IsExpanded) // expand parent if not
                    node.Parent.IsExpanded = true;
            }

            foreach (CostNodeCS child in node.Children)
                CheckCostIfInEntries(child, entryList);
        }

        /// <summary>
        /// Syncs one node and its subtree with the header. A linear search sets hnItemCount to the
        /// matching index, or to listEntries.Count when there is no match. An unchecked node with a
        /// match is deleted from both the header and the local list. A checked node without a match
        /// is added through AddCostAndSort at depth deepth. Any IsChecked value other than false
        /// counts as checked here, whereas AddCostIfChecked requires true.
        /// </summary>
        static void UpdateExcelEntryList(CostNodeCS costNode, List<HN_ExcelHeaderEntryPtr> listEntries, HN_ExcelHeaderPtr header, int deepth)
        {
            int hnItemCount = 0;
            for(; hnItemCount < listEntries.Count; hnItemCount++)
            {
                if (!costNode.Name.Equals(listEntries[hnItemCount].Description))
                {
                    continue;
                }

                break;
            }

            if (costNode.IsChecked == false && hnItemCount < listEntries.Count)
            {
                header.DeleteEntry(listEntries[hnItemCount]);
                // Removing the item from the local list as well keeps later lookups in the
                // recursion in step with the header.
                listEntries.RemoveAt(hnItemCount);
            }               
            if (costNode.IsChecked != false && hnItemCount >= listEntries.Count)
            {
                listEntries.Add(header.AddCostAndSort(costNode.Cost, deepth));
            }

            // Children are one level deeper; roots start at 0.
            foreach (CostNodeCS child in costNode.Children)
                UpdateExcelEntryList(child, listEntries, header, deepth + 1);
        }

        /// <summary>
        /// Runs from a list item's edit button. The sender is the UC_ExcelExportModel, whose Tag
        /// holds its header. Edit stays true for the whole method so a selection change triggered
        /// here neither prompts nor overwrites the view settings. Every header title, including
        /// this one, is passed as the exclusion list together with hd.
        /// </summary>
        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            Edit = true;
            int oldIndex = listView.SelectedIndex;

            CostListCS ls = CostListCS;
            HN_ExcelHeaderPtr hd = ((sender as UC_ExcelExportModel).Tag) as HN_ExcelHeaderPtr;
            List<HN_ExcelHeaderEntryPtr> listEntries = hd.Entries;

            List<string> excludedTitles = new List<string>();
            foreach (HN_ExcelHeaderPtr header in ExcelHeaderList.ExcelHeaders)
                excludedTitles.Add(header.Title);

            // Checks the header's current entries in the fresh tree before the dialog shows it.
            foreach (CostNodeCS node in ls.Costs)
                CheckCostIfInEntries(node, listEntries);

            Dlg_WPF_CostAndDiscountSelection dlg = new Dlg_WPF_CostAndDiscountSelection(ls, excludedTitles, hd);
            dlg.headerName = hd.Title;
            dlg.ShowDialog();

            if (dlg.DialogResult == true)
            {
                // Applies the dialog's check changes entry by entry, starting at depth 0.
                foreach (CostNodeCS node in ls.Costs)
                    UpdateExcelEntryList(node, listEntries, hd, 0);

                if (dlg.headerName != hd.Title)
                    hd.Title = dlg.headerName;

                // Raising the change for ExcelHeaderList refreshes the list, then the earlier
                // selection is restored.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ExcelHeaderList"));
                listView.SelectedIndex = oldIndex;
            }

            Changed = true;
            Edit = false;
        }

        /// <summary>
        /// Prompts when there are unsaved view changes or a pending save. Yes copies ShowSum,
        /// FitToWidth, ByColumn and the document's cell styles into the current header and sets
        /// ToSave; No clears ToSave. The document is then released, and the splitter and window
        /// sizes are stored for the next opening.
        /// </summary>
        private void RibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            if ((Changed || ToSave))
            {
                HN_Localization localization = new HN_Localization("PRICE_DETA");
                bool save = MessageBox.Show(localization.Translate(46, "__Do you want to save the last changes?"), localization.Translate(41, "__Question"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

                if (save)
                {
                    if (ExcelHeader != null)
                    {
                        ExcelHeader.ShowSum = ShowSum;
                        ExcelHeader.FitToWidth = FitToWidth;
                        ExcelHeader.ByColumn = ByColumn;
                        if (m_doc != null)
                            ExcelHeader.SetEntriesStyles(m_doc.GetExcelStyles(ShowSum));
                        ToSave = true;
                    }
                }
                else {
                    ToSave = false;
                }
            }

            if (m_doc != null)
            {
                m_doc.Release();
                m_doc = null;
            }

            // Registry.SetValue stores doubles and enums through ToString as strings, for example
            // "250" and "Star", which is the form the constructor parses.
            Registry.SetValue(REGISTRY_KEY, "GeneralSplitterDistance0", grid.ColumnDefinitions[0].Width.Value);
            Registry.SetValue(REGISTRY_KEY, "GeneralSplitterDistance0Type", grid.ColumnDefinitions[0].Width.GridUnitType);
            Registry.SetValue(REGISTRY_KEY, "GeneralSplitterDistance1", grid.ColumnDefinitions[1].Width.Value);
            Registry.SetValue(REGISTRY_KEY, "GeneralSplitterDistance1Type", grid.ColumnDefinitions[1].Width.GridUnitType);

            Registry.SetValue(REGISTRY_KEY, "WindowSizeHeight", this.Height);
            Registry.SetValue(REGISTRY_KEY, "WindowSizeWidth", this.Width);
        }

        /// <summary>
        /// Offers to write the view settings and styles into the current header. It prompts only
        /// when something changed, no edit is in progress and a header is selected. Changed is
        /// cleared whatever the answer, so the same changes are not offered twice.
        /// </summary>
        private void saveCurrentsChanges()
        {
            if (Changed)
            {
                if (Edit == false && ExcelHeader != null)
                {
                    HN_Localization localization = new HN_Localization("PRICE_DETA");

                    bool save = MessageBox.Show(localization.Translate(46, "__Do you want to save the last changes ?"), localization.Translate(41, "__Question"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

                    if (save)
                    {
                        ExcelHeader.ShowSum = ShowSum;
                        ExcelHeader.FitToWidth = FitToWidth;
                        ExcelHeader.ByColumn = ByColumn;
                        if (m_doc != null)
                            ExcelHeader.SetEntriesStyles(m_doc.GetExcelStyles(ShowSum));

                        MessageBox.Show(localization.Translate(47, "__Style saved in the job!\n Now save the job to keep the changes."));
                        ToSave = true;
                    }
                }
                Changed = false;
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            saveCurrentsChanges();
        }

        /// <summary>
        /// A click anywhere outside the open colour picker closes it.
        /// </summary>
        private void RibbonWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (colorSelector.Visibility == Visibility.Visible && !colorSelector.IsMouseOver)
            {
                colorSelector.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Recursively adds every node whose IsChecked is exactly true, with its tree depth (roots
        /// at 0), in walk order.
        /// </summary>
        static void AddCostIfChecked(HN_ExcelHeaderPtr header, CostNodeCS costNode, int deepth)
        {
            if (costNode.IsChecked == true)
            {
                header.AddCost(costNode.Cost, deepth);
            }

            foreach (CostNodeCS child in costNode.Children)
                AddCostIfChecked(header, child, deepth + 1);
        }

        /// <summary>
        /// Offers to save the current view, then lets the user pick costs for a new header whose
        /// title must differ from the existing ones. The new header gets the checked costs.
        /// Selecting the last list item, where the new header is expected to appear, runs
        /// ApplyView_Click to show it.
        /// </summary>
        private void addHeaderButton_Click(object sender, RoutedEventArgs e)
        {
            saveCurrentsChanges();

            CostListCS ls = CostListCS;

            List<string> excludedTitles = new List<string>();
            foreach (HN_ExcelHeaderPtr header in ExcelHeaderList.ExcelHeaders)
                excludedTitles.Add(header.Title);

            Dlg_WPF_CostAndDiscountSelection dlg = new Dlg_WPF_CostAndDiscountSelection(ls, excludedTitles, null);
            dlg.ShowDialog();

            if (dlg.DialogResult == true)
            {
                HN_ExcelHeaderPtr newHeader = ExcelHeaderList.CreateNewExcelHeader(dlg.headerName);
                foreach (CostNodeCS node in ls.Costs)
                    AddCostIfChecked(newHeader, node, 0);

                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("ExcelHeaderList"));
                listView.SelectedIndex = listView.Items.Count - 1;

                Changed = true;
            }
        }

        /// <summary>
        /// Removes the header that owns the clicked button, clears and releases the shown document,
        /// and refreshes the list. The neighbour before the removed one is then selected: removing
        /// index 3 selects 2, and removing index 0 selects the new first item if one remains.
        /// </summary>
        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            int oldIndex = listView.SelectedIndex;
            ExcelHeaderList.RemoveExcelHeader((sender as UC_ExcelExportModel).Tag as HN_ExcelHeaderPtr);
          
              if (m_doc != null)
            {
                dataGrid.Columns.Clear();
                dataGrid.Items.Clear();
                dataGrid.Visibility = Visibility.Hidden;
                m_doc.Release();
                m_doc = null;
            }

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("ExcelHeaderList"));

            if (listView.HasItems && oldIndex == 0)
                listView.SelectedIndex = 0;
            else if (oldIndex > 0)
                listView.SelectedIndex = oldIndex - 1;

            ToSave = true;
        }

        /// <summary>
        /// Writes the document to a new .xls file in the current working directory, named from the
        /// current date and time down to milliseconds so successive exports get distinct names. The
        /// empty file is created first, Export fills it, and on success it is opened with the
        /// shell's file association.
        /// </summary>
        private void exportButton_Click(object sender, RoutedEventArgs e)
        {
            if (m_doc != null)
            {
                String currentPath = Directory.GetCurrentDirectory();
                String date = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year;
                String time = DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Millisecond;
                String newFilePath = Path.Combine(currentPath, "Price_Details_" + date + "_" + time + ".xls");

                if (!File.Exists(newFilePath))
                {
                    File.Create(newFilePath).Dispose();
                }

                if (m_doc.Export(newFilePath))
                    Process.Start(newFilePath);
                else
                {
                    HN_Localization localization = new HN_Localization("PRICE_DETA");
                    MessageBox.Show(localization.Translate(45, "__Error while exporting to Excel!"));
                }

                    
            }
        }
        #region Utils
        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of the requested
        /// type in pre-order, or null if there is none.
        /// </summary>
        childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is childItem)
                    return (childItem)child;
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        /// <summary>
        /// Selects the first header once the list has loaded; the selection change runs
        /// ApplyView_Click, so the first layout is shown straight away.
        /// </summary>
        private void listView_Loaded(object sender, RoutedEventArgs e)
        {
            if (listView.HasItems)
            {
                ListViewItem firstItem = (ListViewItem)(listView.ItemContainerGenerator.ContainerFromIndex(0));
                ContentPresenter myContentPresenter = FindVisualChild<ContentPresenter>(firstItem);
                DataTemplate myDataTemplate = myContentPresenter.ContentTemplate;
                UC_ExcelExportModel target = (UC_ExcelExportModel)myDataTemplate.FindName("excelExportModel", myContentPresenter);

                if (listView.HasItems)
                {
                    listView.SelectedIndex = 0;
                }
            }
        }
        #endregion

        /// <summary>
        /// Deletes one header entry shown as a grid column. The button's Tag holds the column, and
        /// DisplayIndex + 1 is used both as the index into ExcelHeader.Entries and as the document
        /// column. Entries with EntryType above 1 are refused. Otherwise the entry is removed from
        /// the header and the document, and the grid is rebuilt.
        /// </summary>
        private void columnButton_Click(object sender, RoutedEventArgs e)
        {
            HN_Localization localization = new HN_Localization("PRICE_DETA");

            bool isRemove = MessageBox.Show(localization.Translate(43, "__Do you really want to remove this colum?"), localization.Translate(41, "__Question"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

            if (isRemove == true)
            {
                int index = ((sender as Button).Tag as DataGridColumn).DisplayIndex+1;
                HN_ExcelHeaderEntryPtr informationEntry = ExcelHeader.Entries[index];

                if (informationEntry.EntryType > 1)
                {
                    MessageBox.Show(localization.Translate(44, "__This colum can't be removed!"), localization.Translate(40, "__Information"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                ExcelHeader.DeleteEntry(informationEntry);

                m_doc.DeleteColumn((ulong)index);
                GenerateColumns();

                Changed = true;
            }
        }

        /// <summary>
        /// Same as columnButton_Click for an entry shown as a row. The row's grid index + 1 gives
        /// the entry and the document row, matching the header-row offset used in
        /// dataGrid_LoadingRow.
        /// </summary>
        private void rowButton_Click(object sender, RoutedEventArgs e)
        {
            HN_Localization localization = new HN_Localization("PRICE_DETA");

            bool isRemove = MessageBox.Show(localization.Translate(42, "__Do you really want to remove this row?"), localization.Translate(41, "__Question"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;

            if (isRemove == true)
            {
                int index = ((sender as Button).Tag as DataGridRow).GetIndex()+1;
                HN_ExcelHeaderEntryPtr informationEntry = ExcelHeader.Entries[index];

                if (informationEntry.EntryType > 1)
                {
                    MessageBox.Show(localization.Translate(39, "__This row can't be removed!"), localization.Translate(40, "__Information"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                ExcelHeader.DeleteEntry(informationEntry);
                m_doc.DeleteRow((ulong)index);
                GenerateColumns();

                Changed = true;
            }
        }

        private void leftAlignmentButton_Click(object sender, RoutedEventArgs e)
        {
            ManagementAlignment(sender, e, HN_ContentAlignment.CENTER_LEFT);
        }

        private void rightAlignmentButton_Click(object sender, RoutedEventArgs e)
        {
            ManagementAlignment(sender, e, HN_ContentAlignment.CENTER_RIGHT);

        }

        private void centerAlignmentButton_Click(object sender, RoutedEventArgs e)
        {
            ManagementAlignment(sender, e, HN_ContentAlignment.CENTER);
        }

        /// <summary>
        /// Toggles the left pane. Auto width sizes the column to the list's content, and width 0
        /// collapses it; the icon and tooltip show the action the next click will take.
        /// </summary>
        private void hideButton_Click(object sender, RoutedEventArgs e)
        {
            HN_Localization localization = new HN_Localization("PRICE_DETA");

            IsListViewVisible = !IsListViewVisible;
            if (IsListViewVisible)
            {
                hideButtonImage.Source = new BitmapImage(new Uri("Images/w10/Open Pane-24.png", UriKind.Relative));
                grid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Auto);
                hideButton.ToolTip = localization.Translate(27, "__Hide left side");
            }
            else
            {
                hideButtonImage.Source = new BitmapImage(new Uri("Images/w10/Close Pane-24.png", UriKind.Relative));
                grid.ColumnDefinitions[0].Width = new GridLength(0);
                hideButton.ToolTip = localization.Translate(28, "__Show left side");
            }
            Changed = true;
        }

        private void fitGridButton_Click(object sender, RoutedEventArgs e)
        {
            FitToWidth = !FitToWidth;
            gridDataFitWidth();
            Changed = true;
        }

        /// <summary>
        /// Applies the FitToWidth mode to every current column: Auto width to fit the content, or a
        /// fixed 80. The icon and tooltip are switched to show the opposite action.
        /// </summary>
        private void gridDataFitWidth()
        {
            HN_Localization localization = new HN_Localization("PRICE_DETA");

            DataGridLength width;
            if (FitToWidth)
            {
                width = new DataGridLength(1.0, DataGridLengthUnitType.Auto);
                fitButtonImage.Source = new BitmapImage(new Uri("Images/office/unfit-24.png", UriKind.Relative));
                fitButton.ToolTip = localization.Translate(30, "__Compresse the grid");
            }
            else
            {
                width = new DataGridLength(80);
                fitButtonImage.Source = new BitmapImage(new Uri("Images/office/fit-24.png", UriKind.Relative));
                fitButton.ToolTip = localization.Translate(29, "__Fit the grid");
            }
            foreach (DataGridColumn col in dataGrid.Columns)
            {
                col.Width = width;
            }
        }

        private void justifyAlignmentButton_Click(object sender, RoutedEventArgs e)
        {
            ManagementAlignment(sender, e, HN_ContentAlignment.JUSTIFY);
        }
    }
}
