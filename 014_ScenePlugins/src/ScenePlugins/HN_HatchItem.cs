namespace HDialogsDataModels
{
    /// <summary>
    /// A hatch pattern of the drawing editor's gallery: its description and the pattern the
    /// hatch tool draws with.
    /// </summary>
    public class HN_HatchItem
    {
        private readonly string _description;
        private readonly string _pattern;

        public HN_HatchItem(string description, string pattern)
        {
            _description = description;
            _pattern = pattern;
        }

        public string GetDescription()
        {
            return _description;
        }

        public string GetPattern()
        {
            return _pattern;
        }
    }
}
