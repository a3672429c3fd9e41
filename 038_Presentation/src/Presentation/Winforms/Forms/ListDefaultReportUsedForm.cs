/*
 * Lets the user pick a default report code for each report category and saves those choices
 * through HN_UserConfiguration. The constructor builds a list of DefaultReport entries, each tying
 * a designer picker control and group box to a translation ID and to a getter and setter on the
 * configuration. It then fills the pickers, reads the stored codes and shows them. When the dialog
 * closes without Cancel, it reads every picker, turns blank picks into "/", checks that each
 * chosen report is WYSIWYG, and then either keeps the dialog open with a message or writes every
 * code back. Three buttons export, import or clear the configuration's saved location parameters
 * through a length-prefixed binary file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms.Forms
{
    public partial class ListDefaultReportUsedForm : Form
    {
        /// <summary>
        /// Holds the configuration whose getter and setter methods are bound into every
        /// DefaultReport, and whose location parameters the export, import and delete buttons work
        /// on.
        /// </summary>
        private HN_UserConfiguration _userConfiguration;

        /// <summary>
        /// Describes one report category: its picker, its caption box, its translation ID, and
        /// delegates that read and write its default code. Adding a category means adding a
        /// designer group box and picker, then one entry in the constructor.
        /// </summary>
        private class DefaultReport
        {
            /// <summary>
            /// The two delegate types match the configuration's parameterless string getters and
            /// its single-string setters, so those methods can be bound directly.
            /// </summary>
            public delegate string GetEvent();
            public delegate void SetEvent(String code);



            /// <summary>
            /// Working copy of the code. The constructor leaves it null; it is filled from the
            /// getter when the form loads and replaced with the picker's text when the dialog
            /// closes.
            /// </summary>
            public string ReportCode;
            public SelectIDUserControl UserControl;
            public GroupBox GroupBox;
            /// <summary>
            /// Used twice: to translate the group box caption, and again to name the report in the
            /// WYSIWYG error message.
            /// </summary>
            public int TranslateID;
            public GetEvent OnGetEvent;
            public SetEvent OnSetEvent;

            public DefaultReport(int id, SelectIDUserControl uc, GroupBox gb, GetEvent get, SetEvent set)
            {
                TranslateID = id;
                UserControl = uc;
                GroupBox = gb;
                OnGetEvent = get;
                OnSetEvent = set;
            }

            
        }

        
        /// <summary>
        /// List order sets the order of names in the error message and the order in which setters
        /// run on close.
        /// </summary>
        private List<DefaultReport> _reports = new List<DefaultReport>();

        /// <summary>
        /// InitializeComponent must run before the entries are built, because each entry captures
        /// the designer's control fields. Built any earlier, each entry would store null.
        /// </summary>
        public ListDefaultReportUsedForm(HN_UserConfiguration userConfiguration)
        {
            _userConfiguration = userConfiguration;
            InitializeComponent();
            Icon = HN_Utils.GetBrandIcon();

            // Each entry lists, in order: the translation ID for the caption, the picker, its
            // group box, the configuration getter and the matching setter.
            _reports.Add(
                new DefaultReport(
                    506, 
                    _UserControlJob, 
                    _GBJob,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultJobReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultJobReport)));

           
            _reports.Add(new DefaultReport(
                    638,
                    _UserControlOffer,
                    _GBOffer,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultOfferReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultOfferReport)));

            _reports.Add(new DefaultReport(
                    639,
                    _UserControlPartList,
                    _GBPartList,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultPartListReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultPartListReport)));

            _reports.Add(new DefaultReport(
                    772,
                    _UserControlPartListJobItem,
                    _GBPartListJobItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultPartListJobItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultPartListJobItemReport)));

            _reports.Add(new DefaultReport(
                    586,
                    _UserControlPartListPW,
                    _GBPartListPW,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultPartListPWReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultPartListPWReport)));

            _reports.Add(new DefaultReport(
                    607,
                    _UserControlCuttingList,
                    _GBCuttingList,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCuttingListReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCuttingListReport)));

            _reports.Add(new DefaultReport(
                    716,
                    _UserControlGlassPerItem,
                    _GBGlassPerItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultGlassPerItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultGlassPerItemReport)));

            _reports.Add(new DefaultReport(
                    508,
                    _UserControlOrder,
                    _GBOrder,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultOrderReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultOrderReport)));

            _reports.Add(new DefaultReport(
                    707,
                    _UserControlUValue,
                    _GBUValue,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultUValueReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultUValueReport)));

            _reports.Add(new DefaultReport(
                    609,
                    _UserControlJobStatics,
                    _GBStatics,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultStaticsReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultStaticsReport)));

            _reports.Add(new DefaultReport(
                    767,
                    _UserControlCostList,
                    _GBCostList,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCostListReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCostListReport)));

            _reports.Add(new DefaultReport(
                    774,
                    _UserControlCostListJobItem,
                    _GBCostListJobItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCostListJobItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCostListJobItemReport)));

            _reports.Add(new DefaultReport(
                    776,
                    _UserControlDrawingSelection,
                    _GBDrawingSelection,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultDrawingSelectionReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultDrawingSelectionReport)));

            _reports.Add(new DefaultReport(
                    605,
                    _UserControlInertia,
                    _GBInertia,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultInertiaReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultInertiaReport)));

            _reports.Add(new DefaultReport(
                    708,
                    _UserControlCEMarking,
                    _GBCEMarking,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCEMarkingReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCEMarkingReport)));

            _reports.Add(new DefaultReport(
                    775,
                    _UserControlCELabels,
                    _GBCELabels,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCELabelsReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCELabelsReport)));
            _reports.Add(new DefaultReport(
                    606,
                    _UserControlCooperation,
                    _GBCooperation,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCooperationReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCooperationReport)));

            _reports.Add(new DefaultReport(
                    507,
                    _UserControlSumList,
                    _GBSumList,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultSumListReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultSumListReport)));
            _reports.Add(new DefaultReport(
                    777,
                    _UserControlMachineLabels,
                    _GBMachineLabels,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultMachineLabelsReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultMachineLabelsReport)));

            _reports.Add(new DefaultReport(
                    841,
                    _UserControlCalculationTable1,
                    _GBCalculationTable1,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCalculationTable1Report),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCalculationTable1Report)));

            _reports.Add(new DefaultReport(
                    842,
                    _UserControlCalculationTable2,
                    _GBCalculationTable2,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCalculationTable2Report),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCalculationTable2Report)));


            _reports.Add(new DefaultReport(
                    843,
                    _UserControlCalculationTable3,
                    _GBCalculationTable3,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCalculationTable3Report),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCalculationTable3Report)));

            _reports.Add(new DefaultReport(
                    844,
                    _UserControlCalculationTable1PerItem,
                    _GBCalculationTable1PerItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCalculationTable1PerItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCalculationTable1PerItemReport)));

            _reports.Add(new DefaultReport(
                    845,
                    _UserControlCalculationTable2PerItem,
                    _GBCalculationTable2PerItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCalculationTable2PerItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCalculationTable2PerItemReport)));

            _reports.Add(new DefaultReport(
                    846,
                    _UserControlCalculationTable3PerItem,
                    _GBCalculationTable3PerItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCalculationTable3PerItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCalculationTable3PerItemReport)));

            _reports.Add(new DefaultReport(
                    848,
                    _UserControlCarbonFootprint,
                    _GBCarbonFootprint,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultCarbonFootprintReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultCarbonFootprintReport)));

            _reports.Add(new DefaultReport(
                    849,
                    _UserControlMachineLabelsPerItem,
                    _GBMachineLabelsPerItem,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultMachineLabelsPerItemReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultMachineLabelsPerItemReport)));

            _reports.Add(new DefaultReport(
                    857,
                    _UserControlStock,
                    _GBStock,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultStockReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultStockReport)));
            _reports.Add(new DefaultReport(
                    865,
                    _UserControlConception,
                    _GBConception,
                    new DefaultReport.GetEvent(_userConfiguration.GetDefaultConceptionReport),
                    new DefaultReport.SetEvent(_userConfiguration.SetDefaultConceptionReport)));
            _reports.Add(new DefaultReport(
                   866,
                   _UserControlCrossSection,
                   _GBCrossSection,
                   new DefaultReport.GetEvent(_userConfiguration.GetDefaultCrossSectionReport),
                   new DefaultReport.SetEvent(_userConfiguration.SetDefaultCrossSectionReport)));

            // The order matters. Each picker gets its list of choices first. The stored codes are
            // then read into ReportCode, which is null until InitDefaultReport runs, and only then
            // pushed into the pickers.
            InitComboBox();
            InitDefaultReport();
            SetDefaultValues();

            // Runs last, so the designer captions are still in place to serve as fallback text for
            // each translation.
            translate();
        }
 
        /// <summary>
        /// Fetches all REPORTFORM objects once and hands the same list to every picker, so one
        /// query serves all the categories.
        /// </summary>
        private void InitComboBox()
        {
            List<Tuple<string, string>> list = HN_PermanentDataId.GetAllObjectsByType(ePermanentData.REPORTFORM);

            foreach (DefaultReport report in _reports)
            {
                report.UserControl.SetType(ePermanentData.REPORTFORM, list);

            }
        }

        /// <summary>
        /// Calls each category's getter and keeps the result in ReportCode; nothing is shown yet.
        /// </summary>
        private void InitDefaultReport()
        {
            foreach (DefaultReport report in _reports)
            {
                report.ReportCode = report.OnGetEvent();
            }
        }

        /// <summary>
        /// Shows each stored code in its picker; this relies on InitDefaultReport having filled
        /// ReportCode.
        /// </summary>
        private void SetDefaultValues()
        {
            foreach (DefaultReport report in _reports)
            {
                report.UserControl.SetDefaultValue(report.ReportCode);
            }
        }

        /// <summary>
        /// All text comes from the "REPORT_GEN" section. Each group box is translated by its own
        /// TranslateID, with its current caption passed as the fallback.
        /// </summary>
        private void translate()
        {
            HN_Localization localization = new HN_Localization("REPORT_GEN");
            Text = localization.Translate(717, "__List Default Reports Used");

            foreach (DefaultReport report in _reports)
            {
                report.GroupBox.Text = localization.Translate(report.TranslateID, report.GroupBox.Text);
            }

            _BtnOk.Text = localization.Translate(111, "__Ok");
            _BtnCancel.Text = localization.Translate(112, "__Cancel");

            lParameters.Text = localization.Translate(454, "__Parameters");
            btnExportParameters.Text = localization.Translate(854, "__Export");
            btnImportParameters.Text = localization.Translate(855, "__Import");
            btnDeleteParameters.Text = localization.Translate(35, "__Delete");
        }

        /// <summary>
        /// Maps a blank pick to the marker "/": null or "" gives "/", while "R12" gives "R12"
        /// unchanged. A cleared picker therefore stores "/" rather than an empty string.
        /// </summary>
        private string getDbIdOrDefault(string item)
        {
            if (item != null && item != string.Empty)
            {
                return item;
            }
            return "/";
        }

        /// <summary>
        /// Collects the captions of all reports whose chosen form is not WYSIWYG and returns one
        /// localized message, or "" when there are none. For example, two failing reports named A
        /// and B fill the placeholder with "A, B".
        /// </summary>
        private string checkAllError()
        {
            string error = "";

            List<string> errorsNonWYSIWYG = new List<string>();

            foreach (DefaultReport report in _reports)
            {
                // By now the group box text is the translated caption, and it serves as the
                // fallback name here.
                checkIsNotWYSIWYG(errorsNonWYSIWYG, report.ReportCode, report.TranslateID, report.GroupBox.Text);
            }

            if (errorsNonWYSIWYG.Count > 0)
            {
                string fmt = HN_Localization.Translate("REPORT_GEN", 719, "__The ID for the following reports are not WYSIWYG: {0}.", string.Join(", ", errorsNonWYSIWYG));
                error = string.IsNullOrEmpty(error) ? fmt : error + "\n" + fmt;
            }

            return error;
        }

        /// <summary>
        /// Adds a name only when the code is non-empty, the lookup returns an object, and that
        /// object reports it is not WYSIWYG. Empty codes are skipped. A code such as "/" is still
        /// looked up, and adds nothing if the lookup returns null.
        /// </summary>
        private void checkIsNotWYSIWYG(List<string> errorsNonWYSIWYG, string dbid, int idtranslate, string defaulttransalte)
        {
            if (!String.IsNullOrEmpty(dbid))
            {
                HP_FormLanguageTextPtr category = HP_FormLanguageTextPtr.Get(dbid);
                if (category != null)
                {
                    if (!category.IsWYSIWYG())
                    {
                        // The name is translated again with the category's own ID, so it matches
                        // the caption shown on the form.
                        errorsNonWYSIWYG.Add(HN_Localization.Translate("REPORT_GEN", idtranslate, defaulttransalte));
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every close. A Cancel result leaves the configuration untouched. Otherwise every
        /// picker is read first, then everything is checked, then everything is written, so one
        /// failing report means no setter runs at all.
        /// </summary>
        private void ListDefaultReportUsedForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel)
            {
                return;
            }

            foreach (DefaultReport report in _reports)
            {
                // Replaces the codes loaded at startup with what the user now has selected.
                report.ReportCode = getDbIdOrDefault(report.UserControl.GetText());
            }
            
            string allerrors = checkAllError();
            if (!string.IsNullOrEmpty(allerrors))
            {
                MessageBox.Show(allerrors, HN_Localization.Translate("REPORT_GEN", 717, "__List Default Reports Used"), MessageBoxButtons.OK);
                // Keeps the dialog open so the user can change the listed reports. The next
                // attempt reads all the pickers again.
                e.Cancel = true;
                return;
            }
            
            foreach (DefaultReport report in _reports)
            {
                // Reached only when the check found nothing. Each setter gets its category's code,
                // which may be "/".
                report.OnSetEvent(report.ReportCode);
            }
        }

        /// <summary>
        /// When there are no saved parameters, only a message is shown and no file dialog opens.
        /// The file is a 32-bit version 0 and a 32-bit entry count, followed by each entry's key
        /// string, its 32-bit length and its value, in the layout evImportParameters reads back.
        /// </summary>
        private void evExportParameters(object sender, EventArgs e)
        {
            var locationParameters = _userConfiguration.GetLocationParameter();
            if (locationParameters.Count == 0)
            {
                MessageBox.Show(HN_Localization.Translate("REPORT_GEN", 851, "__No saved parameters found"));
                return;
            }

            SaveFileDialog sf = new SaveFileDialog();
            // The suggested file name includes the configuration's short name, and the filter
            // limits the dialog to .rgparam files.
            sf.FileName = $"parameters_{_userConfiguration.GetShortname()}.rgparam";
            sf.Filter = "Parameters file|*.rgparam";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // The whole file is built in memory and written in one WriteAllBytes call, so
                // nothing is written to disk until every entry is encoded.
                using (MemoryStream ms = new MemoryStream())
                {
                    using (BinaryWriter bw = new BinaryWriter(ms))
                    {
                        bw.Write(0); // Current version
                        bw.Write(locationParameters.Count);
                        foreach (var parameter in locationParameters)
                        {
                            // BinaryWriter writes a string as a 7-bit-encoded length followed by
                            // its UTF-8 bytes; ReadString on import reads the same layout.
                            bw.Write(parameter.Key);
                            bw.Write(parameter.Value.Length);
                            bw.Write(parameter.Value);
                        }

                        File.WriteAllBytes(sf.FileName, ms.ToArray());
                        MessageBox.Show(HN_Localization.Translate("REPORT_GEN", 852, "__{0} saved parameters have been exported", locationParameters.Count));
                    }
                }
            }
        }

        /// <summary>
        /// Reads the whole file into memory, then walks the entries in the same order the export
        /// wrote them. Example: a count of 1, the key "a" and a length of 3 read 4 + 4 + 2 + 4 + 3
        /// = 17 bytes.
        /// </summary>
        private void evImportParameters(object sender, EventArgs e)
        {
            OpenFileDialog sf = new OpenFileDialog();
            sf.Filter = "Parameters file|*.rgparam";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(sf.FileName)))
                {
                    using (BinaryReader br = new BinaryReader(ms))
                    {
                        int version = br.ReadInt32();
                        int count = br.ReadInt32();

                        for (int i=0; i<count; i++)
                        {
                            string key = br.ReadString();

                            int length = br.ReadInt32();
                            // Reads exactly the number of bytes given by the length field just
                            // before it, so the next key starts right after this value.
                            byte[] values = br.ReadBytes(length);

                            // Each entry is handed to the configuration as soon as it is read,
                            // before the next one is parsed.
                            _userConfiguration.SetLocationParameter(key, values);
                        }

                        // The count shown comes from the file header, not from a tally of the
                        // entries stored.
                        MessageBox.Show(HN_Localization.Translate("REPORT_GEN", 853, "__{0} saved parameters have been imported", count));
                    }
                }
            }
        }
        
        /// <summary>
        /// Clears the parameters only when the user answers Yes; No leaves them unchanged. The
        /// title reuses translation 454, the same text as the Parameters label.
        /// </summary>
        private void evDeleteParameters(object sender, EventArgs e)
        {
            if (MessageBox.Show(HN_Localization.Translate("REPORT_GEN", 856, "__Delete all saved parameters?"), 
                HN_Localization.Translate("REPORT_GEN", 454, "__Parameters"),
                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _userConfiguration.ClearParameters();
            }
        }
    }
}
