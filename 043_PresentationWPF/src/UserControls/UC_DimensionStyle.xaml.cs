/*
 * A WPF user control for entering a dimension style name and choosing a text style, which hands
 * every user action to its host through events instead of acting on it. Typing raises the
 * name-change event with the full text, and a combo selection raises the text-style event with the
 * chosen item's style name. The add button raises the add event with both values. With no
 * subscribers, each action does nothing.
 */
using System.Windows;
using System.Windows.Controls;



// Translate
using Presentation.Winforms.Translation;

using HDialogsDataModels;
using HDialogsControllers;

namespace Presentation.WPF.UserControls
{
    /// <summary>
    /// Interaction logic for UC_DimensionStyle.xaml
    /// </summary>
    public partial class UC_DimensionStyle : System.Windows.Controls.UserControl
    {
        #region Delegates

        public delegate void AddNewStyle(string styleName, HN_TextStyleItem textStyle);
        public event AddNewStyle OnAddNewStyle;


        public delegate void ChangeStyleName(string newName);
        public event ChangeStyleName OnChangeStyleName;


        public delegate void ChangeTextStyle(string newTextStyleName);
        public event ChangeTextStyle OnChangeTextStyle;
        #endregion

        #region Translation
        H_Translate translate;

        private void Translate()
        {
            this.translate = new H_Translate("GENERAL_SETTINGS");

            this.lb_StyleName.Content = this.translate.TranslateMessage("GENERAL_SETTINGS", 5, "Style Name");
            this.lb_TextStyle.Content = this.translate.TranslateMessage("GENERAL_SETTINGS", 6, "Text Style");
            this.bt_AddDimensionStyle.Content = this.translate.TranslateMessage("GENERAL_SETTINGS", 7, "Add Dimension Style");
        }
        #endregion

        public UC_DimensionStyle()
        {
            InitializeComponent();
        }

        #region ProjectDimensionStyles
        private void bt_AddDimensionStyle_Click(object sender, RoutedEventArgs e)
        {
            // Sends the raw box text and selected item with no check here, so an empty name
            // reaches the handler unchanged.
            this.OnAddNewStyle?.Invoke(this.tb_StyleName.Text, (HN_TextStyleItem)this.cbx_TextStyle.SelectedItem);
        }

        private void tb_StyleName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Fires on every keystroke, so subscribers receive each intermediate name rather than
            // only the final one.
            this.OnChangeStyleName?.Invoke(this.tb_StyleName.Text);
        }

        private void cbx_TextStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection can be null, for example after the items are cleared, so this guard
            // avoids reading StyleName from nothing.
            if (this.cbx_TextStyle.SelectedItem != null)
            {
                HN_TextStyleItem textStyle = (HN_TextStyleItem)this.cbx_TextStyle.SelectedItem;
                this.OnChangeTextStyle?.Invoke(textStyle.StyleName);
            }
        }
        #endregion

    }
}
