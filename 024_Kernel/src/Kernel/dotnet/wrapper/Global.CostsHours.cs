using System;
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    public partial class Global
    {
        /// <summary>
        /// Adds a choice for each id of the configuration string (ids separated by commas or
        /// semicolons), described in the data language; text that is no id is skipped.
        /// </summary>
        private static unsafe void fillCostsHours(List<Choice> costsHours, string configuration)
        {
            eLanguageCode language = HN_UserConfiguration.GetInstance().GetDataLanguage();
            foreach (string part in configuration.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                if (!int.TryParse(part.Trim(), out id))
                {
                    continue;
                }
                string description = new string(Module1.CostHour_Description(id, language));
                string alphaDescription = new string(Module1.CostHour_AlphaDescription(id, language));
                costsHours.Add(Choice.CreateFrom(id, description, alphaDescription, language));
            }
        }
    }
}
