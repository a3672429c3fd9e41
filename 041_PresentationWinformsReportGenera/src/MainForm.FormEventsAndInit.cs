/*
 * Handles the main report editor form's lifecycle, ribbon setup and context tree actions. When the
 * form is shown, it picks editor or viewer mode from the open mode. On closing, checkDataDirty
 * first copies pending editor state into Structure, then compares the serialized report and global
 * data with the stored copies to decide whether to ask about saving. Insert requests from the
 * context tree go to the active code editor tab if there is one. Otherwise they go into the
 * selected table, text frame or plain text. Each combo box initializer detaches its change handler
 * while filling and selecting, then reattaches it, so setup never looks like a user edit.
 */
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Kernel.dotnet;
using Kernel.dotnet.cli.ReportGenerator;
using Kernel.dotnet.ReportGenerator;
using Presentation.Winforms.Core;
using Presentation.Winforms.Core.Ribbon;
using Presentation.Winforms.ReportGenerator.ContextTree;
using Presentation.Winforms.ReportGenerator.Localization;
using Presentation.Winforms.ReportGenerator.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using TXTextControl;
using Application = System.Windows.Forms.Application;
using Cursors = System.Windows.Forms.Cursors;
using Image = System.Drawing.Image;
using MessageBox = System.Windows.Forms.MessageBox;
using Rectangle = System.Drawing.Rectangle;
using TextBox = System.Windows.Forms.TextBox;
using TextBoxBase = System.Windows.Forms.TextBoxBase;

namespace Presentation.Winforms.ReportGenerator {
  public partial class MainForm : Office2007RibbonForm {

    /// <summary>
    /// Nothing opens on a plain click: the method returns unless Shift is held, and it also returns
    /// for an empty target.
    /// </summary>
    private void OpenHyperlink(string target, bool isFile) {
      if (target == string.Empty || !ModifierKeys.HasFlag(Keys.Shift))
        return;
      try {
        if (isFile) {
          // The path is built by plain concatenation with no separator added: current directory
          // C:\app plus target \doc.pdf gives C:\app\doc.pdf, while target doc.pdf would give
          // C:\appdoc.pdf.
          Process.Start(Environment.CurrentDirectory + target);
        } else {
          Process.Start(target);
        }
      } catch (Exception e1) {
        string message = e1.Message;
        // The exception text is appended after a fixed sentence, so it is given a closing period
        // when it lacks one to keep the dialog text well formed.
        if (!message.EndsWith(".")) message += ".";
        MessageBox.Show(
          "Could not open link / file path. " + message, "Hyperlink",
          MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void OnMainFormLoad(object sender, EventArgs e) {

    }

    private void OnMainFormShown(object sender, EventArgs e) {
      // EDIT and EXPORT open in the editor and GENERATE opens in the viewer; any other open mode
      // leaves the display mode as it is.
      if (_openMode == eOpenMode.EDIT || _openMode == eOpenMode.EXPORT)
        SwitchDisplayMode(eDisplayMode.Editor, true);
      else if (_openMode == eOpenMode.GENERATE)
        SwitchDisplayMode(eDisplayMode.Viewer, true);

      // This runs after the mode switch, so the font combo boxes show the text control's selection
      // as it stands once the form is visible.
      InitFontRibbonBar();

      BringToFront();
      UpdateRibbonControl();
    }

    /// <summary>
    /// Returns true when the report needs saving. In the editor view it first copies the context
    /// tree data and current parameters into Structure and its buffer, even when the result is
    /// true, so the comparison covers the latest edits. An explicit _isDirty flag short-circuits
    /// the byte comparison.
    /// </summary>
    private bool checkDataDirty() {
      if(_currentView == eDisplayMode.Editor) {
        _contextTreeControl.SaveData();
        Structure.UpdateDefinitions(_contextTreeControl.GetCurrentParameters());
        Structure.DataToBuffer();
      }

      if(_isDirty) {
        return true;
      }

      byte[] newReport = Structure.WriteReport();
      byte[] oldReport = _databaseWYSIWYGData.GetReportData();

      bool dataChanged = false;
      // check if there exists report of one side, but not the other
      dataChanged = (newReport != null && oldReport == null) || (oldReport != null && newReport == null);
      // both reports exist, check only when report did not change
      dataChanged = dataChanged || (newReport != null && oldReport != null && !newReport.SequenceEqual(oldReport));

      // Global data is serialized and compared only when the report bytes match. For example, a
      // new 3-byte report against a null stored report returns true without calling WriteGlobal.
      if (!dataChanged) {
        // only check global when report did not change
        byte[] newGlobal = Structure.WriteGlobal();
        byte[] oldGlobal = _databaseWYSIWYGData.GetGlobalData();

        // check if there exists report of one side, but not the other
        dataChanged = (newGlobal != null && oldGlobal == null) || (oldGlobal != null && newGlobal == null);
        // both reports exist, check
        dataChanged = dataChanged || (newGlobal != null && oldGlobal != null && !newGlobal.SequenceEqual(oldGlobal));
      }

      return dataChanged;
    }

    private void OnMainFormClosing(object sender, FormClosingEventArgs e) {
      // If clearTcMain refuses, the handler stops here with no save prompt and no SaveAppSettings;
      // whether the close is cancelled is left to clearTcMain.
      if (_currentView == eDisplayMode.Editor && !clearTcMain(e))
        return;

      // Only direct-data sources, client source IDs or users with special rights are asked about
      // saving; every other case closes with DialogResult.Yes without comparing data.
      if (SourceMode == eSource.DirectData || SourceID.IsClient() ||
          HN_UserConfiguration.GetInstance().HasSpecialRights()) {
        if (checkDataDirty()) {
          DialogResult checkSave =
            MessageBox.Show(
                            Loc.Translate(779, "__Do you want to save the report? If not, all changes will be lost"),
                            Loc.Translate(780, "__Save Report"),
                            MessageBoxButtons.YesNoCancel);
          if (checkSave == DialogResult.Yes) {
            // A failed save cancels the close so the user's changes stay open in the form.
            if (Save(true))
              DialogResult = DialogResult.Yes;
            else
              e.Cancel = true;
          } else if (checkSave == DialogResult.Cancel) {
            e.Cancel = true;
          } else {
            // Choosing No closes without saving and reports DialogResult.No to the caller.
            DialogResult = DialogResult.No;
          }
        } else {
          DialogResult = DialogResult.Yes;
        }
      } else {
        DialogResult = DialogResult.Yes;
      }

      // App settings are written only when the close goes ahead, so a cancelled close saves
      // nothing.
      if (!e.Cancel) {
        SaveAppSettings();
      }
    }

    private void OnHistoryButtonClick(object sender, EventArgs e) {
      // A true result means the click was consumed by the localization handling, so the normal
      // button action is skipped.
      if (Loc.OnControlTranslate(sender, e))
        return;

      // EditHistory's boolean result decides whether the document is marked modified.
      if(_permenantData.EditHistory())
        SetDocumentModified(true);
    }

    private void OnDescriptionButtonClick(object sender, EventArgs e) {
      if (Loc.OnControlTranslate(sender, e))
        return;

      string result = _permenantData.EditDescriptions();

      // A null result leaves both the text box and the modified flag untouched.
      if(result != null) {
        _descriptionTextBox.Text = result;
        SetDocumentModified(true);
      }
    }

    private void OnDescriptionTextBoxTextChanged(object sender, EventArgs e) {
      // Every text change, typed or assigned from code, is written through to the stored
      // description and marks the document modified.
      _permenantData.SaveDescription(_descriptionTextBox.Text);
      SetDocumentModified(true);
    }

    private void OnCurrentTranslationButtonClick(object sender, EventArgs e) {
      showTranslationDialog();
    }

    private void OnExpandCollapseContextTreeButtonClick(object sender, EventArgs e) {
      // Passes the split container's current collapsed state; the double-click handler below
      // passes the opposite value.
      _eventManager.ShowOrHideContextNavigation(scMain.Panel2Collapsed);
    }

    /// <summary>
    /// Only string tags are handled. In the text control the script must exist in
    /// ScriptsDefinitions, or nothing happens. In a code editor the script opens as a new tab with
    /// id -1.
    /// </summary>
    private void evInsertScript(object treeView, object oScriptName) {
      string scriptName = oScriptName as string;
      if (scriptName != null) {
        if (!IsCurrentCodeEditor()) {
          Script script;
          if (Structure.ScriptsDefinitions.TryGetValue(scriptName, out script)) {
            // Text control events are off during field creation so handlers do not run on a
            // half-built field; they are turned back on right after.
            TextControl.DisableEvents = true;
            ScriptField field = Structure.CreateScriptField(_fieldManager.TextPartSelected, scriptName, script);
            TextControl.DisableEvents = false;
            if (field != null && field.Field is TextField) {
              TextControl.Select();
              // Moves the caret past the inserted field's text while keeping it inside the field.
              // For example, position 10 with 6 characters of field text gives position 16. This
              // happens only for TextField-backed fields.
              TextControl.InputPosition = new InputPosition(TextControl.InputPosition.TextPosition + field.Text.Length, TextFieldPosition.InsideTextField);
            }
          }

        } else {
          AddTabPage(TabPageReportGenerator.ePageType.Script, scriptName, -1);

        }
      }
    }

    private void evInsertParameter(object sender, object tag) {
      Parameter parameter = tag as Parameter;
      if (parameter == null)
        return;

      // In a code editor only the parameter's name is inserted as plain text; otherwise a
      // parameter field is created in the selected text part.
      CodeEditor ce = GetCurrentCodeEditor();
      if (ce != null) {
        ce.InsertText(parameter.Name);
      } else {
        TextControl.DisableEvents = true;
        ParameterField field = Structure.CreateParameterField(_fieldManager.TextPartSelected, parameter);
        TextControl.DisableEvents = false;
        // Parameter groups get no caret move, so the input position stays where it was after
        // creation.
        if (field != null && field.Parameter.Type != Parameter.eParameterType.PARAMETER_GROUP) {
          TextControl.Select();
          TextControl.InputPosition = new InputPosition(TextControl.InputPosition.TextPosition + field.Text.Length, TextFieldPosition.InsideTextField);
        }
      }
    }

    private void evInsertContextText(object sender, EventArgs e) {
      TreeView tv = sender as System.Windows.Forms.TreeView;
      // Expects the sender to be a TreeView with a selected node; the node's Tag is read as the
      // context element.
      ContextElement element = tv.SelectedNode.Tag as ContextElement;

      CodeEditor ce = GetCurrentCodeEditor();
      if (ce != null) {
        ce.InsertText(element.GetTextName());

      } else {

        // Outside a code editor only variables are inserted, and an enum variable is replaced by
        // its parent element before insertion.
        if (element is ContextElementVariable) {
          if (element is ContextElementEnumVariable)
            element = element.Parent;

          // Order of precedence: a selected table wins, then a text frame that is the selected
          // text part when no frame is selected through TextFrameSelected, then a plain text
          // field.
          if (_fieldManager.TableSelected != null) {
            InsertContextTextFieldFromTreeInTable(_fieldManager.TableSelected, element);
            return;
          }

          if (_fieldManager.TextFrameSelected == null && _fieldManager.TextPartSelected is TextFrame) {
            InsertContextTextFieldFromTreeInFrame(_fieldManager.TextPartSelected, element);
            return;
          }

          InsertTextField(element);
        }
      }
    }

    private void evInsertContextBarcode(object sender, EventArgs e) {
      // Barcodes cannot go into a code editor, so the request is dropped there; unlike text
      // insertion, the element type is not filtered.
      if (IsCurrentCodeEditor())
        return;

      TreeView tv = sender as TreeView;
      ContextElement element = tv.SelectedNode.Tag as ContextElement;

      // Same precedence as text insertion: table first, then the selected text frame, then the
      // plain document position.
      if (_fieldManager.TableSelected != null) {
        InsertContextBarcodeFromTreeInTable(_fieldManager.TableSelected, element);
        return;
      }

      if (_fieldManager.TextFrameSelected == null && _fieldManager.TextPartSelected is TextFrame) {
        InsertContextBarcodeFromTreeInFrame(_fieldManager.TextPartSelected, element);
        return;
      }

      InsertBarcode(element);
    }

    private void evInsertContextImage(object sender, EventArgs e) {
      // Images are likewise ignored in a code editor and placed by the same table, frame,
      // plain-text precedence.
      if (IsCurrentCodeEditor())
        return;

      TreeView tv = sender as TreeView;
      ContextElement element = tv.SelectedNode.Tag as ContextElement;

      if (_fieldManager.TableSelected != null) {
        InsertContextImageFromTreeInTable(_fieldManager.TableSelected, element);
        return;
      }

      if (_fieldManager.TextFrameSelected == null && _fieldManager.TextPartSelected is TextFrame) {
        InsertContextImageFromTreeInFrame(_fieldManager.TextPartSelected, element);
        return;
      }

      InsertPlaceholderImage(element);
    }

    #region initializations

    private void InitFontRibbonBar() {
      // Fills the font name box and then the font size box from the text control's current
      // selection.
      InitFontNameComboBox();
      InitFontSizeComboBox();
    }

    private void InitFontNameComboBox() {
      // Detached while the index is set from code so the change is not sent back to the text
      // control as a font change.
      _fontNameComboBox.SelectedIndexChanged -= OnFontNameComboBoxSelectedIndexChanged;

      // A selection with mixed font names clears the box to index -1 instead of showing one of
      // them.
      if (_textControl.Selection.IsCommonValueSelected(Selection.Attribute.FontName))
        _fontNameComboBox.SelectedIndex = _fontNameComboBox.ComboBoxEx.FindString(_textControl.Selection.FontName);
      else
        _fontNameComboBox.SelectedIndex = -1;

      _fontNameComboBox.SelectedIndexChanged += OnFontNameComboBoxSelectedIndexChanged;
    }

    private void InitFontSizeComboBox() {
      _fontSizeComboBox.TextChanged -= OnFontSizeComboBoxTextChanged;

      if (_textControl.Selection.IsCommonValueSelected(Selection.Attribute.FontSize)) {
        // The text control reports font size in twips, so dividing by 20 gives points: 240 becomes
        // 12. Integer division truncates, so 210 (10.5 pt) is looked up as 10.
        int fontSize = _textControl.Selection.FontSize / 20;
        _fontSizeComboBox.SelectedIndex = _fontSizeComboBox.ComboBoxEx.FindString(fontSize.ToString());
      } else
        _fontSizeComboBox.SelectedIndex = -1;

      _fontSizeComboBox.TextChanged += OnFontSizeComboBoxTextChanged;
    }

    private void InitSymbolGalleryButtons() {
      // Adds one gallery button per symbol text, and all of them share a single click handler.
      for (uint i = 0; i < EventManager.SymbolButtonText.Length; i++) {
        ButtonItem button = new ButtonItem();
        button.Text = EventManager.SymbolButtonText[i];
        button.Click += OnSymbolGalleryButtonClickEvent;
        _symbolGalleryContainer.SubItems.Add(button);
      }
    }

    private void InitCulturesButtons() {
      cbCurrentCulture.SelectedIndexChanged -= evCultureChanged;
      cbCultureApplyByDefaultDigits.CheckedChanged -= evApplyNumberOfDigitsByDefaultChanged;

      // Item layout fixed by this code: index 0 is the default culture (tag null), index 1 is the
      // custom culture (tag InvariantCulture), and the neutral cultures follow sorted by display
      // name.
      cbCurrentCulture.Items.Add(new ComboBoxItem(Loc.Translate(877, "__Default culture"), null));
      cbCurrentCulture.Items.Add(new ComboBoxItem(Loc.Translate(878, "__Custom culture"), CultureInfo.InvariantCulture));
      foreach (var culture in (from CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures) orderby ci.DisplayName select ci)) {
        // The invariant culture is skipped here because it already appears as the custom entry at
        // index 1.
        if (culture.Name == CultureInfo.InvariantCulture.Name) continue;

        var item = new ComboBoxItem(culture.DisplayName, culture);
        cbCurrentCulture.Items.Add(item);
        if (Structure.SelectedCulture != null && Structure.SelectedCulture.Name == culture.Name) {
          cbCurrentCulture.SelectedItem = item;
        }
      }
      // A null selected culture selects the default entry; an invariant-named culture selects the
      // custom entry. Any other culture was selected inside the loop by name.
      if (Structure.SelectedCulture == null) {
        cbCurrentCulture.SelectedIndex = 0;
      } else if (Structure.SelectedCulture.Name == CultureInfo.InvariantCulture.Name) {
        cbCurrentCulture.SelectedIndex = 1;
      }
      // Fills the number format boxes from the chosen entry before the handlers are reattached.
      updateCultureInformation();
      cbCultureApplyByDefaultDigits.Checked = Structure.ApplyNumberOfDigitsByDefault;

      cbCultureApplyByDefaultDigits.CheckedChanged += evApplyNumberOfDigitsByDefaultChanged;
      cbCurrentCulture.SelectedIndexChanged += evCultureChanged;
    }

    /// <summary>
    /// Mirrors the combo box index into Structure.SelectedCulture and the three number format
    /// boxes. Their TextChanged handlers are detached meanwhile, so filling the boxes is not taken
    /// as a custom edit.
    /// </summary>
    private void updateCultureInformation() {
      tbCultureDecimalDigits.TextChanged -= evCultureDecimalDigitsChanged;
      tbCultureDecimalSeparator.TextChanged -= evCultureDecimalSeparatorChanged;
      tbCultureGroupSeparator.TextChanged -= evCultureGroupSeparatorChanged;
      // Only the custom entry at index 1 allows editing digits and separators; other entries show
      // read-only values.
      tbCultureDecimalDigits.Enabled = (cbCurrentCulture.SelectedIndex == 1);
      tbCultureDecimalSeparator.Enabled = (cbCurrentCulture.SelectedIndex == 1);
      tbCultureGroupSeparator.Enabled = (cbCurrentCulture.SelectedIndex == 1);
      if (cbCurrentCulture.SelectedIndex == 0) {
        // The default entry shows the current culture's settings and stores null, meaning no fixed
        // culture.
        tbCultureDecimalDigits.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits.ToString();
        tbCultureDecimalSeparator.Text = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        tbCultureGroupSeparator.Text = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
        Structure.SelectedCulture = null;
      } else if (cbCurrentCulture.SelectedIndex == 1) {
        var culture = Structure.SelectedCulture;
        // An existing invariant-named culture is kept so its earlier custom values survive;
        // otherwise a fresh culture is created from the invariant name.
        if (culture == null || culture.Name != CultureInfo.InvariantCulture.Name) {
          culture = CultureInfo.CreateSpecificCulture(CultureInfo.InvariantCulture.Name);
        }
        tbCultureDecimalDigits.Text = culture.NumberFormat.NumberDecimalDigits.ToString();
        tbCultureDecimalSeparator.Text = culture.NumberFormat.NumberDecimalSeparator;
        tbCultureGroupSeparator.Text = culture.NumberFormat.NumberGroupSeparator;
        Structure.SelectedCulture = culture;

      } else {
        // Neutral culture entries carry their CultureInfo in the item Tag, which becomes the
        // selected culture.
        var culture = ((ComboBoxItem)cbCurrentCulture.SelectedItem).Tag as CultureInfo;
        tbCultureDecimalDigits.Text = culture.NumberFormat.NumberDecimalDigits.ToString();
        tbCultureDecimalSeparator.Text = culture.NumberFormat.NumberDecimalSeparator;
        tbCultureGroupSeparator.Text = culture.NumberFormat.NumberGroupSeparator;
        Structure.SelectedCulture = culture;
      }
      tbCultureDecimalDigits.TextChanged += evCultureDecimalDigitsChanged;
      tbCultureDecimalSeparator.TextChanged += evCultureDecimalSeparatorChanged;
      tbCultureGroupSeparator.TextChanged += evCultureGroupSeparatorChanged;
    }

    private void InitStartingLocationButtons() {
      cbStartingLocations.SelectedIndexChanged -= evStartingLocationChanged;

      // Lists every starting location under its translated name, with the location's own name as
      // fallback text, and selects the one whose name matches the current starting location.
      foreach (var location in Structure.GetStartingLocations()) {
        var item = new ComboBoxItem(Loc.Translate(location.TranslationID, location.Name), location);
        cbStartingLocations.Items.Add(item);
        if (location.Name == Structure.CurrentStartingLocation.Name) {
          cbStartingLocations.SelectedItem = item;
        }
      }

      cbStartingLocations.SelectedIndexChanged += evStartingLocationChanged;
    }

    private void InitContextLanguagesButtons()
    {
      cbContextLanguages.SelectedIndexChanged -= evContextTreeLanguageChanged;

      // Lists every language code except the LAST_ELEMENT sentinel and the value -1, naming each
      // through its translation entry with the enum name as fallback.
      foreach (eLanguageCode language in Enum.GetValues(typeof (eLanguageCode))) {
        if (language == eLanguageCode.LANGUAGE_CODE_LAST_ELEMENT || (int)language == -1) {
          continue;
        }

        Translation translation = TranslationList.GetData((int) language);
        string languageName = Loc.Translate(translation.LanguageTextID, language.ToString());

        var comboItem = new ComboBoxItem(languageName, language);
        cbContextLanguages.Items.Add(comboItem);
        // The entry matching the user's program language becomes the initial selection.
        if (language == HN_UserConfiguration.GetInstance().GetProgramLanguage()) {
          cbContextLanguages.SelectedItem = comboItem;
        }
      }

      cbContextLanguages.SelectedIndexChanged += evContextTreeLanguageChanged;
    }

    /// <summary>
    /// Connects every context tree callback to this form: five insert actions plus the refresh,
    /// navigate, parse, compile, custom script and translation list callbacks.
    /// </summary>
    private void InitContextTreeEvents() {
      _contextTreeControl.OnInsertContextText += evInsertContextText;
      _contextTreeControl.OnInsertContextImage += evInsertContextImage;
      _contextTreeControl.OnInsertContextBarcode += evInsertContextBarcode;
      _contextTreeControl.OnInsertScript += evInsertScript;
      _contextTreeControl.OnInsertParameter += evInsertParameter;

      _contextTreeControl.OnRefreshParameters += evRefreshParameters;
      _contextTreeControl.OnNavigateTo += evNavigateTo;
      _contextTreeControl.OnParseReport += evParseReport;
      _contextTreeControl.OnCompileReport += evCompileReport;
      _contextTreeControl.OnOpenCustomScript += evOpenCustomScript;
      _contextTreeControl.OnTranslationList += evTranslationList;
    }

    private TranslationList evTranslationList() {
      // Converts each available translation to its int code and returns a list in view-existing
      // mode.
      return new TranslationList(Structure.AvailableTranslations.Select(t=>(int)t).ToList(), eTranslationDisplayMode.VIEW_EXISTING);
    }

    private void evOpenCustomScript(TabPageReportGenerator.ePageType type, string name, int id) {
      AddTabPage(type, name, id);
    }

    /// <summary>
    /// Subscribes to the text control's input format change events and its header/footer activation
    /// events.
    /// </summary>
    private void InitTextControlEvents()
    {
      _textControl.InputFormat.BoldChanged += OnInputFormatBoldChanged;
      _textControl.InputFormat.FontFamilyChanged += OnInputFormatFontFamilyChanged;
      _textControl.InputFormat.FontSizeChanged += OnInputFormatFontSizeChanged;
      _textControl.InputFormat.ItalicChanged += OnInputFormatItalicChanged;
      _textControl.InputFormat.StrikeoutChanged += OnInputFormatStrikeoutChanged;
      _textControl.InputFormat.SubscriptChanged += OnInputFormatSubscriptChanged;
      _textControl.InputFormat.SuperscriptChanged += OnInputFormatSuperscriptChanged;
      _textControl.InputFormat.UnderlineChanged += OnInputFormatUnderlineChanged;
      _textControl.InputFormat.AllFrameLinesChanged += OnInputFormatAllFrameLinesChanged;
      _textControl.InputFormat.BottomFrameLineChanged += OnInputFormatBottomFrameLineChanged;
      _textControl.InputFormat.BoxFrameChanged += OnInputFormatBoxFrameChanged;
      _textControl.InputFormat.BulletCharacterChanged += OnInputFormatBulletCharacterChanged;
      _textControl.InputFormat.BulletedListChanged += OnInputFormatBulletedListChanged;
      _textControl.InputFormat.CenteredChanged += OnInputFormatCenteredChanged;
      _textControl.InputFormat.InnerHorizontalFrameLinesChanged += OnInputFormatInnerHorizontalFrameLinesChanged;
      _textControl.InputFormat.InnerVerticalFrameLinesChanged += OnInputFormatInnerVerticalFrameLinesChanged;
      _textControl.InputFormat.JustifiedChanged += OnInputFormatJustifiedChanged;
      _textControl.InputFormat.LeftAlignedChanged += OnInputFormatLeftAlignedChanged;
      _textControl.InputFormat.LeftFrameLineChanged += OnInputFormatLeftFrameLineChanged;
      _textControl.InputFormat.NumberedListChanged += OnInputFormatNumberedListChanged;
      _textControl.InputFormat.NumberedListFormatChanged += OnInputFormatNumberedListFormatChanged;
      _textControl.InputFormat.RightAlignedChanged += OnInputFormatRightAlignedChanged;
      _textControl.InputFormat.RightFrameLineChanged += OnInputFormatRightFrameLineChanged;
      _textControl.InputFormat.StructuredListChanged += OnInputFormatStructuredListChanged;
      _textControl.InputFormat.StructuredListFormatChanged += OnInputFormatStructuredListFormatChanged;
      _textControl.InputFormat.TopFrameLineChanged += OnInputFormatTopFrameLineChanged;

      _textControl.HeaderFooterActivated += OnTextControlHeaderFooterActivated;
      _textControl.HeaderFooterDeactivated += OnTextControlHeaderFooterDeactivated;
      _textControl.InputFormat.StyleNamesChanged += OnStyleNamesChanged;
    }

    public void UpdateTranslationButtonIcon(eLanguageCode language)
    {
      // Sets the translation button's flag image by language; a language with no case here leaves
      // the current image unchanged.
      switch (language) {
        case eLanguageCode.GERMAN:
          _currentTranslationButton.Image = Resources.Germany;
          break;
        case eLanguageCode.ENGLISH_UK:
          _currentTranslationButton.Image = Resources.UnitedKingdom;
          break;
        case eLanguageCode.FRENCH:
          _currentTranslationButton.Image = Resources.France;
          break;
        case eLanguageCode.DUTCH:
          _currentTranslationButton.Image = Resources.Belgium;
          break;
        case eLanguageCode.ITALIAN:
          _currentTranslationButton.Image = Resources.Italy;
          break;
        case eLanguageCode.PORTUGUESE:
          _currentTranslationButton.Image = Resources.Portugal;
          break;
        case eLanguageCode.POLISH:
          _currentTranslationButton.Image = Resources.Poland;
          break;
        case eLanguageCode.SWEDISH:
          _currentTranslationButton.Image = Resources.Sweden;
          break;
        case eLanguageCode.NORWEGIAN:
          _currentTranslationButton.Image = Resources.Norway;
          break;
        case eLanguageCode.DANISH:
          _currentTranslationButton.Image = Resources.Denmark;
          break;
        case eLanguageCode.CZECH:
          _currentTranslationButton.Image = Resources.CzechRepublic;
          break;
        case eLanguageCode.RUSSIAN:
          _currentTranslationButton.Image = Resources.Russia;
          break;
        case eLanguageCode.SPANISH:
          _currentTranslationButton.Image = Resources.Spain;
          break;
        case eLanguageCode.PORTUGUESE_BRASIL:
          _currentTranslationButton.Image = Resources.Brazil;
          break;
        case eLanguageCode.GREEK:
          _currentTranslationButton.Image = Resources.Greece;
          break;
        case eLanguageCode.BELARUSIAN:
          _currentTranslationButton.Image = Resources.Belarus;
          break;
        case eLanguageCode.BULGARIAN:
          _currentTranslationButton.Image = Resources.Bulgaria;
          break;
        case eLanguageCode.BOSNIAN:
          _currentTranslationButton.Image = Resources.BosniaAndHerzegovina;
          break;
        case eLanguageCode.CROATIAN:
          _currentTranslationButton.Image = Resources.Croatia;
          break;
        case eLanguageCode.HUNGARIAN:
          _currentTranslationButton.Image = Resources.Hungary;
          break;
        case eLanguageCode.ROMANIAN:
          _currentTranslationButton.Image = Resources.Romania;
          break;
        case eLanguageCode.SERBIAN:
          _currentTranslationButton.Image = Resources.Serbia;
          break;
        case eLanguageCode.SLOVAK:
          _currentTranslationButton.Image = Resources.Slovakia;
          break;
        case eLanguageCode.SLOVENIAN:
          _currentTranslationButton.Image = Resources.Slovenia;
          break;
        case eLanguageCode.UKRAINIAN:
          _currentTranslationButton.Image = Resources.Ukraine;
          break;
      }
    }
    #endregion

    private void OnSplitContainerDoubleClick(object sender, EventArgs e) {
      // Passes the inverse of the collapsed state, while the expand/collapse button passes the
      // state itself.
      _eventManager.ShowOrHideContextNavigation(!scMain.Panel2Collapsed);
    }

    private void InsertContextImageFromTreeInTable(Table tableSelected, ContextElement ce) {
      TableField table = Structure.GetFieldByID(tableSelected.ID) as TableField;

      // Captured before insertion: a table with no code list loop yet gets its properties panel
      // shown after the image is placed.
      bool createLoop = !table.CodeListLoop.HasValue;
      InsertPlaceholderImage(ce);
      if (createLoop)
        _contextTreeControl.ShowTablePropertiesPanel(table);
    }

    private void InsertContextTextFieldFromTreeInTable(Table tableSelected, ContextElement ce) {
      TableField table = Structure.GetFieldByID(tableSelected.ID) as TableField;
      
      // Same rule as the image path: the table properties panel opens after insertion only if the
      // table had no code list loop beforehand.
      bool createLoop = !table.CodeListLoop.HasValue;
      InsertTextField(ce);
      if (createLoop)
        _contextTreeControl.ShowTablePropertiesPanel(table);
    }
  }
}
