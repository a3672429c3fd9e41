using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.Assembling.Forms
{
    /// <summary>
    /// Tells that a product could not be updated: the product's name in the title, the message,
    /// and the exception's details when one is given.
    /// </summary>
    public class ProductUpdateErrorForm : Form
    {
        public ProductUpdateErrorForm(ProductInstance product, string message, Exception exception)
        {
            Text = CultureData.ProductUpdateError + " " + product.Definition.Name;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(480, 320);

            var text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = exception == null ? message : message + Environment.NewLine + Environment.NewLine + exception
            };
            var ok = new Button { Text = CultureData.Ok, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
