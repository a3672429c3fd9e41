/*
 * Routes the report designer's ribbon and menu commands to the MainForm that owns this nested
 * handler class. Code-editor commands go to whichever code editor is current and do nothing when
 * there is none. Text commands act on the TX Text Control selection or input format, and most of
 * them then call SetDocumentModified(true). Report commands run a fixed sequence on the shared
 * Structure: save, parse, rebuild the context tree navigation, then compile. The borders split
 * button's Tag is shared state: SetTextBorder writes the last border type there and
 * OnBorderButtonClick reads it back.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.Editors;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.Metro;

using TXTextControl;

using Kernel.dotnet.ReportGenerator;
using Kernel.dotnet;
using Microsoft.VisualBasic;
using Presentation.Winforms.ReportGenerator;

/*   This class encapsulates event delegates while allowing Visual Designer to work with MainForm and this code's variables and namespace to work separately, but seemlessly. */
namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
        public partial class EventManager
        {
            /// <summary>
            /// The underline toggle compares the selection's Underline against the "on" value only.
            /// Any other value, including the "off" value or a mixed selection, is switched to
            /// "on". Only an exact match is switched to "off".
            /// </summary>
            private const FontUnderlineStyle _underlineOnStyle = (FontUnderlineStyle)16912;
            private const FontUnderlineStyle _underlineOffStyle = (FontUnderlineStyle)20992;

            /// <summary>
            /// Set once in the constructor and never reassigned here. Every handler reaches the
            /// form's controls, Structure, field manager and localization through this reference.
            /// </summary>
            private MainForm _mainForm;

            bool _showVariableNames;

            /// <summary>
            /// These are preset page margins exposed for callers. The average and large presets
            /// differ from the normal one only in their first and third arguments.
            /// </summary>
            public readonly TXTextControl.PageMargins _normalMargin = new TXTextControl.PageMargins(100, 100, 100, 100);
            public readonly TXTextControl.PageMargins _tightMargin = new TXTextControl.PageMargins(50, 50, 50, 50);
            public readonly TXTextControl.PageMargins _averageMargin = new TXTextControl.PageMargins(75.19685, 100, 75.19685, 100);
            public readonly TXTextControl.PageMargins _largeMargin = new TXTextControl.PageMargins(200.0F, 100, 200.0F, 100);

            private readonly int defaultMinValueSizeColumnTwips = 272;


            /// <summary>
            /// Only stores the form reference. Any handler called before MainForm has built its
            /// controls would dereference members that are not yet there.
            /// </summary>
            public EventManager(MainForm mainForm)
            {
                _mainForm = mainForm;

            }

            /// <summary>
            /// Each code-editor handler uses ?. on GetCurrentCodeEditor(), so the click is silently
            /// ignored when no code editor tab is current.
            /// </summary>
            public void OnIndentCodeButtonClick()
            {
                _mainForm.GetCurrentCodeEditor()?.AutoIndentAll();
            }

            public void OnUncommentButtonClick()
            {
                _mainForm.GetCurrentCodeEditor()?.UncommentSelected();
            }

            public void OnBraceButtonClick()
            {
                _mainForm.GetCurrentCodeEditor()?.SwitchBrace();
            }

            public void OnCommentButtonClick()
            {
                _mainForm.GetCurrentCodeEditor()?.CommentSelected();
            }

            public void OnFindButtonSourceCodeClick()
            {
                _mainForm.GetCurrentCodeEditor()?.Find();
            }

            public void OnReplaceButtonSourceCodeClick()
            {
                _mainForm.GetCurrentCodeEditor()?.Replace();
            }

            public void OnIndentIncreaseButtonSourceCodeClick()
            {
                _mainForm.GetCurrentCodeEditor()?.IncreaseIndent();
            }

            public void OnIndentDecreaseButtonSourceCodeClick()
            {
                _mainForm.GetCurrentCodeEditor()?.DecreaseIndent();
            }


            /// <summary>
            /// Passes true to Save, as the compile-and-save path does. evViewReport passes false
            /// and checks the returned result.
            /// </summary>
            public void OnFileSaveButtonClick()
            {
                _mainForm.Save(true);
            }

            public void OnFileCompileSaveButtonClick()
            {
                _mainForm.Save(true); // necessary in case compile causes new XML errors

                // A failed ParseAll skips both the navigation rebuild and compilation, but the
                // save above has already happened. Navigation is rebuilt before compiling, so the
                // tree matches the parsed structure even if compilation reports errors.
                // CompileStructure's return value is not inspected here; errors go into
                // _mainForm._errors.
                if (_mainForm.Structure.ParseAll())
                {
                    _mainForm._contextTreeControl.BuildNavigation();

                    CodeCompiler.CompileStructure(_mainForm.Structure, _mainForm._errors);
                }
            }

            public void evOpenScriptReport()
            {
                // openScriptReport subtracts one, so AddTabPage receives -2 from this menu entry.
                openScriptReport(-1);
            }

            /// <summary>
            /// Renames only the first selected field found, checked in this order: parameter field,
            /// then text field, then image field. A parameter field is renamed through SetName,
            /// while text and image fields have Name assigned directly. Interaction.InputBox
            /// returns an empty string when the user cancels, so cancelling and clearing the box
            /// both leave the name unchanged. Text that is only spaces is accepted.
            /// </summary>
            public void evEditName()
            {
                if (_mainForm._fieldManager.ParameterFieldSelected != null)
                {
                    string sName = Interaction.InputBox(
                        _mainForm.Loc.Translate(158, "__Edit field name"),
                        _mainForm.Loc.Translate(179, "__Object Name"),
                        _mainForm._fieldManager.ParameterFieldSelected.Name);

                    if (!String.IsNullOrEmpty(sName))
                    {
                        _mainForm._fieldManager.ParameterFieldSelected.SetName(sName);
                    }
                }
                else if (_mainForm._fieldManager.TextFieldSelected != null)
                {
                    string sName = Interaction.InputBox(
                        _mainForm.Loc.Translate(158, "__Edit field name"),
                        _mainForm.Loc.Translate(179, "__Object Name"),
                        _mainForm._fieldManager.TextFieldSelected.Name);

                    if (!String.IsNullOrEmpty(sName))
                    {
                        _mainForm._fieldManager.TextFieldSelected.Name = sName;
                    }

                }
                else if (_mainForm._fieldManager.ImageFieldSelected != null)
                {
                    string sName = Interaction.InputBox(
                        _mainForm.Loc.Translate(158, "__Edit field name"),
                        _mainForm.Loc.Translate(179, "__Object Name"),
                        _mainForm._fieldManager.ImageFieldSelected.Name);

                    if (!String.IsNullOrEmpty(sName))
                    {
                        _mainForm._fieldManager.ImageFieldSelected.Name = sName;
                    }
                }
            }

            public void evOpenScriptHeader()
            {
                openScriptHeader(-1);
            }

            public void evApplyNumberOfDigitsByDefaultChanged()
            {
                // The checkbox state is copied straight into the Structure on every change, with
                // no save or reparse.
                _mainForm.Structure.ApplyNumberOfDigitsByDefault = _mainForm.cbCultureApplyByDefaultDigits.Checked;
            }

            public void evCultureChanged(DevComponents.DotNetBar.ComboBoxItem cbCulture)
            {
                // The combo argument is not read; updateCultureInformation works from the form's
                // own state.
                _mainForm.updateCultureInformation();
            }

            public void evCultureDecimalDigitsChanged()
            {
                int iValue = 0;

                // Non-integer text such as "1.5" or "abc" leaves the previous digit count in
                // place. "3" sets the count to 3 immediately, on each text change.
                if (int.TryParse(_mainForm.tbCultureDecimalDigits.Text, out iValue))  // whenever the user enters '' we get 'false'
                {
                    _mainForm.Structure.SelectedCulture.NumberFormat.NumberDecimalDigits = iValue;
                }
            }

            public void evCultureDecimalSeparatorChanged()
            {
                // The textbox text is written to the selected culture exactly as typed, on every
                // change, with no trimming or validation.
                _mainForm.Structure.SelectedCulture.NumberFormat.NumberDecimalSeparator = _mainForm.tbCultureDecimalSeparator.Text;
            }

            public void evCultureGroupSeparatorChanged()
            {
                _mainForm.Structure.SelectedCulture.NumberFormat.NumberGroupSeparator = _mainForm.tbCultureGroupSeparator.Text;
            }

            public void evStartingLocationChanged(DevComponents.DotNetBar.ComboBoxItem cbStartingLocations)
            {
                // each report has to have its own Entry Point. It has to be saved if it's changed.
                // each TXStructure has a container of potential StartingLocations. It reports which StartingLocations exist and which one is being used at the moment.

                ComboBoxItem selectedItem = cbStartingLocations.SelectedItem as ComboBoxItem;
                // The selected combo item's Tag must hold a StartingLocation; its Name is the only
                // value used.
                StartingLocation sl = selectedItem.Tag as StartingLocation;

                // The same name is pushed into both the working WYSIWYG data and the Structure's
                // entry point, so the two stay in agreement before the tree is reset.
                _mainForm._workingWYSIWYGData.SetStartingLocation(sl.Name);
                _mainForm.Structure.InitializeEntryPoint(sl.Name);

                // The context tree is reset to the new entry point and its data saved before
                // reparsing, so ParseAll sees the new starting location.
                _mainForm._contextTreeControl.ContextTreeResetEntryPoint();

                _mainForm._contextTreeControl.SaveData();

                // Navigation is rebuilt only when parsing succeeds. On failure the tree keeps the
                // reset state saved above.
                if (_mainForm.Structure.ParseAll())
                {
                    _mainForm._contextTreeControl.BuildNavigation();
                }
            }

            public void evContextTreeLanguageChanged(DevComponents.DotNetBar.ComboBoxItem cbContextLanguages)
            {
                ComboBoxItem selectedItem = cbContextLanguages.SelectedItem as ComboBoxItem;

                // A null selection, or an item that is not a ComboBoxItem, is ignored. Otherwise
                // the Tag must unbox to eLanguageCode or the cast throws.
                if (selectedItem != null)
                {
                    _mainForm._contextTreeControl.ContextSetLanguage((eLanguageCode)selectedItem.Tag);
                }
            }

            public void openScriptReport(int lineNumber)
            {
                _mainForm.AddTabPage(TabPageReportGenerator.ePageType.ScriptReport, _mainForm.Loc.Translate(629, "__Script Report"), lineNumber - 1);

            }

            public void openSourceCode(int lineNumber)
            {
                // Same one-less conversion as openScriptReport, opening a source code tab.
                _mainForm.AddTabPage(TabPageReportGenerator.ePageType.SourceCode, _mainForm.Loc.Translate(632, "__Source Code"), lineNumber - 1);
            }

            public void openScriptHeader(int lineNumber)
            {
                // Same one-less conversion, opening a script header tab.
                _mainForm.AddTabPage(TabPageReportGenerator.ePageType.ScriptHeader, _mainForm.Loc.Translate(631, "__Script Header"), lineNumber - 1);
            }






            //** Text **/






            public void OnPasteButtonClick()
            {
                // Paste, Cut and Copy each call SetDocumentModified(true) after the clipboard
                // call, whatever its outcome.
                _mainForm._textControl.Paste();

                _mainForm.SetDocumentModified(true);
            }

            public void OnCutButtonClick()
            {
                _mainForm._textControl.Cut();

                _mainForm.SetDocumentModified(true);
            }

            public void OnCopyButtonClick()
            {
                _mainForm._textControl.Copy();

                _mainForm.SetDocumentModified(true);
            }

            public void OnFindButtonHomeItemClick()
            {
                // Find and Replace open the text control's own dialogs and do not touch the
                // modified flag here.
                _mainForm._textControl.Find();
            }

            public void OnReplaceButtonHomeItemClick()
            {
                _mainForm._textControl.Replace();
            }

            public void OnGoToButtonHomeClick()
            {
                PageCollection pages = null;
                try
                {
                    // Page layout is requested first; if GetPages throws, its message is shown and
                    // no dialog opens.
                    pages = _mainForm._textControl.GetPages();
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, _mainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The dialog's upper bounds come from the current page count and section count, so
                // the number it returns is meant to index those collections.
                GoToForm goToForm = new GoToForm(_mainForm);
                goToForm.MaxPages = _mainForm._textControl.Pages;
                goToForm.MaxSections = _mainForm._textControl.Sections.Count;

                goToForm.RightToLeft = _mainForm.RightToLeft;

                if (goToForm.ShowDialog() == DialogResult.OK)
                {
                    if (goToForm.IsSection)
                    {
                        // Section and page Start values are reduced by one before becoming
                        // Selection.Start. For example, a section starting at 1200 puts the caret
                        // at 1199.
                        _mainForm._textControl.Selection.Start = _mainForm._textControl.Sections[goToForm.Number].Start - 1;

                        // The scroll target is the character at the Start of the section that
                        // GetItem() reports after the selection has moved. When that Start is
                        // beyond TextChars.Count, the code scrolls to the top of the line indexed
                        // by Lines.Count instead.
                        if (_mainForm._textControl.Sections.GetItem().Start <= _mainForm._textControl.TextChars.Count)
                        {
                            _mainForm._textControl.ScrollLocation = new Point(
                                _mainForm._textControl.ScrollLocation.X,
                                _mainForm._textControl.TextChars[_mainForm._textControl.Sections.GetItem().Start].Bounds.Top);
                        }
                        else
                        {
                            _mainForm._textControl.ScrollLocation = new Point(
                                _mainForm._textControl.ScrollLocation.X,
                                _mainForm._textControl.Lines[_mainForm._textControl.Lines.Count].TextBounds.Top);
                        }

                        // Returns so the page branch below does not also move the caret.
                        return;
                    }

                    // The page branch mirrors the section branch: it moves the caret to the page's
                    // Start minus one, then scrolls to the top of the page GetItem() reports.
                    _mainForm._textControl.Selection.Start = pages[goToForm.Number].Start - 1;
                    _mainForm._textControl.ScrollLocation = new Point(_mainForm._textControl.ScrollLocation.X, pages.GetItem().Bounds.Top);
                }
            }

            public void OnBoldButtonClick()
            {
                // Bold, italic and strikeout each invert the selection's current flag and always
                // mark the document modified.
                _mainForm._textControl.Selection.Bold = !_mainForm._textControl.Selection.Bold;
                _mainForm.SetDocumentModified(true);
            }

            public void OnItalicButtonClick()
            {
                _mainForm._textControl.Selection.Italic = !_mainForm._textControl.Selection.Italic;
                _mainForm.SetDocumentModified(true);
            }

            public void OnUnderlinedButtonClick()
            {
                // The document is marked modified in both branches, even if the selection already
                // had the value being written.
                if (_mainForm._textControl.Selection.Underline == _underlineOnStyle)
                {
                    _mainForm._textControl.Selection.Underline = _underlineOffStyle;
                }
                else
                {
                    _mainForm._textControl.Selection.Underline = _underlineOnStyle;
                }

                _mainForm.SetDocumentModified(true);
            }

            public void OnStrikeThroughButtonClick()
            {
                _mainForm._textControl.Selection.Strikeout = !_mainForm._textControl.Selection.Strikeout;
                _mainForm.SetDocumentModified(true);
            }

            public void OnFontSettingsButtonClick()
            {
                // Only an OK result from the font dialog marks the document modified; Cancel
                // leaves the flag alone.
                if (_mainForm._textControl.FontDialog() == DialogResult.OK)
                    _mainForm.SetDocumentModified(true);
            }

            public void OnFontSizeComboBoxTextChanged(DevComponents.DotNetBar.ComboBoxItem comboBoxItem)
            {

                if (!String.IsNullOrEmpty(comboBoxItem.Text))
                {
                    // The combo shows whole points, while the control stores twips (twentieths of
                    // a point). For example, 12 becomes 240. Text that is not a plain integer is
                    // ignored.
                    int iFontSize;
                    if (!int.TryParse(comboBoxItem.Text.ToString(), out iFontSize))
                        return;
                    iFontSize *= 20;

                    // Writing only when the size differs avoids marking the document modified on a
                    // no-op. For example, typing 12 when the selection is already 240 twips
                    // changes nothing.
                    if (_mainForm._textControl.Selection.FontSize != iFontSize)
                    {
                        _mainForm._textControl.Selection.FontSize = iFontSize;

                        _mainForm.SetDocumentModified(true);
                    }
                }
            }

            public void OnFontNameComboBoxSelectedIndexChanged(DevComponents.DotNetBar.ComboBoxItem comboBoxItem)
            {

                // A null selected item is ignored, and so is a name equal to the current one. Only
                // a real font change marks the document modified.
                if (comboBoxItem.SelectedItem != null && _mainForm._textControl.Selection.FontName != comboBoxItem.SelectedItem.ToString())
                {
                    _mainForm._textControl.Selection.FontName = comboBoxItem.SelectedItem.ToString();
                    _mainForm.SetDocumentModified(true);
                }
            }

            public void OnFontColorPickerDropDownSelectedColorChanged(DevComponents.DotNetBar.ColorPickerDropDown _FontColorPicker)
            {
                // Color.Empty means no color was picked and is ignored. The foreground, background
                // and clicked handlers all follow this same guard, null-selection check, and
                // compare-before-write pattern.
                if (_FontColorPicker.SelectedColor == System.Drawing.Color.Empty) return;

                if (_mainForm._textControl.Selection != null)
                {
                    if (_mainForm._textControl.Selection.ForeColor != _FontColorPicker.SelectedColor)
                    {
                        _mainForm._textControl.Selection.ForeColor = _FontColorPicker.SelectedColor;
                        _mainForm.SetDocumentModified(true);
                    }
                }
            }

            public void OnFontBackgroundPickerDropDownSelectedColorChanged(DevComponents.DotNetBar.ColorPickerDropDown _FontColorPicker)
            {
                // Same pattern as the foreground picker, applied to TextBackColor.
                if (_FontColorPicker.SelectedColor == System.Drawing.Color.Empty) return;

                if (_mainForm._textControl.Selection != null)
                {
                    if (_mainForm._textControl.Selection.TextBackColor != _FontColorPicker.SelectedColor)
                    {
                        _mainForm._textControl.Selection.TextBackColor = _FontColorPicker.SelectedColor;
                        _mainForm.SetDocumentModified(true);
                    }
                }
            }

            public void OnFontBackgroundPickerClicked(DevComponents.DotNetBar.ColorPickerDropDown _FontColorPicker)
            {
                // Same logic as the background picker's SelectedColorChanged handler, run when the
                // picker button is clicked.
                if (_FontColorPicker.SelectedColor == System.Drawing.Color.Empty) return;

                if (_mainForm._textControl.Selection != null)
                {
                    if (_mainForm._textControl.Selection.TextBackColor != _FontColorPicker.SelectedColor)
                    {
                        _mainForm._textControl.Selection.TextBackColor = _FontColorPicker.SelectedColor;
                        _mainForm.SetDocumentModified(true);
                    }
                }
            }


            public void OnFontColorPickerClicked(DevComponents.DotNetBar.ColorPickerDropDown _FontColorPicker)
            {
                // Same logic as the foreground picker's SelectedColorChanged handler, run when the
                // picker button is clicked.
                if (_FontColorPicker.SelectedColor == System.Drawing.Color.Empty) return;

                if (_mainForm._textControl.Selection != null)
                {
                    if (_mainForm._textControl.Selection.ForeColor != _FontColorPicker.SelectedColor)
                    {
                        _mainForm._textControl.Selection.ForeColor = _FontColorPicker.SelectedColor;
                        _mainForm.SetDocumentModified(true);
                    }
                }
            }

            public void OnFontSizeIncreaseButtonClick()
            {
                // The step is 40 twips, which is two points; for example, 240 (12 pt) becomes 280
                // (14 pt).
                _mainForm._textControl.Selection.FontSize = _mainForm._textControl.Selection.FontSize + 40;
                _mainForm.SetDocumentModified(true);
            }

            public void OnFontSizeDecreaseButtonClick()
            {
                // Subtracts the same 40-twip step; for example, 280 becomes 240.
                _mainForm._textControl.Selection.FontSize = _mainForm._textControl.Selection.FontSize - 40;
                _mainForm.SetDocumentModified(true);
            }

            public void OnClearFormattingClicked()
            {
                _mainForm._textControl.Selection.RemoveInlineStyles();
            }

            public void OnSuperIndexButtonClick(DevComponents.DotNetBar.ButtonItem buttonSuper)
            {
                // The new superscript value is the opposite of the button's Checked state as read
                // when this handler runs. The document is marked modified either way.
                _mainForm._textControl.InputFormat.Superscript = !buttonSuper.Checked;
                _mainForm.SetDocumentModified(true);
            }

            public void OnSubIndexButtonClick(DevComponents.DotNetBar.ButtonItem buttonSub)
            {
                // Same as superscript: the value written is the inverse of the button's Checked
                // state at handler time.
                _mainForm._textControl.InputFormat.Subscript = !buttonSub.Checked;
                _mainForm.SetDocumentModified(true);
            }

            public void OnLeftAlignButtonClick()
            {
                // Alignment goes first to a selected image that is not inserted as a character,
                // then to such a text frame. Images and frames inserted as characters fall through
                // to paragraph alignment, since they sit inside the text.
                if (_mainForm._fieldManager.ImageFieldSelected != null && _mainForm._fieldManager.ImageFieldSelected.InsertionMode != ImageInsertionMode.AsCharacter)
                {
                    _mainForm._fieldManager.ImageFieldSelected.Alignment = TXTextControl.HorizontalAlignment.Left;
                    _mainForm.SetDocumentModified(true);
                    return;
                }
                else if (_mainForm._fieldManager.TextFrameSelected != null && _mainForm._fieldManager.TextFrameSelected.InsertionMode != TextFrameInsertionMode.AsCharacter)
                {
                    _mainForm._fieldManager.TextFrameSelected.Alignment = TXTextControl.HorizontalAlignment.Left;
                    _mainForm.SetDocumentModified(true);
                    return;
                }

                SetParagraphAlignment(TXTextControl.HorizontalAlignment.Left);
            }

            public void OnCenterAlignButtonClick()
            {
                // Same priority as left alignment: floating image, then floating text frame, then
                // the paragraph.
                if (_mainForm._fieldManager.ImageFieldSelected != null && _mainForm._fieldManager.ImageFieldSelected.InsertionMode != ImageInsertionMode.AsCharacter)
                {
                    _mainForm._fieldManager.ImageFieldSelected.Alignment = TXTextControl.HorizontalAlignment.Center;
                    _mainForm.SetDocumentModified(true);
                    return;
                }
                else if (_mainForm._fieldManager.TextFrameSelected != null && _mainForm._fieldManager.TextFrameSelected.InsertionMode != TextFrameInsertionMode.AsCharacter)
                {
                    _mainForm._fieldManager.TextFrameSelected.Alignment = TXTextControl.HorizontalAlignment.Center;
                    _mainForm.SetDocumentModified(true);
                    return;
                }

                SetParagraphAlignment(TXTextControl.HorizontalAlignment.Center);
            }

            public void OnRightAlignButtonClick()
            {
                // Same priority as left alignment, applying Right.
                if (_mainForm._fieldManager.ImageFieldSelected != null && _mainForm._fieldManager.ImageFieldSelected.InsertionMode != ImageInsertionMode.AsCharacter)
                {
                    _mainForm._fieldManager.ImageFieldSelected.Alignment = TXTextControl.HorizontalAlignment.Right;
                    _mainForm.SetDocumentModified(true);
                    return;
                }
                else if (_mainForm._fieldManager.TextFrameSelected != null && _mainForm._fieldManager.TextFrameSelected.InsertionMode != TextFrameInsertionMode.AsCharacter)
                {
                    _mainForm._fieldManager.TextFrameSelected.Alignment = TXTextControl.HorizontalAlignment.Right;
                    _mainForm.SetDocumentModified(true);
                    return;
                }

                SetParagraphAlignment(TXTextControl.HorizontalAlignment.Right);
            }

            public void OnJustifyAlignButtonClick()
            {
                // Floating images and text frames have no justify setting, so justify is ignored
                // entirely while one is selected. Inline ones let the paragraph be justified.
                if ((_mainForm._fieldManager.TextFrameSelected != null && _mainForm._fieldManager.TextFrameSelected.InsertionMode != TextFrameInsertionMode.AsCharacter)
                    || (_mainForm._fieldManager.ImageFieldSelected != null && _mainForm._fieldManager.ImageFieldSelected.InsertionMode != ImageInsertionMode.AsCharacter))
                {
                    return;
                }

                SetParagraphAlignment(TXTextControl.HorizontalAlignment.Justify);
            }

            /// <summary>
            /// Shared by the four alignment handlers for the paragraph case; it writes to the
            /// selection's paragraph format and marks the document modified.
            /// </summary>
            internal void SetParagraphAlignment(TXTextControl.HorizontalAlignment alignment)
            {
                _mainForm._textControl.Selection.ParagraphFormat.Alignment = alignment;
                _mainForm.SetDocumentModified(true);
            }

            public void OnIndentIncreaseButtonClick()
            {
                // The list level is raised before the indent, so list paragraphs move one level
                // deeper as well as further right.
                _mainForm._textControl.Selection.ListFormat.Level++;
                _mainForm._textControl.Selection.IncreaseIndent();

                _mainForm.SetDocumentModified(true);
            }

            public void OnIndentDecreaseButtonClick()
            {
                // The level is lowered only from 2 upward, so it never goes below 1. At level 1,
                // only the indent decreases.
                if (_mainForm._textControl.Selection.ListFormat.Level >= 2)
                    _mainForm._textControl.Selection.ListFormat.Level--;

                _mainForm._textControl.Selection.DecreaseIndent();

                _mainForm.SetDocumentModified(true);
            }

            public void OnParagraphSettingsButtonClick()
            {
                // Only an OK result marks the document modified.
                if (_mainForm._textControl.ParagraphFormatDialog() == DialogResult.OK)
                    _mainForm.SetDocumentModified(true);
            }

            public void OnCharacterSettingsButtonClick()
            {
                if (_mainForm._textControl.FontDialog() == DialogResult.OK)
                    _mainForm.SetDocumentModified(true);
            }

            public void OnControlCharsButtonClick()
            {
                // Toggles the text control's display of control characters without touching the
                // modified flag.
                _mainForm._textControl.ControlChars = !_mainForm._textControl.ControlChars;
            }

            public void OnUnorderedListButtonClick()
            {
                // The unordered list handlers either insert a list or forward one gallery value to
                // SetBulletChar. The three format buttons all open the same list format dialog.
                InsertUnorderedList();
            }

            public void OnFormatBulletsButtonClick()
            {
                ShowListFormatDialog();
            }

            public void OnBulletDiscButtonClick()
            {
                SetBulletChar(UnorderedListGalleryButton.Bullet);
            }

            public void OnBulletDashButtonClick()
            {
                SetBulletChar(UnorderedListGalleryButton.Dash);
            }

            public void OnBulletAsteriskButtonClick()
            {
                SetBulletChar(UnorderedListGalleryButton.Asterisk);
            }

            public void OnBulletDiamondButtonClick()
            {
                SetBulletChar(UnorderedListGalleryButton.Diamond);
            }

            public void OnBulletArrowButtonClick()
            {
                SetBulletChar(UnorderedListGalleryButton.Arrow);
            }

            public void OnOrderedListButtonClick()
            {
                InsertOrderedList();
            }

            public void OnFormatNumberedListsButtonClick()
            {
                ShowListFormatDialog();
            }

            public void OnList123ButtonClick()
            {
                // Each numbered-list button forwards its OrderedListGalleryButton value to
                // SetNumberedListFormat.
                SetNumberedListFormat(OrderedListGalleryButton._123);
            }

            public void OnListABCCapitalButtonClick()
            {
                SetNumberedListFormat(OrderedListGalleryButton.ABC);
            }

            public void OnListABCLowerButtonClick()
            {
                SetNumberedListFormat(OrderedListGalleryButton.abc);
            }

            public void OnListICaptitalButtonClick()
            {
                SetNumberedListFormat(OrderedListGalleryButton.I_II_III);
            }

            public void OnListILowerButtonClick()
            {
                SetNumberedListFormat(OrderedListGalleryButton.i_ii_iii);
            }

            public void OnStructuredListButtonClick()
            {
                InsertStructuredList();
            }

            public void OnStructuredList123ButtonClick()
            {
                // Each structured-list button forwards its StructuredListGalleryButton value to
                // SetStructuredListFormat.
                SetStructuredListFormat(StructuredListGalleryButton._123);
            }

            public void OnStructuredListABCCapitalButtonClick()
            {
                SetStructuredListFormat(StructuredListGalleryButton.ABC);
            }

            public void OnStructuredListABCLowerButtonClick()
            {
                SetStructuredListFormat(StructuredListGalleryButton.abc);
            }

            public void OnStructuredListICapitalButtonClick()
            {
                SetStructuredListFormat(StructuredListGalleryButton.I_II_III);
            }

            public void OnStructuredListILowerButtonClick()
            {
                SetStructuredListFormat(StructuredListGalleryButton.i_ii_iii);
            }

            public void OnFormatStructuredListButtonClick()
            {
                ShowListFormatDialog();
            }

            public void OnLineSpace10ButtonClick()
            {
                // The button names give the factor without a decimal point, and the value passed
                // is that factor times 100. For example, "115" passes 115 and "15" passes 150.
                SetLineSpacing(100);
            }

            public void OnLineSpace115ButtonClick()
            {
                SetLineSpacing(115);
            }
            public void OnLineSpace15ButtonClick()
            {
                SetLineSpacing(150);
            }

            public void OnLineSpace20ButtonClick()
            {
                SetLineSpacing(200);
            }

            public void OnLineSpace25ButtonClick()
            {
                SetLineSpacing(250);
            }

            public void OnLineSpace30ButtonClick()
            {
                SetLineSpacing(300);
            }

            internal void SetLineSpacing(int spacing)
            {
                // Sets line spacing on InputFormat, the text control's current input position or
                // selection, and always marks the document modified.
                _mainForm._textControl.InputFormat.LineSpacing = spacing;
                _mainForm.SetDocumentModified(true);
            }

            public void OnTabsButtonClick()
            {
                if (_mainForm._textControl.TabDialog() == DialogResult.OK)
                    _mainForm.SetDocumentModified(true);
            }

            public void OnBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                // The borders split button repeats the border type that SetTextBorder last stored
                // in its Tag. That Tag must therefore hold a BorderButton value; the toggle comes
                // from that type's own button, listed here in the enum's order.
                BorderButton borderButton = (BorderButton)_mainForm._bordersButton.Tag;
                DevComponents.DotNetBar.ButtonItem[] buttons = { _mainForm._leftBorderButton, _mainForm._topBorderButton, _mainForm._rightBorderButton, _mainForm._bottomBorderButton, _mainForm._outsideBordersButton, _mainForm._allBordersButton, _mainForm._insideHorizontalBorderButton, _mainForm._insideVerticalBorderButton, _mainForm._insideBordersButton, _mainForm._noBordersButton };
                // For example, if the Tag holds Outside and _outsideBordersButton is not checked,
                // this calls SetTextBorder(Outside, true), which also rewrites the Tag and the
                // split button image.
                SetTextBorder(borderButton, !buttons[(int)borderButton].Checked);
            }

            public void OnLeftBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                // The single-border handlers set the frame line from the inverse of the button's
                // Checked state. Unlike SetTextBorder, they change neither the split button's Tag
                // or image nor the modified flag.
                _mainForm._textControl.InputFormat.LeftFrameLine = !buttonItem.Checked;
            }

            public void OnTopBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                _mainForm._textControl.InputFormat.TopFrameLine = !buttonItem.Checked;
            }

            public void OnRightBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                _mainForm._textControl.InputFormat.RightFrameLine = !buttonItem.Checked;
            }

            public void OnBottomBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                _mainForm._textControl.InputFormat.BottomFrameLine = !buttonItem.Checked;
            }

            public void OnNoBordersButtonClick()
            {
                // Clears every frame line unconditionally; the button state is not consulted.
                _mainForm._textControl.InputFormat.AllFrameLines = false;
            }

            public void OnOutsideBordersButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                // Outside borders map to BoxFrame; the remaining handlers map to AllFrameLines and
                // the inner line flags.
                _mainForm._textControl.InputFormat.BoxFrame = !buttonItem.Checked;
            }

            public void OnAllBordersButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                _mainForm._textControl.InputFormat.AllFrameLines = !buttonItem.Checked;
            }

            public void OnInsideBordersButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                // Inside borders set both inner line flags to the same value, matching the Inside
                // case in SetTextBorder.
                _mainForm._textControl.InputFormat.InnerHorizontalFrameLines = !buttonItem.Checked;
                _mainForm._textControl.InputFormat.InnerVerticalFrameLines = !buttonItem.Checked;
            }

            public void OnInsideHorizontalBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                _mainForm._textControl.InputFormat.InnerHorizontalFrameLines = !buttonItem.Checked;
            }

            public void OnInsideVerticalBorderButtonClick(DevComponents.DotNetBar.ButtonItem buttonItem)
            {
                _mainForm._textControl.InputFormat.InnerVerticalFrameLines = !buttonItem.Checked;
            }

            public void OnManageStylesButtonClick()
            {
                // Only an OK result from the styles dialog marks the document modified.
                if (_mainForm._textControl.FormattingStylesDialog() == DialogResult.OK)
                    _mainForm.SetDocumentModified(true);
            }






            /**  Report Viewer  **/





            public void evEditReport()
            {
                // Passes false to SwitchDisplayMode, as evViewReport does when switching to the
                // viewer.
                _mainForm.SwitchDisplayMode(eDisplayMode.Editor, false);
            }

            public void evViewReport()
            {
                // Nothing happens unless clearTcMain(null) returns true. After that, the parse,
                // compile and save steps run only when checkDataDirty() reports changes; otherwise
                // the form goes straight to the viewer.
                if (_mainForm.clearTcMain(null))
                {
                    if (_mainForm.checkDataDirty())
                    {
                        if (_mainForm.Structure.ParseAll() == false)
                        {
                            MessageBox.Show(_mainForm.Loc.Translate(565, "__You must fix all errors before you can continue"));
                            return;
                        }
                        else
                        {
                            _mainForm._contextTreeControl.BuildNavigation();

                            // A null result from CompileStructure counts as a failed compile and
                            // blocks the viewer with the same message as a parse failure.
                            if (CodeCompiler.CompileStructure(_mainForm.Structure, _mainForm._errors) == null)
                            {
                                MessageBox.Show(_mainForm.Loc.Translate(565, "__You must fix all errors before you can continue"));
                                return;
                            }
                        }

                        // A failed save also blocks the switch; only parsed, compiled and saved
                        // data reaches the viewer.
                        if (_mainForm.Save(false) == false)
                            return;

                    }

                    _mainForm.SwitchDisplayMode(eDisplayMode.Viewer, false);
                }
            }

            public void SetTextBorder(BorderButton borderButton, bool toggled)
            {
                // With no selection nothing is changed, including the split button's Tag and
                // image.
                if (_mainForm._textControl.Selection != null)
                {
                    // BorderNone is the default image, so a BorderButton value not listed below
                    // still leaves a valid image on the button.
                    Bitmap borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderNone;

                    switch (borderButton)
                    {
                        case BorderButton.Left:
                            _mainForm._textControl.InputFormat.LeftFrameLine = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderLeft;
                            break;
                        case BorderButton.Top:
                            _mainForm._textControl.InputFormat.TopFrameLine = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderTop;
                            break;
                        case BorderButton.Right:
                            _mainForm._textControl.InputFormat.RightFrameLine = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderRight;
                            break;
                        case BorderButton.Bottom:
                            _mainForm._textControl.InputFormat.BottomFrameLine = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderBottom;
                            break;
                        case BorderButton.Outside:
                            _mainForm._textControl.InputFormat.BoxFrame = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderBox;
                            break;
                        case BorderButton.All:
                            _mainForm._textControl.InputFormat.AllFrameLines = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderAll;
                            break;
                        case BorderButton.InsideHor:
                            _mainForm._textControl.InputFormat.InnerHorizontalFrameLines = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderInnerHorizontal;
                            break;
                        case BorderButton.InsideVert:
                            _mainForm._textControl.InputFormat.InnerVerticalFrameLines = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderInnerVertical;
                            break;
                        case BorderButton.Inside:
                            _mainForm._textControl.InputFormat.InnerHorizontalFrameLines = toggled;
                            _mainForm._textControl.InputFormat.InnerVerticalFrameLines = toggled;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderInner;
                            break;
                        case BorderButton.None:
                            _mainForm._textControl.InputFormat.AllFrameLines = false;
                            borderBitmap = Presentation.Winforms.ReportGenerator.Properties.Resources.BorderNone;
                            break;
                    }

                    // Storing the type in the Tag lets OnBorderButtonClick repeat this border type
                    // on the next click of the split button itself.
                    _mainForm._bordersButton.Tag = borderButton;
                    _mainForm._bordersButton.Image = borderBitmap;

                    _mainForm.SetDocumentModified(true);
                }
            }



            internal void ShowListFormatDialog()
            {
                // Shared by the three list-format buttons; only an OK result marks the document
                // modified.
                if (_mainForm._textControl.ListFormatDialog() == DialogResult.OK)
                    _mainForm.SetDocumentModified(true);
            }

            internal void SetBulletChar(UnorderedListGalleryButton type)
            {
                // Each gallery value writes one fixed bullet character to the input format. A
                // value outside these five leaves the character unchanged but still marks the
                // document modified.
                switch (type)
                {
                    case UnorderedListGalleryButton.Arrow: _mainForm._textControl.InputFormat.BulletCharacter = '®'; break;
                    case UnorderedListGalleryButton.Asterisk: _mainForm._textControl.InputFormat.BulletCharacter = '*'; break;
                    case UnorderedListGalleryButton.Bullet: _mainForm._textControl.InputFormat.BulletCharacter = '·'; break;
                    case UnorderedListGalleryButton.Dash: _mainForm._textControl.InputFormat.BulletCharacter = '-'; break;
                    case UnorderedListGalleryButton.Diamond: _mainForm._textControl.InputFormat.BulletCharacter = '¨'; break;
                }

                _mainForm.SetDocumentModified(true);
            }
        } // class EventManager
    } // sub class MainForm
} // namespace
