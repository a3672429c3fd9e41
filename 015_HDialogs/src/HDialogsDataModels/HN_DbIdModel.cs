/*
 * Holds a code, a description and a prefix object, all reporting changes through HN_NotifyModel.
 */
namespace HDialogsDataModels
{
    public class HN_DbIdModel : HN_NotifyModel, IHN_DbIdModel
    {
        private string _code = "";
        private string _description = "";

        public HN_DbIdModel()
        {
            // Prefix has only a getter and is never replaced, so this single subscription covers
            // the model's whole life.
            Prefix = new HN_DbIdFabricator("");
            // A new prefix name is a change of the id as well.
            Prefix.PropertyChanged += (s, e) => OnPropertyChanged(nameof(Prefix));
        }

        public HN_DbIdFabricator Prefix { get; }

        public string Code
        {
            get { return _code; }
            set { Set(ref _code, value, nameof(Code)); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value, nameof(Description)); }
        }
    }
}
