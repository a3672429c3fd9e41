using System.Collections.Generic;
using System.Windows.Forms;

namespace FwkEditor3D
{
    /// <summary>
    /// The rows shared by the on-screen edge, node and infill information boxes over the 3-D
    /// view: one caption and one value per row (each names its element, then its id and subtype), the values set by the editor as the pointer
    /// moves over an element.
    /// </summary>
    public class OnScreenElementInfo : UserControl
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel();
        private readonly Dictionary<string, Label> values = new Dictionary<string, Label>();

        protected OnScreenElementInfo(params string[] captions)
        {
            table.AutoSize = true;
            table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            table.ColumnCount = 2;
            table.Dock = DockStyle.Fill;
            foreach (string caption in captions)
            {
                Label value = new Label();
                value.AutoSize = true;
                table.Controls.Add(new Label { AutoSize = true, Text = caption + " :" });
                table.Controls.Add(value);
                values[caption] = value;
            }
            AutoSize = true;
            Controls.Add(table);
        }

        public string Id
        {
            get { return GetValue("Id"); }
            set { SetValue("Id", value); }
        }

        public string Subtype
        {
            get { return GetValue("Subtype"); }
            set { SetValue("Subtype", value); }
        }

        protected string GetValue(string caption)
        {
            return values[caption].Text;
        }

        protected void SetValue(string caption, string value)
        {
            values[caption].Text = value;
        }

        /// <summary>
        /// The translation ids of the captions are not among the program's files, so the
        /// captions stay as written.
        /// </summary>
        public void InitializeLanguage(ref Presentation.Winforms.Translation.H_Translate aTranslation)
        {
        }
    }
}
