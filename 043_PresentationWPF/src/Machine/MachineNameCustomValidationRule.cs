/*
 * Checks that an entered machine name is not blank and is not used by any other machine in
 * Wrapper.AllMachineNames, a map from machine id to name. After the checks, it writes the entered
 * text into that map under the current machine's id, so later validations compare against the
 * newest names. The write happens whether or not the check passed. A null bound value skips every
 * check and passes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

using Kernel.dotnet;
using Kernel.dotnet.Machine;

namespace Presentation.WPF.Machine
{
    public class MachineNameCustomValidationRule : ValidationRule
    {
        public Wrapper Wrapper { get; set; }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            Dictionary<string, string> machineNames = Wrapper.AllMachineNames;
            HN_MachineRankingItem machineRankingItem = Wrapper.CurrentMachine;

            var valueString = ValidationTools.GetBoundValue(value) as string;
            string resultMessage = "";
            bool result = true;
            if (valueString != null)
            {
                // Whitespace-only input such as "   " trims to empty and fails.
                if (valueString.Trim() == "")
                {
                    resultMessage = HN_Localization.Translate("WU_MACHINE", 102, "__This field could not be empty!");
                    result = false;
                }
                else
                if (machineNames != null && machineRankingItem != null)
                {
                    foreach (KeyValuePair<string, string> pair in machineNames)
                    {
                        // The entry whose key is the current machine's id is skipped, so keeping
                        // its own name is never a duplicate. Any other entry with an equal name
                        // fails.
                        if (pair.Key.CompareTo(machineRankingItem.MachineId) != 0 && pair.Value.CompareTo(valueString) == 0)
                        {
                            resultMessage = HN_Localization.Translate("WU_MACHINE", 103, "__Another machine with the same name already exists!");
                            result = false;
                            break;
                        }
                    }
                }
                // The name is only replaced when the current machine's id is already a key; new
                // ids are never added.
                if (machineNames != null && machineRankingItem != null && machineNames.ContainsKey(machineRankingItem.MachineId))
                {
                    machineNames[machineRankingItem.MachineId] = valueString;
                }
            }

            if (!result)
            {
                return new ValidationResult(result, resultMessage);
            }
            return ValidationResult.ValidResult;
        }
    }
}
