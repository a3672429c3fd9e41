/*
 * Checks the report generator's main form and go-to dialog against templates built in code. The
 * template helper makes a text structure with entry point Job, appends one context field per
 * path/type pair, and packs the result into the form's input. Export tests fill that template from
 * a job and reload the binary to compare plain text. Toolbar and go-to tests reach private
 * controls by reflection and click or set them directly.
 */
using System.Linq;
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Kernel.dotnet.wrapper;
using Presentation.Winforms.ReportGenerator;
using TXTextControl;
using Velranex;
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
        /// A template whose text is "Job " and a field for each property path of the job (path
        /// and types), a blank before each.
        /// </summary>
        private static WYSIWYGDataPtr template(params string[] fields)
        {
            TextStructure structure = new TextStructure((byte[])null, null, null, new M_Error());
            structure.InitializeEntryPoint("Job");
            structure.TextControl.Text = "Job";
            // Arguments come in pairs of property path and type, so the loop steps by two. With
            // (Job.JobNumber, Job.Int32, Job.Description, Job.String) it makes two fields, and the
            // count must be even for fields[i + 1] to exist.
            for (int i = 0; i < fields.Length; i += 2)
            {
                // The caret goes to the end before the blank is typed and again before the field
                // is made, so each field follows its blank and the fields keep the order of the
                // arguments.
                structure.TextControl.Select(structure.TextControl.TextLength, 0);
                structure.TextControl.SelectedText = " ";
                structure.TextControl.Select(structure.TextControl.TextLength, 0);
                structure.CreateContextTextField(new MainText(), new ContextInfo(fields[i], fields[i + 1]), 0);
            }

            // The packed data holds the structure's global part, its report part and its text as
            // binary, and the starting location repeats the entry point Job.
            WYSIWYGDataPtr data = WYSIWYGDataPtr.Create();
            data.SetGlobalData(structure.WriteGlobal());
            data.SetReportData(structure.WriteReport());
            data.SetReportText(structure.ExtractBinary());
            data.SetStartingLocation("Job");
            return data;
        }

        [Fact]
        public unsafe void FillsTheFieldsOfTheTemplateFromTheJobMadeAndDescribedInTheMainWindow()
        {
            HN_Job job = null;
            Velranex.Tests.VelranexPart.StartTests.RunMainWindow(window =>
            {
                Velranex.Tests.VelranexPart.MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
                job = (HN_Job)Dlg_WF_Main.Manager.CurrentEditedObject;
                Dlg_WF_Main.Manager.PanelEditListContainer.Controls.Find("tbDescription", true).Single().Text = "Villa Rosa ";
                // Another job made: the first one is stored.
                Velranex.Tests.VelranexPart.MainWindowCommands.Command(window, "MI_NewJob").RaiseClick();
            });

            using (MainForm form = new MainForm(template("Job.JobNumber", "Job.Int32", "Job.Description", "Job.String"), "Offer"))
            {
                form.AddObject("Job", new Job(new HN_JobPtr(job.GetJob())));

                byte[] report;
                Assert.True(form.ExportReportAsBinary(out report, eExportType.TXTEXTCONTROL_INTERNAL, false));

                TextControl text = new TextControl();
                // The report is read back in the internal Unicode format that matches the export
                // type above. A code of 24/117 expects Job 117 Villa Rosa, and a code without a
                // slash gives IndexOf -1, so the whole code is expected.
                text.Load(report, BinaryStreamType.InternalUnicodeFormat);
                // The job's number is the number its code ends with.
                Assert.Equal("Job " + job.Code.Substring(job.Code.IndexOf('/') + 1) + " Villa Rosa", text.Text.TrimEnd('\n'));
            }
        }

        private static T Control<T>(System.Windows.Forms.Form form, string name)
        {
            // Looks up a non-public instance field declared on the form's runtime type; a misspelt
            // name makes GetField return null and the call fails there.
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void TheBordersButtonTogglesTheBorderTypeItShowsAndNotTheLeftBorder()
        {
            using (MainForm form = new MainForm(template(), "Offer"))
            {
                InputFormat format = form.TextControl.InputFormat;
                DevComponents.DotNetBar.ButtonItem borders = Control<DevComponents.DotNetBar.ButtonItem>(form, "_bordersButton");
                // Left is switched on first, and the borders button is then clicked twice to show
                // that it toggles All frame lines rather than this one.
                Control<DevComponents.DotNetBar.ButtonItem>(form, "_leftBorderButton").RaiseClick();
                Assert.True(format.LeftFrameLine);

                // The button shows All borders: All goes on, then off.
                borders.RaiseClick();
                Assert.True(format.AllFrameLines);
                borders.RaiseClick();
                Assert.False(format.AllFrameLines);
            }
        }

        [Fact]
        public void APageNumberTypedBeforeChoosingSectionGoesNoFurtherThanTheLastSection()
        {
            using (MainForm form = new MainForm(template(), "Offer"))
            using (GoToForm goTo = new GoToForm(form) { MaxPages = 120, MaxSections = 3 })
            {
                System.Windows.Forms.TextBox number = Control<System.Windows.Forms.TextBox>(goTo, "_numberTextBox");
                // In page mode 50 is within MaxPages of 120, so it is kept as typed.
                number.Text = "50";
                Assert.Equal(50, goTo.Number);

                // Index 1 switches the dialog to sections, where MaxSections is 3, so the 50 typed
                // earlier is cut to 3 in both Number and the text box.
                Control<System.Windows.Forms.ListBox>(goTo, "_pageListBox").SelectedIndex = 1;

                Assert.True(goTo.IsSection);
                Assert.Equal(3, goTo.Number);
                Assert.Equal("3", number.Text);
            }
        }

        [Fact]
        public void ANumberOfZeroGoesToTheFirstPage()
        {
            using (MainForm form = new MainForm(template(), "Offer"))
            using (GoToForm goTo = new GoToForm(form) { MaxPages = 120, MaxSections = 3 })
            {
                System.Windows.Forms.TextBox number = Control<System.Windows.Forms.TextBox>(goTo, "_numberTextBox");
                // Zero is below the first page, so the dialog raises it to 1 and keeps Go enabled.
                number.Text = "0";

                Assert.Equal(1, goTo.Number);
                Assert.Equal("1", number.Text);
                Assert.True(Control<System.Windows.Forms.Button>(goTo, "_goButton").Enabled);
            }
        }

        [Fact]
        public void AFieldReadingAPropertyTheJobDoesNotHaveIsAnErrorAndGivesNoReport()
        {
            using (MainForm form = new MainForm(template("Job.NoSuchProperty", "Job.Int32"), "Offer"))
            {
                form.AddObject("Job", new Job(HN_JobPtr.GetCurrentJob()));

                byte[] report;
                // An unknown property path makes the export report failure and hand back no bytes.
                Assert.False(form.ExportReportAsBinary(out report, eExportType.TXTEXTCONTROL_INTERNAL, false));
                Assert.Null(report);
            }
        }
    }
}
