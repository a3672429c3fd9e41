namespace Welnevan.UIControls
{
    /// <summary>
    /// An entry of the view chooser of CustomListViewUC: the text shown and the list view's View
    /// in Tag.
    /// </summary>
    public class ComboBoxViewItem
    {
        public string Text { get; }
        public object Tag { get; }

        public ComboBoxViewItem(string pText, object pTag)
        {
            Text = pText;
            Tag = pTag;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
