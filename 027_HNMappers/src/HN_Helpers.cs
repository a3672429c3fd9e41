using System;

using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Node builders that several mappers share.
    /// </summary>
    internal static class HN_Helpers
    {
        /// <summary>
        /// One leaf per country of an article's country map: keyed by the country, keeping the entry's address.
        /// </summary>
        internal static unsafe INode GetCompositeFromCountriesList(string key, H_CountryMap* countryMap)
        {
            H_List* list = (H_List*)countryMap;
            int count = Module1.__List_Count(list);
            INode[] countries = new INode[count];
            for (int index = 0; index < count; index++)
            {
                H_String* country = (H_String*)Module1.__List_At(list, index);
                string name = H_String.ToManagedString(country);
                countries[index] = new LeafNode(Module1.CreateUniqueKeyInNode(key + "." + name, countries, index), "Country", (object)name, new IntPtr(country));
            }
            return new CompositeNode(key, "Countries", new IntPtr(countryMap), countries);
        }
    }
}
