namespace HDialogsDataModels
{
    /// <summary>
    /// An additional article of the drawing generator (an article that is drawn besides the
    /// construction), listed in the additional articles picker and dropped on the drawing.
    /// </summary>
    public class HN_AdditionalPickerItem
    {
        public HN_AdditionalPickerItem(string articleId, string description)
        {
            ArticleId = articleId;
            Description = description;
        }

        public string ArticleId { get; }
        public string Description { get; set; }

        public override string ToString()
        {
            return ArticleId + " " + Description;
        }
    }
}
