/*
 * Reads and writes a user's report settings through the native module, keyed by the
 * configuration's pointer. The default report of each kind is kept as text under a fixed key
 * string. The public pairs only choose the key, while getDefaultReport and setDefaultReport pin
 * the strings for the native calls and turn a null result or argument into an empty string. Report
 * parameters live in a map from location name to bytes that the module returns, and reads, writes
 * and clearing all go through that same map.
 */
using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// The report settings of a user: the template chosen as default for each kind of report, and
    /// the report parameters saved per starting location.
    /// </summary>
    public unsafe partial class HN_UserConfiguration
    {
        /// <summary>
        /// The user's short name.
        /// </summary>
        public string GetShortname()
        {
            // The module's answer is read as a null-terminated string; a null pointer gives an
            // empty name rather than null.
            char* name = Module1.UserConfiguration_GetShortname(this.pointer);
            return name == null ? string.Empty : new string(name);
        }

        /// <summary>
        /// The saved report parameters of every starting location, by location name.
        /// </summary>
        public Dictionary<string, byte[]> GetLocationParameter()
        {
            // A new dictionary, so adding or removing entries in it leaves the module's map as it
            // is; the byte arrays themselves are shared, not copied.
            return new Dictionary<string, byte[]>(Module1.UserConfiguration_LocationParameters(this.pointer));
        }

        /// <summary>
        /// The saved report parameters of the starting location, or null when none are saved.
        /// </summary>
        public byte[] GetLocationParameter(string location)
        {
            // Looks the location up in the module's map; an unknown location yields null, not an
            // empty array.
            byte[] values;
            return Module1.UserConfiguration_LocationParameters(this.pointer).TryGetValue(location, out values) ? values : null;
        }

        public void SetLocationParameter(string location, byte[] values)
        {
            // Writes through the indexer, so an existing entry for the location is replaced rather
            // than rejected.
            Module1.UserConfiguration_LocationParameters(this.pointer)[location] = values;
        }

        /// <summary>
        /// Deletes the saved report parameters of every starting location.
        /// </summary>
        public void ClearParameters()
        {
            // Empties the module's map for every location at once; the per-location getter then
            // returns null for any location.
            Module1.UserConfiguration_LocationParameters(this.pointer).Clear();
        }
        /// <summary>
        /// Looks up the default for one kind: the key is pinned for the call, and the native text
        /// is copied into a managed string before the pin ends.
        /// </summary>
        private string getDefaultReport(string report)
        {
            // Pinning keeps the key's characters in place while the native call reads them through
            // the pointer.
            fixed (char* name = report)
            {
                char* code = Module1.UserConfiguration_GetDefaultReport(this.pointer, name);
                // A null answer becomes an empty string, so callers never get null.
                return code == null ? string.Empty : new string(code);
            }
        }

        /// <summary>
        /// Stores the default for one kind; both strings stay pinned only for the duration of the
        /// native call.
        /// </summary>
        private void setDefaultReport(string report, string code)
        {
            // A null code is sent as an empty string, so the native side always gets a valid
            // pointer; passing null and passing empty text have the same effect.
            fixed (char* name = report)
            fixed (char* text = code ?? string.Empty)
            {
                Module1.UserConfiguration_SetDefaultReport(this.pointer, name, text);
            }
        }

        /// <summary>
        /// Each getter and setter pair must use the same key text; a key spelled differently in one
        /// of them would read a default the other never writes.
        /// </summary>
        public string GetDefaultCELabelsReport()
        {
            return getDefaultReport("CELabels");
        }

        public void SetDefaultCELabelsReport(string code)
        {
            setDefaultReport("CELabels", code);
        }

        public string GetDefaultCEMarkingReport()
        {
            return getDefaultReport("CEMarking");
        }

        public void SetDefaultCEMarkingReport(string code)
        {
            setDefaultReport("CEMarking", code);
        }

        public string GetDefaultCalculationTable1Report()
        {
            return getDefaultReport("CalculationTable1");
        }

        public void SetDefaultCalculationTable1Report(string code)
        {
            setDefaultReport("CalculationTable1", code);
        }

        /// <summary>
        /// The per-item kinds have keys of their own, so CalculationTable1 and
        /// CalculationTable1PerItem hold separate defaults.
        /// </summary>
        public string GetDefaultCalculationTable1PerItemReport()
        {
            return getDefaultReport("CalculationTable1PerItem");
        }

        public void SetDefaultCalculationTable1PerItemReport(string code)
        {
            setDefaultReport("CalculationTable1PerItem", code);
        }

        public string GetDefaultCalculationTable2Report()
        {
            return getDefaultReport("CalculationTable2");
        }

        public void SetDefaultCalculationTable2Report(string code)
        {
            setDefaultReport("CalculationTable2", code);
        }

        public string GetDefaultCalculationTable2PerItemReport()
        {
            return getDefaultReport("CalculationTable2PerItem");
        }

        public void SetDefaultCalculationTable2PerItemReport(string code)
        {
            setDefaultReport("CalculationTable2PerItem", code);
        }

        public string GetDefaultCalculationTable3Report()
        {
            return getDefaultReport("CalculationTable3");
        }

        public void SetDefaultCalculationTable3Report(string code)
        {
            setDefaultReport("CalculationTable3", code);
        }

        public string GetDefaultCalculationTable3PerItemReport()
        {
            return getDefaultReport("CalculationTable3PerItem");
        }

        public void SetDefaultCalculationTable3PerItemReport(string code)
        {
            setDefaultReport("CalculationTable3PerItem", code);
        }

        /// <summary>
        /// As with every pair, setting a null or empty code here stores empty text for
        /// CarbonFootprint.
        /// </summary>
        public string GetDefaultCarbonFootprintReport()
        {
            return getDefaultReport("CarbonFootprint");
        }

        public void SetDefaultCarbonFootprintReport(string code)
        {
            setDefaultReport("CarbonFootprint", code);
        }

        public string GetDefaultConceptionReport()
        {
            return getDefaultReport("Conception");
        }

        public void SetDefaultConceptionReport(string code)
        {
            setDefaultReport("Conception", code);
        }

        public string GetDefaultCooperationReport()
        {
            return getDefaultReport("Cooperation");
        }

        public void SetDefaultCooperationReport(string code)
        {
            setDefaultReport("Cooperation", code);
        }

        public string GetDefaultCostListReport()
        {
            return getDefaultReport("CostList");
        }

        public void SetDefaultCostListReport(string code)
        {
            setDefaultReport("CostList", code);
        }

        /// <summary>
        /// CostList and CostListJobItem are likewise separate keys.
        /// </summary>
        public string GetDefaultCostListJobItemReport()
        {
            return getDefaultReport("CostListJobItem");
        }

        public void SetDefaultCostListJobItemReport(string code)
        {
            setDefaultReport("CostListJobItem", code);
        }

        public string GetDefaultCrossSectionReport()
        {
            return getDefaultReport("CrossSection");
        }

        public void SetDefaultCrossSectionReport(string code)
        {
            setDefaultReport("CrossSection", code);
        }

        public string GetDefaultCuttingListReport()
        {
            return getDefaultReport("CuttingList");
        }

        public void SetDefaultCuttingListReport(string code)
        {
            setDefaultReport("CuttingList", code);
        }

        public string GetDefaultDrawingSelectionReport()
        {
            return getDefaultReport("DrawingSelection");
        }

        public void SetDefaultDrawingSelectionReport(string code)
        {
            setDefaultReport("DrawingSelection", code);
        }

        public string GetDefaultGlassPerItemReport()
        {
            return getDefaultReport("GlassPerItem");
        }

        public void SetDefaultGlassPerItemReport(string code)
        {
            setDefaultReport("GlassPerItem", code);
        }

        public string GetDefaultInertiaReport()
        {
            return getDefaultReport("Inertia");
        }

        public void SetDefaultInertiaReport(string code)
        {
            setDefaultReport("Inertia", code);
        }

        public string GetDefaultJobReport()
        {
            return getDefaultReport("Job");
        }

        public void SetDefaultJobReport(string code)
        {
            setDefaultReport("Job", code);
        }

        public string GetDefaultMachineLabelsReport()
        {
            return getDefaultReport("MachineLabels");
        }

        public void SetDefaultMachineLabelsReport(string code)
        {
            setDefaultReport("MachineLabels", code);
        }

        /// <summary>
        /// MachineLabels and MachineLabelsPerItem are separate keys as well.
        /// </summary>
        public string GetDefaultMachineLabelsPerItemReport()
        {
            return getDefaultReport("MachineLabelsPerItem");
        }

        public void SetDefaultMachineLabelsPerItemReport(string code)
        {
            setDefaultReport("MachineLabelsPerItem", code);
        }

        public string GetDefaultOfferReport()
        {
            return getDefaultReport("Offer");
        }

        public void SetDefaultOfferReport(string code)
        {
            setDefaultReport("Offer", code);
        }

        public string GetDefaultOrderReport()
        {
            return getDefaultReport("Order");
        }

        public void SetDefaultOrderReport(string code)
        {
            setDefaultReport("Order", code);
        }

        public string GetDefaultPartListReport()
        {
            return getDefaultReport("PartList");
        }

        public void SetDefaultPartListReport(string code)
        {
            setDefaultReport("PartList", code);
        }

        /// <summary>
        /// PartList, PartListJobItem and PartListPW are three separate keys with separate defaults.
        /// </summary>
        public string GetDefaultPartListJobItemReport()
        {
            return getDefaultReport("PartListJobItem");
        }

        public void SetDefaultPartListJobItemReport(string code)
        {
            setDefaultReport("PartListJobItem", code);
        }

        public string GetDefaultPartListPWReport()
        {
            return getDefaultReport("PartListPW");
        }

        public void SetDefaultPartListPWReport(string code)
        {
            setDefaultReport("PartListPW", code);
        }

        public string GetDefaultStaticsReport()
        {
            return getDefaultReport("Statics");
        }

        public void SetDefaultStaticsReport(string code)
        {
            setDefaultReport("Statics", code);
        }

        public string GetDefaultStockReport()
        {
            return getDefaultReport("Stock");
        }

        public void SetDefaultStockReport(string code)
        {
            setDefaultReport("Stock", code);
        }

        public string GetDefaultSumListReport()
        {
            return getDefaultReport("SumList");
        }

        public void SetDefaultSumListReport(string code)
        {
            setDefaultReport("SumList", code);
        }

        public string GetDefaultUValueReport()
        {
            return getDefaultReport("UValue");
        }

        /// <summary>
        /// UValue is the last kind; a new kind needs a new pair with its own key, read and written
        /// the same way.
        /// </summary>
        public void SetDefaultUValueReport(string code)
        {
            setDefaultReport("UValue", code);
        }
    }
}
