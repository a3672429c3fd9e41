/*
 * Formats script failures as "Error in file <name>", using "script" when the name is null. When
 * the exception is in debug mode, it appends the exception's debug message, built with a callback
 * that names the first functionality instance found among the script's parameters.
 */
using System;
using System.Linq;
using System.Text;
using Welnevan.ProductConfigurator.CommonTypes;
using Welnevan.RubyScripting;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class ScriptExecuteExceptionFormatter : ExceptionMessageFormatter
    {
        public override string GetMessage(System.Exception exception)
        {
            var castedException = exception as ScriptExecuteException;

            var builder = new StringBuilder();

            builder.Append(string.Format("Error in file <{0}>",
                               castedException.ScriptName ?? "script"));

            // With debugging off, the output is only the file line, with no trailing newline.
            if (castedException.IsDebug)
            {
                builder.Append(
                    castedException.GetDebugMessage(EvaluateScriptInterfaceParameters));
            }
            
            return builder.ToString();
        }

        /// <summary>
        /// Skips null arrays and tests only element 0 of each remaining one. The first
        /// FunctionalityInstance with a non-empty DisplayName wins, so [null, [inst "Door"], [inst
        /// "Frame"]] gives "Door". If none is found, it returns an empty string.
        /// </summary>
        private string EvaluateScriptInterfaceParameters(object[][] parameters)
        {
            foreach(var parameterArray in parameters.Where(e=>e != null))
            {
                var instance = parameterArray[0] as FunctionalityInstance;

                if(instance != null && !string.IsNullOrEmpty(instance.DisplayName))
                {
                    return instance.DisplayName;
                }
            }

            return string.Empty;
        }
    }
}
