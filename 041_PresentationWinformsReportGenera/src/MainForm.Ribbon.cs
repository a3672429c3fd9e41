/*
 * Keeps the main form's ribbon in step with the text control and the FieldManager, and holds list
 * and translation commands of the nested EventManager. UpdateRibbonControl is the full refresh: it
 * has the FieldManager read the objects at the input position, shows the contextual tabs that
 * apply, then copies the selection's and input format's state into the toggle buttons through the
 * smaller Update and OnInputFormat methods, which the text control's events also call one by one.
 * The list commands change the selection's ListFormat, refresh only their own buttons and mark the
 * document modified. ExportTranslationsOf and ImportTranslationsOf move the labels of translation
 * fields and parameters to and from separated text lines.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DevComponents.DotNetBar;
using Kernel.dotnet;
using Kernel.dotnet.Email.Model;
using Kernel.dotnet.ReportGenerator;
using TXTextControl;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The state of the ribbon: its buttons follow the format and the objects at the input
    /// position, and its contextual tabs (table, object, code editor) show when they apply.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Raised by the send-by-email button with an EmailEventArg whose message has the report,
        /// exported as PDF, as attachment; the host opens its e-mail dialog with it.
        /// </summary>
        public event EventHandler SendEmailHandler;

        /// <summary>
        /// Exports the report as a PDF in the temp folder named after the window title, and raises
        /// SendEmailHandler only when the export reports success.
        /// </summary>
        private void OnSendEmailButtonClick(object sender, EventArgs e)
        {
            // Splitting on the invalid file name characters and joining the pieces drops them: a
            // title "Sales: Q1/2" becomes "Sales Q12". A null title becomes "Report".
            string name = string.Concat((Text ?? "Report").Split(Path.GetInvalidFileNameChars()));
            // A title made only of invalid characters leaves an empty name, which falls back to
            // "Report", giving a path such as the temp folder plus "Report.pdf".
            string path = Path.Combine(Path.GetTempPath(), (name.Length > 0 ? name : "Report") + ".pdf");
            if (ExportReportAsFile(path, eExportType.PDF, false, true))
            {
                SendEmailHandler?.Invoke(this, new EmailEventArg { EmailMsg = new EmailMessage { AttachmentsPaths = new[] { path } } });
            }
        }

        /// <summary>
        /// Maps the flag to one of two events; with no subscriber nothing happens.
        /// </summary>
        private void RaiseExecute(bool begin)
        {
            if (begin)
                EventExecuteBegin?.Invoke();
            else
                EventExecuteEnd?.Invoke();
        }

        /// <summary>
        /// Reads the objects at the input position again and shows the tabs and buttons that
        /// apply to them.
        /// </summary>
        private void UpdateRibbonControl()
        {
            // Must run before the reads below, which all use the FieldManager's Selected
            // properties.
            _fieldManager.UpdateFieldsSelected();
            // The code editor counts only when the selected tab page is a TabPageReportGenerator
            // that IsCurrentCodeEditor reports as showing code.
            bool codeEditor = tcMain.SelectedTab is TabPageReportGenerator && IsCurrentCodeEditor();
            // Unlike the context menu, the contextual tabs need exactly Editor mode, and never
            // show while code is edited.
            bool editor = _currentView == eDisplayMode.Editor && !codeEditor;
            _layoutTabItem.Visible = editor && _fieldManager.TableSelected != null;
            _objectFormatTabItem.Visible = editor && (_fieldManager.ImageFieldSelected != null || _fieldManager.FrameBaseSelected != null);
            _codeEditorTabItem.Visible = codeEditor;
            // The code editor tab and the three ordinary tabs are swapped: exactly one of the two
            // groups is visible.
            _homeTab.Visible = _insertTab.Visible = _pageLayoutTab.Visible = !codeEditor;
            _removeHyperlinkButton.Enabled = _fieldManager.HyperlinkSelected != null;
            btnRemoveInlineScript.Enabled = _fieldManager.ScriptFieldSelected != null;
            // Handlers are called directly with empty arguments to resync the buttons; the left
            // alignment handler sets all four alignment buttons, so the other three alignment
            // handlers need not be called.
            OnInputFormatBoldChanged(this, EventArgs.Empty);
            OnInputFormatItalicChanged(this, EventArgs.Empty);
            OnInputFormatUnderlineChanged(this, EventArgs.Empty);
            OnInputFormatStrikeoutChanged(this, EventArgs.Empty);
            OnInputFormatLeftAlignedChanged(this, EventArgs.Empty);
            UpdateUnorderedListButtons();
            UpdateOrderedListButtons();
            UpdateStructuredListButtons();
            UpdateDocumentViewsRibbonBar();
            // The table tools read the selected column and cell, so they are refreshed only when a
            // table is selected.
            if (_fieldManager.TableSelected != null)
                UpdateTableToolsGroup();
        }

        private void UpdateDocumentViewsRibbonBar()
        {
            // Each view and zoom button mirrors the text control; a zoom factor not in the list,
            // such as 120, leaves every zoom button unchecked.
            _pageLayoutButton.Checked = _textControl.ViewMode == ViewMode.PageLayout;
            _draftButton.Checked = _textControl.ViewMode == ViewMode.Draft;
            int zoom = _textControl.ZoomFactor;
            _zoom25Button.Checked = zoom == 25;
            _zoom50Button.Checked = zoom == 50;
            _zoom75Button.Checked = zoom == 75;
            _zoom100Button.Checked = zoom == 100;
            _zoom150Button.Checked = zoom == 150;
            _zoom200Button.Checked = zoom == 200;
            _zoom300Button.Checked = zoom == 300;
        }

        private void UpdateUnorderedListButtons()
        {
            // Unlike the numbered lists, the bullet style buttons follow the bullet character
            // alone, whether or not the bulleted list is on.
            char bullet = _textControl.InputFormat.BulletCharacter;
            _unorderedListButton.Checked = _textControl.InputFormat.BulletedList;
            _unorderedListDiscButton.Checked = bullet == '·';
            _unorderedListDashButton.Checked = bullet == '-';
            _unorderedListAsteriskButton.Checked = bullet == '*';
            _unorderedListDiamondButton.Checked = bullet == '¨';
            _unorderedListArrowButton.Checked = bullet == '®';
        }

        private void UpdateOrderedListButtons()
        {
            CheckListButtons(_textControl.InputFormat.NumberedList, _orderedListButton, _orderedList123Button,
                _orderedListABCCapitalButton, _orderedListABCLowerButton, _orderedListICapitalButton, _orderedListILowerButton);
        }

        private void UpdateStructuredListButtons()
        {
            CheckListButtons(_textControl.InputFormat.StructuredList, _structuredListButton, _structuredList123Button,
                _structuredListABCCapitalButton, _structuredListABCLowerButton, _structuredListICapitalButton, _structuredListILowerButton);
        }

        /// <summary>
        /// Checks the list button when the list is on and, among its number formats, the one of the selection.
        /// </summary>
        private void CheckListButtons(bool on, ButtonItem list, ButtonItem arabic, ButtonItem capitalLetters,
            ButtonItem letters, ButtonItem capitalRoman, ButtonItem roman)
        {
            // One number format is read from the selection; a format button is checked only while
            // its list is on, so with the list off and format Letters every button is unchecked.
            NumberFormat format = _textControl.Selection.ListFormat.NumberFormat;
            list.Checked = on;
            arabic.Checked = on && format == NumberFormat.ArabicNumbers;
            capitalLetters.Checked = on && format == NumberFormat.CapitalLetters;
            letters.Checked = on && format == NumberFormat.Letters;
            capitalRoman.Checked = on && format == NumberFormat.CapitalRomanNumbers;
            roman.Checked = on && format == NumberFormat.RomanNumbers;
        }

        /// <summary>
        /// The table tab: the width of the selected column and the alignment of the selected cell.
        /// </summary>
        private void UpdateTableToolsGroup()
        {
            // The width is refreshed and all twelve alignment buttons cleared first, so a missing
            // cell leaves none checked.
            UpdateValueSizeColumn();
            UnCheckAlignButtons();
            TableCell cell = _fieldManager.CellSelected;
            if (cell == null)
                return;
            // Only the vertical alignment is read, so one of the three left buttons is checked;
            // any value other than Middle or Bottom checks the top one.
            switch (cell.CellFormat.VerticalAlignment)
            {
                case VerticalAlignment.Middle: _middleLeftButton.Checked = true; break;
                case VerticalAlignment.Bottom: _bottomLeftButton.Checked = true; break;
                default: _topLeftButton.Checked = true; break;
            }
        }

        /// <summary>
        /// Shows the width of the selected column in centimetres (1 cm = 567 twips).
        /// </summary>
        internal void UpdateValueSizeColumn()
        {
            TableColumn column = _fieldManager.ColumnSelected;
            // Invariant culture keeps the decimal point whatever the user's locale: a width of
            // 2835 gives "5.00 cm". Without a selected column the box is emptied.
            _tbSizeColumn.Text = column == null ? string.Empty : (column.Width / 567.0).ToString("0.00", CultureInfo.InvariantCulture) + " cm";
        }

        internal void UnCheckAlignButtons()
        {
            // The grid of twelve buttons, three vertical rows of four horizontal alignments each.
            foreach (ButtonItem button in new[] { _topLeftButton, _topCenterButton, _topRightButton, _topJustifiedButton, _middleLeftButton, _middleCenterButton,
                                                  _middleRightButton, _middleJustifiedButton, _bottomLeftButton, _bottomCenterButton, _bottomRightButton, _bottomJustifiedButton })
                button.Checked = false;
        }

        private void OnInputFormatItalicChanged(object sender, EventArgs e)
        {
            _italicButton.Checked = _textControl.Selection.Italic;
        }

        private void OnInputFormatUnderlineChanged(object sender, EventArgs e)
        {
            // Any underline style other than None checks the button.
            _underlinedButton.Checked = _textControl.Selection.Underline != FontUnderlineStyle.None;
        }

        private void OnInputFormatStrikeoutChanged(object sender, EventArgs e)
        {
            _strikeThroughButton.Checked = _textControl.Selection.Strikeout;
        }

        private void OnInputFormatSubscriptChanged(object sender, EventArgs e)
        {
            // Subscript and superscript come from the input format, while bold, italic, underline
            // and strikeout come from the selection.
            _subIndexButton.Checked = _textControl.InputFormat.Subscript;
        }

        private void OnInputFormatSuperscriptChanged(object sender, EventArgs e)
        {
            _superIndexButton.Checked = _textControl.InputFormat.Superscript;
        }

        private void OnInputFormatLeftAlignedChanged(object sender, EventArgs e)
        {
            // One handler sets all four alignment buttons, so exactly one is checked for those
            // four alignments and none for any other value.
            HorizontalAlignment alignment = _textControl.Selection.ParagraphFormat.Alignment;
            _leftAlignButton.Checked = alignment == HorizontalAlignment.Left;
            _centerAlignButton.Checked = alignment == HorizontalAlignment.Center;
            _rightAlignButton.Checked = alignment == HorizontalAlignment.Right;
            _justifyAlignButton.Checked = alignment == HorizontalAlignment.Justify;
        }

        private void OnInputFormatCenteredChanged(object sender, EventArgs e)
        {
            // The centered, right and justified events all share the left handler, which reads the
            // alignment itself.
            OnInputFormatLeftAlignedChanged(sender, e);
        }

        private void OnInputFormatRightAlignedChanged(object sender, EventArgs e)
        {
            OnInputFormatLeftAlignedChanged(sender, e);
        }

        private void OnInputFormatJustifiedChanged(object sender, EventArgs e)
        {
            OnInputFormatLeftAlignedChanged(sender, e);
        }

        private void OnInputFormatTopFrameLineChanged(object sender, EventArgs e)
        {
            // Each border button mirrors one frame line flag of the input format.
            _topBorderButton.Checked = _textControl.InputFormat.TopFrameLine;
        }

        private void OnInputFormatLeftFrameLineChanged(object sender, EventArgs e)
        {
            _leftBorderButton.Checked = _textControl.InputFormat.LeftFrameLine;
        }

        private void OnInputFormatRightFrameLineChanged(object sender, EventArgs e)
        {
            _rightBorderButton.Checked = _textControl.InputFormat.RightFrameLine;
        }

        private void OnInputFormatBottomFrameLineChanged(object sender, EventArgs e)
        {
            _bottomBorderButton.Checked = _textControl.InputFormat.BottomFrameLine;
        }

        private void OnInputFormatBoxFrameChanged(object sender, EventArgs e)
        {
            _outsideBordersButton.Checked = _textControl.InputFormat.BoxFrame;
        }

        private void OnInputFormatAllFrameLinesChanged(object sender, EventArgs e)
        {
            _allBordersButton.Checked = _textControl.InputFormat.AllFrameLines;
        }

        private void OnInputFormatInnerHorizontalFrameLinesChanged(object sender, EventArgs e)
        {
            _insideHorizontalBorderButton.Checked = _textControl.InputFormat.InnerHorizontalFrameLines;
        }

        private void OnInputFormatInnerVerticalFrameLinesChanged(object sender, EventArgs e)
        {
            _insideVerticalBorderButton.Checked = _textControl.InputFormat.InnerVerticalFrameLines;
        }

        /// <summary>
        /// Editing a header or footer shows the header and footer buttons as active.
        /// </summary>
        private void OnTextControlHeaderFooterActivated(object sender, EventArgs e)
        {
            // Both buttons change together, so they do not tell a header from a footer.
            _editHeaderButton.Checked = _editFooterButton.Checked = true;
        }

        private void OnTextControlHeaderFooterDeactivated(object sender, EventArgs e)
        {
            _editHeaderButton.Checked = _editFooterButton.Checked = false;
        }

        /// <summary>
        /// The styles gallery lists the document's paragraph and character styles.
        /// </summary>
        private void OnStyleNamesChanged(object sender, EventArgs e)
        {
            // A change of the style names refreshes the whole ribbon.
            UpdateRibbonControl();
        }

        /// <summary>
        /// A symbol of the gallery is typed at the input position.
        /// </summary>
        private void OnSymbolGalleryButtonClickEvent(object sender, EventArgs e)
        {
            // Senders other than a ButtonItem are ignored, and nothing is typed while the code
            // editor is shown.
            ButtonItem button = sender as ButtonItem;
            if (button != null && !IsCurrentCodeEditor())
            {
                // Replaces the current selection with the button's text, or inserts it at the
                // input position when nothing is selected.
                _textControl.SelectedText = button.Text;
                SetDocumentModified(true);
            }
        }

        public partial class EventManager
        {
            internal void InsertUnorderedList()
            {
                // The bullet flag is toggled first because the next line sets the list type from
                // its new value: on gives Bulleted, off gives None.
                _mainForm._textControl.SelectionBullet = !_mainForm._textControl.SelectionBullet;
                _mainForm._textControl.Selection.ListFormat.Type = _mainForm._textControl.SelectionBullet ? ListType.Bulleted : ListType.None;
                _mainForm.UpdateUnorderedListButtons();
                _mainForm.SetDocumentModified(true);
            }

            internal void InsertOrderedList()
            {
                toggleList(ListType.Numbered);
                _mainForm.UpdateOrderedListButtons();
            }

            internal void InsertStructuredList()
            {
                toggleList(ListType.Structured);
                _mainForm.UpdateStructuredListButtons();
            }

            private void toggleList(ListType type)
            {
                ListFormat format = _mainForm._textControl.Selection.ListFormat;
                // Choosing the list type already set turns the list off; choosing another switches
                // to it, so a numbered list becomes structured directly.
                format.Type = format.Type == type ? ListType.None : type;
                _mainForm.SetDocumentModified(true);
            }

            private static NumberFormat numberFormat(uint gallery)
            {
                // The gallery value picks a format by position, 0 for arabic numbers through 4 for
                // lower roman; a value above 4 throws IndexOutOfRangeException.
                return new[] { NumberFormat.ArabicNumbers, NumberFormat.CapitalLetters, NumberFormat.Letters, NumberFormat.CapitalRomanNumbers, NumberFormat.RomanNumbers }[gallery];
            }

            internal void SetNumberedListFormat(OrderedListGalleryButton format)
            {
                ListFormat list = _mainForm._textControl.Selection.ListFormat;
                // Choosing a format also turns the list on, whatever type the selection had.
                list.Type = ListType.Numbered;
                list.NumberFormat = numberFormat((uint)format);
                _mainForm.UpdateOrderedListButtons();
                _mainForm.SetDocumentModified(true);
            }

            internal void SetStructuredListFormat(StructuredListGalleryButton format)
            {
                ListFormat list = _mainForm._textControl.Selection.ListFormat;
                list.Type = ListType.Structured;
                list.NumberFormat = numberFormat((uint)format);
                _mainForm.UpdateStructuredListButtons();
                _mainForm.SetDocumentModified(true);
            }

            /// <summary>
            /// The labels of a report's translation fields and parameters in the languages, to be
            /// translated elsewhere: a header row (kind, key, then the languages), then a row per
            /// label ("Label" and the field's id) and per parameter ("Parameter" and its name);
            /// with asXml the same as XML lines.
            /// </summary>
            public static List<string> ExportTranslationsOf(TextStructure structure, out int countLabels, out int countParameters, bool asXml, List<eLanguageCode> languages, string separator)
            {
                // Each row holds its kind, its key and the dictionary of texts by language.
                List<Tuple<string, string, Dictionary<eLanguageCode, string>>> rows = new List<Tuple<string, string, Dictionary<eLanguageCode, string>>>();
                foreach (KeyValuePair<int, Dictionary<eLanguageCode, string>> label in structure.TranslationsData)
                    rows.Add(Tuple.Create("Label", label.Key.ToString(CultureInfo.InvariantCulture), label.Value));
                // Labels are counted before the parameters are appended, so the parameters' count
                // is the difference: 3 labels and 2 parameters give 5 rows, countLabels 3 and
                // countParameters 2.
                countLabels = rows.Count;
                foreach (Parameter parameter in structure.ParametersDefinitions.Values)
                    rows.Add(Tuple.Create("Parameter", parameter.Name, parameter.Translations));
                countParameters = rows.Count - countLabels;

                // A language with no text gives an empty cell or element instead of failing.
                Func<Dictionary<eLanguageCode, string>, eLanguageCode, string> text = (translations, language) =>
                {
                    string value;
                    return translations.TryGetValue(language, out value) ? value : string.Empty;
                };
                if (asXml)
                {
                    // One element per row, named after its kind, with a key attribute and one Text
                    // element per requested language, in the order of languages.
                    XElement root = new XElement("Translations", rows.Select(r => new XElement(r.Item1, new XAttribute("key", r.Item2),
                        languages.Select(l => new XElement("Text", new XAttribute("language", l), text(r.Item3, l))))));
                    // The indented XML is split into lines, and a trailing carriage return is
                    // trimmed so that a line never ends with one.
                    return root.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToList();
                }
                // Header: Kind, Key, then each language's name, so two languages give four cells.
                List<string> lines = new List<string> { string.Join(separator, new[] { "Kind", "Key" }.Concat(languages.Select(l => l.ToString()))) };
                foreach (var row in rows)
                    lines.Add(string.Join(separator, new[] { row.Item1, row.Item2 }.Concat(languages.Select(l => text(row.Item3, l).Replace(separator, " ")))));
                return lines;
            }

            /// <summary>
            /// Takes the labels of a file written by ExportTranslationsOf (with ';') into the
            /// report: the labels of its translation fields and of its parameters, for the
            /// languages of the header. A row whose field or parameter the report does not have
            /// is an error.
            /// </summary>
            public static void ImportTranslationsOf(string fileName, TextStructure structure, out int countLabels, out int countParameters, out List<eLanguageCode> languages, M_Error errors)
            {
                // Counts start at zero and only rows matched to the report raise them.
                countLabels = 0;
                countParameters = 0;
                // Read with the system's default encoding; every line after the first is a row.
                string[] lines = File.ReadAllLines(fileName, Encoding.Default);
                // Header cells after Kind and Key must be eLanguageCode names, since Enum.Parse
                // throws on any other, stopping the import before any row. An empty file gives no
                // languages and no rows.
                languages = lines.Length == 0 ? new List<eLanguageCode>() : lines[0].Split(';').Skip(2).Select(l => (eLanguageCode)Enum.Parse(typeof(eLanguageCode), l)).ToList();
                foreach (string line in lines.Skip(1))
                {
                    string[] cells = line.Split(';');
                    Dictionary<eLanguageCode, string> translations = null;
                    int id;
                    Parameter parameter;
                    // The label's key must parse as an integer that TranslationsData contains; the
                    // report's own dictionary is then edited in place.
                    if (cells[0] == "Label" && int.TryParse(cells[1], out id) && structure.TranslationsData.TryGetValue(id, out translations))
                        countLabels++;
                    else if (cells[0] == "Parameter" && structure.ParametersDefinitions.TryGetValue(cells[1], out parameter))
                    {
                        translations = parameter.Translations;
                        countParameters++;
                    }
                    // An unknown kind, an unparsable key or a key the report lacks leaves the
                    // dictionary null, so the row is logged and skipped.
                    if (translations == null)
                    {
                        // The message names the file and the row's key, or the whole line when the
                        // row has no second cell.
                        errors.AppendError(string.Format("{0}: '{1}' is not in the report", Path.GetFileName(fileName), cells.Length > 1 ? cells[1] : line));
                        continue;
                    }
                    // Stops at the fewer of the header's languages and the row's cells, and skips
                    // empty cells, so an import never clears a text: header "Kind;Key;A;B" with
                    // row "Label;7;x;" sets only language A of label 7.
                    for (int i = 0; i < languages.Count && i + 2 < cells.Length; i++)
                        if (!string.IsNullOrEmpty(cells[i + 2]))
                            translations[languages[i]] = cells[i + 2];
                }
            }
        }
    }
}
