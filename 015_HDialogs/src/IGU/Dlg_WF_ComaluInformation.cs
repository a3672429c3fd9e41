/*
 * A small modal dialog for the order number of a commercial part. The text box starts with the
 * part's current order number. GetComaluInformation copies the box's text into that same part
 * object and returns it, so call it only after ShowDialog has returned OK.
 */
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs.IGU
{
    /// <summary>
    /// The supplier information of an insulating glass unit: the supplier's order number of the
    /// article. OK writes it to the commercial part that GetComaluInformation returns.
    /// </summary>
    public class Dlg_WF_ComaluInformation : Form
    {
        private readonly IHN_GlassTableModel_CommercialPart _commercialPart;
        private readonly TextBox tbOrderNumber;

        public Dlg_WF_ComaluInformation(IHN_GlassTableModel_CommercialPart commercialPart)
        {
            // The dialog keeps the caller's instance, not a copy, and GetComaluInformation later
            // changes it in place.
            _commercialPart = commercialPart;
            var label = new Label { Text = "Order number:", AutoSize = true, Dock = DockStyle.Top };
            tbOrderNumber = new TextBox { Text = commercialPart.OrderNumber, Dock = DockStyle.Top };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            // WinForms docks controls from the last added back to the first. Adding the label
            // after the text box therefore puts the label at the top edge with the box under it,
            // and Cancel ends up below OK at the bottom.
            Controls.Add(tbOrderNumber);
            Controls.Add(label);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "Supplier information";
            ClientSize = new System.Drawing.Size(300, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        public IHN_GlassTableModel_CommercialPart GetComaluInformation()
        {
            // The box's text is written whatever the dialog result was. Cancel only changes the
            // part if the caller still calls this method afterwards.
            _commercialPart.OrderNumber = tbOrderNumber.Text;
            return _commercialPart;
        }
    }
}
