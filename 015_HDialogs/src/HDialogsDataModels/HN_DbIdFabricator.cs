namespace HDialogsDataModels
{
    /// <summary>
    /// A database id prefix (the fabricator part of a database id). The pickers list them by Name
    /// and bind the chosen one to the Name of the id's Prefix.
    /// </summary>
    public class HN_DbIdFabricator : HN_NotifyModel
    {
        private string _name;

        public HN_DbIdFabricator()
        {
        }

        public HN_DbIdFabricator(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value, nameof(Name)); }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
