/*
 * Shows customer articles from the selection manager in a grid where the user ticks articles,
 * narrows the list by type and by a typed prefix, and sees a preview image and details for the
 * highlighted row. Choosing a type rebuilds the grid's items from the manager's full list and puts
 * the previous sort back. The search prefix is then applied through the default collection view's
 * filter. It is matched against the article name when the grid is sorted by name, and against the
 * article number otherwise. Save asks the manager to write the selection back and returns true;
 * Cancel just closes.
 */
using System;
using System.IO;
using System.CodeDom;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using Kernel.dotnet;
using Kernel.dotnet.IPAArticleSelection;

namespace Presentation.WPF.IPAArticleSelection
{
    public partial class Dlg_IPAArticleSelection : Window
    {
        /// <summary>
        /// Supplies the articles, the type list, the preview images and the write-back on save; the
        /// grid's Selected flags live on its article items.
        /// </summary>
        HN_IPAArticleSelectionManager _manager;
        
        HN_Localization _loc = new HN_Localization("IPA");

        public Dlg_IPAArticleSelection(HN_IPAArticleSelectionManager manager)
        {
            _manager = manager;
            this.InitializeComponent();
            InitializeGrids();
            TranslateControls();
            // ToList gives the grid its own list of all articles; the type-filter handler later
            // replaces it with a filtered list.
            _PieceArticles.ItemsSource = manager.CustomerArticles.ToList();

            this.CBX_Filter.ItemsSource = manager.CustomerArticlesTypes;
            // When the manager's current type is not among the offered types, the first entry is
            // chosen instead.
            if (CBX_Filter.Items.Contains(manager.CustomerArticleType))
            {
                CBX_Filter.SelectedItem = manager.CustomerArticleType;
            }
            else
            {
                CBX_Filter.SelectedIndex = 0;
            }
            Icon = HN_Utils.GetBrandIconAsImageSource();
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as DataGrid).Items.SortDescriptions.Add(
                new SortDescription("ArticleId", ListSortDirection.Ascending));
            // Right after the default sort by article number, the first row is selected, so the
            // preview panel shows an article from the start.
            DoSelectFirstDataGridElement(sender as DataGrid);
        }
        
        private void DoSelectFirstDataGridElement(DataGrid dataGrid)
        {
            if (dataGrid != null && dataGrid.HasItems)
            {
                dataGrid.Focus();
                if (dataGrid.Items != null && dataGrid.Items.Count > 0)
                {
                    dataGrid.SelectedIndex = 0;
                }
            }
        }

        private void _PieceArticles_ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var columnHeader = sender as System.Windows.Controls.Primitives.DataGridColumnHeader;
            if (columnHeader != null)
            {
                // A header click changes the sort column, so the search filter is pointed at that
                // column's sort path.
                SetCollectionViewFilter(columnHeader.Column.SortMemberPath);
            }
        }

        /// <summary>
        /// Matches case-insensitively by prefix. With any sort path except "ArticleName" and "ab"
        /// typed, "AB-100" stays and "XAB" is hidden. A lone "*" becomes an empty prefix, which
        /// keeps every item. Empty or whitespace-only text removes the filter.
        /// </summary>
        private void SetCollectionViewFilter(string sortMemberPath)
        {
            if (_PieceArticles.ItemsSource == null) return;
            
            if (sortMemberPath != "ArticleName" && TXT_Search != null && !string.IsNullOrEmpty(TXT_Search.Text) && !string.IsNullOrWhiteSpace(TXT_Search.Text))
            {
                string textboxText = TXT_Search.Text;
                if (string.Compare(textboxText, "*") == 0)
                {
                    textboxText = "";
                }
                // The filter sits on the default view of the current items source, so it is lost
                // when the source is replaced and must be set again.
                ICollectionView collectionViewBad = CollectionViewSource.GetDefaultView(_PieceArticles.ItemsSource);
                collectionViewBad.Filter = new Predicate<object>((item) =>
                    {
                        HN_IPAArticleSelectionItem article = item as HN_IPAArticleSelectionItem;

                        return article.ArticleId.StartsWith(textboxText, StringComparison.InvariantCultureIgnoreCase);
                    });
                collectionViewBad.Refresh();
                return;
            }

            if (TXT_Search != null && !string.IsNullOrEmpty(TXT_Search.Text) && !string.IsNullOrWhiteSpace(TXT_Search.Text))
            {
                string textboxText = TXT_Search.Text;
                if (string.Compare(textboxText, "*") == 0)
                {
                    textboxText = "";
                }
                ICollectionView collectionViewDesc = CollectionViewSource.GetDefaultView(_PieceArticles.ItemsSource);
                collectionViewDesc.Filter = new Predicate<object>((item) =>
                {
                    HN_IPAArticleSelectionItem article = item as HN_IPAArticleSelectionItem;

                    return article.ArticleName.StartsWith(textboxText, StringComparison.InvariantCultureIgnoreCase);
                });
                collectionViewDesc.Refresh();
                return;
            }


            // With no usable search text, any earlier filter is cleared so all items of the
            // current source show.
            ICollectionView normalCollectionView = CollectionViewSource.GetDefaultView(_PieceArticles.ItemsSource);
            normalCollectionView.Filter = null;
            normalCollectionView.Refresh();
        }

        private void InitializeGrids()
        {
            DataGridTemplateColumn selectedCol = new DataGridTemplateColumn();
            selectedCol.Header = _loc.Translate(20, "__Selected");

            // The check box column is built in code with a two-way binding to Selected that
            // updates on every change, so a tick is written straight to the article item.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(CheckBox));
            Binding selectBinding = new Binding();
            selectBinding.Path = new PropertyPath("Selected");
            selectBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            selectBinding.Mode = BindingMode.TwoWay;

            factory.SetValue(CheckBox.IsCheckedProperty, selectBinding);
            DataTemplate temp = new DataTemplate() { VisualTree = factory };
            selectedCol.CellTemplate = temp;


            _PieceArticles.Columns.Add(selectedCol);

            // The text columns are read-only and share the width equally at 2* each. Their binding
            // paths also serve as the sort paths that SetCollectionViewFilter compares with
            // "ArticleName".
            _PieceArticles.Columns.Add(new DataGridTextColumn()
            {
                Header = _loc.Translate(16, "__Article number"),
                Binding = new Binding("ArticleId"),
                IsReadOnly = true,
                Width = new DataGridLength(2, DataGridLengthUnitType.Star)
            });

            _PieceArticles.Columns.Add(new DataGridTextColumn()
            {
                Header = _loc.Translate(18, "__Description"),
                Binding = new Binding("ArticleName"),
                IsReadOnly = true,
                Width = new DataGridLength(2, DataGridLengthUnitType.Star)
            });

            _PieceArticles.Columns.Add(new DataGridTextColumn()
            {
                Header = _loc.Translate(19, "__Type"),
                Binding = new Binding("ArticleTypeStr"),
                IsReadOnly = true,
                Width = new DataGridLength(2, DataGridLengthUnitType.Star)
            });
        }

        private void TranslateControls()
        {
            this.Title = _loc.Translate(26, "__Customer articles");

            _PieceArticleGrp.Header = _loc.Translate(21, "__Piece Articles");
            LBL_Id.Content = _loc.Translate(16, "__Article number");
            LBL_Description.Content = _loc.Translate(18, "__Description");
            LBL_Type.Content = _loc.Translate(19, "__Type");
            LBL_Search.Content = _loc.Translate(22, "__Search");
            LBL_Filter.Content = _loc.Translate(23, "__Filter");
            _saveBtn.Content = _loc.Translate(24, "__Save");
            _cancelBtn.Content = _loc.Translate(25, "__Cancel");
        }

        private void SaveClick(object sender, RoutedEventArgs e)
        {
            // The manager writes the ticked state of its articles back before the dialog reports
            // true.
            _manager.WritePropertyToVELRANEXObject();
            DialogResult = true;
            this.Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // DialogResult stays unset here, so ShowDialog returns false and the manager's
            // write-back is not called.
            this.Close();
        }

        private void CBX_Filter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps only articles whose type text equals the chosen entry, or every article when
            // the translated "All types" entry is chosen.
            List<HN_IPAArticleSelectionItem> articlesWithCurrentType = new List<HN_IPAArticleSelectionItem>();
            string allTypesTranslation = _loc.Translate(27, "__All types");
            string selectedElement = (string)(sender as ComboBox).SelectedValue;

            // Reads the current first sort, defaulting to ascending by article number, before the
            // items source is replaced; it is then added to the new source.
            string sortMemberPath = "ArticleId";
            ListSortDirection sortDir = ListSortDirection.Ascending;
            if (_PieceArticles.Items.SortDescriptions.Count() != 0)
            {
                sortMemberPath = _PieceArticles.Items.SortDescriptions[0].PropertyName;
                sortDir = _PieceArticles.Items.SortDescriptions[0].Direction;
            }

            foreach (HN_IPAArticleSelectionItem article in _manager.CustomerArticles)
            {
                if (article.ArticleTypeStr == selectedElement || 
                    selectedElement.Equals(allTypesTranslation))
                {
                    articlesWithCurrentType.Add(article);
                }
            }

            _PieceArticles.ItemsSource = articlesWithCurrentType;

            _PieceArticles.Items.SortDescriptions.Add(new SortDescription(sortMemberPath, sortDir));
            // Only the first column with the matching sort path gets its header arrow set to the
            // kept direction.
            foreach (DataGridColumn column in _PieceArticles.Columns)
            {
                if (column.SortMemberPath == sortMemberPath)
                {
                    column.SortDirection = sortDir;
                    break;
                }
            }
            // The new source has no filter yet, so the search text is applied to it again.
            SetCollectionViewFilter(sortMemberPath);
        }

        private void TXT_Search_KeyUp(object sender, KeyEventArgs e)
        {
            // The search is reapplied only while a sort exists, because the sort's property
            // decides which field the prefix is tested against; with no sort, typing leaves the
            // filter unchanged.
            if (_PieceArticles.Items.SortDescriptions.Count() != 0)
            {
                SetCollectionViewFilter(_PieceArticles.Items.SortDescriptions[0].PropertyName);
            }         
        }

        private void _PieceArticles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = (HN_IPAArticleSelectionItem)_PieceArticles.SelectedItem;

            // There is no selection when the grid is cleared or the filter hides the selected row;
            // the preview then keeps its last content.
            if (selectedItem == null)
            {
                return;
            }

            String articleId = "";
            String articleName = "";
            String articleType = "";

            var bitmapImage = new BitmapImage();
            // The manager fills the number, name and type strings through the ref parameters and
            // returns image data sized to the image control.
            var imageStream = _manager.GetArticleImage(selectedItem.ArticleId, ArticleImage.Width, ArticleImage.Height, ref articleId, ref articleName, ref articleType);

            if (imageStream != null)
            {
                bitmapImage.BeginInit();
                // Decodes the picture from a new MemoryStream over the returned bytes.
                bitmapImage.StreamSource = new MemoryStream(imageStream.ToArray());
                bitmapImage.EndInit();

                ArticleImage.BeginInit();
                ArticleImage.Source = bitmapImage;
                ArticleImage.EndInit();
            }
            else
            {
                // Without image data, the preview is emptied so the previous article's picture
                // does not linger.
                ArticleImage.BeginInit();
                ArticleImage.Source = null;
                ArticleImage.EndInit();
            }

            TXT_Id.Text = articleId;
            TXT_Description.Text = articleName;
            TXT_Type.Text = articleType;

            // Selecting a row while the current column is the first one (the check box column)
            // toggles Selected. For example, an unticked article becomes ticked, and a ticked one
            // is unticked.
            if (_PieceArticles.CurrentColumn != null && _PieceArticles.CurrentColumn.DisplayIndex == 0)
            {
                if (selectedItem.Selected)
                {
                    selectedItem.Selected = false;
                    return;
                }
                else
                {
                    selectedItem.Selected = true;
                }
            }
        }
    }
}
