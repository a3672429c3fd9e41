/*
 * Partial main form for the report generator, covering how a report is opened, executed and shown,
 * and how the ribbon tracks the text control. A constructor fixes the source: a permanent data ID
 * or WYSIWYG data handed in directly. GenerateReport or EditReport then sets the open mode and
 * calls initializeData. That method copies the database data into a working copy, loads the text
 * control, resolves the starting location and fills the context tree before the form is shown
 * modally. Errors collected in the shared _errors list reach the error panel through its Changed
 * event. Re-execution runs on a BackgroundWorker, and text-control events mostly just refresh the
 * ribbon state.
 */
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Presentation.Winforms.ReportGenerator.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.Editors;
using DevComponents.DotNetBar.Metro.ColorTables;
using Presentation.Winforms.ReportGenerator.ContextTree;
using DevComponents.DotNetBar;
using Kernel.dotnet.wrapper;
using Kernel.dotnet.cli.ReportGenerator;
using TXTextControl;
using TXTextControl.DataVisualization;
using Presentation.Winforms.ReportGenerator.Localization;
using Microsoft.VisualBasic;

namespace Presentation.Winforms.ReportGenerator
{
  public partial class MainForm : Office2007RibbonForm, IDisposable
  {
    #region Events

    public event Action EventExecuteBegin;
    public event Action EventExecuteEnd;

    #endregion

    #region Variables

    /// <summary>
    /// Entry-point objects keyed by name; Dispose calls ReleaseComponents on every non-null value.
    /// </summary>
    private Dictionary<string, IEntryPoint> _objects       = new Dictionary<string, IEntryPoint>();
    /// <summary>
    /// Error list shared by the text control, the compiler and the error panel; its Changed event
    /// drives setErrors, and Dispose releases it.
    /// </summary>
    private M_Error _errors = new M_Error();

    #endregion

    #region eTypes
  
    #endregion

    #region Properties

    public MyTextControl TextControl
    {
      get { return _textControl; }
    }
    public LocalizationManager Loc { get; set; }
    public eSource             SourceMode { get; private set; }
    public H_DbIdPtr           SourceID { get; private set; }
    public TextStructure       Structure { get; private set; }


    #endregion

    #region Constructors

    /// <summary>
    /// Constructor. Opens the given context
    /// </summary>
    /// <param name="dbId">Context to open</param>
    public MainForm(H_DbIdPtr dbId)
    {
      // Database-backed mode: the text itself is looked up from SourceID later, in initializeData,
      // not here.
      SourceMode = eSource.PermanentDataID;
      SourceID = dbId;
      _workingWYSIWYGData = WYSIWYGDataPtr.Create();

      InitializeComponent();
      this.Text = dbId.AsText();
      // Description editing needs special rights and a non-client ID.
      _descriptionButton.Enabled = !dbId.IsClient() && HN_UserConfiguration.GetInstance().HasSpecialRights();
      initializeForm();

      // Debug and raw-export controls are hidden from users without special rights.
      if (!HN_UserConfiguration.GetInstance().HasSpecialRights())
      {
        rbDEBUG.Visible = false;
        _exportTxTextControl.Visible = false;
        _exportRTF.Visible = false;
      }
    }

    /// <summary>
    /// Constructor. Opens the specific data
    /// </summary>
    /// <param name="WYSIWYGData"></param>
    /// <param name="title"></param>
    public MainForm(WYSIWYGDataPtr WYSIWYGData, string title)
    {
      // Direct mode: the caller's data becomes the database copy as is, and initializeData skips
      // the permanent-data lookup.
      SourceMode = eSource.DirectData;
      _databaseWYSIWYGData = WYSIWYGData;
      _workingWYSIWYGData = WYSIWYGDataPtr.Create();

      InitializeComponent();
      this.Text = title;
      this.pDescription.Visible = false;

      initializeForm();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Shared setup for both constructors. It creates the field, event and context-menu managers
    /// around _textControl, translates the UI and wires the error panel. It also restores the saved
    /// window geometry, so it must run after InitializeComponent.
    /// </summary>
    private void initializeForm()
    {
      eLanguageCode lang = HN_UserConfiguration.GetInstance().GetDataLanguage();
      Loc = new LocalizationManager("REPORT_GEN");

      _fieldManager = new FieldManager(_textControl);
      _eventManager = new EventManager(this);
      _contextMenuReport = new ContextMenuReport(_textControl, _eventManager, _fieldManager);

      // The thread's current cultures are stored here, before Translate and the culture buttons
      // can change them.
      oldCultureInfo   = Thread.CurrentThread.CurrentCulture;
      oldUICultureInfo = Thread.CurrentThread.CurrentUICulture;

      Translate();
      UpdateTranslationButtonIcon(lang);
      InitContextTreeEvents();
      InitTextControlEvents();
      InitSymbolGalleryButtons();
      LoadAppSettings();

      errorPanel.ShowFilterList = false;
      errorPanel.HideClose = false;
      errorPanel.OnErrorSelected += onErrorSelected;
      errorPanel.OnCloseCalled += onErrorClosed;
      // Any change to the shared error list is pushed to the panel through setErrors.
      _errors.Changed += onErrorChanged;
      // The error pane starts collapsed; setErrors opens it only when errors exist.
      scTextControlAndErrors.Panel2Collapsed = true;
      _textControl.ClearUndo();

      _styleManager.MetroColorParameters = new MetroColorGeneratorParameters(Color.FromArgb(255, 255, 255), HN_Utils.GetBrandColor());

      this.Icon = HN_Utils.GetBrandIcon();

      _fontColorPickerDropDown.SelectedColor = Color.Black;
      _fontBackgroundPickerDropDown.SelectedColor = Color.White;
      _bordersButton.Tag = EventManager.BorderButton.All;

      _homeTab.Select();

      btnEditName.Visible = HN_UserConfiguration.GetInstance().HasSpecialRights();
    }

    /// <summary>
    /// Only sets the flag and hides DOC export for users without special rights; later code is
    /// expected to honour _isReadOnly.
    /// </summary>
    public void SetReadOnly()
    {
      _isReadOnly = true;
      if (!HN_UserConfiguration.GetInstance().HasSpecialRights())
      {
        _exportDOC.Visible = false;
      }
    }

    /// <summary>
    /// Loads the report into the form and returns false, after showing a message, when it cannot be
    /// opened. The code or text may be missing, the text may not be WYSIWYG, or the starting
    /// location may be unresolved. It works on a copy (_workingWYSIWYGData), so
    /// _databaseWYSIWYGData stays as loaded.
    /// </summary>
    private bool initializeData(bool isNew)
    {
      if (SourceMode == eSource.PermanentDataID)
      {
        if ( ! SourceID.IsValid())
        {
          MessageBox.Show(Loc.Translate(652, "__Code '{0}' is not valid", SourceID.AsText()));
          return false;
        }
        
        // In ID mode the permanent record is kept in _permenantData; Dispose releases it and the
        // description box reads from it.
        _permenantData = HP_FormLanguageTextPtr.Get(SourceID.AsText());
        if (_permenantData == null)
        {
          MessageBox.Show(Loc.Translate(653, "__Text could not be found"));
          return false;
        }

        if ( ! _permenantData.IsWYSIWYG())
        {
          MessageBox.Show(Loc.Translate(668, "__Text is not intented to be opened with the Report Generator"));
          return false;
        }

        _databaseWYSIWYGData = _permenantData.GetLanguageText().GetWYSIWYGData();
      }

      // Edits go to the working copy only, leaving the loaded database data untouched.
      _databaseWYSIWYGData.CopyTo(_workingWYSIWYGData);

      eLanguageCode currentLanguage = HN_UserConfiguration.GetInstance().GetDataLanguage();
      string        currentStartingLocation = _workingWYSIWYGData.GetStartingLocation();
      byte[]        currentText = _workingWYSIWYGData.GetReportData();

      _textControl.Initialize(_workingWYSIWYGData.GetGlobalData(), currentText, _errors);
      // Page size is only forced for a new report; existing reports keep the size stored in their
      // data.
      if (isNew)
      {
        // TextControl is automatically set into Viewmode on initializing. Set the size manually.
        _textControl.PageSize.Width  = 826.771653543307;
        _textControl.PageSize.Height = 1169.291338582677;
      }
      Structure = _textControl.Structure;
      Structure.SetCurrentLanguage(currentLanguage);

      
      // Select the right starting location
      StartingLocation location = Structure.GetStartingLocations().FirstOrDefault(l => l.Name == currentStartingLocation);
      // No match covers both an empty name and a name absent from the structure. Edit mode fails
      // at once, while generate mode lets the user pick a location.
      if (location == null)
      {
        if (_openMode != eOpenMode.GENERATE)
        {
          MessageBox.Show(Loc.Translate(654, "__Starting Location '{0}' could not be found", currentStartingLocation));
          return false;
        }
        location = StartingLocationSelector.ShowForm(Structure);
      }

      // Null here means the selector returned nothing; the message is skipped when no name was
      // stored, so an empty starting location fails silently.
      if (location == null)
      {
        if (!string.IsNullOrEmpty(currentStartingLocation))
        {
          MessageBox.Show(Loc.Translate(654, "__Starting Location '{0}' could not be found", currentStartingLocation));
        }

        
        return false;
      }
      
      // The chosen name is written back to the working copy, so a location picked in the selector
      // is kept with the data.
      _workingWYSIWYGData.SetStartingLocation(location.Name);
      Structure.InitializeEntryPoint(location.Name);
      
      // InitializeOnNewText runs only for a new report that has no stored text.
      if (currentText == null)
      {
        if (isNew)
        {
          Structure.InitializeOnNewText();
        }

      }
      
      // Generate mode shows the context tree as a viewer, edit mode as an editor.
      _contextTreeControl.Init(this, Structure, (_openMode == eOpenMode.GENERATE ? eDisplayMode.Viewer : eDisplayMode.Editor));

      
      // Parameters of the default user for this starting location are substituted only when a new
      // report already has text. A missing default user aborts the open.
      if (currentText != null && isNew)
      {
        HN_UserConfiguration defaultUser = HN_UserConfiguration.GetDefaultUser();
        if (defaultUser == null)
        {
          MessageBox.Show(Loc.Translate(824, "Default user could not be retrieved"), Loc.Translate(669, "__Parameter"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        byte[] UserConfigData = defaultUser.GetLocationParameter(Structure.CurrentStartingLocation.Name);

        if (UserConfigData != null)
        {
          _contextTreeControl.SubstituteParameters(Parameter.ReadUserParameters(UserConfigData), true);
        }
      }

      InitCulturesButtons();
      InitStartingLocationButtons();
      InitContextLanguagesButtons();

      // The change handler is detached while the box is filled, so loading the description does
      // not count as a user edit. In direct mode _permenantData is null and the box gets null.
      _descriptionTextBox.TextChanged -= OnDescriptionTextBoxTextChanged;
      _descriptionTextBox.Text = _permenantData?.GetDescription();
      _descriptionTextBox.TextChanged += OnDescriptionTextBoxTextChanged;

      btnLabelsReport.Checked = Structure.IsLabelsReport;
      btnRemoveLabelsReport.Enabled = Structure.IsLabelsReport;

      return true;
    }

    private void onErrorSelected(Object sender, ErrorSelectedEventArgs e)
    {
      if (e.Error == null || _currentView == eDisplayMode.Viewer) return;

      ObjectId errorID = e.Error.OId;

      if (errorID.Size == 1)
      {
        ReportField ReportField = Structure.GetErrorFieldByID(errorID.Id[0]);

        if (ReportField != null)
        {
          ReportField.SelectField();
          TextControl.Select();
        }
      }
      else if (errorID.Size == 2 && errorID.Id[0] == 1)
      {
        int sourceline = errorID.Id[1];
        int incHeaderCount = lineCountInReportCode(sourceline);

        if (sourceline >= incHeaderCount)
        {
          openScriptHeader(sourceline - incHeaderCount);
        }
        else
        {
          openSourceCode(sourceline);
        }

      }
    }
    /// <summary>
    /// Regenerates the report code from Structure and returns its newline count minus one. Code
    /// with three newlines gives (length difference) / newline length = 3, then 2.
    /// </summary>
    private int lineCountInReportCode(int line)
    {
      var generator = new ReportCodeGenerator();
      var sourceCode = generator.GenerateSourceCode(Structure, false);
      int lineCount = (sourceCode.Length - sourceCode.Replace(Environment.NewLine, String.Empty).Length) / Environment.NewLine.Length - 1;
      return lineCount;
    }

    private void onErrorChanged(object sender, Error arg)
    {
      setErrors(sender as M_Error);
    }

    private void onErrorClosed(Object sender, EventArgs e)
    {
      scTextControlAndErrors.Panel2Collapsed = true;
    }

    /// <summary>
    /// Duplicates are removed before display, and the error pane collapses exactly when the list is
    /// empty.
    /// </summary>
    private void setErrors(M_Error errors)
    {
      errors.RemoveDuplicateError();
      errorPanel.Errors              = errors.GetErrors();
      scTextControlAndErrors.Panel2Collapsed = errorPanel.Errors.Count == 0;
    }

    

    /// <summary>
    /// Context-tree edits are saved into the structure before parsing; navigation is rebuilt only
    /// when ParseAll succeeds.
    /// </summary>
    private void evParseReport(object sender, EventArgs e)
    {
      _contextTreeControl.SaveData();

      if (Structure.ParseAll())
      {
        _contextTreeControl.BuildNavigation();
      }
    }

    /// <summary>
    /// Compiler errors go into the shared _errors list, so they reach the panel through
    /// onErrorChanged.
    /// </summary>
    private void evCompileReport(object sender, EventArgs e)
    {
      _contextTreeControl.SaveData();
      CodeCompiler.CompileStructure(Structure, _errors);
    }

    /// <summary>
    /// Releases native wrappers in order: permanent data, working copy, each non-null entry point,
    /// then the error list, and only then the base form.
    /// </summary>
    public void Dispose()
    {
      if (_permenantData != null)
      {
        _permenantData.Release();
      }
      _workingWYSIWYGData.Release();
      foreach (KeyValuePair<string, IEntryPoint> entry in _objects)
      {
        if (entry.Value != null)
        {
          entry.Value.ReleaseComponents();
        }
      }
      _errors.Release();

      base.Dispose();
    }

    private void LoadAppSettings()
    {
      this.Size = Settings.Default.LastWindowSize;
      this.Location = Settings.Default.LastWindowPos;
      this.WindowState = Settings.Default.LastWindowState;
    }

    /// <summary>
    /// In the normal state the live bounds are saved; when maximized or minimized, RestoreBounds is
    /// saved instead, so the next start gets a usable normal size.
    /// </summary>
    private void SaveAppSettings()
    {
      if (this.WindowState == FormWindowState.Normal)
      {
        Settings.Default.LastWindowPos = this.Location;
        Settings.Default.LastWindowSize = this.Size;
      }
      else
      {
        Settings.Default.LastWindowPos = this.RestoreBounds.Location;
        Settings.Default.LastWindowSize = this.RestoreBounds.Size;
      }
      Settings.Default.LastWindowState = this.WindowState;
      Settings.Default.Save();
    }

    /// <summary>
    /// Does nothing while the code editor is current; otherwise focuses the text control and
    /// selects the field passed as tag.
    /// </summary>
    private void evNavigateTo(object sender, object tag)
    {
      if (IsCurrentCodeEditor()) return;

      ReportField field = tag as ReportField;
      _textControl.Select();
      field.SelectField();
    }

    /// <summary>
    /// Re-runs the report in viewer mode only. The form is disabled and a BackgroundWorker runs the
    /// two DoWork handlers, then the two completion handlers, each in the order they were added.
    /// The run gets the current report text and a new error list, with refreshParameters set to
    /// true.
    /// </summary>
    private void evRefreshParameters(object sender, EventArgs tag)
    {
      if (_currentView == eDisplayMode.Viewer)
      {
        this.Enabled = false;
        BackgroundWorker worker = new BackgroundWorker();
        worker.DoWork += setupMainFormForExecution;
        worker.DoWork += executeReportDoWork;
        worker.RunWorkerCompleted += setTextAndAddErrors;
        worker.RunWorkerCompleted += setupMainFormAfterExecution;
        worker.RunWorkerAsync(new BackgroundExecuteWorkerArguments(_workingWYSIWYGData.GetReportText(), new M_Error(), true));
      }
    }

    /// <summary>
    /// Runs as the first DoWork handler. It marks execution as running and shows the wait form with
    /// the current language's name.
    /// </summary>
    private void setupMainFormForExecution(object sender, DoWorkEventArgs work)
    {
      _isExecutingReport = true;
      Translation translation = TranslationList.GetData((int)Structure.CurrentLanguage);
      string message = Loc.Translate(349, "__Parsing and executing document in '{0}'", Loc.Translate(translation.LanguageTextID, Structure.CurrentLanguage.ToString()));
      WaitForm.ShowForm(Loc.Translate(347, "__Processing document"), Loc.Translate(348, "__Please wait"), message);
    }

    /// <summary>
    /// The result of executeReport becomes the worker result read by setTextAndAddErrors.
    /// </summary>
    private void executeReportDoWork(object sender, DoWorkEventArgs work)
    {
      BackgroundExecuteWorkerArguments arguments = work.Argument as BackgroundExecuteWorkerArguments;
      work.Result = executeReport(arguments.text, arguments.errors, arguments.refreshParameters);
    }

    /// <summary>
    /// Returns early on a worker exception, since reading Result would then throw. The text is left
    /// unchanged, but setupMainFormAfterExecution still re-enables the form. The run's own error
    /// list is shown, then released.
    /// </summary>
    private void setTextAndAddErrors(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Error != null) return;
      BackgroundExecuteWorkerResult result = e.Result as BackgroundExecuteWorkerResult;
      setErrors(result.errors);
      result.errors.Release();
      SetText(result.text, false);
    }

    private void setupMainFormAfterExecution(object sender, RunWorkerCompletedEventArgs e)
    {
      _isExecutingReport = false;
      this.Enabled = true;
      WaitForm.CloseForm();
      _textControl.Select();
      UpdateRibbonControl();
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Events are switched off while the structure takes the new text, so the load is not treated
    /// as user edits. With parseAll, compiling and rebuilding navigation follow only a successful
    /// parse. The caret then goes back to the start.
    /// </summary>
    public void SetText(byte[] text, bool parseAll)
    {
      TextControl.DisableEvents = true;
      Structure.SetText(text);
      if (parseAll && Structure.ParseAll())
      {
        CodeCompiler.CompileStructure(Structure, _errors);
        _contextTreeControl.BuildNavigation();
      }
      TextControl.DisableEvents = false;
      _textControl.Selection.Start = 0;
      _textControl.Selection.Length = 0;
      _textControl.Select();
    }

    public void SetDocumentModified(bool isDirty)
    {
      // && binds tighter than ||, so this is true either in editor view or when no view is set yet
      // while generating. In any other view the dirty flag and title asterisk stay unchanged.
      if (_currentView == eDisplayMode.Editor || _currentView == default(eDisplayMode) && _openMode == eOpenMode.GENERATE)
      {
        if (isDirty)
        {
          _isDirty = true;
          AddAsteriskToWindowTitle();
        }
        else
        {
          _isDirty = false;
          RemoveAsteriskFromWindowTitle();
        }
      }
    }

    public string GetCurrentDescription()
    {
      return _permenantData?.GetDescription();
    }

    /// <summary>
    /// The "Global" object is registered before initializeData, and generate mode is set first
    /// because initializeData branches on it. Returns true only when the dialog closes with
    /// DialogResult.Yes; it returns false without showing the form if loading fails.
    /// </summary>
    public bool GenerateReport()
    {
      AddObject("Global", new Global());
      _openMode = eOpenMode.GENERATE;
      if (!initializeData(false)) return false;

      this.ShowDialog();
      return this.DialogResult == DialogResult.Yes;
    }

    public bool EditReport(bool isNew)
    {
      _openMode = eOpenMode.EDIT;
      if (!initializeData(isNew)) return false;

      this.ShowDialog();
      return this.DialogResult == DialogResult.Yes;
    }

    /// <summary>
    /// Loads each data file as its own document, unlinks every header and footer from the previous
    /// section, and appends it to one merged document. The merged document is then saved to
    /// filePath. Any exception while merging or saving returns false; the target directory is
    /// created when missing.
    /// </summary>
    public static bool MergeReportsAsFile(string filePath, eExportType exportType, List<byte[]> dataFiles, eExportType dataType)
    {
      using (TXTextControl.ServerTextControl mergedDocument = new TXTextControl.ServerTextControl())
      {
        try
        {
          mergedDocument.Create();
          for (int i = 0; i < dataFiles.Count; i++)
          {
            byte[] data;
            using (TXTextControl.ServerTextControl document = new TXTextControl.ServerTextControl())
            {
              document.Create();
              document.Load(dataFiles[i], getTextControlBinaryStreamType(dataType));
              foreach (TXTextControl.Section section in document.Sections)
              {
                foreach (TXTextControl.HeaderFooter headerFooter in section.HeadersAndFooters)
                {
                  // With every header and footer unlinked, each appended report keeps its own
                  // headers and footers.
                  headerFooter.ConnectedToPrevious = false;
                }
              }
              document.Save(out data, (TXTextControl.BinaryStreamType)2);
            }
            mergedDocument.Append(data, (TXTextControl.BinaryStreamType)2, (TXTextControl.AppendSettings)8);
          }
        }
        catch (Exception)
        {
          return false;
        }

        TXTextControl.StreamType streamType = getTextControlStreamType(exportType);
        TXTextControl.SaveSettings saveSettings = new TXTextControl.SaveSettings();
        // Image settings come from the REPORT section of the configuration file, with defaults of
        // 100 and 4.
        saveSettings.ImageCompressionQuality = HN_ConfigurationFile.GetINIInt("REPORT", "ImageCompressionQuality", 100);
        saveSettings.ImageExportFilterIndex = HN_ConfigurationFile.GetINIInt("REPORT", "ImageExportFilterIndex", 4);
        saveSettings.ImageSaveMode = (TXTextControl.ImageSaveMode)1;

        try
        {
          string directory = Path.GetDirectoryName(filePath);
          if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
          {
            Directory.CreateDirectory(directory);
          }
          mergedDocument.Save(filePath, streamType, saveSettings);
        }
        catch (Exception)
        {
          return false;
        }
      }
      return true;
    }

    #endregion
    #region Textblock Handlers

    /// <summary>
    /// Shows the selection's font size divided by 20 in the combo box, so 240 looks up "12". A
    /// mixed selection, or a value not in the list, clears the selection to -1.
    /// </summary>
    private void OnInputFormatFontSizeChanged(object sender, EventArgs e)
    {
      if (_textControl.Selection.IsCommonValueSelected(TXTextControl.Selection.Attribute.FontSize))
        _fontSizeComboBox.SelectedIndex = _fontSizeComboBox.ComboBoxEx.FindString((_textControl.Selection.FontSize / 20).ToString());
      else
        _fontSizeComboBox.SelectedIndex = -1;
    }

    /// <summary>
    /// Mixed fonts in the selection, or a name the combo box does not list, leave no entry
    /// selected.
    /// </summary>
    private void OnInputFormatFontFamilyChanged(object sender, EventArgs e)
    {
      if (_textControl.Selection.IsCommonValueSelected(TXTextControl.Selection.Attribute.FontName))
        _fontNameComboBox.SelectedIndex = _fontNameComboBox.ComboBoxEx.FindString(_textControl.Selection.FontName);
      else
        _fontNameComboBox.SelectedIndex = -1;
    }

    private void OnInputFormatBoldChanged(object sender, EventArgs e)
    {
      // Bold is nullable, and a mixed selection leaves the button unchecked.
      _boldButton.Checked = _textControl.InputFormat.Bold != null && _textControl.InputFormat.Bold == true;
    }


    /// <summary>
    /// In editor view a resized context, parameter or script graphic is regenerated at its new
    /// pixel size. Scaling is a percentage, so a 200-wide image at 150 becomes 300. Other images
    /// and other views are left as they are.
    /// </summary>
    private void OnTextControlImageSized(object sender, TXTextControl.ImageEventArgs e)
    {
      if (_currentView == eDisplayMode.Editor)
      {
        double w = e.Image.Size.Width  * e.Image.HorizontalScaling / 100;
        double h = e.Image.Size.Height * e.Image.VerticalScaling / 100;

        //resize Graphic for DataVisualization
        if (ContextField.IsContext(e.Image.Name))
        {
          ContextImageField imgField = Structure.GetFieldByID(e.Image.ID, ReportField.eFieldType.ContextGraphic) as ContextImageField;
          if (imgField != null)
          {
            HN_Localization locCtx = new HN_Localization("CONTEXT_RG", Structure.CurrentLanguage, true);
            // The chart label is translated through the CONTEXT_RG text list in the current
            // language, with "__" plus the field variable as the fallback.
            imgField.Regenerate(locCtx.Translate(imgField.TranslateID, string.Format("__{0}", imgField.Info.Variable)), (int)w, (int)h);
          }
        }
        else if (ParameterField.IsParameter(e.Image.Name) != null)
        {
          ParameterField imgField = Structure.GetFieldByID(e.Image.ID, ReportField.eFieldType.ParameterGraphic) as ParameterField;
          if (imgField != null)
          {
            imgField.Regenerate((int)w, (int)h);
          }
        }
        else if (ScriptField.IsScript(e.Image.Name)!=null)
        {
          ScriptField imgField = Structure.GetFieldByID(e.Image.ID, ReportField.eFieldType.Script) as ScriptField;
          if (imgField!=null)
          {
            imgField.Regenerate((int)w, (int)h);
          }
        }
      }
    }

    private void OnTextControlTextFrameActivated(object sender, TXTextControl.TextFrameEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlTextFrameDeactivated(object sender, TXTextControl.TextFrameEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlTextFrameDeselected(object sender, TXTextControl.TextFrameEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlTextFrameSelected(object sender, TXTextControl.TextFrameEventArgs e)
    {
      UpdateRibbonControl();
    }

    /// <summary>
    /// The shared report context menu is rebuilt for the current view before it replaces the
    /// default menu.
    /// </summary>
    private void OnTextControlTextContextMenuOpening(object sender, TXTextControl.TextContextMenuEventArgs e)
    {
      _contextMenuReport.updateContextMenu(e, _currentView);
      e.TextContextMenu = _contextMenuReport;
    }

    /// <summary>
    /// Link names must split on '%' into exactly two parts, otherwise the click is ignored. "x%0"
    /// opens with true, and any other second part opens with false.
    /// </summary>
    private void OnTextControlHypertextLinkClicked(object sender, TXTextControl.HypertextLinkEventArgs e)
    {
      string[] parts = e.HypertextLink.Name.Split('%');
      if (parts.Length != 2) return;
      OpenHyperlink(e.HypertextLink.Target, parts[1] == "0");
    }

    private void OnTextControlZoomed(object sender, EventArgs e)
    {
      UpdateDocumentViewsRibbonBar();
    }

    #endregion
    #region List Handlers

    private void OnInputFormatBulletCharacterChanged(object sender, EventArgs e)
    {
      UpdateUnorderedListButtons();
    }

    private void OnInputFormatNumberedListFormatChanged(object sender, EventArgs e)
    {
      UpdateOrderedListButtons();
    }
    private void OnInputFormatStructuredListFormatChanged(object sender, EventArgs e)
    {
      UpdateStructuredListButtons();
    }

    private void OnInputFormatBulletedListChanged(object sender, EventArgs e)
    {
      _unorderedListButton.Checked = (_textControl.InputFormat.BulletedList == true);
    }

    private void OnInputFormatNumberedListChanged(object sender, EventArgs e)
    {
      _orderedListButton.Checked = (_textControl.InputFormat.NumberedList == true);
    }

    private void OnInputFormatStructuredListChanged(object sender, EventArgs e)
    {
      _structuredListButton.Checked = (_textControl.InputFormat.StructuredList == true);
    }

    #endregion

    #region TextField Handlers
    /// <summary>
    /// Double-clicking a linked script field opens its script tab. A translation field opens a
    /// dialog whose non-empty entries are written back per language. Any other field selects its
    /// node in the context tree.
    /// </summary>
    private void OnTextControlTextFieldDoubleClicked(object sender, TXTextControl.TextFieldEventArgs e)
    {
      // script outside header?
      string parsed = ScriptField.IsScript(e.TextField.Name);
      if (!string.IsNullOrEmpty(parsed))
      {
        ScriptField scriptField = Structure.GetFieldByID(e.TextField.ID, ReportField.eFieldType.Script) as ScriptField;
        if (scriptField != null && scriptField.IsLinked)
        {
          AddTabPage(TabPageReportGenerator.ePageType.Script, parsed, -1);
        }
      }
      // translation
      else if (TranslationField.IsTranslation(e.TextField.Name))
      {
        TranslationField transField = Structure.GetFieldByID(e.TextField.ID, ReportField.eFieldType.Translation) as TranslationField;
        if (transField != null)
        {
          // The field's translation for the current language is refreshed before the dialog copies
          // the list.
          transField.UpdateCurrent();
          TranslationLabelViewer subForm = new TranslationLabelViewer(transField.Translations, Structure.CurrentLanguage);
          subForm.Owner = this;
          if (subForm.ShowDialog() == DialogResult.OK)
          {
            foreach (var item in subForm.Translations)
            {
              if (!string.IsNullOrEmpty(item.Value)) transField.SetLanguage(item.Key, item.Value);
            }

          }
        }
      }
      else
      {
        SelectNodeInTreeView();
      }

    }

    /// <summary>
    /// Script graphics open their script tab; any other image selects its tree node.
    /// </summary>
    private void OnTextControlImageDoubleClicked(object sender, TXTextControl.ImageEventArgs e)
    {
      // script graphic?
      string parsed = ScriptField.IsScript(e.Image.Name);
      if (!string.IsNullOrEmpty(parsed))
      {
        AddTabPage(TabPageReportGenerator.ePageType.Script, parsed, -1);
      }
      else
      {
        SelectNodeInTreeView();
      }

    }

    private void OnTextControlTextFieldChanged(object sender, TXTextControl.TextFieldEventArgs e)
    {
    }

    private void OnTextControlTextFieldLeft(object sender, TXTextControl.TextFieldEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlTextFieldEntered(object sender, TXTextControl.TextFieldEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextFrameActivate(object sender, TXTextControl.TextFrameEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlImageSelected(object sender, TXTextControl.ImageEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlImageDeselected(object sender, TXTextControl.ImageEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlBarcodeSelected(object sender, TXTextControl.DataVisualization.BarcodeEventArgs e)
    {
      UpdateRibbonControl();
    }

    private void OnTextControlBarcodeDeselected(object sender, TXTextControl.DataVisualization.BarcodeEventArgs e)
    {
      UpdateRibbonControl();
    }

    #endregion

    /// <summary>
    /// Table tools are refreshed after a click only when a table field is selected.
    /// </summary>
    private void OnTextControlMouseUp(object sender, MouseEventArgs e)
    {
      if (_fieldManager.TableFieldSelected!=null)
      {
        UpdateTableToolsGroup();
      }
    }


    /// <summary>
    /// A resized text frame's new size is copied to the selected frame field, so the stored field
    /// matches the document.
    /// </summary>
    private void OnTextControlTextFrameSized(object sender, TextFrameEventArgs e)
    {
      if (_fieldManager.TextFrameFieldSelected!=null)
      {
        _fieldManager.TextFrameFieldSelected.Field.Size = e.TextFrame.Size;
      }
    }

  }
}
