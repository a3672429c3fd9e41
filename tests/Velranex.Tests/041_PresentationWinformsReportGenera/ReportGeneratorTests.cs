using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Kernel.dotnet.wrapper;
using Presentation.Winforms.ReportGenerator;
using TXTextControl;
using Xunit;

namespace Velranex.Tests.ReportGenerator041
{
    public class ReportGeneratorTests
    {
        /// <summary>
        /// The report generator holds a WPF control (the parameters tree); Mono has no WPF, so
        /// Assembly.GetTypes() on it throws. The serializer scans every loaded assembly, so the
        /// other parts' tests run after this one would fail: the assembly is skipped the way
        /// the program skips MFCM140d.
        /// </summary>
        public ReportGeneratorTests()
        {
            global::Welnevan.Serialization.SerializationProfile.SkipAssemblies(typeof(MainForm).Assembly.GetName().Name);
        }

        /// <summary>
        /// A template whose text is "Job number: " and a field that shows Job.JobNumber.
        /// </summary>
        private static WYSIWYGDataPtr template(string variablePath)
        {
            TextStructure structure = new TextStructure((byte[])null, null, null, new M_Error());
            structure.InitializeEntryPoint("Job");
            structure.TextControl.Text = "Job number: ";
            structure.TextControl.Select(structure.TextControl.TextLength, 0);
            structure.CreateContextTextField(new MainText(), new ContextInfo(variablePath, "Job.Int32"), 0);

            WYSIWYGDataPtr data = WYSIWYGDataPtr.Create();
            data.SetGlobalData(structure.WriteGlobal());
            data.SetReportData(structure.WriteReport());
            data.SetReportText(structure.ExtractBinary());
            data.SetStartingLocation("Job");
            return data;
        }

        [Fact]
        public void FillsAFieldOfTheTemplateFromTheContextPropertyOfTheJobItIsGiven()
        {
            using (MainForm form = new MainForm(template("Job.JobNumber"), "Offer"))
            {
                form.AddObject("Job", new Job(HN_JobPtr.GetCurrentJob()));

                byte[] report;
                Assert.True(form.ExportReportAsBinary(out report, eExportType.TXTEXTCONTROL_INTERNAL, false));

                TextControl text = new TextControl();
                text.Load(report, BinaryStreamType.InternalUnicodeFormat);
                Assert.Equal("Job number: 0", text.Text.TrimEnd('\n'));
            }
        }

        [Fact]
        public void AFieldReadingAPropertyTheJobDoesNotHaveIsAnErrorAndGivesNoReport()
        {
            using (MainForm form = new MainForm(template("Job.NoSuchProperty"), "Offer"))
            {
                form.AddObject("Job", new Job(HN_JobPtr.GetCurrentJob()));

                byte[] report;
                Assert.False(form.ExportReportAsBinary(out report, eExportType.TXTEXTCONTROL_INTERNAL, false));
                Assert.Null(report);
            }
        }
    }
}
