using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Presentation.WPF.JobOptimization
{
    /// <summary>
    /// What the ideal order length dialog binds to: the optimisation mode, the currency and the
    /// bounds of the search range, read from and written to the settings being edited.
    /// </summary>
    public class IdealOrderLengthViewModel : INotifyPropertyChanged
    {
        private readonly Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr _settings;

        public event PropertyChangedEventHandler PropertyChanged;

        public IdealOrderLengthViewModel(Kernel.dotnet.HN_ProfileGroupIdealOrderLengthPtr settings)
        {
            _settings = settings;
        }

        public bool UseList
        {
            get { return _settings.UseList; }
            set { _settings.UseList = value; Changed(nameof(UseList)); }
        }

        public bool OptiMultiLength
        {
            get { return _settings.OptiMultiLength; }
            set { _settings.OptiMultiLength = value; Changed(nameof(OptiMultiLength)); }
        }

        /// <summary>The currencies the surcharges can be given in: the settings' one.</summary>
        public List<Currency> Currencies
        {
            get
            {
                string name = _settings.CurrencyName;
                return string.IsNullOrEmpty(name) ? new List<Currency>() : new List<Currency> { new Currency { Name = name, Symbol = name, NrDecimalDigits = 2 } };
            }
        }

        public Currency SelectedCurrency
        {
            get { return Currencies.FirstOrDefault(); }
            set
            {
                if (value != null)
                {
                    _settings.CurrencyName = value.Name;
                    Changed(nameof(SelectedCurrency));
                }
            }
        }

        /// <summary>The search range cannot start below the minimum order length.</summary>
        public uint SearchRangeMinInt
        {
            get { return (uint)System.Math.Max(0, _settings.MinimumOrderLength); }
        }

        /// <summary>The search range cannot end above the maximum order length (none when it is not set).</summary>
        public uint? SearchRangeMaxInt
        {
            get { return _settings.MaximumOrderLength > 0 ? (uint)_settings.MaximumOrderLength : null; }
        }

        /// <summary>Tells the bindings that every value may have changed (the settings were replaced).</summary>
        public void Refresh()
        {
            Changed(string.Empty);
        }

        private void Changed(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
