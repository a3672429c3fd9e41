/*
 * Edits a sum-list category: its name, code/ID, ASCII report and which columns it shows, with a
 * search box over the column list. For a category with no attributes the constructor copies every
 * column from the manager, all checked; otherwise it counts the checked columns and decides
 * whether the clear-filters button and report selector are offered, based on filters, the
 * reference flag and the user's special rights. Internal attributes never enter the checked count,
 * so select-all compares it with the attribute count minus the internal ones. evDone only
 * validates the name and ID already on CategoryManaged and sets IsReference before closing with a
 * true DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Kernel.dotnet;
using Kernel.dotnet.SumList;

namespace Presentation.WPF.SumList
{
    public partial class Dlg_WPF_ManageCategory : Window
    {
        private HN_SumListManagement _manager;
        private bool _disableProcessSelectAll;
        private bool _disableProcessCheckbox;
        /// <summary>
        /// Name and ID at open time are left null for a new category, so evDone can tell an
        /// unchanged name or ID from a clash with another category.
        /// </summary>
        private string _oldCategoryName;
        private string _oldCategoryID;
        /// <summary>
        /// Number of attributes flagged IsInternal, subtracted from the total wherever the checked
        /// count is compared with it.
        /// </summary>
        private int _nbInternalAttributes;
        /// <summary>
        /// When set, the dialog edits a copy, so any existing category with the same name or ID is
        /// a clash, even an unchanged one.
        /// </summary>
        private bool _fromCopy;

        /// <summary>
        /// Count of checked non-internal attributes, adjusted by the checkbox handlers.
        /// </summary>
        public static readonly DependencyProperty NbAttributesCheckedProperty = DependencyProperty.Register("NbAttributesChecked", typeof(int), typeof(Dlg_WPF_ManageCategory));
        public int NbAttributesChecked
        {
            get => (int)GetValue(NbAttributesCheckedProperty);
            set => SetValue(NbAttributesCheckedProperty, value);
        }

        public HN_SumListCategory CategoryManaged { get; set; }
        public ICollectionView AttributesView { get; set; }

        public Dlg_WPF_ManageCategory(HN_SumListManagement manager, HN_SumListCategory category, bool fromCopy)
        {
            // Read once; it governs the clear-filters button, the ASCII report controls and the ID
            // prefix selector.
            bool hasSpecialRights = HN_UserConfiguration.GetInstance().HasSpecialRights();

            InitializeComponent();
            TranslateControls();

            this.CategoryManaged = category;
            _manager = manager;
            _fromCopy = fromCopy;

            // No attributes means a new category: every column from the manager is copied in as
            // checked.
            if (category.Attributes.Count == 0)
            {
                // Add columns to category
                foreach (HN_SumListAttribute attSource in _manager.getAllColumns())
                {
                    HN_SumListAttribute attribute = new HN_SumListAttribute(attSource, false);
                    attribute.IsChecked = true;
                    attribute.DisplayIndex = Int32.MaxValue;
                    if (attSource.IsInternal)
                        _nbInternalAttributes++;
                    category.Attributes.Add(attribute);
                }
                // All copied columns are checked, so the count is the total minus the internal
                // ones and the select-all box gets ticked; example: 12 columns with 2 internal
                // gives 10.
                NbAttributesChecked = category.Attributes.Count - _nbInternalAttributes;
                // A fresh category has no filters to clear.
                btnClearFilters.Visibility = Visibility.Hidden;
                if (NbAttributesChecked == category.Attributes.Count - _nbInternalAttributes)
                    cbSelectAll.IsChecked = true;
            }
            else
            {
                bool hasFilters = false;
                _oldCategoryName = category.Name;
                // Stored in the same Code/Name form that evDone builds for its uniqueness check.
                _oldCategoryID = $"{category.CategoryIdCode}/{category.CategoryIdName}";
                foreach (HN_SumListAttribute attribute in category.Attributes)
                {
                    if (attribute.IsChecked)
                    {
                        if (!attribute.IsInternal)
                            NbAttributesChecked++;
                        // Only checked attributes count as filtered, matching evClearFilters,
                        // which resets only checked attributes.
                        hasFilters = hasFilters || attribute.HasFilters;
                    }
                    if (attribute.IsInternal)
                        _nbInternalAttributes++;
                }

                // Clear-filters stays visible only when some checked column is filtered and the
                // category is not a reference one, unless the user has special rights; the same
                // rule locks the ASCII report controls.
                if((!hasFilters) || (category.IsReference && (!hasSpecialRights)))
                    btnClearFilters.Visibility = Visibility.Hidden;
                if (category.IsReference && (!hasSpecialRights))
                {
                    lbAsciiReport.IsEnabled = false;
                    ucAsciiReport.IsEnabled = false;
                }

                // Select-all is ticked under the flag so its handler does not reset every
                // attribute's checked state and display index.
                if (NbAttributesChecked == category.Attributes.Count - _nbInternalAttributes)
                {
                    _disableProcessSelectAll = true;
                    cbSelectAll.IsChecked = true;
                    _disableProcessSelectAll = false;
                }
            }

            // Create a ICollectionView for the ListView
            AttributesView = CollectionViewSource.GetDefaultView(category.Attributes);


            // Always collapsed
            cbIsReference.Visibility = Visibility.Collapsed;


            // Get languages list
            List<string> languageItemFabricatorList = HN_UserConfiguration.GetInstance().GetLanguageItemFabricatorList();
            // Init UCs                
            ucAsciiReport.fillFabricatorList(languageItemFabricatorList);
            // The ID control gets the same list; its prefix combo is then locked for users without
            // special rights, and its picker button is always hidden.
            uC_CategoryId.fillFabricatorList(languageItemFabricatorList);
            // Only super user can select #Prefix
            if(!hasSpecialRights)
                uC_CategoryId.cbIdPrefix.IsEnabled = false;
            // Always hide button
            uC_CategoryId.btnOpenPicker.Visibility = Visibility.Collapsed;

            // Only a category without a report name takes the user's default; the default string
            // is parsed as a permanent-data id whose Prefix becomes AsciiReportId and whose ID
            // becomes AsciiReportName.
            if (String.IsNullOrEmpty(category.AsciiReportName))
            {
                string asciiReportDefault = HN_UserConfiguration.GetInstance().GetDefaultSumListReport();
                if (!String.IsNullOrEmpty(asciiReportDefault))
                {
                    HN_PermanentDataId asciiReportDefaultDB = new HN_PermanentDataId(asciiReportDefault);
                    category.AsciiReportId = asciiReportDefaultDB.Prefix;
                    category.AsciiReportName = asciiReportDefaultDB.ID;
                }
            }
            // CategoryManaged and AttributesView are plain properties with no change notification,
            // so the context is set only after they and the default report are in place.
            DataContext = this;

            Icon = HN_Utils.GetBrandIconAsImageSource();
        }
        // ~Constructors ---------------------

        // Internal methods ------------------
        private void TranslateControls()
        {
            HN_Localization tr = new HN_Localization("SUM_LIST");

            Title = tr.Translate(52, "__Create/Edit a category");
            tbName.Text = tr.Translate(1, "__Name");
            tbDescription.Text = tr.Translate(2, "__Description");
            cbSelectAll.Content = tr.Translate(3, "__Show all columns");
            btnClearFilters.ToolTip = tr.Translate(4, "__Delete all filters currently applied");
            cbIsReference.Content = tr.Translate(5, "__Is Reference Category");
            btnOK.Content = tr.Translate(6, "__OK");
            btnCancel.Content = tr.Translate(7, "__Cancel");

            lbAsciiReport.Text = tr.Translate(45, "__ASCII Report");
            lbAsciiReport.ToolTip = tr.Translate(46, "__Please, select an ascii data to be used for printing");
            ucAsciiReport.ToolTip = lbAsciiReport.ToolTip;
            tbId.Text = tr.Translate(54, "__Code");
        }
        // ~Class methods --------------------

        // Window Events ---------------------
        private void evDone(object sender, RoutedEventArgs e)
        {
            // Check mandatory values
            if (String.IsNullOrEmpty(CategoryManaged.Name))
            {
                System.Windows.MessageBox.Show(HN_Localization.Translate("SUM_LIST", 16, "__Category's name must be filled")
                    , HN_Localization.Translate("SUM_LIST", 17, "__Error")
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Check unique value
            if (_manager.categoryExists(CategoryManaged.Name))
            {
                // A name match is a clash unless this is an edit that kept its original name; for
                // a new category _oldCategoryName is null, so any match fails. Example: editing
                // category A without renaming passes, while a copy of A still named A is rejected.
                if (_fromCopy || (_oldCategoryName != CategoryManaged.Name))
                {
                    System.Windows.MessageBox.Show(HN_Localization.Translate("SUM_LIST", 18, "__A category with the same name already exists")
                        , HN_Localization.Translate("SUM_LIST", 17, "__Error")
                        , MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            // Check mandatory ID
            if (String.IsNullOrEmpty(CategoryManaged.CategoryIdName))
            {
                System.Windows.MessageBox.Show(HN_Localization.Translate("SUM_LIST", 76, "__Please enter an ID")
                    , HN_Localization.Translate("SUM_LIST", 17, "__Error")
                    , MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // Check unique mandatory ID
            string IDFull = $"{CategoryManaged.CategoryIdCode}/{CategoryManaged.CategoryIdName}";
            // The ID is checked in the same Code/Name form stored at open, with the same rule as
            // the name: only an edit that keeps its own ID may match an existing category.
            H_DbIdPtr idCategory = H_DbIdPtr.Create(IDFull);
            if(_manager.categoryExistsByID(idCategory))
            {
                if (_fromCopy || (_oldCategoryID != IDFull))
                {
                    System.Windows.MessageBox.Show(HN_Localization.Translate("SUM_LIST", 75, "__A category with the same ID already exists")
                        , HN_Localization.Translate("SUM_LIST", 17, "__Error")
                        , MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            // Check is reference
            CategoryManaged.IsReference = CategoryManaged.CategoryIdCode != "K";

            // OK
            DialogResult = true;
        }

        private void evSelectAllAttributes(object sender, RoutedEventArgs e)
        {
            if (_disableProcessSelectAll)
                return;

            _disableProcessCheckbox = true;
            bool isChecked = (cbSelectAll.IsChecked == true) ? true : false;
            foreach (HN_SumListAttribute att in CategoryManaged.Attributes)
            {
                att.IsChecked = isChecked;
                att.DisplayIndex = Int32.MaxValue;
            }
            // Internal attributes are checked or unchecked here too, but they never enter the
            // count.
            NbAttributesChecked = ((isChecked == true) ? CategoryManaged.Attributes.Count - _nbInternalAttributes : 0);
            _disableProcessCheckbox = false;
        }

        private void evApplyFilter(object sender, TextChangedEventArgs e)
        {
            // Re-assigning the filter makes the view re-run OnApplyFilter on every attribute's
            // displayed name, matching case-insensitively against the current search text.
            AttributesView.Filter = OnApplyFilter;
        }

        private bool OnApplyFilter(object o)
        {
            HN_SumListAttribute att = (HN_SumListAttribute)o;
            return att.DisplayedName.ToLower().Contains(tbSearch.Text.ToLower());
        }

        private void evAttributeChecked(object sender, RoutedEventArgs e)
        {
            // Special check for SelectAll checkbox
            if (_disableProcessCheckbox)
                return;

            CheckBox cb = sender as CheckBox;
            // The checkbox's Tag supplies the attribute, and the count moves by one per click.
            HN_SumListAttribute att = cb.Tag as HN_SumListAttribute;
            if (cb.IsChecked == true)
                NbAttributesChecked++;
            else
                NbAttributesChecked--;
            att.DisplayIndex = Int32.MaxValue;   // Force reordering of columns when grid is created

            // Update SelectAll checkbox
            _disableProcessSelectAll = true;
            // Select-all is refreshed under the flag so evSelectAllAttributes returns at once
            // instead of overwriting every attribute.
            if (NbAttributesChecked == CategoryManaged.Attributes.Count - _nbInternalAttributes)
                cbSelectAll.IsChecked = true;
            else
                cbSelectAll.IsChecked = false;
            _disableProcessSelectAll = false;
        }

        private void evClearFilters(object sender, RoutedEventArgs e)
        {
            // Ask question
            if (System.Windows.MessageBox.Show(HN_Localization.Translate("SUM_LIST", 19, "__Are you sure you want to remove all filters on this category ?")
                , HN_Localization.Translate("SUM_LIST", 8, "__Filters"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;

            // Only checked, filtered attributes are reset; FiltersChanged marks each of them as
            // changed.
            foreach (HN_SumListAttribute att in CategoryManaged.Attributes)
            {
                if (att.IsChecked && att.HasFilters)
                {
                    att.CurrentValues = null;
                    att.OrderBy = eOrderBy.NONE;
                    att.HasFilters = false;
                    att.FiltersChanged = true;
                }
            }
        }

        private void evSelectAsciiReport(object sender, RoutedEventArgs e)
        {
            // The manager updates the category's report; Activate then brings this dialog back to
            // the foreground.
            _manager.setAsciiReport(this.CategoryManaged);
            Activate();
        }

        // ~Window Events --------------------
    }
}
