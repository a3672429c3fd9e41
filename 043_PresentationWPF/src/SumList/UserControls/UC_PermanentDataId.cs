/*
 * An id editor built in code: a prefix combo, a text box and a picker button. Prefix and Id are
 * dependency properties kept in step with the controls both ways. A property change pushes into
 * the control, and a control change writes back to the property; the loop stops because an
 * unchanged value raises no change callback. Pick hands the current "prefix/id" text to
 * H_DbIdPtr.Select and splits the result back into the two properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Kernel.dotnet;

namespace Presentation.WPF.SumList.UserControls
{
    /// <summary>
    /// An id of the permanent data: the fabricator prefix, the id and a button that picks the id
    /// from the permanent data.
    /// </summary>
    public class UC_PermanentDataId : UserControl
    {
        public static readonly DependencyProperty PrefixProperty = DependencyProperty.Register(nameof(Prefix), typeof(string), typeof(UC_PermanentDataId), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UC_PermanentDataId)d).cbIdPrefix.SelectedItem = e.NewValue));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register(nameof(Id), typeof(string), typeof(UC_PermanentDataId), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UC_PermanentDataId)d)._id.Text = (string)e.NewValue));

        public readonly ComboBox cbIdPrefix = new ComboBox { Width = 50, Margin = new Thickness(0, 0, 2, 0) };
        public readonly Button btnOpenPicker = new Button { Content = "...", Width = 25, Margin = new Thickness(2, 0, 0, 0) };
        private readonly TextBox _id = new TextBox();

        public UC_PermanentDataId()
        {
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(cbIdPrefix, Dock.Left);
            DockPanel.SetDock(btnOpenPicker, Dock.Right);
            panel.Children.Add(cbIdPrefix);
            panel.Children.Add(btnOpenPicker);
            panel.Children.Add(_id);
            Content = panel;
            // A cleared selection writes an empty prefix, not null.
            cbIdPrefix.SelectionChanged += (s, e) => Prefix = cbIdPrefix.SelectedItem as string ?? string.Empty;
            _id.TextChanged += (s, e) => Id = _id.Text;
            btnOpenPicker.Click += (s, e) => Pick();
        }

        /// <summary>The fabricator prefix (e.g. "K").</summary>
        public string Prefix
        {
            get { return (string)GetValue(PrefixProperty); }
            set { SetValue(PrefixProperty, value); }
        }

        /// <summary>The id after the prefix.</summary>
        public string Id
        {
            get { return (string)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>The kind of permanent data the picker offers.</summary>
        public ePermanentData PermanentDataType { get; set; } = ePermanentData.REPORTFORM;

        /// <summary>The prefixes offered; the first is selected when none is.</summary>
        public void fillFabricatorList(List<string> prefixes)
        {
            cbIdPrefix.ItemsSource = prefixes;
            // Acts only when nothing is selected yet: it selects the current Prefix if listed,
            // else the first entry, which then becomes Prefix through SelectionChanged. For
            // example, ["K","M"] with Prefix "M" selects index 1, and with Prefix "" selects "K".
            if (cbIdPrefix.SelectedItem == null && prefixes.Count > 0)
                cbIdPrefix.SelectedIndex = prefixes.IndexOf(Prefix) >= 0 ? prefixes.IndexOf(Prefix) : 0;
        }

        private void Pick()
        {
            // Without an id, no current entry is passed to the picker.
            H_DbIdPtr current = string.IsNullOrEmpty(Id) ? null : H_DbIdPtr.Create(Prefix + "/" + Id);
            H_DbIdPtr selected = H_DbIdPtr.Select(PermanentDataType, current);
            // A null result leaves Prefix and Id unchanged.
            if (selected == null)
                return;
            // Only the first slash divides: "K/ab/c" gives Prefix "K" and Id "ab/c", and text
            // without a slash gives an empty Id.
            string[] parts = selected.AsText().Split(new[] { '/' }, 2);
            Prefix = parts[0];
            Id = parts.Length > 1 ? parts[1] : string.Empty;
            selected.Release();
        }
    }
}
