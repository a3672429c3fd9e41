using System.Windows.Forms;
using Kernel.dotnet;
using Presentation.Winforms;

namespace FwkEditor3D
{
    /// <summary>
    /// Lists the errors of an edge, node or infill type (the error icon of its row opens it).
    /// </summary>
    public class TypeReferenceErrorForm : Form
    {
        private ErrorPanel p_errors;

        public TypeReferenceErrorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The type's error list; the panel shows its entries.
        /// </summary>
        public M_Error Errors
        {
            set { p_errors.Errors = value.GetErrors(); }
        }

        private void InitializeComponent()
        {
            this.p_errors = new ErrorPanel();
            this.SuspendLayout();
            this.p_errors.Dock = DockStyle.Fill;
            this.p_errors.Name = "p_errors";
            this.p_errors.OnCloseCalled += (sender, e) => Close();
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Controls.Add(this.p_errors);
            this.Name = "TypeReferenceErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Errors";
            this.ResumeLayout(false);
        }
    }
}
