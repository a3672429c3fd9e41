namespace Presentation.Winforms.ReportGenerator
{
    using DevComponents.DotNetBar;
    using Kernel.dotnet;
    using Kernel.dotnet.ReportGenerator;
    using Presentation.Winforms.ReportGenerator.ContextTree;
    using Presentation.Winforms.ReportGenerator.Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using TXTextControl;
    using TXTextControl.Barcode;
    using TXTextControl.DataVisualization;

    public partial class MainForm : Office2007RibbonForm, IDisposable
    {
        /// <summary>
        /// merges all the reports data in the specified printer.
        /// </summary>
        /// <param name="dataFiles">The data reports.</param>
        /// <param name="dataType">The data file type.</param>
        /// <param name="pd">The print document (if missing asks user).</param>
        /// <returns>
        /// true when the printing request is sent or user cancels operation, false on any error.
        /// </returns>
        public static bool MergeReportsToPrinter(List<byte[]> dataFiles, eExportType dataType, PrintDocument pd = null)
        {
            if (pd == null)
            {
                var dIalog = new PrintDialog();
                pd = new PrintDocument();
                dIalog.Document = pd;

                if (dIalog.ShowDialog() == DialogResult.OK)
                {
                }
                else
                {
                    return true;
                }
            }
            using var mergedReportTextControl = new ServerTextControl();
            PageSize maxPageSize = null;
            PageMargins minMargins = null;

            try
            {
                mergedReportTextControl.Create();
                for (int i = 0; i < dataFiles.Count; i++)
                {
                    using var tmpTextControl = new ServerTextControl();

                    byte[] binaryReport;
                    var loadSettings = new LoadSettings();
                    tmpTextControl.Create();
                    tmpTextControl.Load(dataFiles[i], getTextControlBinaryStreamType(dataType), loadSettings);

                    if (maxPageSize == null)
                    {
                        maxPageSize = loadSettings.PageSize;
                    }
                    else
                    {
                        maxPageSize.Width = Math.Max(maxPageSize.Width, loadSettings.PageSize.Width);
                        maxPageSize.Height = Math.Max(maxPageSize.Height, loadSettings.PageSize.Height);
                    }
                    if (minMargins == null)
                    {
                        minMargins = loadSettings.PageMargins;
                    }
                    else
                    {
                        minMargins.Top = Math.Min(minMargins.Top, loadSettings.PageMargins.Top);
                        minMargins.Bottom = Math.Min(minMargins.Bottom, loadSettings.PageMargins.Bottom);
                        minMargins.Left = Math.Min(minMargins.Left, loadSettings.PageMargins.Left);
                        minMargins.Right = Math.Min(minMargins.Right, loadSettings.PageMargins.Right);
                    }

                    //remove the headers and footers connected to previous.
                    foreach (Section section in tmpTextControl.Sections)
                    {
                        foreach (TXTextControl.HeaderFooter headerFooter in section.HeadersAndFooters)
                        {
                            headerFooter.ConnectedToPrevious = false;
                        }
                    }

                    tmpTextControl.Save(out binaryReport, BinaryStreamType.InternalUnicodeFormat);

                    //append to existing report with a page break
                    mergedReportTextControl.Append(binaryReport, BinaryStreamType.InternalUnicodeFormat, AppendSettings.DoPageBreak);
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (maxPageSize != null)
            {
                mergedReportTextControl.PageSize.Width = maxPageSize.Width;
                mergedReportTextControl.PageSize.Height = maxPageSize.Height;
            }

            if (minMargins != null)
            {
                mergedReportTextControl.PageMargins.Top = minMargins.Top;
                mergedReportTextControl.PageMargins.Left = minMargins.Left;
                mergedReportTextControl.PageMargins.Bottom = minMargins.Bottom;
                mergedReportTextControl.PageMargins.Right = minMargins.Right;
            }

            mergedReportTextControl.Print(pd);
            return true;
        }


        /// <summary>
        /// Exports the displayed report as a file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        ///   <c>true</c> if the file has been exported, <c>false</c> otherwise.
        /// </returns>
        public bool ExportReportAsFile(string filePath, eExportType exportType, bool executeOpen, bool showErrors)
        {
            if (HN_ConfigurationFile.GetINIBool("REPORT", "ForceOpeningReportGenerator", false))
            {
                GenerateReport();
                return true;
            }

            AddObject("Global", new Kernel.dotnet.wrapper.Global());
            _openMode = eOpenMode.EXPORT;

            if (!initializeData(false))
            {
                return false;
            }

            byte[] dataCompleteReport = _workingWYSIWYGData.GetReportText();

            M_Error errors = new M_Error();

            byte[] data = null;
            if (dataCompleteReport == null)
            {
                var dt = TranslationList.GetData((int)Structure.CurrentLanguage);
                errors.AppendError(Loc.Translate(564, "__Text not found for the language '{0}'", Loc.Translate(dt.LanguageTextID, Structure.CurrentLanguage.ToString())));
            }
            else
            {
                var strMessage = Loc.Translate(724, "__Exporting '{0}' to:", Text) + Environment.NewLine + filePath;

                WaitForm.ShowForm(Loc.Translate(347, "__Processing document"), Loc.Translate(348, "__Please wait"), strMessage);
                BackgroundExecuteWorkerResult result = executeReport(dataCompleteReport, errors, false);
                data = result.text;

                WaitForm.CloseForm();
            }

            if (errors.Count == 0)
            {
                using var exportTextControl = new ServerTextControl();
                //temporary TextControl needed to get pagesettings and margins
                LoadSettings loadSettings = new LoadSettings();
                exportTextControl.Create();
                exportTextControl.Load(data, BinaryStreamType.InternalUnicodeFormat, loadSettings);

                //text must be saved as bitmap resource to get system resolution images
                SaveSettings saveSettings = new SaveSettings();
                saveSettings.ImageCompressionQuality = HN_ConfigurationFile.GetINIInt("REPORT", "ImageCompressionQuality", 100);
                saveSettings.ImageExportFilterIndex = HN_ConfigurationFile.GetINIInt("REPORT", "ImageExportFilterIndex", 4);
                saveSettings.ImageSaveMode = ImageSaveMode.AsBitmap;

                //using the same pagesettings as the original text
                saveSettings.PageMargins = loadSettings.PageMargins;
                saveSettings.PageSize = loadSettings.PageSize;

                //obtain the selected streamtype, and save the target document to it
                StreamType streamType = getTextControlStreamType(exportType);

                try
                {
                    var directory = Path.GetDirectoryName(filePath);
                    
                    if (!Directory.Exists(directory))
                        Directory.CreateDirectory(directory);
                    
                    exportTextControl.Save(filePath, streamType, saveSettings);

                    if (executeOpen)
                        Process.Start(filePath);//open the file in another application
                }
                catch (Exception)
                {
                    return false;
                }

                return true;
            }
            else
            {
                if (showErrors)
                {
                    var errorPanelForm = new ErrorPanelForm(errors, SourceMode == eSource.DirectData || SourceID.IsClient() || HN_UserConfiguration.GetInstance().HasSpecialRights());
                    var result = errorPanelForm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        //edit the text
                        ShowDialog();
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Exports the current report as a binary blob.
        /// </summary>
        /// <param name="data">The binary blob, null if there is an error.</param>
        /// <returns></returns>
        public bool ExportReportAsBinary(out byte[] data, eExportType exportType, bool showErrors)
        {
            data = null;

            if (HN_ConfigurationFile.GetINIBool("REPORT", "ForceOpeningReportGenerator", false))
            {
                GenerateReport();
                return true;
            }

            AddObject("Global", new Kernel.dotnet.wrapper.Global());
            _openMode = eOpenMode.EXPORT;

            if (!initializeData(false))
            {
                return false;
            }

            byte[] dataCompleteReport = _workingWYSIWYGData.GetReportText();

            M_Error errors = new M_Error();

            byte[] dataReport = null;
            if (dataCompleteReport == null)
            {
                var dt = TranslationList.GetData((int)Structure.CurrentLanguage);
                errors.AppendError(Loc.Translate(564, "__Text not found for the language '{0}'", Loc.Translate(dt.LanguageTextID, Structure.CurrentLanguage.ToString())));
            }
            else
            {
                WaitForm.ShowForm(Loc.Translate(347, "__Processing document"), Loc.Translate(348, "__Please wait"), Loc.Translate(347, "Processing document"));
                BackgroundExecuteWorkerResult result = executeReport(dataCompleteReport, errors, false);
                dataReport = result.text;

                WaitForm.CloseForm();
            }

            if (errors.Count == 0)
            {
                using var exportTextControl = new ServerTextControl();
                //temporary TextControl needed to get pagesettings and margins
                LoadSettings loadSettings = new LoadSettings();
                exportTextControl.Create();
                exportTextControl.Load(dataReport, BinaryStreamType.InternalUnicodeFormat, loadSettings);

                //text must be saved as bitmap resource to get system resolution images
                SaveSettings saveSettings = new SaveSettings();
                saveSettings.ImageCompressionQuality = HN_ConfigurationFile.GetINIInt("REPORT", "ImageCompressionQuality", 100);
                saveSettings.ImageExportFilterIndex = HN_ConfigurationFile.GetINIInt("REPORT", "ImageExportFilterIndex", 4);
                saveSettings.ImageSaveMode = ImageSaveMode.AsBitmap;

                //using the same pagesettings as the original text
                saveSettings.PageMargins = loadSettings.PageMargins;
                saveSettings.PageSize = loadSettings.PageSize;

                //obtain the selected streamtype, and save the target document to it
                BinaryStreamType streamType = getTextControlBinaryStreamType(exportType);
                try
                {
                    exportTextControl.Save(out data, streamType, saveSettings);
                }
                catch (Exception)
                {
                    return false;
                }

                return true;
            }
            else
            {
                if (showErrors)
                {
                    var errorPanelForm = new ErrorPanelForm(errors, SourceMode == eSource.DirectData || SourceID.IsClient() || HN_UserConfiguration.GetInstance().HasSpecialRights());
                    var result = errorPanelForm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        //edit the text
                        ShowDialog();
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Exports the current report to the specified printer.
        /// </summary>
        /// <param name="printerName">Name of the printer.</param>
        /// <returns>true if the request has been sent to the printer, false otherwise.</returns>
        public bool ExportReportToPrinter(string printerName, bool showErrors)
        {
            if (HN_ConfigurationFile.GetINIBool("REPORT", "ForceOpeningReportGenerator", false))
            {
                GenerateReport();
                return true;
            }

            AddObject("Global", new Kernel.dotnet.wrapper.Global());
            _openMode = eOpenMode.EXPORT;

            if (!initializeData(false))
            {
                return false;
            }

            byte[] dataCompleteReport = _workingWYSIWYGData.GetReportText();

            M_Error errors = new M_Error();

            byte[] data = null;
            if (dataCompleteReport == null)
            {
                var dt = TranslationList.GetData((int)Structure.CurrentLanguage);
                errors.AppendError(Loc.Translate(564, "__Text not found for the language '{0}'", Loc.Translate(dt.LanguageTextID, Structure.CurrentLanguage.ToString())));
            }
            else
            {
                var strMessage = Loc.Translate(724, "__Exporting '{0}' to:", Text) + Environment.NewLine + printerName;

                WaitForm.ShowForm(Loc.Translate(347, "__Processing document"), Loc.Translate(348, "__Please wait"), strMessage);

                BackgroundExecuteWorkerResult result = executeReport(dataCompleteReport, errors, false);
                data = result.text;

                WaitForm.CloseForm();
            }

            if (errors.Count == 0)
            {
                using var exportTextControl = new ServerTextControl();

                var printDoc = new PrintDocument();

                exportTextControl.Create();
                exportTextControl.Load(data, BinaryStreamType.InternalUnicodeFormat);
                printDoc.PrinterSettings.PrinterName = printerName;
                exportTextControl.Print(printDoc);
                return true;

            }
            else
            {
                if (showErrors)
                {
                    var errorPanelForm = new ErrorPanelForm(errors, SourceMode == eSource.DirectData || SourceID.IsClient() || HN_UserConfiguration.GetInstance().HasSpecialRights());
                    var result = errorPanelForm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        //edit the text
                        ShowDialog();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets the type of the text control binary stream.
        /// </summary>
        /// <param name="exportType">Type of the export.</param>
        /// <returns></returns>
        private static BinaryStreamType getTextControlBinaryStreamType(eExportType exportType)
        {
            BinaryStreamType binaryStreamType;

            switch (exportType)
            {
                case eExportType.PDF:
                    binaryStreamType = BinaryStreamType.AdobePDF;
                    break;
                case eExportType.TXTEXTCONTROL_INTERNAL:
                    binaryStreamType = BinaryStreamType.InternalUnicodeFormat;
                    break;
                case eExportType.WORD:
                    binaryStreamType = BinaryStreamType.WordprocessingML;
                    break;
                default:
                    throw new System.Exception($"The export type {exportType.ToString()} is not currently supported");
            }

            return binaryStreamType;
        }

        /// <summary>
        /// Gets the type of the text control binary stream.
        /// </summary>
        /// <param name="exportType">Type of the export.</param>
        /// <returns></returns>
        private static StreamType getTextControlStreamType(eExportType exportType)
        {
            StreamType streamType;
            switch (exportType)
            {
                case eExportType.PDF:
                    streamType = StreamType.AdobePDF;
                    break;
                case eExportType.RTF:
                    streamType = StreamType.RichTextFormat;
                    break;
                case eExportType.TXTEXTCONTROL_INTERNAL:
                    streamType = StreamType.InternalUnicodeFormat;
                    break;
                case eExportType.WORD:
                    streamType = StreamType.WordprocessingML;
                    break;
                default:
                    throw new System.Exception($"The export type {exportType.ToString()} is not currently supported");
            }

            return streamType;
        }

        private BackgroundExecuteWorkerResult executeReport(byte[] text, M_Error errors, bool refreshParameters)
        {
            byte[] dll = checkDataDirty() ? null : _workingWYSIWYGData.GetReportDLL();
            byte[] data = null;

            RaiseExecute(true);

            Executer executer = new Executer(text, Structure, _objects, errors);

            if (executer.Structure.TextControl == null)
            {
                errors.AppendError(Loc.Translate(603, "TXTextControl has crashed and report cannot be executed"));
            }
            else
            {
                if (!refreshParameters)
                {
                    var userSup = HN_UserConfiguration.GetDefaultUser();
                    if (userSup != null)
                    {
                        byte[] paramUserData = userSup.GetLocationParameter(Structure.CurrentStartingLocation.Name);
                        if (paramUserData != null)
                        {
                            _contextTreeControl.SubstituteParameters(Parameter.ReadUserParameters(paramUserData), true);
                        }
                        userSup.Release();
                    }

                    if (HN_UserConfiguration.GetInstance().IsClient() && HN_UserConfiguration.GetInstance().GetCode() != HN_UserConfiguration.GetSupervisorCode())
                    {
                        var sup = H_DbIdPtr.Create(HN_UserConfiguration.GetSupervisorCode());
                        var user = HN_UserConfiguration.GetUserByID(sup);
                        if (user != null)
                        {
                            byte[] paramUserData = user.GetLocationParameter(Structure.CurrentStartingLocation.Name);
                            if (paramUserData != null)
                            {
                                _contextTreeControl.SubstituteParameters(Parameter.ReadUserParameters(paramUserData), true);
                            }
                            user.Release();
                        }
                        sup.Release();
                    }

                    byte[] paramCurrentUserData = HN_UserConfiguration.GetInstance().GetLocationParameter(Structure.CurrentStartingLocation.Name);

                    if (paramCurrentUserData != null)
                    {
                        _contextTreeControl.SubstituteParameters(Parameter.ReadUserParameters(paramCurrentUserData), false);
                    }
                }

                executer.InitializeViewerParameters(_contextTreeControl.GetCurrentParameters());

                WaitForm.SetReportProgresses(executer.GetReportProgress(), executer.GetSubReportProgress());
                data = executer.ExecuteAll(dll) ? executer.ExtractText() : null;

                if (HN_ConfigurationFile.GetINIBool("REPORT", "ShowElapsedExecutionTime", false))
                {
                    errors.AppendExtraInfo(string.Format("Document generated in {0}h {1}m {2}s {3}ms", executer.ExecutionTime.Elapsed.Hours, executer.ExecutionTime.Elapsed.Minutes, executer.ExecutionTime.Elapsed.Seconds, executer.ExecutionTime.Elapsed.Milliseconds));
                }
            }

            executer.Release();
            RaiseExecute(false);
            return new BackgroundExecuteWorkerResult(data, errors);
        }

        public void AddObject(string entryPoint, Kernel.dotnet.wrapper.IEntryPoint o)
        {
            if (!_objects.ContainsKey(entryPoint))
            {
                _objects.Add(entryPoint, o);
            }
            else
            {
                _objects[entryPoint] = o;
            }
        }

        public void SwitchDisplayMode(eDisplayMode displayMode, bool init)
        {
            _currentView = displayMode;
            _contextTreeControl.SetDisplayMode(displayMode);

            switch (displayMode)
            {
                case eDisplayMode.Viewer:
                    SetReportViewerDisplayMode(init);
                    break;

                case eDisplayMode.Editor:
                    SetReportEditorDisplayMode();
                    break;
            }
        }

        /// <summary>
        /// Sets the display mode of the IHM using data stored the current WYSIWYG type is REPORT EDITOR
        /// </summary>
        private void SetReportEditorDisplayMode()
        {
            _viewReportButton.Visible = _openMode == eOpenMode.GENERATE || _openMode == eOpenMode.EXPORT;
            _editReportButton.Visible = false;
            _saveDocument.SubItems.Clear();
            _saveDocument.SubItems.Add(_compileSaveDocument);
            _saveDocument.Visible = true;
            _exportTxTextControl.BeginGroup = true;
            _exportDOC.BeginGroup = true;


            _textControl.EditMode = TXTextControl.EditMode.ReadWrite;
            pDescription.Visible = SourceMode == eSource.PermanentDataID;
            _textControl.Tables.GridLines = true;

            SetText(_workingWYSIWYGData.GetReportText(), true);

            _eventManager.ShowContextTree();
        }

        /// <summary>
        /// Sets the display mode of the IHM using data stored the current WYSIWYG type is REPORT VIEWER
        /// </summary>
        private void SetReportViewerDisplayMode(bool init)
        {
            _viewReportButton.Visible = false;
            _editReportButton.Visible = SourceMode == eSource.DirectData || SourceID.IsClient() || HN_UserConfiguration.GetInstance().HasSpecialRights();
            _saveDocument.SubItems.Clear();

            if (SourceMode != eSource.DirectData &&
                SourceID.IsClient() == false &&
                HN_UserConfiguration.GetInstance().HasSpecialRights() == false)
            {
                _saveDocument.Visible = false;
                _exportTxTextControl.BeginGroup = false;
                _exportDOC.BeginGroup = false;
            }
            if (_isReadOnly)
            {
                _textControl.EditMode = TXTextControl.EditMode.ReadOnly;
            }
            pDescription.Visible = false;
            _textControl.Tables.GridLines = false;

            byte[] data = init ? _workingWYSIWYGData.GetReportText() : Structure.ExtractBinary();

            M_Error errors = new M_Error();

            if (data == null)
            {
                var dt = TranslationList.GetData((int)Structure.CurrentLanguage);
                errors.AppendError(Loc.Translate(564, "__Text not found for the language '{0}'", Loc.Translate(dt.LanguageTextID, Structure.CurrentLanguage.ToString())));
                SetText(null, false);
                setErrors(errors);
                errors.Release();
            }
            else
            {
                Enabled = false;

                BackgroundWorker worker = new BackgroundWorker();

                worker.DoWork += new DoWorkEventHandler(setupMainFormForExecution);
                worker.DoWork += new DoWorkEventHandler(executeReportDoWork);
                worker.RunWorkerCompleted += setTextAndAddErrors;
                worker.RunWorkerCompleted += setupMainFormAfterExecution;

                worker.RunWorkerAsync(new BackgroundExecuteWorkerArguments(data, errors, false));
            }

            if (Structure.ParametersDefinitions.Count == 0)
            {
                _eventManager.HideContextTree();
            }
            if (init)
            {
                SetDocumentModified(false);
            }
        }

        /// <summary>
        /// Displays the translation dialog allowing the user to switch language of the report and make evolve the data translation.
        /// </summary>
        /// <returns></returns>
        private bool showTranslationDialog()
        {
            TranslationsForm translationsForm = new TranslationsForm(Structure.AvailableTranslations.Select(t => (int)t).ToList(), Structure.CurrentLanguage, _currentView == eDisplayMode.Editor ? eTranslationDisplayMode.Translate : eTranslationDisplayMode.Viewer, this);
            var result = translationsForm.ShowDialog();

            if (result == DialogResult.OK)
            {
                switch (_currentView)
                {
                    case eDisplayMode.Viewer:
                        {
                            Enabled = false;

                            Structure.SetCurrentLanguage(translationsForm.SelectedTranslation.LanguageCode);
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(setupMainFormForExecution);
                            worker.DoWork += new DoWorkEventHandler(executeReportDoWork);
                            worker.RunWorkerCompleted += setTextAndAddErrors;
                            worker.RunWorkerCompleted += setupMainFormAfterExecution;

                            worker.RunWorkerAsync(new BackgroundExecuteWorkerArguments(_workingWYSIWYGData.GetReportText(), new M_Error(), true));
                        }
                        break;
                    case eDisplayMode.Editor:
                        {
                            WaitForm.ShowForm(Loc.Translate(347, "__Processing document"), Loc.Translate(348, "__Please wait"), Loc.Translate(863, "__Swithing language.."));
                            Structure.SetCurrentLanguage(translationsForm.SelectedTranslation.LanguageCode);

                            for (int i = Structure.AvailableTranslations.Count() - 1; i >= 0; i--)
                            {
                                var lc = Structure.AvailableTranslations.ElementAt(i);
                                if (!translationsForm.Translations.Has(lc))
                                {
                                    Structure.RemoveLanguage(lc);
                                    SetDocumentModified(true);
                                }
                            }
                            WaitForm.CloseForm();
                        }
                        break;
                }

                UpdateTranslationButtonIcon(Structure.CurrentLanguage);

                if (Structure.ParametersDefinitions.Count > 0)
                {
                    _contextTreeControl.translateParameters(Structure.CurrentLanguage);
                }
            }

            return result == DialogResult.OK;
        }

        #region OBJECTS INSERTION
        private void InsertTextField(ContextElement ce)
        {
            if (_fieldManager.TextPartSelected == null)
            {
                //no insertion point selected
                return;
            }
            TextControl.DisableEvents = true;
            ContextInfo info = new ContextInfo(ce.GetFullNamePath(), ce.GetFullTypePath());

            ContextTextField ctf = Structure.CreateContextTextField(_fieldManager.TextPartSelected, info, ce.GetTranslation());

            TextControl.DisableEvents = false;
            TextControl.Select();
            if (ctf != null)
                TextControl.InputPosition = new InputPosition(TextControl.InputPosition.TextPosition + ctf.Text.Length, TextFieldPosition.Outside);
        }

        public void DeleteTextField(TextField textField)
        {
            try
            {
                if (textField == null)
                {
                    return;
                }
                //Remove from the explorer
                explorerRemoveTextField(textField);

                _textControl.TextFields.Remove(textField);

                _contextTreeControl.ClearReportingItemPropertiesPanel();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        public void InsertBarcode(ContextElement ce)
        {
            if (_fieldManager.TextPartSelected == null)
            {
                //no insertion point selected
                return;
            }
            TextControl.DisableEvents = true;
            ContextInfo info = new ContextInfo(ce.GetFullNamePath(), ce.GetFullTypePath());

            var barcodeControl = new TXBarcodeControl() { BarcodeType = BarcodeType.Code128, UpperTextLength = 3, Text = "123", };
            var barcodeFrame = new BarcodeFrame(barcodeControl) { Sizeable = true };

            Structure.CreateBarcodeField(_fieldManager.TextPartSelected, barcodeFrame, info, ce.GetTranslation());

            TextControl.DisableEvents = false;
            TextControl.Select();
        }

        public void InsertPlaceholderImage(ContextElement ce)
        {
            if (_fieldManager.TextPartSelected == null)
            {
                //no insertion point selected
                return;
            }

            int imageWidth = 150;
            if (_fieldManager.CellSelected != null)
            {
                int dpmm = (int)(1440f/_textControl.CreateGraphics().DpiX);
                imageWidth = Math.Min(150, _fieldManager.CellSelected.Width / dpmm);
            }
            TextControl.DisableEvents = true;
            ContextInfo info = new ContextInfo(ce.GetFullNamePath(), ce.GetFullTypePath());

            Structure.CreateContextImageField(_fieldManager.TextPartSelected, imageWidth, info, ce.GetTranslation());

            TextControl.DisableEvents = false;
            TextControl.Select();
        }

        public void DeleteImageField(Image imageField)
        {
            try
            {
                if (imageField == null)
                {
                    return;
                }
                //Remove from the explorer
                explorerRemoveImage(imageField);

                _textControl.Images.Remove(imageField);

                if (ContextField.IsContext(imageField.Name) || ParameterField.IsParameter(imageField.Name) != null)//if it is a context field or parameter field
                {
                    _contextTreeControl.ClearReportingItemPropertiesPanel();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Selects the corresponding node in the tree view if a text field or image is selected in the text area.
        /// </summary>
        public void SelectNodeInTreeView()
        {
            if (_fieldManager.TextFieldSelected != null)
            {
                if (_fieldManager.ParameterFieldSelected != null)
                {
                    _contextTreeControl.SelectTabPage(ReportTreeControl.ePage.Parameters);
                }
                else if (ContextField.IsContext(_fieldManager.TextFieldSelected.Name))
                {
                    ContextTextField ctf = Structure.GetFieldByID(_fieldManager.TextFieldSelected.ID, ReportField.eFieldType.Context) as ContextTextField;
                    if (ctf != null)
                    {
                        _contextTreeControl.ContextTreeGoTo(ctf.Info.VariablePath, true);
                        _contextTreeControl.SelectTabPage(ReportTreeControl.ePage.ContextHelp);
                    }
                }
            }
            else if (_fieldManager.ImageFieldSelected != null)
            {
                if (ContextField.IsContext(_fieldManager.ImageFieldSelected.Name))
                {
                    ContextImageField cif = Structure.GetFieldByID(_fieldManager.ImageFieldSelected.ID, ReportField.eFieldType.Context) as ContextImageField;
                    if (cif != null)
                    {
                        _contextTreeControl.ContextTreeGoTo(cif.Info.VariablePath, true);
                        _contextTreeControl.SelectTabPage(ReportTreeControl.ePage.ContextHelp);
                    }
                }
            }

        }
        #endregion
        #region MANAGE REPORT INFOS

        /// <summary>
        /// Add a new TextField to the database from a text field
        /// </summary>
        /// <param name="textField"></param>
        private void explorerAddTextField(TextField textField)
        {
            Structure.AddTextField(textField, _fieldManager.TextPartSelected, -1);
        }

        /// <summary>
        /// Add a new Image to the database from an image
        /// </summary>
        /// <param name="imageField"></param>
        private void explorerAddImage(Image imageField)
        {
            if (ContextField.IsContext(imageField.Name))
            {
                Structure.AddImageField(imageField, _fieldManager.TextPartSelected, -1);
            }
        }

        private void explorerAddBarcode(BarcodeFrame frame)
        {
            if (ContextField.IsContext(frame.Name))
            {
                Structure.AddBarcodeField(frame, _fieldManager.TextPartSelected, -1);
            }
        }
        #endregion

    }
}
