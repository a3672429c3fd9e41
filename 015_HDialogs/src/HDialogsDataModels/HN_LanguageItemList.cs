/*
 * Texts are kept in one dictionary keyed by the two-letter ISO code of the current user interface
 * culture. That code is read on every call, so switching culture switches which text the get and
 * set methods see, and both methods ignore their flag. The edit dialog lists every stored language
 * plus the current one, and on OK it rebuilds the dictionary from the grid rows.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Presentation.Winforms.Translation;

namespace HDialogsDataModels
{
    /// <summary>
    /// A text held in several languages (a description or a name), by two-letter language code;
    /// the current language is the user interface one. The program installs it as
    /// LanguageItemListWrapper.Instance, the factory of new lists.
    /// </summary>
    public class HN_LanguageItemList : LanguageItemListWrapper
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        private static string CurrentLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }
        }

        public override string GetTextInCurrentLanguage(bool aIsCodeK)
        {
            string text;
            // A language with no text yet gives an empty string rather than null.
            return _texts.TryGetValue(CurrentLanguage, out text) ? text : "";
        }

        public override void SetTextInCurrentLanguage(string text, bool aIsCodeK)
        {
            // Null is stored as an empty string.
            _texts[CurrentLanguage] = text ?? "";
        }

        public override LanguageItemListWrapper CreateNewLanguageItemList()
        {
            return new HN_LanguageItemList();
        }

        public override void CopyFrom(LanguageItemListWrapper languageItemList)
        {
            _texts.Clear();
            // The cast throws InvalidCastException for any other LanguageItemListWrapper. The
            // source's pairs are copied one by one, so the two lists share no dictionary.
            foreach (var pair in ((HN_LanguageItemList)languageItemList)._texts)
                _texts.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// Lets the user edit the text in every language; true when it was changed.
        /// </summary>
        public override bool EditLanguageItemList()
        {
            using (var form = new Form())
            using (var grid = new DataGridView())
            using (var ok = new Button())
            {
                form.Text = "Description";
                form.Size = new System.Drawing.Size(420, 300);
                grid.Dock = DockStyle.Fill;
                grid.Columns.Add("language", "Language");
                grid.Columns.Add("text", "Text");
                grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                // The current language gets an empty row when it has no text yet, so the user can
                // type one.
                if (!_texts.ContainsKey(CurrentLanguage))
                    grid.Rows.Add(CurrentLanguage, "");
                foreach (var pair in _texts)
                    grid.Rows.Add(pair.Key, pair.Value);
                ok.Text = "OK";
                ok.Dock = DockStyle.Bottom;
                ok.DialogResult = DialogResult.OK;
                form.AcceptButton = ok;
                form.Controls.Add(grid);
                form.Controls.Add(ok);
                // Closing or cancelling leaves the texts as they were; OK returns true even when
                // no cell was edited.
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                _texts.Clear();
                // The grid's placeholder row and rows with an empty language cell are dropped, and
                // two rows with the same language keep the later row's text.
                foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && r.Cells[0].Value != null))
                    _texts[row.Cells[0].Value.ToString()] = (row.Cells[1].Value ?? "").ToString();
                return true;
            }
        }
    }
}
