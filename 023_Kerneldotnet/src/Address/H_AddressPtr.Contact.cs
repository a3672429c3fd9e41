using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// What the contact dialog asks of an address besides its fields: free ids, the address
    /// picker, countries, brand and address types.
    /// </summary>
    public partial class H_AddressPtr
    {
        /// <summary>
        /// The flag that marks the system supplier's own address (the same native flag as
        /// IsAlvetecAddress).
        /// </summary>
        public byte IsComaluAddress
        {
            get { return IsAlvetecAddress; }
            set { IsAlvetecAddress = value; }
        }

        /// <summary>
        /// True when an address with the id (prefix "/" id) followed by the suffix is already in the
        /// database.
        /// </summary>
        public unsafe bool CheckAddressId(string id, string suffix)
        {
            fixed (char* text = (id ?? string.Empty) + (suffix ?? string.Empty))
            {
                return Module1.Address_IdExists(text);
            }
        }

        /// <summary>
        /// Lets the user pick an address of the database; a new wrapper over a copy of it, or null
        /// when the picker is cancelled.
        /// </summary>
        public unsafe H_AddressPtr SelectAddress()
        {
            H_Address* selected = Module1.Address_Select();
            return selected == null ? null : new H_AddressPtr(selected);
        }

        /// <summary>
        /// The ISO code of the country with the given index in the choice list (e.g. "SYS/ISOCountry").
        /// </summary>
        public unsafe string GetCountryCode(string choiceList, short index)
        {
            HP_ChoicePtr choices = HP_ChoicePtr.Get(choiceList, false, HBaseObjectPtr.OpenReadOnly);
            return choices == null ? string.Empty : choices.GetLanguageText().GetTextfromLanguageAndId(0, index);
        }

        /// <summary>
        /// The index of the country of the user's configuration, that new addresses take.
        /// </summary>
        public unsafe int GetCountry()
        {
            return Module1.Address_DefaultCountry();
        }

        /// <summary>
        /// The brand of the fabricator the address belongs to, or "".
        /// </summary>
        public unsafe string GetBrand()
        {
            return new string(Module1.Address_Brand(pointer));
        }

        /// <summary>
        /// The address types (customer, supplier, ...) by id, named in the user's language.
        /// </summary>
        public unsafe Dictionary<int, string> GetAddressTypesTypesWithTranslate()
        {
            Dictionary<int, string> types = new Dictionary<int, string>();
            HN_Localization localization = new HN_Localization("H_Address");
            foreach (KeyValuePair<int, string> type in Module1.Address_Types())
            {
                types[type.Key] = localization.Translate(type.Key, type.Value);
            }
            return types;
        }
    }
}
