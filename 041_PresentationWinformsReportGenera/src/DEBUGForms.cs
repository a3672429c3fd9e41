using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// Asks from which date the changes of the reports' histories are listed.
    /// </summary>
    public class DEBUGDataHistory : Form
    {
        private readonly DateTimePicker _date = new DateTimePicker { Dock = DockStyle.Top };

        public DEBUGDataHistory()
        {
            Text = "History";
            ClientSize = new Size(260, 70);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_date);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public DateTime GetDateTime()
        {
            return _date.Value.Date;
        }
    }

    /// <summary>
    /// Lists the texts the program translated since the recording of the translations started
    /// (HN_Localization.Record): per dictionary, each id and its text.
    /// </summary>
    public class DEBUGTextsLister : Form
    {
        public DEBUGTextsLister()
        {
            Text = "Texts";
            ClientSize = new Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            TextBox texts = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            texts.Lines = HN_Localization.Extract()
                .SelectMany(c => c.Translations.Select(t => string.Format("{0};{1};{2}", c.CategoryName, t.Key, t.Value)))
                .ToArray();
            Controls.Add(texts);
        }
    }
}
