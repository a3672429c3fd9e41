/*
 * Two dialogs built entirely in code share one helper, AddDialogButtons, which docks a body
 * control above a right-aligned OK/Cancel row. TranslationsForm lists Translation objects, each
 * kept in its ListViewItem's Tag. The constructor taking only the main form builds the window, the
 * check-box list and the buttons, and fills the list. The other constructor runs it first, then
 * turns check boxes off and selects the current language; in Translate mode it also adds a combo
 * and Add/Delete buttons that move languages into and out of the list. TranslationLabelViewer
 * shows one grid row per language and reads the edited labels back from the grid.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The languages of a report. To view, the user picks the language to show; to translate, he
    /// may also add languages the report does not have yet and remove some. Without a report, he
    /// checks the languages to work on.
    /// </summary>
    public class TranslationsForm : Form
    {
        /// <summary>
        /// Supplies the localizer for every caption and item name; it is set only in the
        /// main-form-only constructor, which the other constructor always runs first.
        /// </summary>
        private readonly MainForm _mainForm;
        /// <summary>
        /// HideSelection off keeps the chosen language highlighted when the list loses focus.
        /// MultiSelect off means selecting one item deselects the others, so SelectedTranslation
        /// sees at most one.
        /// </summary>
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = View.List, SmallImageList = new ImageList(), HideSelection = false, MultiSelect = false };
        /// <summary>
        /// Holds the languages that can still be added, as LanguageItem entries; DropDownList
        /// allows no free text, so SelectedItem is either an entry or null.
        /// </summary>
        private readonly ComboBox _new = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

        /// <summary>
        /// The languages listed: those of the report, as edited; without a report, those checked.
        /// </summary>
        public TranslationList Translations
        {
            get
            {
                TranslationList list = new TranslationList();
                foreach (ListViewItem item in _list.Items)
                    if (!_list.CheckBoxes || item.Checked)
                        list.Items.Add((Translation)item.Tag);
                return list;
            }
        }

        /// <summary>
        /// The language chosen to show.
        /// </summary>
        public Translation SelectedTranslation
        {
            // Null when nothing is selected, for example when no listed language matched the
            // current code passed in.
            get { return _list.SelectedItems.Count > 0 ? (Translation)_list.SelectedItems[0].Tag : null; }
        }

        public TranslationsForm(List<int> languages, eLanguageCode current, eTranslationDisplayMode displayMode, MainForm mainForm)
            : this(mainForm)
        {
            // Check boxes go off here, after the chained constructor turned them on, so
            // Translations returns every listed item.
            _list.CheckBoxes = false;
            foreach (Translation translation in new TranslationList(languages, eTranslationDisplayMode.VIEW_EXISTING).Items)
                add(translation).Selected = translation.LanguageCode == current;
            if (displayMode == eTranslationDisplayMode.Translate)
            {
                foreach (Translation translation in new TranslationList(languages, eTranslationDisplayMode.VIEW_NOT_EXISTING).Items)
                    _new.Items.Add(new LanguageItem(translation, name(translation)));
                // The local is named add, so the handler below must call the method as this.add.
                Button add = new Button { Text = _mainForm.Loc.Translate(820, "__Add"), Width = 80 };
                add.Click += (s, e) =>
                {
                    LanguageItem item = _new.SelectedItem as LanguageItem;
                    if (item == null)
                        return;
                    this.add(item.Translation).Selected = true;
                    // Taking the entry out of the combo keeps the same language from being added
                    // twice.
                    _new.Items.Remove(item);
                };
                Button remove = new Button { Text = _mainForm.Loc.Translate(35, "__Delete"), Width = 80 };
                remove.Click += (s, e) =>
                {
                    // Needs a selection and at least two items, so this button never empties the
                    // list.
                    if (_list.SelectedItems.Count > 0 && _list.Items.Count > 1)
                        _list.Items.Remove(_list.SelectedItems[0]);
                };
                FlowLayoutPanel edit = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
                edit.Controls.AddRange(new Control[] { _new, add, remove });
                // Added after the body and the button row. WinForms docks the last-added control
                // first, so this Top panel takes its strip before the list fills the rest.
                Controls.Add(edit);
            }
        }

        /// <summary>
        /// Fills the form with the body and an OK and a Cancel button below it.
        /// </summary>
        internal static void AddDialogButtons(Form form, Control body, string okText, string cancelText)
        {
            Button ok = new Button { Text = okText, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow the first control sits rightmost, so Cancel is at the right
            // edge and OK is to its left.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            // The body goes in before the button row: the later-added Bottom panel is docked
            // first, and the Fill body gets what is left. In the other order the body would cover
            // the buttons.
            form.Controls.Add(body);
            form.Controls.Add(buttons);
            // Enter presses OK and Escape presses Cancel; each button's DialogResult closes the
            // dialog with that result.
            form.AcceptButton = ok;
            form.CancelButton = cancel;
        }

        /// <summary>
        /// Every language, to be checked.
        /// </summary>
        public TranslationsForm(MainForm mainForm)
        {
            _mainForm = mainForm;
            Text = mainForm.Loc.Translate(341, "__Translations");
            ClientSize = new Size(320, 360);
            StartPosition = FormStartPosition.CenterParent;
            _list.CheckBoxes = true;
            AddDialogButtons(this, _list, mainForm.Loc.Translate(111, "__Ok"), mainForm.Loc.Translate(112, "__Cancel"));
            foreach (Translation translation in new TranslationList(new List<int>(), eTranslationDisplayMode.VIEW_NOT_EXISTING).Items)
                add(translation);
        }

        private string name(Translation translation)
        {
            return _mainForm.Loc.Translate(translation.LanguageTextID, translation.LanguageCode.ToString());
        }

        private ListViewItem add(Translation translation)
        {
            // Each icon is appended to the shared image list, so its index is the new count minus
            // one: with two icons already stored, the third gets index 2. An item without an icon
            // gets -1, meaning no image.
            if (translation.Icon != null)
                _list.SmallImageList.Images.Add(translation.Icon);
            ListViewItem item = new ListViewItem(name(translation), translation.Icon != null ? _list.SmallImageList.Images.Count - 1 : -1) { Tag = translation };
            _list.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Combo entry pairing a Translation with its localized name; the combo displays ToString,
        /// hence the override.
        /// </summary>
        private class LanguageItem
        {
            public Translation Translation { get; }
            private readonly string _name;

            public LanguageItem(Translation translation, string name)
            {
                Translation = translation;
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }
    }

    /// <summary>
    /// The label of a translation field in each language of the report, to edit.
    /// </summary>
    public class TranslationLabelViewer : Form
    {
        /// <summary>
        /// Users cannot add or delete rows, so the grid always holds exactly the languages passed
        /// in.
        /// </summary>
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        /// <summary>
        /// The labels as edited, by language.
        /// </summary>
        public IEnumerable<KeyValuePair<eLanguageCode, string>> Translations
        {
            get
            {
                // Rows come back in grid order, keyed by the code kept in each row's Tag; a label
                // cell left empty gives a null string.
                return _grid.Rows.Cast<DataGridViewRow>().Select(r => new KeyValuePair<eLanguageCode, string>((eLanguageCode)r.Tag, r.Cells[1].Value as string));
            }
        }

        public TranslationLabelViewer(Dictionary<eLanguageCode, string> translations, eLanguageCode current)
        {
            Text = "Translations";
            ClientSize = new Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            _grid.Columns.Add("language", "Language");
            _grid.Columns.Add("label", "Label");
            // Only labels can change; the code itself is read back from Tag, not from this
            // column's text.
            _grid.Columns[0].ReadOnly = true;
            foreach (KeyValuePair<eLanguageCode, string> translation in translations)
            {
                // Rows follow the dictionary's enumeration order.
                int row = _grid.Rows.Add(translation.Key.ToString(), translation.Value);
                _grid.Rows[row].Tag = translation.Key;
                if (translation.Key == current)
                    _grid.Rows[row].Selected = true;
            }
            TranslationsForm.AddDialogButtons(this, _grid, "OK", "Cancel");
        }
    }
}
