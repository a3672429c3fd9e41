/*
 * Routed event arguments for a drop on a list: they carry the dragged data object and the list
 * view item it landed on. Both are set once in the constructor and exposed read-only.
 */
using System.Windows;
using System.Windows.Controls;

namespace Presentation.WPF.UserControls.CustomEventArgs
{
    internal class ListItemDropEventArgs : RoutedEventArgs
    {
        // Private Fields -----------------------
        private readonly IDataObject _fromData;
        private readonly ListViewItem _toDataContext;
        //~Private Fields ----------------------

        // Getters/Setters -----------------------
        public IDataObject FromData
        {
            get { return _fromData; }
        }

        public ListViewItem ToDataContext
        {
            get { return _toDataContext; }
        }
        //~Getters/Setters ---------------------

        // Constructors ------------------------
        public ListItemDropEventArgs(RoutedEvent routedEvent, IDataObject sourceData, ListViewItem targetDataContext) : base(routedEvent)
        {
            _fromData = sourceData;
            _toDataContext = targetDataContext;
        }
        //~Constructors------------------------
    }
}
