/*
 * Holds one entry of a choice list: an index, an arbitrary value and a text. ToString returns the
 * text, so list controls display the description.
 */
namespace HDialogsDataModels
{
    public class HN_ChoiceItem : IHN_ChoiceItem
    {
        public HN_ChoiceItem()
        {
        }

        /// <summary>
        /// Stores the arguments as given; null value or description is kept as null.
        /// </summary>
        public HN_ChoiceItem(int choiceIndex, object value, string description)
        {
            ChoiceIndex = choiceIndex;
            Value = value;
            Description = description;
        }

        public int ChoiceIndex { get; set; }
        public object Value { get; set; }
        public string Description { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }
}
