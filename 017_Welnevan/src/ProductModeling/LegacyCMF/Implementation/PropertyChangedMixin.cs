/*
 * Supplies a PropertyChanged event on behalf of another object, raising it with Proxy as the
 * sender instead of this object.
 */
using System.ComponentModel;

namespace Welnevan.ProductModeling.LegacyCMF.Implementation
{
    internal class PropertyChangedMixin : INotifyPropertyChanged
    {
        public object Target;
        public object Proxy;

        public event PropertyChangedEventHandler PropertyChanged;

        //<summary>
        //Raises the property changed event.
        //</summary>
        ////<param name="propertyName">A valid property name</param>
        public void NotifyPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed by another thread after the null check from
            // causing a null invocation.
            var propertyChangedEvent = this.PropertyChanged;
            if (propertyChangedEvent != null)
            {
                propertyChangedEvent(this.Proxy, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
