using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using TXTextControl;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The report generator's text control: it holds the report's structure over its document,
    /// and lets the form mute its own handlers of the control's events while it changes the
    /// document itself.
    /// </summary>
    public class MyTextControl : TextControl
    {
        /// <summary>
        /// While true, the form's handlers of the control's events do nothing.
        /// </summary>
        public bool DisableEvents { get; set; }

        public TextStructure Structure { get; private set; }

        /// <summary>
        /// Builds the structure of the report over this control, from the report's definitions
        /// and its fields' data; the text is set afterwards (TextStructure.SetText).
        /// </summary>
        public void Initialize(byte[] globalData, byte[] reportData, M_Error errors)
        {
            Structure = new TextStructure(this, globalData, reportData, errors);
        }
    }
}
