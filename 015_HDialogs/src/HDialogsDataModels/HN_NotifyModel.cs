using System.Collections.Generic;
using System.ComponentModel;

namespace HDialogsDataModels
{
    /// <summary>
    /// Base of the dialog data models: the dialogs bind their fields to these properties and listen
    /// to PropertyChanged, so each setter raises it with the property name when the value changes.
    /// </summary>
    public abstract class HN_NotifyModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
