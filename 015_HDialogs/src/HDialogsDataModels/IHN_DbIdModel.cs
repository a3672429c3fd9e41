using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// A database id (prefix and code) with the description of the object it names.
    /// </summary>
    public interface IHN_DbIdModel : INotifyPropertyChanged
    {
        HN_DbIdFabricator Prefix { get; }
        string Code { get; set; }
        string Description { get; set; }
    }
}
