/*
 * Exposes global, user-level values to the context system through one entry-point object. Most
 * values come from the native user configuration singleton returned by
 * HN_UserConfiguration.GetPointer, walked through the selected user to its address, valorisation
 * or calculation settings. User address, software information, license, the U-value flag and the
 * costs-and-hours list are looked up on first read and then cached in fields. The other properties
 * query native state or the clock on every read. ReleaseComponents frees the cached wrappers that
 * were loaded.
 */
using HLoggerManager;
using Kernel.dotnet;
using Kernel.dotnet.context;
using System;
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 157, DefaultLabel = "Global")]
    public partial class Global : IEntryPoint
    {
        /// <summary>
        /// Cached wrappers filled lazily by the getters below; null means not yet loaded.
        /// </summary>
        private Address _userAddress;
        private SoftwareInformation _softwareInformation;
        private Currency _currency;
        /// <summary>
        /// Nullable so that a value not yet read can be told apart from a cached false.
        /// </summary>
        private bool? _isUValueActivated;
        private License _license;
        private List<Choice> _costsHours;
        private List<PriceData> _priceDates;

        [ContextProperty(TranslateID = 158, DefaultLabel = "User Address")]
        public Address UserAddress
        {
            get
            {
                // Resolved once through the chain selected user, then its selected address ID,
                // then the Address lookup. A later change to the user's selection is not seen by
                // this Global instance.
                if (_userAddress == null)
                {
                    unsafe
                    {
                        HP_UserConfiguration* pointer = HN_UserConfiguration.GetPointer();
                        _userAddress = Address.GetAddressByID(WN_UserConfiguration.GetSelectedUserAddressID(WN_UserConfiguration.GetSelectedUser(pointer)));
                    }
                }
                return _userAddress;
            }
        }

        [ContextProperty(TranslateID = 159, DefaultLabel = "Software Information")]
        public SoftwareInformation SoftwareInformation
        {
            get
            {
                if (_softwareInformation == null)
                {
                    _softwareInformation = SoftwareInformation.GetCurrentSoftwareInformation();
                }
                return _softwareInformation;
            }
        }

        [ContextProperty(TranslateID = 160, DefaultLabel = "Current date")]
        public DateTime CurrentDate
        {
            get
            {
                // Not cached; each read returns the local clock at that moment.
                return DateTime.Now;
            }
        }

        [ContextProperty(TranslateID = 161, DefaultLabel = "License")]
        public License License
        {
            get
            {
                if (_license == null)
                {
                    _license = new License();
                }
                return _license;
            }
        }

        [ContextProperty(TranslateID = 83, DefaultLabel = "Is U Value activated?")]
        public bool IsUValueActivated
        {
            get
            {
                // The native flag is fetched once per Global. After that the cached value is
                // returned even if the valorisation setting changes.
                if (!_isUValueActivated.HasValue)
                {
                    unsafe
                    {
                        bool? isUValueActivated = WN_Valorisation.IsUValueActivated(WN_UserConfiguration.GetUserValorisation(WN_UserConfiguration.GetSelectedUser(HN_UserConfiguration.GetPointer())));
                        _isUValueActivated = isUValueActivated;
                    }
                }
                return _isUValueActivated.Value;
            }
        }

        [ContextProperty(TranslateID = 162, DefaultLabel = "U Value Method")]
        public UValueMethod UValueMethod
        {
            get
            {
                unsafe
                {
                    // Read live on each access, unlike the cached U-value flag, so it follows the
                    // selected user's current valorisation.
                    return WN_Valorisation.GetUValueMethod(WN_UserConfiguration.GetUserValorisation(WN_UserConfiguration.GetSelectedUser(HN_UserConfiguration.GetPointer())));
                }
            }
        }

        [ContextProperty(TranslateID = 163, DefaultLabel = "Solar Factor Method")]
        public SolarFactorMethod SolarFactorMethod
        {
            get
            {
                unsafe
                {
                    return WN_Valorisation.GetSolarFactorMethod(WN_UserConfiguration.GetUserValorisation(WN_UserConfiguration.GetSelectedUser(HN_UserConfiguration.GetPointer())));
                }
            }
        }

        [ContextProperty(TranslateID = 54, DefaultLabel = "Costs and Hours")]
        public List<Choice> CostsHours
        {
            get
            {
                if (_costsHours == null)
                {
                    String costHourSysConfigString, costHourUserConfigString;
                    // Both strings come from the CALCULATION_VARIABLES section of the
                    // configuration file, with "" passed as the default. An empty result is
                    // skipped below.
                    costHourSysConfigString = HN_ConfigurationFile.GetINIString("CALCULATION_VARIABLES", "CALC_VARS_CHOICE_SYST", "");
                    costHourUserConfigString = HN_ConfigurationFile.GetINIString("CALCULATION_VARIABLES", "CALC_VARS_CHOICE_USER", "");
                    _costsHours = new List<Choice>();
                    // System choices are appended before user choices, so the list keeps that
                    // order. If both strings are empty, the cached list stays empty rather than
                    // null, and the file is not read again.
                    if (!String.IsNullOrEmpty(costHourSysConfigString))
                    {
                        fillCostsHours(_costsHours, costHourSysConfigString);
                    }
                    if (!String.IsNullOrEmpty(costHourUserConfigString))
                    {
                        fillCostsHours(_costsHours, costHourUserConfigString);
                    }
                }
                return _costsHours;
            }
        }

        [ContextProperty(TranslateID = 975, DefaultLabel = "User Name")]
        public string UserName
        {
            get
            {
                unsafe
                {
                    // Copies the selected user's native name into a new managed string on every
                    // read.
                    return new String(WN_UserConfiguration.GetSelectedUserName(HN_UserConfiguration.GetPointer()));
                }
            }
        }

        [ContextProperty(TranslateID = 976, DefaultLabel = "User Abbreviation")]
        public string UserAbbreviation
        {
            get
            {
                unsafe
                {
                    return new string(WN_UserConfiguration.GetSelectedUserAbbreviation(HN_UserConfiguration.GetPointer()));
                }
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Cumulate Gaskets?")]
        public bool CumulateGaskets
        {
            get
            {
                unsafe
                {
                    // Each cumulation flag is read live from the calculation settings of the user
                    // configuration on every access.
                    return WN_CalculationSettings.IsCumulateGaskets(WN_Settings.GetCalculationSettings(WN_UserConfiguration.GetSettings(HN_UserConfiguration.GetPointer())));
                }
            }
        }

	[ContextProperty(TranslateID = 0, DefaultLabel = "Cumulate Thermal Break?")]
        public bool CumulateThermalBreak
        {
            get
            {
                unsafe
                {
                    return WN_CalculationSettings.IsCumulateThermalBreak(WN_Settings.GetCalculationSettings(WN_UserConfiguration.GetSettings(HN_UserConfiguration.GetPointer())));
                }
            }
        }

	[ContextProperty(TranslateID = 0, DefaultLabel = "Cumulate Fire Resistant Strips?")]
        public bool CumulateFireResistantStrips
        {
            get
            {
                unsafe
                {
                    return WN_CalculationSettings.IsCumulateFireResistantStrips(WN_Settings.GetCalculationSettings(WN_UserConfiguration.GetSettings(HN_UserConfiguration.GetPointer())));
                }
            }
        }

        public Global()
        {
            // All caches start empty, so each getter loads its value on first use.
            _userAddress = null;
            _softwareInformation = null;
            _currency = null;
            _license = null;
            _costsHours = null;
            _priceDates = null;
        }

        public virtual void ReleaseComponents()
        {
            // Only wrappers that were actually loaded are released. The license and the lists are
            // not released here.
            if (_userAddress != null)
            {
                _userAddress.Release();
            }
            if (_softwareInformation != null)
            {
                _softwareInformation.Release();
            }
            if (_currency != null)
            {
                _currency.Release();
            }
        }

        /// <summary>
        /// Linear search by ID over the given list; an empty list gives false.
        /// </summary>
        private bool containsCostHour(List<Choice> costsHours, int id)
        {
            foreach (Choice costHour in costsHours)
            {
                if (costHour.ID == id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
