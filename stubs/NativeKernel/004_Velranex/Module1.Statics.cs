// Native-kernel stand-in (not the project's code): the statics settings per country that the
// statics settings dialog of 004 reads and writes. A country's values are kept per settings
// object under the names the dialog gives them; resetting to the defaults forgets them.
using System;
using System.Collections.Generic;
using System.Data;

internal static unsafe partial class Module1
{
    /// <summary>The list of the countries' settings.</summary>
    internal static H_StaticsConfigList* pgf(H_StaticsGlobalConfig* config) => NativeHeap.Member<H_StaticsConfigList>(config, "Countries");

    /// <summary>Makes the country with the id the current one.</summary>
    internal static void pgh(H_StaticsConfigList* list, int countryId) => NativeHeap.Set(list, "CurrentId", countryId);

    /// <summary>The current country, or null when the list holds none with the id chosen.</summary>
    internal static H_StaticsConfigItem* pgj(H_StaticsConfigList* list)
    {
        int id = NativeHeap.Get<int>(list, "CurrentId");
        foreach (IntPtr item in NativeHeap.Items(list))
        {
            if (NativeHeap.Get<int>((void*)item, "ID") == id)
            {
                return (H_StaticsConfigItem*)item;
            }
        }
        return null;
    }

    /// <summary>The settings of a country.</summary>
    internal static H_StaticConfig* pgl(H_StaticsConfigItem* item) => NativeHeap.Member<H_StaticConfig>(item, "Config");

    /// <summary>Sets the country's settings back to the defaults.</summary>
    internal static void pgg(H_StaticConfig* config, language_type language) => NativeHeap.Destroy(config);

    internal static string StaticConfig_Value_get(H_StaticConfig* config, string name) => NativeHeap.Get<string>(config, name);

    internal static void StaticConfig_Value_set(H_StaticConfig* config, string name, string value) => NativeHeap.Set(config, name, value);

    /// <summary>The load cases of the country, each as the values of a row of the load case table.</summary>
    internal static List<object[]> StaticConfig_LoadCases_get(H_StaticConfig* config) => NativeHeap.Get<List<object[]>>(config, "LoadCases") ?? new List<object[]>();

    internal static void StaticConfig_LoadCases_set(H_StaticConfig* config, DataRowCollection rows)
    {
        List<object[]> loadCases = new List<object[]>();
        foreach (DataRow row in rows)
        {
            loadCases.Add(row.ItemArray);
        }
        NativeHeap.Set(config, "LoadCases", loadCases);
    }
}
