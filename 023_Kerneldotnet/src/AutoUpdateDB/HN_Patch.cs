/*
 * Holds one patch's name, description, state and installation progress values. Setting State or
 * any of the four installation fields raises PropertyChanged with that property's name, while Name
 * and Description are stored without notification. Listeners subscribe to the virtual
 * PropertyChanged event, and OnPropertyChanged is public so other code can also announce a change
 * by name.
 */
namespace Kernel.dotnet.AutoUpdateDB
{
    using System.ComponentModel;

    public class HN_Patch : INotifyPropertyChanged
    {
        private string _name;
        /// <summary>
        /// Setting Name changes the value silently, so bound listeners are not told and keep
        /// showing the old name until something else triggers a refresh.
        /// </summary>
        public string Name { 
            get { 
                return _name;
            } 
            set { 
                _name = value; 
            }
        }

        private string _description;
        /// <summary>
        /// Like Name, Description raises no PropertyChanged when set.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        private ePatchState _state;
        public ePatchState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                // The event fires after the field is stored, so a handler that reads State sees
                // the new value.
                OnPropertyChanged("State");
            }
        }

        private string _permanentDataInstallation;
        public string PermanentDataInstallation
        {
            get
            {
                return _permanentDataInstallation;
            }
            set
            {
                _permanentDataInstallation = value;
                OnPropertyChanged("PermanentDataInstallation");
            }
        }

        private string _resourceDataInstallation;
        public string ResourceDataInstallation
        {
            get
            {
                return _resourceDataInstallation;
            }
            set
            {
                _resourceDataInstallation = value;
                OnPropertyChanged("ResourceDataInstallation");
            }
        }

        private int _percentageInstallation;
        /// <summary>
        /// Stored exactly as given; any value, including one above MaximumDataInstallation, is kept
        /// and announced unchanged.
        /// </summary>
        public int PercentageInstallation
        {
            get
            {
                return _percentageInstallation;
            }
            set
            {
                _percentageInstallation = value;
                OnPropertyChanged("PercentageInstallation");
            }
        }

        private int _maximumDataInstallation;
        public int MaximumDataInstallation
        {
            get
            {
                return _maximumDataInstallation;
            }
            set
            {
                _maximumDataInstallation = value;
                OnPropertyChanged("MaximumDataInstallation");
            }
        }





        public virtual event PropertyChangedEventHandler PropertyChanged;

        public HN_Patch()
        {
        }

        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and the call does nothing, so setting a
            // property on an unobserved patch just stores the value.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
