/*
 * Lets the user choose which values of one sum-list column stay visible and how that column is
 * sorted, then writes the result back onto the column's attribute. The constructor loads the
 * column's values through an SQL request, wraps each in an HN_SumListValue and seeds a running
 * count of checked values; the list is shown through a default collection view that the search box
 * filters. The per-value checkbox handler and the select-all handler keep that count and the
 * select-all box in step, each using a flag to ignore the events the other one triggers. evDone
 * turns the checked set and the sort choice into the attribute's CurrentValues, OrderBy,
 * FiltersChanged and HasFilters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using Kernel.dotnet;
using Kernel.dotnet.SumList;

namespace Presentation.WPF.SumList
{
    public partial class Dlg_WPF_FilterAttributes : Window
    {
        /// <summary>
        /// Attribute looked up by column name; it supplies the initial sort order and is written
        /// only in evDone.
        /// </summary>
        private HN_SumListAttribute _attribute;
        private bool _disableProcessSelectAll;
        private bool _disableProcessCheckbox;
        private List<HN_SumListValue> _values = new List<HN_SumListValue>();

        /// <summary>
        /// Running number of checked values, held as a dependency property so the window can bind
        /// to it; comparing it with _values.Count decides whether select-all is on.
        /// </summary>
        public static readonly DependencyProperty NbValuesCheckedProperty = DependencyProperty.Register("NbValuesChecked", typeof(int), typeof(Dlg_WPF_FilterAttributes));
        public int NbValuesChecked
        {
            get => (int)GetValue(NbValuesCheckedProperty);
            set => SetValue(NbValuesCheckedProperty, value);
        }

        public ICollectionView ValuesView { get; set; }
        
        // Constructors ----------------------
        public Dlg_WPF_FilterAttributes(HN_SumListManagement manager, HN_SumListCategory category, string columnName)
        {
            _attribute = category.getAttributeByName(columnName);

            InitializeComponent();
            TranslateControls();

            // Column 0 of the result holds the raw value; optional columns 1 and 2 carry per-row
            // checked and available flags.
            DataTable tableValues = Dlg_WPF_SumList.RequestSQL(manager.getSQLCategoryColumnData(category, columnName), true);

            foreach (DataRow row in tableValues.Rows)
            {
                string value = row.Field<string>(0);
                string displayedValue = value;

                // Manage special case of 'ArticleType'
                if (tableValues.Columns[0].ColumnName == "ArticleType")
                    displayedValue = manager.translateArticleType(int.Parse(value));
                else if (string.IsNullOrEmpty(value))
                    displayedValue = HN_Localization.Translate("SUM_LIST", 15, "(__empty)");
                else if (tableValues.Columns[0].ColumnName == "CalculationVariable")
                    displayedValue = manager.translateCalculationVariable(value);

                // In some categories (currently K), selection mode may not be the standard one.
                // If the tableValue has got a 2nd column, then first one is the value (index 0), and the second is the flag IsChecked;
                // otherwise, the standard case is used.
                bool isChecked = true;
                // Any non-null cell in column 1 counts as checked; a one-column result leaves
                // every value checked, so a plain column opens with all values selected.
                if (tableValues.Columns.Count >= 2)
                    isChecked = !row.IsNull(1);

                bool isAvailable = false;
                // Availability stays false unless a third column exists and its cell is non-null.
                if (tableValues.Columns.Count >= 3)
                    isAvailable = !row.IsNull(2);

                _values.Add(new HN_SumListValue() { Value = value, DisplayedValue = displayedValue, IsChecked = isChecked, IsAvailable = isAvailable });
                if (isChecked)
                    NbValuesChecked++;
            }

            // When every value starts checked, the select-all box is ticked under the flag so
            // evSelectAllValues returns at once instead of re-setting every value.
            if (NbValuesChecked == _values.Count)
            {
                _disableProcessSelectAll = true;
                cbSelectAllValues.IsChecked = true;
                _disableProcessSelectAll = false;
            }

            // A NONE sort order leaves both radio buttons unchecked.
            rbSortAscending.IsChecked = _attribute.OrderBy == eOrderBy.ASC;
            rbSortDescending.IsChecked = _attribute.OrderBy == eOrderBy.DESC;

            // Create a ICollectionView for the ListView
            ValuesView = CollectionViewSource.GetDefaultView(_values);

            DataContext = this;

            Icon = HN_Utils.GetBrandIconAsImageSource();
        }
        // ~Constructors ---------------------

        // Class methods ---------------------
        private void TranslateControls()
        {
            HN_Localization tr = new HN_Localization("SUM_LIST");

            Title = tr.Translate(8, "__Filters");
            tbSortValuesBy.Text = tr.Translate(9, "__Sort values by");
            rbSortAscending.ToolTip = tr.Translate(10, "__ASC");
            rbSortDescending.ToolTip = tr.Translate(11, "__DESC");
            tbASC.Text = tr.Translate(10, "__ASC");
            tbDESC.Text = tr.Translate(11, "__DESC");
            cbSelectAllValues.Content = tr.Translate(12, "__Select all values");
            btnApply.Content = tr.Translate(13, "__Apply");
            btnCancel.Content = tr.Translate(14, "__Cancel");
        }
        // ~Class methods --------------------

        // Window Events ---------------------
        private void evDone(object sender, RoutedEventArgs e)
        {
            // The old order is kept so a sort-only change can still set FiltersChanged when the
            // values comparison below finds no difference.
            eOrderBy oldOrderBy = _attribute.OrderBy;

            // Check if values have changed
            if (_attribute.CurrentValues != null)
                _attribute.FiltersChanged = !(_attribute.CurrentValues.Equals(_values));
            else if (_values != null)
                _attribute.FiltersChanged = true;

            // Update DataModel to manage the filtering : if NbValuesChecked == values.Count => this means that user has check all values => we should not propose filtering
            _attribute.CurrentValues = (NbValuesChecked == _values.Count) ? null : _values;
            _attribute.OrderBy = ((rbSortAscending.IsChecked == true) || (rbSortDescending.IsChecked == true)) ? ((rbSortAscending.IsChecked == true) ? eOrderBy.ASC : eOrderBy.DESC) : eOrderBy.NONE;

            // If no 'filtering' has been applied, check sort 
            if (!_attribute.FiltersChanged)
                _attribute.FiltersChanged = !(oldOrderBy == _attribute.OrderBy);
            // Example: with 10 values and 7 checked, CurrentValues holds the list and HasFilters
            // is true even without a sort; with all 10 checked and neither radio checked,
            // CurrentValues is null, OrderBy is NONE and HasFilters is false.
            _attribute.HasFilters = (_attribute.CurrentValues != null) || (_attribute.OrderBy != eOrderBy.NONE);

            DialogResult = true;
        }

        private void evApplyFilter(object sender, TextChangedEventArgs e)
        {
            // Re-assigning the filter on each text change makes the view re-run OnApplyFilter on
            // every value with the current search text.
            ValuesView.Filter = OnApplyFilter;
        }

        private bool OnApplyFilter(object o)
        {
            HN_SumListValue value = o as HN_SumListValue;
            // Case-insensitive substring match on the displayed text, not the raw value; an empty
            // search text matches every item.
            return value.DisplayedValue.ToLower().Contains(tbSearch.Text.ToLower());
        }

        private void evValueChecked(object sender, RoutedEventArgs e)
        {
            // Special check for SelectAll checkbox
            if (_disableProcessCheckbox)
                return;

            CheckBox cb = sender as CheckBox;
            // Only the sender's new state is read, so the count moves by one per click and stays
            // right only while every value checkbox change passes through here or is blocked by
            // the flag.
            if (cb.IsChecked == true)
                NbValuesChecked++;
            else
                NbValuesChecked--;

            // Update SelectAll checkbox
            _disableProcessSelectAll = true;
            if (NbValuesChecked == _values.Count)
                cbSelectAllValues.IsChecked = true;
            else
                cbSelectAllValues.IsChecked = false;
            _disableProcessSelectAll = false;
        }

        private void evSelectAllValues(object sender, RoutedEventArgs e)
        {
            if (_disableProcessSelectAll)
                return;

            _disableProcessCheckbox = true;
            bool isChecked = (cbSelectAllValues.IsChecked == true) ? true : false;
            foreach (HN_SumListValue value in _values)
                value.IsChecked = isChecked;
            // The count is set directly, because any per-value checkbox events raised by the loop
            // are ignored under _disableProcessCheckbox.
            NbValuesChecked = ((isChecked == true) ? _values.Count : 0);
            _disableProcessCheckbox = false;
        }

        private void evSortColumnClicked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;

            if (rb.IsChecked == true)
            {
                // Compares against the order stored on the attribute, not the previous radio
                // state: clicking the button that matches the saved order unchecks it, so the sort
                // can go back to NONE in evDone.
                if (((rbSortDescending.IsChecked == true) && (_attribute.OrderBy == eOrderBy.DESC))
                    || ((rbSortAscending.IsChecked == true) && (_attribute.OrderBy == eOrderBy.ASC)))
                {
                    rb.IsChecked = false;
                    FocusManager.SetFocusedElement(rb, null);
                    Keyboard.ClearFocus();
                }
            }
        }
        // ~Window Events --------------------

    }
}
