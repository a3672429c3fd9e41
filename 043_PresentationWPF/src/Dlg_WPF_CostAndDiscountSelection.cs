/*
 * A WPF window built in code: a title box on top, OK/Cancel at the bottom, and the cost tree
 * filling the middle. The tree's check boxes bind two-way to each cost's IsChecked, so checking
 * writes straight into the CostListCS passed in; the dialog itself keeps only the title. OK closes
 * the window with true only when the title is neither blank nor among the other layouts' titles.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Kernel.dotnet;

namespace Presentation.WPF
{
    /// <summary>
    /// Chooses the costs and discounts of a price details layout and names it: the cost tree with
    /// check boxes and the layout's title, which must not be another layout's.
    /// </summary>
    public class Dlg_WPF_CostAndDiscountSelection : Window
    {
        private readonly TextBox _name = new TextBox { Margin = new Thickness(4) };
        private readonly List<string> _excludedTitles;

        /// <summary>The layout's title.</summary>
        public string headerName
        {
            get { return _name.Text; }
            set { _name.Text = value ?? string.Empty; }
        }

        /// <param name="costs">The tree; its check marks are what is chosen.</param>
        /// <param name="excludedTitles">The other layouts' titles.</param>
        /// <param name="header">The layout edited, or null for a new one.</param>
        public Dlg_WPF_CostAndDiscountSelection(CostListCS costs, List<string> excludedTitles, HN_ExcelHeaderPtr header)
        {
            HN_Localization localization = new HN_Localization("PRICE_DETA");
            // Copied so the removal below leaves the caller's list untouched; removing the edited
            // layout's own title lets that layout keep its name.
            _excludedTitles = new List<string>(excludedTitles);
            if (header != null)
                _excludedTitles.Remove(header.Title);

            Title = localization.Translate(48, "__Costs and discounts");
            Width = 420;
            Height = 520;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            TreeView tree = new TreeView { Margin = new Thickness(4), ItemsSource = costs.Costs };
            // Children supplies each node's sub-items, so the same check-box template applies on
            // every level.
            HierarchicalDataTemplate template = new HierarchicalDataTemplate { ItemsSource = new Binding("Children") };
            FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
            // Two-state only: a click toggles between checked and unchecked, never to the
            // indeterminate state.
            check.SetValue(CheckBox.IsThreeStateProperty, false);
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay });
            check.SetBinding(ContentControl.ContentProperty, new Binding("Name"));
            template.VisualTree = check;
            tree.ItemTemplate = template;
            Style expand = new Style(typeof(TreeViewItem));
            // Expansion is bound two-way too, so the tree opens as the cost objects say and writes
            // back what the user opens or closes.
            expand.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpanded") { Mode = BindingMode.TwoWay }));
            tree.ItemContainerStyle = expand;

            Button ok = new Button { Content = localization.Translate(49, "__OK"), IsDefault = true, Width = 80, Margin = new Thickness(4) };
            Button cancel = new Button { Content = localization.Translate(50, "__Cancel"), IsCancel = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                // The comparison is exact and case-sensitive, so "Total" and "total" count as
                // different titles. On failure the window stays open.
                if (string.IsNullOrWhiteSpace(headerName) || _excludedTitles.Contains(headerName))
                {
                    MessageBox.Show(localization.Translate(51, "__Please enter a name that no other layout has"), Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // Setting DialogResult closes the window, and ShowDialog returns that value;
                // Cancel closes with false through IsCancel.
                DialogResult = true;
            };

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(_name, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(_name);
            panel.Children.Add(buttons);
            // Added last, so the DockPanel, which fills its last child, gives the tree all the
            // space between the title and the buttons.
            panel.Children.Add(tree);
            Content = panel;
        }
    }
}
