/*
 * Shows summary-list categories in a list and the selected category's rows in a DataGrid, backed
 * by one in-memory SQLite database that the constructor builds from the manager's script and that
 * the static connection field shares with the static RequestSQL. Selecting a category runs
 * RefreshDataGrid, which queries the category's SQL, translates coded columns, binds the rows and
 * maps each order-list pointer to its row view; that map drives specificity creation and the
 * availability batches. Column generation tags each column with its HN_SumListAttribute, and the
 * sort, reorder, column-delete, save and search handlers find attributes through that tag. Edits
 * set IsSaveNeeded, and save, print and export first push the current filters to the manager.
 * Availabilities are fetched on a worker thread one batch at a time, and each batch's result is
 * handled on the dispatcher before the next batch starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;

using DevComponents.WpfRibbon;

using Kernel.dotnet.SumList;
using Kernel.dotnet;
using Kernel.dotnet.WebServices;

using Presentation.WPF.Email;
using Presentation.WPF.SumList.UserControls;
using Presentation.WPF.UserControls;
using Presentation.WPF.UserControls.CustomEventArgs;

namespace Presentation.WPF.SumList
{
    /// <summary>
    /// Interaction logic for Dlg_WPF_SumList.xaml
    /// </summary>
    public partial class Dlg_WPF_SumList : Window
    {
        #region Members

        /// <summary>
        /// Carries the order-list pointer string of the grid's current row to
        /// EventCreateSpecificity subscribers; evCreateSpecificity fills it only when the current
        /// row has a pointer.
        /// </summary>
        public class SumListEventArgs : EventArgs
        {
            private string _orderListPtr;

            public string OrderListPtr
            {
                get { return this._orderListPtr; }
                set { this._orderListPtr = value; }
            }
        }

        /// <summary>
        /// Declared as a plain EventHandler but raised with a SumListEventArgs, so subscribers must
        /// cast the args to read OrderListPtr.
        /// </summary>
        public event EventHandler EventCreateSpecificity;
        /// <summary>
        /// These two delegates are attached to the report form in printDocuments, so the handlers
        /// subscribed at the moment of each print are the ones that form receives.
        /// </summary>
        public event Action EventExecuteBegin;
        public event Action EventExecuteEnd;

        /// <summary>
        /// Attached property registered with owner type DataGrid and name "Tag";
        /// evAutoGeneratingColumn stores each column's HN_SumListAttribute in it, and every loop
        /// over dgItems.Columns skips columns whose value is not an attribute.
        /// </summary>
        public static readonly DependencyProperty TagAttributeProperty = DependencyProperty.RegisterAttached("Tag", typeof(object), typeof(DataGrid), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Set by evItemSelected to true while at least one category is checked.
        /// </summary>
        public static readonly DependencyProperty ForceCheckboxCategoryVisibilityProperty = DependencyProperty.Register("ForceCheckboxCategoryVisibility", typeof(bool), typeof(Dlg_WPF_SumList));
        /// <summary>
        /// Count of checked categories, raised or lowered by one in evItemSelected according to the
        /// checked state of the item that raised the event.
        /// </summary>
        public static readonly DependencyProperty NbItemsSelectedProperty = DependencyProperty.Register("NbItemsSelected", typeof(uint), typeof(Dlg_WPF_SumList));
        /// <summary>
        /// Read once in the constructor from the user configuration; evCategoryDropped refuses to
        /// reorder categories when it is false.
        /// </summary>
        public static readonly DependencyProperty HasSpecialRightsProperty = DependencyProperty.Register("HasSpecialRights", typeof(bool), typeof(Dlg_WPF_SumList));
        /// <summary>
        /// Text of the global search; a change resets the search state, and matching cells are
        /// found in searchBasedOnCriteria.
        /// </summary>
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string), typeof(Dlg_WPF_SumList));

        /// <summary>
        /// Default view over the manager's Categories, sorted by DisplayIndex; evCategoryDropped
        /// removes and re-adds this sort around a reorder.
        /// </summary>
        public ICollectionView CategoriesView { get; set; }

        /// <summary>
        /// Owns the category collection and produces every SQL text run here, as well as saving,
        /// printing and export of categories.
        /// </summary>
        private HN_SumListManagement _sumListManager = new HN_SumListManagement();
        /// <summary>
        /// Maps each order-list pointer string to the DataRowView of the same row in the grid.
        /// RefreshDataGrid fills it by position; getOrderListMemAddrSelectedRow looks it up in
        /// reverse, and the availability run draws its keys from it and writes results through it.
        /// </summary>
        private Dictionary<string, DataRowView> _categoryOrderRow = new Dictionary<string, DataRowView>();
        /// <summary>
        /// _categorySelected follows the list selection and is the category every grid handler
        /// works on; _categoryCopied holds the clone made by Copy, and each Paste hands that same
        /// clone to createCategory.
        /// </summary>
        private HN_SumListCategory _categorySelected = null, _categoryCopied = null;

        /// <summary>
        /// Static, so constructing another window replaces it, and RequestSQL always runs against
        /// the connection opened most recently.
        /// </summary>
        private static SQLiteConnection _sqlConnection = null;

        /// <summary>
        /// True when the generated grid has an Availability column whose attribute is checked; it
        /// enables the availability button and allows results to be written into rows.
        /// </summary>
        private bool _hasAvailabilityColumn = false;
        /// <summary>
        /// Batch size for availability requests; -1 sends every key of _categoryOrderRow in a
        /// single request.
        /// </summary>
        private int _intervalAvailabilies = -1;
        /// <summary>
        /// _nbItemsToCheck is the grid's row count when the run starts and _nbItemsDone the sum of
        /// results received so far; together they give the progress percentage.
        /// </summary>
        private int _nbItemsToCheck = 0;
        private int _nbItemsDone = 0;

        /// <summary>
        /// True from evGetAvailabilities until the run ends. While true, RefreshDataGrid keeps the
        /// existing pointer map entries instead of clearing them, so the keys still to be batched
        /// keep their positions.
        /// </summary>
        private bool _isProcessingAvailabilities = false;
        /// <summary>
        /// Set by evClosingWindow during a run; the next batch result that arrives ends the run
        /// without being applied.
        /// </summary>
        private bool _stopProcessAvailabilities = false;

        public bool ForceCheckboxCategoryVisibility
        {
            get { return (bool)GetValue(ForceCheckboxCategoryVisibilityProperty); }
            set { SetValue(ForceCheckboxCategoryVisibilityProperty, value); }
        }

        private uint NbItemsSelected
        {
            get { return (uint)GetValue(NbItemsSelectedProperty); }
            set { SetValue(NbItemsSelectedProperty, value); }
        }

        public bool HasSpecialRights
        {
            get { return (bool)GetValue(HasSpecialRightsProperty); }
            set { SetValue(HasSpecialRightsProperty, value); }
        }

        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public Color BrandColor { get; set; }
        /// <summary>
        /// -1 means the next search step must search again; otherwise it indexes matchedCells.
        /// </summary>
        private int _currentSearchIdx = 0;
        /// <summary>
        /// Cells matched by the last search, in row order and, within a row, in table column order.
        /// </summary>
        private IList<DataGridCellInfo> matchedCells = new List<DataGridCellInfo>();
        #endregion

        #region Constructor

        /// <summary>
        /// The database is built before InitializeComponent, so when the script fails the window
        /// closes without ever loading its XAML or translating its controls.
        /// </summary>
        public Dlg_WPF_SumList()
        {
            if (!SQLLoadDatabase())
            {
                Close();
                return;
            }
            
            InitializeComponent();

            TranslateControls();

            // The sort on DisplayIndex makes the list follow the stored category order rather than
            // collection order.
            CategoriesView = CollectionViewSource.GetDefaultView(_sumListManager.Categories);
            CategoriesView.SortDescriptions.Add(new SortDescription("DisplayIndex", ListSortDirection.Ascending));

            HasSpecialRights = HN_UserConfiguration.GetInstance().HasSpecialRights();

            qamFilter.Manager = _sumListManager;

            // The brand colour comes as a System.Drawing colour and is converted to a WPF colour;
            // Color.FromRgb sets alpha to full opacity, so only red, green and blue are kept.
            System.Drawing.Color brandColor = HN_Utils.GetBrandColor();
            BrandColor = Color.FromRgb(brandColor.R, brandColor.G, brandColor.B);

            // The window is its own DataContext, so bindings can read its dependency properties
            // such as SearchText and HasSpecialRights.
            DataContext = this;
            Icon = HN_Utils.GetBrandIconAsImageSource();

        }

        #endregion

        #region Initialization

        /// <summary>
        /// Every caption is looked up by numeric id in the SUM_LIST table, with the given text as
        /// fallback, except the specificity menu item, which uses the BUTT_TXT table.
        /// </summary>
        void TranslateControls()
        {
            var myLanguage = new HN_Localization("SUM_LIST");
            var butTxt = new HN_Localization("BUTT_TXT");
            homeRibbonTab.Header = myLanguage.Translate(50, "__Home"); //home
            btnAddCategory.ToolTip = myLanguage.Translate(25, "__Add category"); //tooltips

            btnAddCategory.Header = myLanguage.Translate(48, "__Add"); //buttons
            btnCopy.Header = myLanguage.Translate(20, "__Copy");
            btnPaste.Header = myLanguage.Translate(21, "__Paste");
            btnExportToExcel.ToolTip = myLanguage.Translate(53, "__Export selected categories to Excel file"); //tooltips
            btnExportToExcel.Header = myLanguage.Translate(22, "__Export to Excel");
            btnPrint.Header = myLanguage.Translate(23, "__Batch Print");
            btnPrint.ToolTip = myLanguage.Translate(51, "__Print several categories");
            tbAvailabilities.Text = myLanguage.Translate(55, "__Availabilities");
            btnAvailabilities.ToolTip = myLanguage.Translate(56, "__Get articles' availabilities");
            btnSearchAll.ToolTip = myLanguage.Translate(24, "__Search all");

            sumListClipboard.Header = myLanguage.Translate(0, "__Category"); //rubans
            exportPrint.Header = myLanguage.Translate(47, "__Output");

            wSumList.Title = myLanguage.Translate(49, "__Sum List Manager");

            btnCheckAllCategories.ToolTip = myLanguage.Translate(60, "__Check all categories");
            btnUncheckAllCategories.ToolTip = myLanguage.Translate(61, "__Uncheck all categories");

            miCreateSpecificity.Header = butTxt.Translate(83, "__Job related modifications");
        }

        /// <summary>
        /// Opens a fresh in-memory connection and runs the manager's whole creation script as one
        /// command. An SQLite error or any other exception is shown in a message box and false is
        /// returned, which makes the constructor close the window.
        /// </summary>
        private bool SQLLoadDatabase()
        {
            try
            {
                _sqlConnection = new SQLiteConnection("Data Source=:memory:");
                _sqlConnection.Open();

                SQLiteCommand cmd = _sqlConnection.CreateCommand();
                cmd.CommandText = _sumListManager.getSQLScript();

                cmd.ExecuteNonQuery();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("SQLite Error " + e.Message);
                return false;
            }
            catch (Exception e)       
            {
                MessageBox.Show("Error: " + e.Message);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Drops the tables and runs the creation script again on the same connection, so every
        /// table is refilled from the manager's current state; the same command object is reused
        /// for both statements.
        /// </summary>
        private bool RecreateSqlDatabase()
        {
            try
            {
                SQLiteCommand cmd = _sqlConnection.CreateCommand();
                cmd.CommandText = _sumListManager.getSqlDropTables();
                cmd.ExecuteNonQuery();

                cmd.CommandText = _sumListManager.getSQLScript();
                cmd.ExecuteNonQuery();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("SQLite Error " + e.Message);
                return false;
            }            
            catch (Exception e)
            {
                MessageBox.Show("Error: " + e.Message);
                return false;
            }

            return true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Queries the category's rows, translates coded columns, binds them to the grid, rebuilds
        /// the pointer-to-row map, regenerates the filter bar and finally restores header sort
        /// arrows and the availability flag from the generated columns.
        /// </summary>
        private void RefreshDataGrid(HN_SumListCategory category)
        {
            try
            {
                string request = _sumListManager.getSQLCategoryData(category);

                // The category needs saving whenever its current SQL differs from its stored base
                // request. Every caller passes _categorySelected, so the flag lands on the
                // category being queried.
                _categorySelected.IsSaveNeeded = (request != category.BaseSQLRequest);

                DataTable dt = RequestSQL(request, false);
                // Invariant culture keeps string comparisons and expressions on this table, such
                // as the search's Select, independent of the user's culture settings.
                dt.Locale = System.Globalization.CultureInfo.InvariantCulture;

                // Translation runs before binding, so the grid and the later search both see the
                // translated text.
                translateTable(dt);

                // Binding the view makes the grid generate its columns through
                // evAutoGeneratingColumn, which tags them with attributes that the loop further
                // down reads.
                dgItems.ItemsSource = dt.AsDataView();

                SQLiteCommand orderListCommand = _sqlConnection.CreateCommand();

                DataView dataView = dgItems.ItemsSource as DataView;
                // Pointer rows are paired with grid rows by position: the n-th pointer goes with
                // dataView[n]. Both queries must therefore return rows in the same order, and the
                // pointer query may not return more rows than the view holds.
                orderListCommand.CommandText = _sumListManager.getSQLOrderPointer(_categorySelected);

                SQLiteDataReader r = orderListCommand.ExecuteReader();
                int idx = 0;

                // During an availability run the map is not cleared; existing pointers get the new
                // row views and the keys still to be batched stay in place.
                if (!_isProcessingAvailabilities)
                    _categoryOrderRow.Clear();

                while (r.Read())
                {
                    string orderListPointer = (string) r["OrderListPointer"];

                    // A pointer already present is rebound to its new row view instead of being
                    // added a second time, since Dictionary.Add would throw on the duplicate key.
                    if (_categoryOrderRow.ContainsKey(orderListPointer))
                    {
                        _categoryOrderRow[orderListPointer] = dataView[idx];
                    }   
                    else
                    {
                        _categoryOrderRow.Add(orderListPointer, dataView[idx]);
                    }

                    idx++;
                }
            }
            catch (SQLiteException e)
            {
                // Only SQLite errors are caught; the full exception text is shown, and the filter
                // bar and column pass below still run.
                MessageBox.Show("SQLite Error " + e.ToString());
            }

            // The filter bar is cleared and rebuilt from the category's attributes so that it
            // matches the newly generated columns.
            qamFilter.clearItems();
            qamFilter.generateAllItems(category);

            // Recomputed from the columns on each refresh, so hiding or showing the Availability
            // attribute takes effect here.
            _hasAvailabilityColumn = false;

            foreach (DataGridColumn c in dgItems.Columns)
            {
                HN_SumListAttribute sla = c.GetValue(TagAttributeProperty) as HN_SumListAttribute;

                if (sla != null)
                {
                    if (sla.Name == "Availability")
                    {
                        _hasAvailabilityColumn = sla.IsChecked;
                    }

                    // The header arrow only shows the stored OrderBy; the grid does not sort
                    // itself, because SortHandler cancels the built-in sort.
                    if (sla.OrderBy != eOrderBy.NONE)
                    {
                        if (sla.OrderBy == eOrderBy.ASCENDING)
                        {
                            c.SortDirection = ListSortDirection.Ascending;
                        }
                        else
                        {
                            c.SortDirection = ListSortDirection.Descending;
                        }
                    }
                }
            }

            // The button stays disabled while a run is active, even when the column exists.
            btnAvailabilities.IsEnabled = _hasAvailabilityColumn && !_isProcessingAvailabilities;
        }

        /// <summary>
        /// Runs a query on the shared connection and returns its rows in a new DataTable; the
        /// adapter is built from the command text and the connection.
        /// </summary>
        public static DataTable RequestSQL(string commandText, bool requestFilters)
        {
            SQLiteCommand cmd = _sqlConnection.CreateCommand();
            cmd.CommandText = commandText;

            DataTable dt = new DataTable();
            SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(cmd.CommandText, _sqlConnection);

            if (dataAdapter != null)
            {
                // For filter requests the schema is read first and the first column is forced to
                // string before filling, so a numeric column with values 1 and 2 is loaded as the
                // texts "1" and "2".
                if(requestFilters)
                {
                    dataAdapter.FillSchema(dt, SchemaType.Source);
                    dt.Columns[0].DataType = typeof(string);
                }

                dataAdapter.Fill(dt);
            }

            return dt;
        }

        /// <summary>
        /// Replaces the coded values of the ArticleType and CalculationVariable columns in place
        /// with the manager's translated text; tables without either column are left untouched.
        /// </summary>
        private void translateTable(DataTable dt)
        {
            DataColumn articleTypeCol = null, calcVarCol = null;

            foreach(DataColumn c in dt.Columns)
            {
                if (articleTypeCol == null && c.ColumnName == "ArticleType")
                    articleTypeCol = c;
                else if (calcVarCol == null && c.ColumnName == "CalculationVariable")
                    calcVarCol = c;

                // The scan stops once both columns are found; each is matched by exact column
                // name.
                if (articleTypeCol != null && calcVarCol != null)
                    break;
            }

            if (articleTypeCol != null || calcVarCol != null)
            {
                foreach (DataRow r in dt.Rows)
                {
                    if (articleTypeCol != null)
                    {
                        var articleType = r.Field<object>(articleTypeCol);
                        // ArticleType arrives as an object and is parsed from its text, so a
                        // stored 3 is passed to translateArticleType as the integer 3.
                        int articleTypeEnum = Int32.Parse(articleType.ToString());
                        r.SetField(articleTypeCol, _sumListManager.translateArticleType(articleTypeEnum));
                    }

                    if (calcVarCol != null)
                    {
                        var calcVar = r.Field<object>(calcVarCol);
                        // CalculationVariable is passed to the manager as its string form.
                        r.SetField(calcVarCol, _sumListManager.translateCalculationVariable(calcVar.ToString()));
                    }
                }
            }

        }

        /// <summary>
        /// Sets the CrossSectionDrawing, PieceArticleImage and AdditionalInformationPaneDrawing
        /// columns to DBNull in every row; each column is matched by exact name, and a column the
        /// table does not have is left out.
        /// </summary>
        private void insertDrawingsInGrid(DataTable dt)
        {
            DataColumn crossSectionDrawingColumn = null, pieceArticleColumn = null, informationPaneColumn = null;

            foreach (DataColumn c in dt.Columns)
            {
                if (c.ColumnName == "CrossSectionDrawing")
                    crossSectionDrawingColumn = c;
                else if (c.ColumnName == "PieceArticleImage")
                    pieceArticleColumn = c;
                else if (c.ColumnName == "AdditionalInformationPaneDrawing")
                    informationPaneColumn = c;

                // The column scan stops early once the cross-section and piece-article columns are
                // both found.
                if (pieceArticleColumn != null && crossSectionDrawingColumn != null)
                    break;
            }

            if (crossSectionDrawingColumn != null || pieceArticleColumn != null || informationPaneColumn != null)
            {
                foreach (DataRow r in dt.Rows)
                {
                    if (crossSectionDrawingColumn != null)
                        r[crossSectionDrawingColumn] = DBNull.Value;

                    if (pieceArticleColumn != null)
                        r[pieceArticleColumn] = DBNull.Value;

                    if (informationPaneColumn != null)
                        r[informationPaneColumn] = DBNull.Value;
                }
            }
        }

        #endregion

        #region Event handlers

        private void evCategoryChanged(object sender, SelectionChangedEventArgs e)
        {
            doCategoryChanged();
        }

        /// <summary>
        /// Binds the grid to the selected category. With no selection the grid, the selected
        /// category and the pointer map are all cleared, so no handler works on rows that are no
        /// longer shown.
        /// </summary>
        private void doCategoryChanged()
        {
            HN_SumListCategory category = lvCategories.SelectedItem as HN_SumListCategory;

            if (category != null)
            {
                _categorySelected = category;
                RefreshDataGrid(category);
            }
            else
            {
                dgItems.ItemsSource = null;
                _categorySelected = null;
                _categoryOrderRow.Clear();
            }
        }

        /// <summary>
        /// Opens the category dialog on a new, empty category; createCategory does the rest.
        /// </summary>
        private void evAddCategory(object sender, RoutedEventArgs e)
        {
            HN_SumListCategory category = new HN_SumListCategory();
            createCategory(category, false);
        }

        /// <summary>
        /// Setting Handled stops the context menu from opening, so the menu appears only when the
        /// current cell belongs to a row and that row may receive a specificity.
        /// </summary>
        private void evDgUsersContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            miCreateSpecificity.Visibility = Visibility.Visible;
            DataRowView dataRow = dgItems.CurrentCell.Item as DataRowView;

            if (dataRow != null)
            {
                if (!canSelectedRowCreateSpecificity())
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                e.Handled = true;
                return;
            }        
        }

        /// <summary>
        /// Decides from the row's order-list part whether a specificity can be created. A
        /// successful specificity result allows it only when its code article is valid, a failed
        /// one never allows it, and any other result type, or no part at all, allows it. A row
        /// without a pointer does not.
        /// </summary>
        private bool canSelectedRowCreateSpecificity()
        {
            DataView dataView = dgItems.ItemsSource as DataView;

            string orderListMemAddr = getOrderListMemAddrSelectedRow();
            if (orderListMemAddr == null)
                return false;

            HN_OrderListPartPtr orderListPart = HN_OrderListPartPtr.GetOrderListPart(orderListMemAddr);

            if (orderListPart != null)
            {
                switch ((ePartAddResultType)(orderListPart.ResultType))
                {
                    case ePartAddResultType.eCalcResultSpecificitySuccess:
                        H_DbIdPtr specificityCodeArticle = orderListPart.GetSpecificityCodeArticle();
                        return specificityCodeArticle.IsValid();

                    case ePartAddResultType.eCalcResultSpecificityFailure:
                        return false;

                    default:
                        return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Raises EventCreateSpecificity synchronously with the current row's pointer, then reloads
        /// all data so the changes appear; the reload happens even when no row is current or no
        /// handler is attached.
        /// </summary>
        private void evCreateSpecificity(object sender, RoutedEventArgs e)
        {
            string orderListMemAddr = getOrderListMemAddrSelectedRow();

            EventHandler eventCreateSpecificity = this.EventCreateSpecificity;
            SumListEventArgs args = new SumListEventArgs();

            if (orderListMemAddr != null)
            {
                args.OrderListPtr = orderListMemAddr;

                if (eventCreateSpecificity != null)
                {
                    eventCreateSpecificity(this, args);
                }

            }

            reloadData();
        }

        /// <summary>
        /// Finds the pointer of the current row by searching the map for an entry whose value
        /// equals the row view. SingleOrDefault yields a default pair with a null key when no entry
        /// matches and throws when more than one does.
        /// </summary>
        private string getOrderListMemAddrSelectedRow()
        {
            DataRowView dataRow = dgItems.CurrentCell.Item as DataRowView;

            if (dataRow != null)
            {
                string orderListMemAddr = _categoryOrderRow.Where(p => (p.Value.Equals(dataRow))).SingleOrDefault().Key;
                return orderListMemAddr;
            }

            return null;
        }

        /// <summary>
        /// The database is rebuilt before the category is requeried, so the grid reads the
        /// refreshed tables.
        /// </summary>
        private void reloadData()
        {
            RecreateSqlDatabase();
            doCategoryChanged();

        }

        /// <summary>
        /// Edits a copy of the category in a modal dialog, so cancelling leaves the original
        /// unchanged. On OK, display indexes are compacted, the manager updates the entry found
        /// under the name captured before editing, which covers renames, and the copy is written
        /// back with the category marked as unsaved.
        /// </summary>
        private void evEditCategory(object sender, RoutedEventArgs e)
        {
            UC_CategoryItem itemUC = sender as UC_CategoryItem;
            
            HN_SumListCategory category = itemUC.Tag as HN_SumListCategory;

            Dlg_WPF_ManageCategory manageCategoryDialog = new Dlg_WPF_ManageCategory(_sumListManager, new HN_SumListCategory(category), false);

            string formerName = category.Name;

            manageCategoryDialog.Owner = Window.GetWindow(this);
            bool? result = manageCategoryDialog.ShowDialog();

            if (result.HasValue && result == true)
            {
                refreshAttributeDisplayIndexes(manageCategoryDialog.CategoryManaged);
                _sumListManager.editSumListCategory(formerName, manageCategoryDialog.CategoryManaged);

                category.CopyFrom(manageCategoryDialog.CategoryManaged);
                category.IsSaveNeeded = true;

                // Only the category shown in the grid needs its rows queried again.
                if (category == _categorySelected)
                {
                    RefreshDataGrid(_categorySelected);
                }
            }
        }

        /// <summary>
        /// Renumbers checked attributes from 0 in their current DisplayIndex order and leaves
        /// unchecked ones as they are. Example: checked attributes at 5, 2 and 9 and an unchecked
        /// one at 3 sort as 2, 3, 5, 9; the checked ones become 0, 1 and 2 and the unchecked one
        /// keeps 3.
        /// </summary>
        private void refreshAttributeDisplayIndexes(HN_SumListCategory category)
        {
            List<HN_SumListAttribute> attributes = category.Attributes.OrderBy(a => a.DisplayIndex).ToList();

            int i = 0;
            foreach (HN_SumListAttribute attribute in attributes)
            {
                if (attribute.IsChecked)
                {
                    attribute.DisplayIndex = i++;
                }
            }
        }

        /// <summary>
        /// Deletes the category through the manager; the grid is emptied here only when the
        /// deletion leaves no category at all.
        /// </summary>
        private void evDeleteCategory(object sender, RoutedEventArgs e)
        {
            UC_CategoryItem itemUC = sender as UC_CategoryItem;
            HN_SumListCategory category = itemUC.Tag as HN_SumListCategory;

            _sumListManager.deleteSumListCategory(category);

            if (_sumListManager.Categories.Count == 0)
            {
                dgItems.ItemsSource = null;
            }

        }

        /// <summary>
        /// Rewrites the manager's filters for each attribute of the category: existing ones are
        /// removed first, then attributes with HasFilters get an IN filter of their checked values
        /// and, when sorted, an ORDER BY filter carrying the enum name. Example: values A
        /// (checked), B (unchecked) and C (checked) give Column = attribute name, Operator "IN",
        /// Values [A, C].
        /// </summary>
        private void setFiltersToKernelCategory(HN_SumListCategory category)
        {
            foreach (HN_SumListAttribute attribute in category.Attributes)
            {
                _sumListManager.removeAllFiltersOnColumn(category.Name, attribute.Name);

                // Attributes without HasFilters are left with no filter after the removal above.
                if (attribute.HasFilters)
                {
                    if (attribute.CurrentValues != null && attribute.CurrentValues.Count > 0)
                    {
                        HN_SumListFilter filter = new HN_SumListFilter() { Column = attribute.Name, Operator = "IN" };

                        foreach (HN_SumListValue value in attribute.CurrentValues)
                        {
                            if (value.IsChecked)
                                filter.Values.Add(value.Value);
                        }

                        _sumListManager.addFilterOnColumn(category.Name, filter);
                    }

                    if (attribute.OrderBy != eOrderBy.NONE)
                    {
                        HN_SumListFilter filter = new HN_SumListFilter() { Column = attribute.Name, Operator = "ORDER BY" };
                        filter.Values.Add(attribute.OrderBy.ToString());

                        _sumListManager.addFilterOnColumn(category.Name, filter);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the filters first so they are part of what is saved. On failure the category
        /// stays marked as unsaved; on success, the filter-changed flags are cleared for the
        /// attributes of the columns currently in the grid.
        /// </summary>
        private void evSaveCategory(object sender, RoutedEventArgs e)
        {
            UC_CategoryItem itemUC = sender as UC_CategoryItem;
            HN_SumListCategory category = itemUC.Tag as HN_SumListCategory;

            setFiltersToKernelCategory(category);

            if (!_sumListManager.saveSumListCategory(category))
            {
                MessageBox.Show(HN_Localization.Translate("SUM_LIST", 26, "__Failed to save the category"));
                return;
            }

            category.IsSaveNeeded = false;

            // The bold filter header is applied when columns are generated, so it stays until the
            // grid is rebuilt.
            foreach (DataGridColumn column in dgItems.Columns)
            {
                HN_SumListAttribute attribute = column.GetValue(TagAttributeProperty) as HN_SumListAttribute;
                if (attribute != null)
                    attribute.FiltersChanged = false;
            }
        }

        /// <summary>
        /// Keeps the width of each filter bar item equal to its column header, matched by display
        /// index.
        /// </summary>
        private void evColumnHeaderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            DataGridColumnHeader header = sender as DataGridColumnHeader;
            if (header == null || header.Column == null)
                return;

            qamFilter.setItemWidth(header.DisplayIndex, header.ActualWidth);
        }

        /// <summary>
        /// Hovering a header shows the filter bar item at the same display index; leaving it hides
        /// the item again.
        /// </summary>
        private void evColumnHeaderMouseEntered(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender == null || e == null)
                return;

            DataGridColumnHeader header = sender as DataGridColumnHeader;
            if (header == null)
                return;

            qamFilter.showItem(header.DisplayIndex);
        }

        private void evColumnHeaderMouseLeft(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (sender == null || e == null)
                return;

            DataGridColumnHeader header = sender as DataGridColumnHeader;
            if (header == null)
                return;

            qamFilter.hideItem(header.DisplayIndex);
        }

        /// <summary>
        /// Cells do the same as headers, showing and hiding the filter item of their column.
        /// </summary>
        private void evCellMouseEntered(object sender, System.Windows.Input.MouseEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            if (cell == null)
                return;

            qamFilter.showItem(cell.Column.DisplayIndex);
        }

        private void evCellMouseLeaved(object sender, System.Windows.Input.MouseEventArgs e)
        {
            DataGridCell cell = sender as DataGridCell;
            if (cell == null)
                return;

            qamFilter.hideItem(cell.Column.DisplayIndex);
        }

        /// <summary>
        /// Updates the checked-category count from the item that raised the event and shows it in
        /// the notifier text through the format placeholder.
        /// </summary>
        private void evItemSelected(object sender, RoutedEventArgs e)
        {
            UC_CategoryItem itemUC = sender as UC_CategoryItem;

            if (itemUC.IsChecked)
                NbItemsSelected++;
            else
                NbItemsSelected--;

            //Show / Hide the checkbox and text notifier
            ForceCheckboxCategoryVisibility = (NbItemsSelected >= 1);

            tbNbSelectedItem.Text = HN_Localization.Translate("SUM_LIST", 34, "__{0} categories selected", NbItemsSelected);
        }

        /// <summary>
        /// Raised when the filter bar changes a filter; the rows are queried again with the new
        /// filters.
        /// </summary>
        private void evFilterRefreshed(object sender, RoutedEventArgs e)
        {
            RefreshDataGrid(_categorySelected);
        }

        /// <summary>
        /// Removes a column chosen from the filter bar menu. The remaining columns are renumbered
        /// from 0 in display order, with each attribute mirroring its column. The removed attribute
        /// is unchecked and given the largest index so it sorts after every checked one. Example: A
        /// at 0, B at 1 and C at 2, with B removed, leave A at 0 and C at 1.
        /// </summary>
        private void evDeleteColumnFromMenu(object sender, RoutedEventArgs e)
        {
            // The count covers every column of the grid, hidden ones included.
            if (dgItems.Columns.Count == 1)
            {
                MessageBox.Show(HN_Localization.Translate("SUM_LIST", 27, "__You must have at least one attribute"));
                return;
            }
                

            UC_QuickAccessItem qai = e.OriginalSource as UC_QuickAccessItem;
            HN_SumListAttribute attribute = qai.Attribute;

            DataGridColumn column = null;
            foreach (DataGridColumn c in dgItems.Columns)
            {
                HN_SumListAttribute att = c.GetValue(TagAttributeProperty) as HN_SumListAttribute;
                if (att != null && att == attribute)
                {
                    column = c;
                    break;
                }
            }

            dgItems.Columns.Remove(column);

            List<DataGridColumn> lc = dgItems.Columns.OrderBy(a => a.DisplayIndex).ToList();
            
            int displayIndex = 0;

            foreach (DataGridColumn c in lc)
            {
                HN_SumListAttribute att = c.GetValue(TagAttributeProperty) as HN_SumListAttribute;
                if (att != null)
                {
                    c.DisplayIndex = displayIndex;
                    att.DisplayIndex = displayIndex++;
                }
            }

            attribute.IsChecked = false;
            attribute.DisplayIndex = int.MaxValue;

            _categorySelected.IsSaveNeeded = true;

            // Read before removeAttribute is called. A filtered attribute has restricted the rows,
            // so its removal requires a new query; otherwise only the filter bar is rebuilt.
            bool hasFilter = attribute.HasFilters;

            _sumListManager.removeAttribute(_categorySelected, attribute);

            if (hasFilter)
            {
                RefreshDataGrid(_categorySelected);
            }
            else
            {
                qamFilter.generateAllItems(_categorySelected);
            }
        }

        /// <summary>
        /// Each generated column is matched to a checked attribute with the same name as its
        /// property. Matched columns get a template for the three special names, the attribute's
        /// displayed name, the attribute tag, read-only state and styling. Columns without a
        /// checked attribute stay in the grid but are hidden.
        /// </summary>
        private void evAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            HN_SumListAttribute attribute = _categorySelected.Attributes.FirstOrDefault(a => (a.IsChecked && a.Name == e.PropertyName));

            if (attribute != null)
            {
                if (attribute.Name == "Availability")
                {
                    // The template column copies the header settings of the generated column,
                    // since it replaces that column.
                    e.Column = new DataGridTemplateColumn { CellTemplate = (DataTemplate)Resources["CellAvailability"], Header = e.Column.Header, HeaderTemplate = e.Column.HeaderTemplate, HeaderStringFormat = e.Column.HeaderStringFormat };
                } 
                else if (attribute.Name == "SurfaceFinishColorA")
                {
                    e.Column = new DataGridTemplateColumn { CellTemplate = (DataTemplate)Resources["CellSFCA"], Header = e.Column.Header, HeaderTemplate = e.Column.HeaderTemplate, HeaderStringFormat = e.Column.HeaderStringFormat };
                } 
                else if (attribute.Name == "SurfaceFinishColorB")
                {
                    e.Column = new DataGridTemplateColumn { CellTemplate = (DataTemplate)Resources["CellSFCB"], Header = e.Column.Header, HeaderTemplate = e.Column.HeaderTemplate, HeaderStringFormat = e.Column.HeaderStringFormat };
                }

                e.Column.Header = attribute.DisplayedName;
                e.Column.SetValue(TagAttributeProperty, attribute);

                if (!attribute.IsEditable)
                    e.Column.IsReadOnly = true;

                // Double and Int64 attributes are treated as numeric and aligned right in
                // applyStyleOnColumn.
                bool isDoubleOrInt = (attribute.ValuesType == Type.GetType("System.Double") || attribute.ValuesType == Type.GetType("System.Int64"));
                // The header is highlighted only for filters that have changed since the last
                // save.
                bool filterHighlight = (attribute.HasFilters && attribute.FiltersChanged);

                applyStyleOnColumn(e.Column, isDoubleOrInt, filterHighlight);
            }
            else
            {
                e.Column.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Returns a visible Image that has a tooltip but no source.
        /// </summary>
        private Image generateImageRGB()
        {
            Image img = new Image();
     
            img.Visibility = Visibility.Visible;
            img.ToolTip = "__RGB";

            return img;
        }

        /// <summary>
        /// Gives the column new cell and header styles, replacing any it had. The event setters
        /// connect hover and resize to the filter bar and selection to the cell background; numeric
        /// cells are aligned right, and highlighted headers are bold with a fixed RGB foreground.
        /// </summary>
        private void applyStyleOnColumn(DataGridColumn column, bool isDoubleOrInt, bool filterHighlight)
        {
            column.CellStyle = new Style(typeof(DataGridCell));
            column.HeaderStyle = new Style(typeof(DataGridColumnHeader));

            column.CellStyle.Setters.Add(new EventSetter(UIElement.MouseEnterEvent, new System.Windows.Input.MouseEventHandler(evCellMouseEntered)));
            column.CellStyle.Setters.Add(new EventSetter(UIElement.MouseLeaveEvent, new System.Windows.Input.MouseEventHandler(evCellMouseLeaved)));

            column.HeaderStyle.Setters.Add(new EventSetter(FrameworkElement.SizeChangedEvent, new SizeChangedEventHandler(evColumnHeaderSizeChanged)));
            column.HeaderStyle.Setters.Add(new EventSetter(UIElement.MouseEnterEvent, new System.Windows.Input.MouseEventHandler(evColumnHeaderMouseEntered)));
            column.HeaderStyle.Setters.Add(new EventSetter(UIElement.MouseLeaveEvent, new System.Windows.Input.MouseEventHandler(evColumnHeaderMouseLeft)));
            column.HeaderStyle.Setters.Add(new Setter(HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch));
            column.HeaderStyle.Setters.Add(new Setter(VerticalContentAlignmentProperty, VerticalAlignment.Stretch));

            if (isDoubleOrInt)
                column.CellStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right));

            column.CellStyle.Setters.Add(new Setter(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center));
            column.CellStyle.Setters.Add(new Setter(Control.BorderThicknessProperty, new Thickness(0)));
            column.CellStyle.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(System.Windows.Media.Colors.Black)));

            if(filterHighlight)
            {
                column.HeaderStyle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Bold));
                column.HeaderStyle.Setters.Add(new Setter(Control.ForegroundProperty, new SolidColorBrush(Color.FromRgb(250, 80, 80))));
            }
            
            column.CellStyle.Setters.Add(new EventSetter(DataGridCell.SelectedEvent, new RoutedEventHandler(evSetDataGridCellBackground)));
            column.CellStyle.Setters.Add(new EventSetter(DataGridCell.UnselectedEvent, new RoutedEventHandler(evRemoveDataGridCellBackground)));
            
        }

        /// <summary>
        /// The cell background follows selection: light blue while selected and transparent once
        /// unselected.
        /// </summary>
        private void evSetDataGridCellBackground(object sender, RoutedEventArgs e)
        {
            DataGridCell c = e.OriginalSource as DataGridCell;
            if(c != null)
                c.Background = new SolidColorBrush(Colors.LightBlue);
        }

        private void evRemoveDataGridCellBackground(object sender, RoutedEventArgs e)
        {
            DataGridCell c = e.OriginalSource as DataGridCell;
            if (c != null)
                c.Background = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// When this event fires the attribute still holds the column's old index, which gives the
        /// source position for the filter bar move. After that every attribute copies its column's
        /// new index and the manager is informed.
        /// </summary>
        private void dgItems_ColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            HN_SumListAttribute attribute = e.Column.GetValue(TagAttributeProperty) as HN_SumListAttribute;

            int oldDisplayIndex = attribute.DisplayIndex;
            qamFilter.moveItem(oldDisplayIndex, e.Column.DisplayIndex);

            foreach (DataGridColumn c in dgItems.Columns)
            {
                HN_SumListAttribute att = c.GetValue(TagAttributeProperty) as HN_SumListAttribute;
                if (att != null)
                    att.DisplayIndex = c.DisplayIndex;
            }

            _sumListManager.setAttributeDisplayIndexes(_categorySelected);
            _categorySelected.IsSaveNeeded = true;
        }

        /// <summary>
        /// Keeps the filter bar scrolled in line with the grid.
        /// </summary>
        private void dgItems_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            qamFilter.ScrollToGridPosition(e);
        }

        /// <summary>
        /// Copies the selected category as a clone with a fixed id code and an empty id name; users
        /// without special rights never get a reference category from it.
        /// </summary>
        private void evCopyCategory(object sender, RoutedEventArgs e)
        {
            HN_SumListCategory category = lvCategories.SelectedItem as HN_SumListCategory;

            if (category != null)
            {
                _categoryCopied = new HN_SumListCategory(category);
                _categoryCopied.CategoryIdCode = "K";
                _categoryCopied.CategoryIdName = "";

                if (!HN_UserConfiguration.GetInstance().HasSpecialRights())
                    _categoryCopied.IsReference = false;
            }
            else
            {
                MessageBox.Show(HN_Localization.Translate("SUM_LIST", 28, "__No category selected"));
            }

        }

        /// <summary>
        /// Each paste hands the same stored clone to createCategory.
        /// </summary>
        private void evPasteCategory(object sender, RoutedEventArgs e)
        {
            if (_categoryCopied != null)
            {
                createCategory(_categoryCopied, true);
            }
        }

        /// <summary>
        /// Shows the category dialog modally. On OK the display indexes are compacted and the
        /// manager creates the category; selecting it then raises the list's selection change,
        /// which fills the grid.
        /// </summary>
        private void createCategory(HN_SumListCategory category, bool fromCopy)
        {
            Dlg_WPF_ManageCategory manageCategoryDialog = new Dlg_WPF_ManageCategory(_sumListManager, category, fromCopy);

            bool? result = manageCategoryDialog.ShowDialog();

            if (result.HasValue && result == true)
            {
                refreshAttributeDisplayIndexes(category);

                if (!_sumListManager.createSumListCategory(category))
                {
                    MessageBox.Show(HN_Localization.Translate("SUM_LIST", 29, "__Failed to create the category"));
                    return;
                }

                lvCategories.SelectedItem = category;
            }
        }

        /// <summary>
        /// Exports every checked category, in DisplayIndex order, into a new file in the current
        /// directory, then opens the file with the shell. Categories with unsaved changes first get
        /// their filters pushed, so the export reflects them.
        /// </summary>
        private void evExportToExcel(object sender, RoutedEventArgs e)
        {
            List<HN_SumListCategory> checkedCategories = new List<HN_SumListCategory>();

            foreach (HN_SumListCategory category in _sumListManager.Categories)
            {
                if(category.IsChecked)
                {

                    if(category.IsSaveNeeded)
                        setFiltersToKernelCategory(category);

                    checkedCategories.Add(category);
                }
            }

            if(checkedCategories.Count == 0)
            {
                MessageBox.Show(HN_Localization.Translate("SUM_LIST", 30, "__You must select at least one category"));
                return;
            }

            string currentDir = System.IO.Directory.GetCurrentDirectory();

            // The name is SumList_ followed by day, month, year, hour, minute, second and
            // millisecond, joined by underscores without zero padding, so repeated exports get
            // distinct names.
            string actualDate = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year;
            string actualTime = DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Millisecond;
            string fullPath = System.IO.Path.Combine(currentDir, "SumList_" + actualDate + "_" + actualTime + ".xls");

            if (!System.IO.File.Exists(fullPath))
            {
                // An empty file is created and its handle disposed before the manager writes to
                // it.
                System.IO.File.Create(fullPath).Dispose();
            }

            checkedCategories = checkedCategories.OrderBy(x => x.DisplayIndex).ToList();

            if (_sumListManager.exportToExcel(checkedCategories, fullPath))
            {
                System.Diagnostics.Process.Start(fullPath);
                return;
            }

            MessageBox.Show(HN_Localization.Translate("SUM_LIST", 31, "__Error while exporting to Excel"));

        }

        /// <summary>
        /// Prints each checked category, going from the last category in the collection to the
        /// first, then brings this window back to the front.
        /// </summary>
        private void evPrintSelectedCategories(object sender, RoutedEventArgs e)
        {
            IEnumerable<HN_SumListCategory> categories = _sumListManager.Categories.Reverse();
            foreach (HN_SumListCategory category in categories)
            {
                if (category.IsChecked)
                    printCategory(category);
            }

            Activate();
        }

        private void evPrintSingleCategory(object sender, RoutedEventArgs e)
        {
            UC_CategoryItem itemUC = sender as UC_CategoryItem;
            printCategory(itemUC.Tag as HN_SumListCategory);
        }

        /// <summary>
        /// Pushes filters when needed, has the manager print the category, then resolves a report
        /// id from the category's report id and name. An empty name or an invalid id falls back to
        /// the default format for the pieces category; a null id prints nothing.
        /// </summary>
        private void printCategory(HN_SumListCategory category)
        {
            if (category.IsSaveNeeded)
                setFiltersToKernelCategory(category);

            _sumListManager.printSingleCategory(category);

            string name = category.AsciiReportName.Trim();
            H_DbIdPtr reportId = H_DbIdPtr.Create(string.Format("{0}/{1}", category.AsciiReportId, name));
            if (string.IsNullOrEmpty(name) || !reportId.IsValid())
            {
                reportId = H_DbIdPtr.Select(ePermanentData.ePermanentData_FormatForDefaultAssignmentPiecesCategory);
            }

            if (reportId == null)
                return;

            printDocuments(reportId.AsText(), category);
        }

        /// <summary>
        /// Reorders categories by drag and drop, only for users with special rights. Dragging down
        /// places the category after the target and dragging up places it before. Example:
        /// [A,B,C,D] with A onto C gives [B,C,A,D]; D onto B gives [A,D,B,C].
        /// </summary>
        private void evCategoryDropped(object sender, RoutedEventArgs e)
        {
            if (!HasSpecialRights)
                return;

            ListItemDropEventArgs args = e as ListItemDropEventArgs;

            HN_SumListCategory draggedCategory = args.FromData.GetData(typeof(HN_SumListCategory)) as HN_SumListCategory;
            HN_SumListCategory targetCategory = args.ToDataContext.DataContext as HN_SumListCategory;

            if (draggedCategory == null || targetCategory == null)
                return;

            int draggedIdx = _sumListManager.Categories.IndexOf(draggedCategory);
            int targetIdx = _sumListManager.Categories.IndexOf(targetCategory);

            // The view's sort is removed while the collection is rearranged and re-added once
            // DisplayIndex is renumbered, so it sorts by the final indexes.
            CategoriesView.SortDescriptions.Clear();

            if (draggedIdx < targetIdx)
            {
                // Inserting before removing keeps targetIdx valid; the dragged item still sits at
                // draggedIdx because it lies before the insert point.
                _sumListManager.Categories.Insert(targetIdx + 1, draggedCategory);
                _sumListManager.Categories.RemoveAt(draggedIdx);
            }
            else
            {
                // When moving up, the insert shifts the original item one place down, so it is
                // removed at draggedIdx + 1. Dropping a category on itself inserts and removes at
                // the same spot and leaves the order unchanged.
                int removeAt = draggedIdx + 1;
                if ((_sumListManager.Categories.Count + 1) > removeAt)
                {
                    _sumListManager.Categories.Insert(targetIdx, draggedCategory);
                    _sumListManager.Categories.RemoveAt(removeAt);
                }
            }

            // DisplayIndex is renumbered 0..n-1 in collection order, and the manager is told only
            // about categories whose index changed.
            int i = 0;
            foreach (HN_SumListCategory cat in _sumListManager.Categories)
            {
                if (cat.DisplayIndex != i)
                {
                    _sumListManager.setCategoryDisplayIndex(cat.Name, i);
                }
                cat.DisplayIndex = i++;
            }

            CategoriesView.SortDescriptions.Add(new SortDescription("DisplayIndex", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Builds a report form for the given id and gives it the email handler, this window's
        /// execute events, the manager's category under the same name and the current job. The
        /// report is generated synchronously, then the form is disposed and the id pointer
        /// released.
        /// </summary>
        private void printDocuments(string dbid, HN_SumListCategory category)
        {
            H_DbIdPtr dbidPtr = H_DbIdPtr.Create(dbid);
            var pMainForm = new Presentation.Winforms.ReportGenerator.MainForm(dbidPtr);

            pMainForm.SendEmailHandler += EmailDialogHelper.OpenViewSendEmailHandler;
            pMainForm.EventExecuteBegin += this.EventExecuteBegin;
            pMainForm.EventExecuteEnd += this.EventExecuteEnd;

            pMainForm.AddObject("SumList", new Kernel.dotnet.wrapper.SumList(_sumListManager.getCategory(category.Name)));
            pMainForm.AddObject("Job", new Kernel.dotnet.wrapper.Job(HN_JobPtr.GetCurrentJob()));

            pMainForm.GenerateReport();
            pMainForm.Dispose();

            dbidPtr.Release();
        }

        /// <summary>
        /// Any edit resets the search and clears the selection; non-empty text searches at once and
        /// shows the first match, because the index is now -1.
        /// </summary>
        private void evSearchAllTextChanged(object sender, TextChangedEventArgs e)
        {
            _currentSearchIdx = -1;
            dgItems.SelectedIndex = -1;
            dgItems.SelectedCells.Clear();
            matchedCells.Clear();

            if (SearchText.Length > 0)
            {
                evSearchNext(sender, e);
            }
        }

        /// <summary>
        /// Escapes the search text for a LIKE pattern in DataTable.Select: '*', '%', '[' and ']'
        /// are each wrapped in brackets so they match literally, and a single quote is doubled
        /// because the pattern sits inside quotes. Example: "50%" becomes "50[%]" and "a'b" becomes
        /// "a''b".
        /// </summary>
        private string EscapeSpecialCharacters(string searchValue)
        {
            var output = new System.Text.StringBuilder(searchValue.Length);
            for (Int32 i = 0; i < searchValue.Length; i++)
            {
                char ch = searchValue[i];

                switch (ch)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        output.Append("[").Append(ch).Append("]");
                        break;
                    case '\'':
                        output.Append("''");
                        break;
                    default:
                        output.Append(ch);
                        break;
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// Looks a column up by its attribute's Name, not by its displayed header, so translated
        /// headers do not matter.
        /// </summary>
        private DataGridColumn findColumnByName(string name)
        {
            foreach (DataGridColumn c in dgItems.Columns)
            {
                HN_SumListAttribute att = c.GetValue(TagAttributeProperty) as HN_SumListAttribute;
                if (att != null && att.Name == name)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Searches in two stages. DataTable.Select with an OR of LIKE tests over every checked
        /// attribute picks candidate rows; each candidate's string values are then compared
        /// case-insensitively to collect the matching cells. Example: checked A and B with text x
        /// give "Convert([A], 'System.String') like '%x%' OR Convert([B], 'System.String') like
        /// '%x%'".
        /// </summary>
        private void searchBasedOnCriteria()
        {
            if (dgItems.ItemsSource == null)
            {
                _currentSearchIdx = -1;
                return;
            }

            if (SearchText == null || SearchText.Length == 0)
            {
                dgItems.SelectedIndex = -1;
                return;
            }

            // ToTable copies the rows in view order, so a row's position in this table is also its
            // position in dgItems.Items.
            DataTable mytable = (dgItems.ItemsSource as DataView).ToTable();

            string filter = "";
            int begin = 0;
            foreach (HN_SumListAttribute a in _categorySelected.Attributes)
            {
                if (a.IsChecked)
                {
                    if (begin != 0)
                    {
                        filter = filter + " OR ";
                    }
                    begin++;

                    filter = filter + "Convert([" + a.Name + "], 'System.String') like '%" + EscapeSpecialCharacters(SearchText) + "%'";
                }
            }
            var totalRowFiltered = mytable.Select(filter);

            // When no row matches, the index and the previous matches are left as they were.
            if (totalRowFiltered.Length == 0) return;

            dgItems.SelectedCells.Clear();
            matchedCells.Clear();
            for (int i = 0; i < totalRowFiltered.Length; i++)
            {
                DataRow r = totalRowFiltered[i];
                int index = mytable.Rows.IndexOf(r);

                int cellCount = 0;
                // Cell positions follow the table's column order, including hidden columns. A
                // match is located in the grid by the name of the column's attribute.
                foreach (object o in r.ItemArray)
                {
                    // Only string values are compared here, so a row selected through a non-string
                    // column adds no cell.
                    string testString = o as string;
                    if (testString == null || testString.Length == 0)
                    {
                        cellCount++;
                        continue;
                    }

                    if (testString.ToLowerInvariant().Contains(SearchText.ToLowerInvariant()))
                    {
                        DataGridColumn column = findColumnByName(mytable.Columns[cellCount].ColumnName);
                        if (column != null)
                        {
                            DataGridCellInfo cell = new DataGridCellInfo(dgItems.Items[index], column);
                            matchedCells.Add(cell);
                        }
                    }

                    cellCount++;
                }
            }
            // The first match becomes current, or -1 when the rows matched but none of their cells
            // did.
            _currentSearchIdx = matchedCells.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// Selects only the current match, makes it the current cell and scrolls it into view; with
        /// no current match the row selection is cleared.
        /// </summary>
        private void showCurrentMatchedCell()
        {
            if (_currentSearchIdx < 0)
            {
                dgItems.SelectedIndex = -1;
                return;
            }
            var cell = matchedCells.ElementAt(_currentSearchIdx);
            dgItems.SelectedCells.Clear();
            dgItems.SelectedCells.Add(cell);
            dgItems.CurrentCell = cell;
            dgItems.ScrollIntoView(cell.Item, cell.Column);
        }

        /// <summary>
        /// A fresh search runs when the index is -1; otherwise the index moves forward one match
        /// and stops at the last one. Example: with three matches the index goes 0, 1, 2, 2.
        /// </summary>
        private void evSearchNext(object sender, RoutedEventArgs e)
        {
            if (_currentSearchIdx == -1)
            {
                searchBasedOnCriteria();
                showCurrentMatchedCell();
                return;
            }

            if (_currentSearchIdx < matchedCells.Count - 1)
            {
                _currentSearchIdx++;
            }

            showCurrentMatchedCell();
        }

        /// <summary>
        /// Enter in the search box acts as Search Next.
        /// </summary>
        private void evStartGlobalSearch(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                evSearchNext(sender, e);
            }
        }

        /// <summary>
        /// Searches again and adds every matched cell to the selection; when rows matched, the
        /// search has cleared the selection first, and the current index is left on the first
        /// match.
        /// </summary>
        private void evShowMatchedItems(object sender, RoutedEventArgs e)
        {
            searchBasedOnCriteria();

            if (matchedCells.Count > 0)
            {
                foreach (DataGridCellInfo cell in matchedCells)
                {
                    dgItems.SelectedCells.Add(cell);
                }
            }
        }

        /// <summary>
        /// While a header is dragged within 50 device-independent pixels of either grid edge, the
        /// grid's template scroll viewer, found by name, scrolls horizontally one unit per drag
        /// event.
        /// </summary>
        private void evColumnHeaderDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            var position = System.Windows.Input.Mouse.GetPosition(dgItems);
            var userGridScrollViewer = FindVisualChildByName<ScrollViewer>(dgItems, "DG_ScrollViewer");

            if (position.X > dgItems.RenderSize.Width - 50)
            {
                userGridScrollViewer.ScrollToHorizontalOffset(userGridScrollViewer.HorizontalOffset + 1);
            }

            if (position.X < 50)
            {
                userGridScrollViewer.ScrollToHorizontalOffset(userGridScrollViewer.HorizontalOffset - 1);
            }
        }


        /// <summary>
        /// Depth-first search of the visual tree for the first element with the given Name. A name
        /// match of another type returns null and ends the search.
        /// </summary>
        private T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                string controlName = child.GetValue(FrameworkElement.NameProperty) as string;
                if (controlName == name)
                {
                    return child as T;
                }
                else
                {
                    var result = FindVisualChildByName<T>(child, name);
                    if (result != null)
                        return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the grid's in-memory sort with a query sort. Clicks cycle NONE to ASCENDING,
        /// then between DESCENDING and ASCENDING, so a column never returns to unsorted this way.
        /// The attribute is flagged as filtered and changed so the order is queried and the header
        /// highlighted.
        /// </summary>
        public void SortHandler(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;

            HN_SumListAttribute attribute = e.Column.GetValue(TagAttributeProperty) as HN_SumListAttribute;

            if (attribute.OrderBy == eOrderBy.NONE)
                attribute.OrderBy = eOrderBy.ASCENDING;
            else if (attribute.OrderBy == eOrderBy.ASCENDING)
                attribute.OrderBy = eOrderBy.DESCENDING;
            else
                attribute.OrderBy = eOrderBy.ASCENDING;

            attribute.FiltersChanged = true;
            attribute.HasFilters = true;

            RefreshDataGrid(_categorySelected);
        }

        /// <summary>
        /// Starts an availability run once the customer information checks out: resets the counters
        /// and progress bar, disables the button and sends the first batch from position 0.
        /// </summary>
        public void evGetAvailabilities(object sender, RoutedEventArgs e)
        {
            if (!HN_SapStock.AreCustomerInformationsValid()) 
            {
                MessageBox.Show(HN_Localization.Translate("SUM_LIST", 59, "__Company Address and/or Com@lu Customer Number is not valid"));
                return;
            }

            _isProcessingAvailabilities = true;
            _stopProcessAvailabilities = false;
            // The total is taken from the grid rows, while the batches are drawn from the pointer
            // map. The run finishes once the service reports at least this many results, or
            // once no keys remain to be sent.
            _nbItemsToCheck = dgItems.Items.Count;
            _nbItemsDone = 0;

            btnAvailabilities.IsEnabled = false;
            pbAvailabilities.Visibility = Visibility.Visible;
            pbAvailabilities.Value = 0;
            
            StartProcessAvailabilities(0);
        }

        /// <summary>
        /// Collects the batch's pointer keys from the map by position, fills a new stock query with
        /// them and runs the query on a worker thread. The result is posted back to the dispatcher
        /// at Background priority, where EndProcessAvailabilities decides whether a next batch
        /// starts at newStartIndexProcessing.
        /// </summary>
        private void StartProcessAvailabilities(int startIndexProcessing)
        {
            List<String> orderPtrList = new List<string>();

            int newStartIndexProcessing = startIndexProcessing;
            if (_intervalAvailabilies != -1)
            {
                // With a batch size of 50 and 120 keys, batches cover positions 0–49, 50–99 and
                // 100–119; after the third no keys remain.
                while (newStartIndexProcessing < (startIndexProcessing + _intervalAvailabilies) && newStartIndexProcessing < _categoryOrderRow.Count)
                {
                    orderPtrList.Add(_categoryOrderRow.ElementAt(newStartIndexProcessing++).Key);
                }
            } 
            else
            {
                for (int i = 0; i < _categoryOrderRow.Count; i++)
                {
                    orderPtrList.Add(_categoryOrderRow.ElementAt(i).Key);
                }
            }

            HN_SapStock sapStock = new HN_SapStock();

            sapStock.SetExecutedFromSumList(true);
            sapStock.FillParameters(orderPtrList);

            new Thread(() => {
                var result = sapStock.GetAvailabilitiesOf();

                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, () =>
                {
                    // The next batch starts only when EndProcessAvailabilities reports that more
                    // work remains; it ends the run when batching is off or no keys remain. Each
                    // batch is therefore chained after the previous one finishes, and two batches
                    // never overlap.
                    if (EndProcessAvailabilities(result, _intervalAvailabilies != -1 && newStartIndexProcessing < _categoryOrderRow.Count))
                        StartProcessAvailabilities(newStartIndexProcessing);
                });
                
            }).Start();    
        }

        /// <summary>
        /// Applies one batch result on the UI thread and returns whether another batch should
        /// follow. The result holds parallel lists under "OrderPtr" and "ErrorCode", and the first
        /// list's length gives the number of results. Each code is written into the Availability
        /// cell of its row when that column is shown, and all pairs are written to the database.
        /// </summary>
        private bool EndProcessAvailabilities(Dictionary<string, List<string>> result, bool keysRemain)
        {
            // A pending stop ends the run without applying this result.
            if (_stopProcessAvailabilities)
            {
                pbAvailabilities.Visibility = Visibility.Collapsed;
                btnAvailabilities.IsEnabled = true;
                _isProcessingAvailabilities = false;

                return false;
            }

            if (result != null && result.Count > 0)
            {
                Dictionary<string, string> orderPtrCount = new Dictionary<string, string>();

                int nbResult = result.First().Value.Count;
                _nbItemsDone += nbResult;

                for (int i = 0; i < nbResult; i++)
                {
                    string orderPtrKey = result["OrderPtr"][i];
                    string errorCode = result["ErrorCode"][i];

                    if (_hasAvailabilityColumn && _categoryOrderRow.ContainsKey(orderPtrKey))
                    {
                        DataRowView rowToUpdate = _categoryOrderRow[orderPtrKey];
                        rowToUpdate["Availability"] = errorCode;
                    }

                    orderPtrCount.Add(orderPtrKey, errorCode);
                }

                if (_hasAvailabilityColumn)
                    dgItems.Items.Refresh();

                // Storing the codes in the database keeps them when the rows are queried again.
                SQLiteCommand orderListCommand = _sqlConnection.CreateCommand();
                orderListCommand.CommandText = _sumListManager.getSQLUpdateAvailabilities(orderPtrCount);

                orderListCommand.ExecuteNonQuery();
            }

            // Integer percentage: 30 done out of 120 gives 25.
            if (_nbItemsToCheck != 0)
                pbAvailabilities.Value = (_nbItemsDone * 100) / _nbItemsToCheck;

            // Completion is measured against the grid's row count when the run started. If the
            // service returns fewer results than requested, that test never passes, and the run
            // ends once no keys remain to be sent.
            if (_nbItemsDone >= _nbItemsToCheck || !keysRemain)
            {
                pbAvailabilities.Visibility = Visibility.Collapsed;
                btnAvailabilities.IsEnabled = true;
                _isProcessingAvailabilities = false;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Requests a stop only when a run is active; the worker thread finishes its call and the
        /// callback ends the chain.
        /// </summary>
        private void evClosingWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _stopProcessAvailabilities = _isProcessingAvailabilities;
        }

        private void evCheckAllCategories(object sender, RoutedEventArgs e)
        {
            checkUncheckCategories(true);
        }

        private void evUncheckAllCategories(object sender, RoutedEventArgs e)
        {
            checkUncheckCategories(false);
        }

        /// <summary>
        /// Sets the checked state of every category shown in the list.
        /// </summary>
        private void checkUncheckCategories(bool check)
        {
            foreach(HN_SumListCategory cat in lvCategories.Items)
            {
                cat.IsChecked = check;
            }
        }

        private void wSumList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #endregion

    }


}
