using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// A calculation variable of the price: the cost type code (Text) and its edit value (Edit).
    /// </summary>
    public interface IHN_CostType : INotifyPropertyChanged
    {
        string Text { get; set; }
        string Edit { get; set; }
    }
}
