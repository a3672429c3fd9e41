/*
 * Rules for required text fields and for a minimum barcode length. The empty-field base fails on
 * null, non-string or whitespace-only values. Its Wrapper-based subclasses apply that check only
 * for some machines, using the same PMC and AluCam split as the path rules. As with those rules,
 * Wrapper.CurrentMachine must be set before they run.
 */
namespace Presentation.WPF.Machine
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;

    using Kernel.dotnet;

    public class EmptyFieldValidationRuleBase : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string resultMessage = "";
            bool result = true;
            var valueString = ValidationTools.GetBoundValue(value) as string;
            // A value of "  " trims to "" and fails, the same as null.
            if (valueString == null || valueString.Trim() == "")
            {
                resultMessage = HN_Localization.Translate("WU_MACHINE", 102, "__This field could not be empty!");
                result = false;
            }
            if (!result)
            {
                return new ValidationResult(result, resultMessage);
            }
            return ValidationResult.ValidResult;
        }
    }

    public class EmptyFieldValidationRuleWithDataContext : EmptyFieldValidationRuleBase
    {
        public Wrapper Wrapper { get; set; }

        /// <summary>
        /// Only adds the Wrapper property for subclasses; the check is unchanged.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return base.Validate(value, cultureInfo);
        }
    }

    public class FileNameValidationRule : EmptyFieldValidationRuleWithDataContext
    {

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Required for saw machines and for PMC machines whose file type is not AluCam XML;
            // any other machine passes even when the field is empty.
            if ((Wrapper.CurrentMachine.IsMachinePmc() && Wrapper.CurrentMachine.FileType != Kernel.dotnet.Machine.HN_MachineRankingItemFileType.Xml_AluCam)
               || Wrapper.CurrentMachine.IsMachineSaw())
            {
                return base.Validate(value, cultureInfo);
            }
            return ValidationResult.ValidResult;
        }
    }
    public class AlucamFileNameValidationRule : EmptyFieldValidationRuleWithDataContext
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Required only for PMC machines using AluCam XML, the reverse of the PMC case in
            // FileNameValidationRule.
            if (Wrapper.CurrentMachine.IsMachinePmc() && Wrapper.CurrentMachine.FileType == Kernel.dotnet.Machine.HN_MachineRankingItemFileType.Xml_AluCam)
            {
                return base.Validate(value, cultureInfo);
            }
            return ValidationResult.ValidResult;
        }
    }

    public class BarCodeValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string resultMessage = "";
            bool result = true;
            // Only a boxed int gets through the cast; a string such as "7" becomes null and fails.
            // The value 4 fails and 5 passes.
            var length = ValidationTools.GetBoundValue(value) as int?;
            if (length == null || length < 5)
            {
                resultMessage = HN_Localization.Translate("WU_MACHINE", 110, "__Barcode length smaller than 5 is not allowed!");
                result = false;
            }
            if (!result)
            {
                return new ValidationResult(result, resultMessage);
            }
            return ValidationResult.ValidResult;
        }
    }
}
