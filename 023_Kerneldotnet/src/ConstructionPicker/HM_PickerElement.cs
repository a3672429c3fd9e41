/*
 * Holds one selectable picker item: its text fields, image, type and order, plus selection and
 * flip flags that a data-bound view can watch. Only the IMG, HelpDescription, IsItemSelected and
 * HasToBeFlipped setters raise PropertyChanged, so a bound view refreshes on those changes but not
 * on changes to the other properties. Disposal releases nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;


namespace Kernel.dotnet.ConstructionPicker
{
    public class HM_PickerElement : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Arguments go description, id, last-modification text, type, in that order. The image
        /// starts null, and the help text, flags and index keep their defaults until set.
        /// </summary>
        public HM_PickerElement(string d, string i, string lm, eElementType t)
        {
            _description = d;
            _id = i;
            _type = t;
            _lastModification = lm;
            _img = null;
        }

        public eElementType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// The setter raises PropertyChanged even when the same image is assigned again, because it
        /// makes no equality check.
        /// </summary>
        public BitmapImage IMG
        {
            get { return _img; }
            set
            {
                _img = value;
                OnPropertyChanged("IMG");
            }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string HelpDescription
        {
            get { return _helpDescription; }
            set 
            {
                _helpDescription = value;
                OnPropertyChanged("HelpDescription");
            }
        }
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string LastModification
        {
            get { return _lastModification; }
            set { _lastModification = value; }
        }

        public bool IsItemSelected
        {
            get { return _isItemSelected; }
            set
            {
                _isItemSelected = value;
                OnPropertyChanged("IsItemSelected");
            }
        }
        public bool IsContainer
        {
            get { return _isContainer; }
            set { _isContainer = value; }
        }

        public bool HasToBeFlipped
        {
            get { return _hasToBeFlipped; }
            set
            {
                _hasToBeFlipped = value;
                OnPropertyChanged("HasToBeFlipped");
            }
        }

        public int IndexOrder
        {
            get { return _indexOrder; }
            set { _indexOrder = value; }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is copied into a local before the null check, so a handler removed by another
        /// thread between the check and the call cannot cause a null invocation. With no
        /// subscribers, nothing happens.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The body is empty, so both Dispose paths leave the image and strings untouched.
        /// </summary>
        protected virtual void Dispose(bool b)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private eElementType _type;
        private string _description, _helpDescription, _id, _lastModification;
        private BitmapImage _img;
        private bool _isItemSelected, _isContainer, _hasToBeFlipped;
        private int _indexOrder;
    }
}
