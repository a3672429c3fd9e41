namespace Presentation.Winforms.CustomControls
{
    /// <summary>An entry of a <see cref="VelranexAutoCompleteCombobox"/>: its id and the text shown.</summary>
    public class VelranexAutoCompleteComboboxItem
    {
        public VelranexAutoCompleteComboboxItem(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; set; }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
