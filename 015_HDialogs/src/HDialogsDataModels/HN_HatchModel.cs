namespace HDialogsDataModels
{
    /// <summary>
    /// A hatch pattern being defined in the hatch editor: its database id, description and
    /// pattern.
    /// </summary>
    public class HN_HatchModel : HN_NotifyModel, IHN_HatchModel
    {
        private string _description = "";
        private string _pattern = "";

        public IHN_DbIdModel DbId { get; } = new HN_DbIdModel();

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value ?? "", nameof(Description)); }
        }

        public string Pattern
        {
            get { return _pattern; }
            set { Set(ref _pattern, value ?? "", nameof(Pattern)); }
        }

        /// <summary>
        /// The gallery item of the pattern; null while it has no pattern.
        /// </summary>
        public HN_HatchItem CreateHatchItem()
        {
            return string.IsNullOrEmpty(_pattern) ? null : new HN_HatchItem(_description, _pattern);
        }
    }
}
