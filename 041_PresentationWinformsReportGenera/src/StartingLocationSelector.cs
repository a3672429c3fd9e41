using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// Asks which of the report's starting locations the report is generated from.
    /// </summary>
    public class StartingLocationSelector : Form
    {
        private readonly System.Windows.Forms.ListBox _list = new System.Windows.Forms.ListBox { Dock = DockStyle.Fill };

        private StartingLocationSelector(TextStructure structure)
        {
            Text = "Starting location";
            ClientSize = new Size(260, 220);
            StartPosition = FormStartPosition.CenterParent;
            _list.Items.AddRange(structure.GetStartingLocations().Cast<object>().ToArray());
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_list);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>
        /// The location chosen, or null when the dialog is cancelled or none is chosen.
        /// </summary>
        public static StartingLocation ShowForm(TextStructure structure)
        {
            using (StartingLocationSelector form = new StartingLocationSelector(structure))
            {
                return form.ShowDialog() == DialogResult.OK ? form._list.SelectedItem as StartingLocation : null;
            }
        }
    }
}
