/*
 * A per-column control with a filter button and a delete button whose container stays hidden until
 * the mouse is over the control. The filter button opens a modal filter dialog for the column and
 * raises the bubbling ApplyFilter event only when the dialog is confirmed; the delete button
 * raises DeleteColumn at once. Both events are routed, so an ancestor element can react to them
 * without holding a reference to each item. The manager, category and column name given to the
 * constructor are passed on to the filter dialog.
 */
using Kernel.dotnet.Progress;
using Kernel.dotnet.SumList;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Presentation.WPF.SumList.UserControls
{
    /// <summary>
    /// Interaction logic for UC_QuickAccessItem.xaml
    /// </summary>
    public partial class UC_QuickAccessItem : UserControl
    {
        // Events
        public static readonly RoutedEvent ApplyFilterEvent = EventManager.RegisterRoutedEvent(nameof(ApplyFilter), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_QuickAccessMenu));
        /// <summary>
        /// Both events use RoutingStrategy.Bubble, so they travel up the visual tree from this
        /// control to its ancestors.
        /// </summary>
        public static readonly RoutedEvent DeleteColumnEvent = EventManager.RegisterRoutedEvent(nameof(DeleteColumn), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UC_QuickAccessMenu));

        public event RoutedEventHandler ApplyFilter
        {
            add { AddHandler(ApplyFilterEvent, value); }
            remove { RemoveHandler(ApplyFilterEvent, value); }
        }

        public event RoutedEventHandler DeleteColumn
        {
            add { AddHandler(DeleteColumnEvent, value); }
            remove { RemoveHandler(DeleteColumnEvent, value); }
        }



        //Members
        private HN_SumListManagement _manager;
        private HN_SumListCategory _category;
        private DataGrid _gridReference;
        private string _columnName;
        private HN_SumListAttribute _attribute;

        //Properties
        public bool IsFilterActive;

        public HN_SumListAttribute Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }

        //Constructor
        public UC_QuickAccessItem(HN_SumListManagement manager, HN_SumListCategory category, DataGrid dataGrid, string gridColumnName, bool isFilterActive = false)
        {
            // Every one of the four references must be non-null; isFilterActive is optional and
            // defaults to false.
            if (manager == null || category == null || dataGrid == null || gridColumnName == null)
            {
                throw new ArgumentNullException("manager, category, dataGrid and gridColumnName must be set");
            }

            //Assignation
            _manager = manager;
            _category = category;
            _gridReference = dataGrid;
            _columnName = gridColumnName;

            // Must run before TranslateControls, because the buttons and gContainer are created by
            // InitializeComponent.
            InitializeComponent();
            TranslateControls();

            //Set the current state
            IsFilterActive = isFilterActive;

            //Hide extra controls
            gContainer.Visibility = Visibility.Hidden;
        }

        private void TranslateControls()
        {
            var localization = new Kernel.dotnet.HN_Localization("SUM_LIST");

            btnFilters.ToolTip = localization.Translate(8, "__Filters");
            btnDeleteColumn.ToolTip = localization.Translate(33, "__Delete column");
        }

        //Methods
        public void evFilterColumn(object sender, RoutedEventArgs e)
        {
            //Display the filter dialog
            var dialog = new Dlg_WPF_FilterAttributes(_manager, _category, _columnName);

            // Setting Owner ties the dialog to the window hosting this control.
            dialog.Owner = Window.GetWindow(this);
            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool; cancelling or closing gives false or null, and
            // then no event is raised.
            if (result.HasValue && result.Value)
            {
                //Notify the group
                var eventArgs = new RoutedEventArgs(ApplyFilterEvent);
                this.RaiseEvent(eventArgs);
            }
        }
        public void evDeleteColumn(object sender, RoutedEventArgs e)
        {
            //Notify the group
            var eventArgs = new RoutedEventArgs(DeleteColumnEvent);
            // Raised with no confirmation step; removing the column is left to whichever ancestor
            // handles the event.
            this.RaiseEvent(eventArgs);
        }

        public void SetVisibility(Visibility visibility)
        {
            // Lets the parent force the buttons shown or hidden, though the next mouse enter or
            // leave overrides it.
            gContainer.Visibility = visibility;
        }

        private void evMouseEntered(object sender, MouseEventArgs e)
        {
            gContainer.Visibility = Visibility.Visible;
        }
        private void evMouseLeft(object sender, MouseEventArgs e)
        {
            // Uses Hidden rather than Collapsed, so the control's size does not change between
            // hover states.
            gContainer.Visibility = Visibility.Hidden;
        }
    }
}
