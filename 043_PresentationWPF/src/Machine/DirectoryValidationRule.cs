/*
 * Validation rules that check a bound path names an existing directory, with the check applied
 * only for certain kinds of machine. The base rule unwraps the bound value with
 * ValidationTools.GetBoundValue and fails with a localized message when the directory is missing.
 * Each derived rule reads Wrapper.CurrentMachine and either defers to the base check or returns
 * valid. Wrapper and its CurrentMachine must be set before a derived rule runs, because they are
 * read without null checks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Controls;

using Kernel.dotnet;

namespace Presentation.WPF.Machine
{
    public class FilePathValidationRuleBase : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null path, or a bound value that is not a string, becomes null here, and
            // Directory.Exists returns false for null, so it fails.
            var path = ValidationTools.GetBoundValue(value) as string;
            string resultMessage = "";
            bool result = true;
            if (!Directory.Exists(path))
            {
                resultMessage = HN_Localization.Translate("WU_MACHINE", 108, "__Directory does not exist!");
                result = false;
            }
            if (!result)
            {
                return new ValidationResult(result, resultMessage);
            }
            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Adds only a Wrapper property that XAML can bind machine data into; the check itself is the
    /// base one.
    /// </summary>
    public class FilePathValidationRuleWithDataContext : FilePathValidationRuleBase
    {
        public Wrapper Wrapper { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return base.Validate(value, cultureInfo);
        }
    }

    public class FilePathValidationRule : FilePathValidationRuleWithDataContext
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The directory is checked for saw machines and for PMC machines whose file type is
            // not AluCam XML; any other machine passes unchecked.
            if ((Wrapper.CurrentMachine.IsMachinePmc() && Wrapper.CurrentMachine.FileType != Kernel.dotnet.Machine.HN_MachineRankingItemFileType.Xml_AluCam)
               || Wrapper.CurrentMachine.IsMachineSaw())
            {
                return base.Validate(value, cultureInfo);
            }
            return ValidationResult.ValidResult;
        }
    }
    public class DxfFilePathValidationRule : FilePathValidationRuleWithDataContext
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if ((Wrapper.CurrentMachine.IsMachinePmc() && Wrapper.CurrentMachine.FileType != Kernel.dotnet.Machine.HN_MachineRankingItemFileType.Xml_AluCam)
               || Wrapper.CurrentMachine.IsMachineSaw())
            {
                // The check is skipped only when the machine's DxfPath is blank and WithDxf is
                // false; for example, WithDxf false with DxfPath "  " passes, while any non-blank
                // DxfPath is checked. The condition reads the machine's DxfPath, but the check
                // runs on the bound value.
                if ( (Wrapper.CurrentMachine.WithDxf && Wrapper.CurrentMachine.DxfPath.Trim().Length == 0) ||
                    Wrapper.CurrentMachine.DxfPath.Trim().Length > 0)
                    return base.Validate(value, cultureInfo);
            }
            return ValidationResult.ValidResult;
        }
    }

    public class AlucamFilePathValidationRule : FilePathValidationRuleWithDataContext
    {

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // This is the AluCam side of the PMC split in FilePathValidationRule: only PMC
            // machines using AluCam XML are checked.
            if (Wrapper.CurrentMachine.IsMachinePmc() && Wrapper.CurrentMachine.FileType == Kernel.dotnet.Machine.HN_MachineRankingItemFileType.Xml_AluCam)
            {
                return base.Validate(value, cultureInfo);
            }
            return ValidationResult.ValidResult;
        }
    }
    public class DxfAlucamFilePathValidationRule : FilePathValidationRuleWithDataContext
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null DxfPathAluCam returns valid without a check, and it also keeps the Trim calls
            // below from running on null.
            if (Wrapper.CurrentMachine.IsMachinePmc() && Wrapper.CurrentMachine.FileType == Kernel.dotnet.Machine.HN_MachineRankingItemFileType.Xml_AluCam
                && Wrapper.CurrentMachine.DxfPathAluCam != null)
            {
                if ((Wrapper.CurrentMachine.WithDxf && Wrapper.CurrentMachine.DxfPathAluCam.Trim().Length == 0) ||
                    Wrapper.CurrentMachine.DxfPathAluCam.Trim().Length > 0)
                    return base.Validate(value, cultureInfo);

            }
            return ValidationResult.ValidResult;
        }
    }
}
