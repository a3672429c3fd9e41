/*
 * Exposes a clearable message text, with property-change notification for observers.
 */
using System.ComponentModel;

namespace Welnevan.RubyScripting
{
    public interface IMessageProvider : INotifyPropertyChanged
    {
        string Message { get; }
        void Clear();
    }
}
