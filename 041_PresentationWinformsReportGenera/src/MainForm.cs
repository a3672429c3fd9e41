/*
 * Holds the fields, save and print logic, and stream helpers of the report generator's main ribbon
 * form. The fields keep the editing state (which object is selected, the view shown, open mode,
 * dirty and read-only flags), the WYSIWYG data held as a working copy and a database copy, and the
 * designer controls of the ribbon, text editor and side panels. Save moves data one way: in the
 * Editor view it rebuilds the working copy from the context tree and Structure, then, when
 * storing, copies it into the database copy and persists text, description and history through
 * _permenantData. Print and the two static helpers in the Bitmaps region stand on their own and
 * share no state with Save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Microsoft.VisualBasic;
using TXTextControl;
using Presentation.Winforms.ReportGenerator.ContextTree;
using ComboItem=DevComponents.Editors.ComboItem;


namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// Form for Report Generator.
    /// </summary>
    public partial class MainForm : Office2007RibbonForm
    {
        #region Fields

        //Vaiables related to tables
        private bool _isTableSelected = false;
        //Variables related to frames
        private bool _isFrameSelected = false;
        //Variables related to text fields
        private bool _isTextFieldSelected = false;

        //For wait label in translation
        System.Globalization.CultureInfo oldCultureInfo;
        System.Globalization.CultureInfo oldUICultureInfo;

        /// <summary>
        /// Save writes the description and the compressed text with its history through this
        /// object, but only when SourceMode is eSource.PermanentDataID.
        /// </summary>
        private HP_FormLanguageTextPtr _permenantData = null;
        // Stores the WYSIWYG information
        private WYSIWYGDataPtr _databaseWYSIWYGData = null;
        // temporary data. Useful for clone.
        private WYSIWYGDataPtr _workingWYSIWYGData = null;

        //The view that is being displayed
        private eDisplayMode _currentView;
        //The mode used to open the report
        private eOpenMode _openMode = eOpenMode.Nothing;
        //True when a report is being executed
        private bool _isExecutingReport = false;
        //True if there is unsaved information in the report
        private bool _isDirty;
        //Report protection
        private bool _isReadOnly;
        //Event manager
        private EventManager _eventManager;
        //Context menu for report
        private ContextMenuReport _contextMenuReport;

        //Instance of field manager
        private FieldManager _fieldManager;

        /// <summary>
        /// From here to the end of the region the fields hold the form's controls: ribbon tabs,
        /// panels, bars and buttons, the text editor with its rulers and status bar, the context
        /// tree, the description and history controls, the error panel and the culture and
        /// translation bars.
        /// </summary>
        private IContainer components;
        private RibbonControl _ribbonControl;
        private RibbonPanel _homeTabPanel;
        private RibbonBar _editingRibbonBar;
        private ItemContainer _editingContainer;
        private RibbonBar _stylesRibbonBar;
        private RibbonBar _paragraphRibbonBar;
        private ButtonItem _leftAlignButton;
        private ButtonItem _centerAlignButton;
        private ButtonItem _rightAlignButton;
        private ButtonItem _justifyAlignButton;
        private ButtonItem _indentDecreaseButtonHome;
        private ButtonItem _indentIncreaseButtonHome;
        private RibbonBar _fontRibbonBar;
        private ItemContainer _itemContainer6;
        /// <summary>
        /// The font name and size combo boxes; the _fontSizeComboItem fields that follow are the
        /// fixed size entries listed in the size box.
        /// </summary>
        private ComboBoxItem _fontNameComboBox;
        private ComboBoxItem _fontSizeComboBox;
        private ComboItem _fontSizeComboItem8;
        private ComboItem _fontSizeComboItem9;
        private ComboItem _fontSizeComboItem10;
        private ComboItem _fontSizeComboItem11;
        private ComboItem _fontSizeComboItem12;
        private ComboItem _fontSizeComboItem14;
        private ComboItem _fontSizeComboItem16;
        private ComboItem _fontSizeComboItem18;
        private ComboItem _fontSizeComboItem20;
        private ComboItem _fontSizeComboItem22;
        private ComboItem _fontSizeComboItem24;
        private ComboItem _fontSizeComboItem26;
        private ComboItem _fontSizeComboItem28;
        private ComboItem _fontSizeComboItem36;
        private ComboItem _fontSizeComboItem48;
        private ComboItem _fontSizeComboItem72;
        private ButtonItem _boldButton;
        private ButtonItem _italicButton;
        private ButtonItem _underlinedButton;
        private ButtonItem _strikeThroughButton;
        private RibbonBar _clipboardRibbonBar;
        private ButtonItem _pasteButton;
        private ItemContainer _itemContainer4;
        private ButtonItem _cutButton;
        private ButtonItem _copyButton;
        private RibbonPanel _insertTabPanel;
        private RibbonBar _textRibbonBar;
        private RibbonBar _headersAndFootersRibbonBar;
        private RibbonBar _illustrationsRibbonBar;
        private RibbonBar _tablesRibbonBar;
        private RibbonBar _pagesRibbonBar;
        private RibbonPanel _pageLayoutTabPanel;
        private RibbonBar _pageSetupRibbonBar;
        private RibbonPanel _viewTabPanel;
        private RibbonBar _showRibbonBar;
        private RibbonBar _documentViewsRibbonBar;
        private RibbonTabItem _homeTab;
        private RibbonTabItem _insertTab;
        private RibbonTabItem _pageLayoutTab;
        private RibbonTabItem _viewTab;
        private ButtonItem _saveDocument;
        private ButtonItem _exportPDF;
        private ButtonItem _exportPlainText;
        private ButtonItem _exportASC;
        private ButtonItem _printButton;
        private ButtonItem _sendEmailButton;
        private ButtonItem _insertTableButton;
        private ButtonItem _findButtonItemHome;
        private ButtonItem _replaceButtonItemHome;
        private ButtonItem _stylesButtonItem;
        private ButtonItem _imageButton;
        private ButtonItem _columnsButton;
        private ButtonItem _pageBordersButton;
        private ItemContainer _itemContainer17;
        private CheckBoxItem _horizontalRulerCheckBox;
        private CheckBoxItem _verticalRulerCheckBox;
        private CheckBoxItem _statusBarCheckBox;
        private ButtonItem _marginsAndPaperButton;
        private ColorPickerDropDown _fontColorPickerDropDown;
        private ItemContainer _itemContainer13;
        private ItemContainer _itemContainer22;
        private ButtonItem _unorderedListButton;
        private ButtonItem _orderedListButton;
        private ItemContainer _itemContainer7;
        private ItemContainer _itemContainer11;
        private ItemContainer _itemContainer10;
        private ColorPickerDropDown _fontBackgroundPickerDropDown;
        /// <summary>
        /// Save passes the text of this box to _permenantData.SaveDescription when the report is
        /// stored as permanent data.
        /// </summary>
        private System.Windows.Forms.TextBox _descriptionTextBox;
        private RibbonPanel _layoutTabRibbonPanel;
        /// <summary>
        /// Unlike the other controls this tab group is declared public, so code outside the class
        /// can reach the table tab group directly.
        /// </summary>
        public RibbonTabItemGroup _tableTabItemGroup;
        private RibbonTabItem _layoutTabItem;
        private ButtonItem _footerButton;
        private ButtonItem _editFooterButton;
        private ButtonItem _editHeaderButton;
        private ButtonItem _headerButton;
        private ButtonItem _pageLayoutButton;
        private ButtonItem _draftButton;
        private ButtonItem _zoomButton;
        private ButtonItem _zoom25Button;
        private ButtonItem _zoom50Button;
        private ButtonItem _zoom75Button;
        private ButtonItem _zoom100Button;
        private ButtonItem _zoom150Button;
        private ButtonItem _zoom200Button;
        private ButtonItem _zoom300Button;
        private ButtonItem _textFrameButton;
        private RibbonBar _mergeRibbonBar;
        private ButtonItem _mergeCellsButton;
        private ButtonItem _splitCellsButton;
        private ButtonItem _splitTableButton;
        private ButtonItem _splitTableAboveButton;
        private ButtonItem _splitTableBelowButton;
        private RibbonBar _rowsColumnsRibbonBar;
        private ButtonItem _deleteTableButton;
        private ButtonItem _deleteTableTableButton;
        private ButtonItem _deleteTableColumnsButton;
        private ButtonItem _deleteTableRowsButton;
        private ButtonItem _deleteTableCellsButton;
        private ButtonItem _deleteTableShiftCellsLeftButton;
        private ButtonItem _deleteTableDeleteEntireRowButton;
        private ButtonItem _deleteTableDeleteEntireColumnButton;
        private ButtonItem _insertRowAboveButton;
        private ButtonItem _insertRowBelowButton;
        private ButtonItem _insertColumnLeftButton;
        private ButtonItem _insertColumnRightButton;
        private RibbonBar _tableRibbonBar;
        private ButtonItem _selectTableButton;
        private ButtonItem _selectTableTableButton;
        private ButtonItem _selectCellButton;
        private ButtonItem _selectColumnButton;
        private ButtonItem _selectRowButton;
        private ButtonItem _tableSettingsButton;
        private ButtonItem _insertBookmarkButton;
        private ButtonItem _deleteBookmarkButton;
        private RibbonBar _tableAlignmentRibbonBar;
        private ItemContainer _itemContainer9;
        private ItemContainer _itemContainer12;
        private ButtonItem _topLeftButton;
        private ButtonItem _topCenterButton;
        private ButtonItem _topRightButton;
        private ItemContainer _itemContainer14;
        private ItemContainer _itemContainer15;
        private ButtonItem _topJustifiedButton;
        private ButtonItem _middleLeftButton;
        private ButtonItem _middleCenterButton;
        private ButtonItem _middleRightButton;
        private ButtonItem _middleJustifiedButton;
        private ButtonItem _bottomLeftButton;
        private ButtonItem _bottomCenterButton;
        private ButtonItem _bottomRightButton;
        private ButtonItem _bottomJustifiedButton;
        private System.Windows.Forms.Button _descriptionButton;
        private System.Windows.Forms.Button _historyButton;
        private ButtonItem _pageNumberButton;
        private ButtonItem _insertPageNumberButton;
        private ButtonItem _insertNumberOfPagesButton;
        private ButtonItem _removePageNumbersButton;
        private ButtonItem _resetPageNumbersButton;
        private ButtonItem _tabsButton;
        private ButtonItem _controlCharsButton;
        private ItemContainer _itemContainer18;
        private ButtonItem _fontSizeIncreaseButton;
        private ButtonItem _fontSizeDecreaseButton;
        private ItemContainer _itemContainer19;
        private ButtonItem _subIndexButton;
        private ItemContainer _itemContainer20;
        private ItemContainer _itemContainer21;
        private ItemContainer _itemContainer24;
        private ButtonItem _lineSpacingButton;
        private ButtonItem _lineSpace10Button;
        private ButtonItem _lineSpace115Button;
        private ButtonItem _lineSpace15Button;
        private ButtonItem _lineSpace20Button;
        private ButtonItem _lineSpace25Button;
        private ButtonItem _lineSpace30Button;
        private ItemContainer _itemContainer25;
        private ItemContainer _itemContainer26;
        private ItemContainer _itemContainer27;
        private ItemContainer _itemContainer23;
        private ItemContainer _itemContainer28;
        private ItemContainer _itemContainer5;
        private ButtonItem _paragraphSettingsButton;
        private ItemContainer _itemContainer16;
        private ButtonItem _bordersButton;
        private ButtonItem _leftBorderButton;
        private ButtonItem _topBorderButton;
        private ButtonItem _rightBorderButton;
        private ButtonItem _bottomBorderButton;
        private ButtonItem _outsideBordersButton;
        private ButtonItem _allBordersButton;
        private ButtonItem _insideHorizontalBorderButton;
        private ButtonItem _insideVerticalBorderButton;
        private ButtonItem _superIndexButton;
        private ButtonItem _noBordersButton;
        private RibbonTabItem _objectFormatTabItem;
        private RibbonTabItem _codeEditorTabItem;
        private RibbonTabItemGroup _codeEditorTabItemGroup;
        private ButtonItem _objectPositionButton;
        private ButtonItem _objectSendToBackButton;
        private ButtonItem _objectBringToFrontButton;
        private ButtonItem _objectWrapTextButton;
        private ButtonItem _objectLeftPositionButton;
        private ButtonItem _objectCenterPositionButton;
        private ButtonItem _objectRightPositionButton;
        private ButtonItem _objectWrapInLineWithTextButton;
        private ButtonItem _objectWrapTopAndBottomButton;
        private ButtonItem _objectWrapSquareButton;
        private ButtonItem _objectWrapBehindTextButton;
        private ButtonItem _objectWrapInFrontOfTextButton;
        private ButtonItem _objectSendBackwardButton;
        private ButtonItem _objectSendBehindTextButton;
        private ButtonItem _objectBringForwardButton;
        private ButtonItem _objectBringInFrontOfTextButton;
        private RibbonTabItemGroup _objectTabItemGroup;
        private ButtonItem _oneColumnButtonItem;
        private ButtonItem _twoColumnsButtonItem;
        private ButtonItem _threeColumnsButtonItem;
        private ButtonItem _moreColumnsButtonItem;
        private ButtonItem _orientationButtonItem;
        private ButtonItem _portraitButtonItem;
        private ButtonItem _landscapeButtonItem;
        private ButtonItem _breaksButtonItem;
        private ButtonItem _breakPageButtonItem;
        private ButtonItem _breakColumnButtonItem;
        private ButtonItem _breakTextWrappingButtonItem;
        private ButtonItem _breakNextPageButtonItem;
        private ButtonItem _breakContinousButtonItem;
        private ButtonItem _showTextFrameMarkerLinesButtonItem;
        private ButtonItem _blankPageButton;
        private ButtonItem _removeHeaderButton;
        private ButtonItem _removeFooterButton;
        private RibbonBar _symbolsRibbonBar;
        private ButtonItem _insertSymbolButton;
        private GalleryContainer _symbolGalleryContainer;
        private ButtonItem _goToButtonHome;
        private GalleryContainer _unorderedListGalleryContainer;
        private ButtonItem _unorderedListDiscButton;
        private ButtonItem _unorderedListDashButton;
        private ButtonItem _unorderedListAsteriskButton;
        private ButtonItem _unorderedListDiamondButton;
        private ButtonItem _unorderedListArrowButton;
        private ButtonItem _formatBulletsButton;
        private GalleryContainer _numberedListGalleryContainer;
        private ButtonItem _formatNumberedListsButton;
        private ButtonItem _orderedList123Button;
        private ButtonItem _orderedListABCLowerButton;
        private ButtonItem _orderedListICapitalButton;
        private ButtonItem _orderedListILowerButton;
        private System.Windows.Forms.Panel pMain;
        private TXTextControl.RulerBar _verticalRulerBar;
        private TXTextControl.RulerBar _horizontalRulerBar;
        private TXTextControl.StatusBar _statusBar;
        private RibbonBar _linksRibbonBar;
        private ButtonItem _hyperlinkButton;
        private ButtonItem _removeHyperlinkButton;
        private ButtonItem _structuredListButton;
        private GalleryContainer _structuredListGalleryContainer;
        private ButtonItem _formatStructuredListButton;
        private ButtonItem _structuredList123Button;
        private ButtonItem _structuredListABCCapitalButton;
        private ButtonItem _structuredListABCLowerButton;
        private ButtonItem _structuredListICapitalButton;
        private ButtonItem _structuredListILowerButton;
        private ButtonItem _orderedListABCCapitalButton;
        private GalleryContainer _stylesGalleryContainer;
        private ButtonItem _manageStylesButton;
        private RibbonPanel _formatTabRibbonPanel;
        private RibbonPanel _codeEditorTabRibbonPanel;
        private RibbonBar _objectArrangeRibbonBar;
        private System.Windows.Forms.SplitContainer scMain;
        private StyleManager _styleManager;
        private RibbonTabItemGroup _reportingToolsTabItemGroup;
        private ReportTreeControl _contextTreeControl;
        private ButtonItem _customZoomButton;
        private ButtonItem _currentTranslationButton;
        private System.Windows.Forms.Button _expandCollapseContextTree;
        private System.Windows.Forms.ToolTip _toolTip;
        private ButtonItem _editReportButton;
        private ButtonItem _viewReportButton;
        private System.Windows.Forms.Panel _textControlContainerPanel;
        private RibbonPanel _fileTabPanel;
        private RibbonTabItem _fileTab;
        /// <summary>
        /// The report's editor control; Print sends its content to the printer.
        /// </summary>
        private MyTextControl _textControl;
        private System.Windows.Forms.ImageList il16x16;
        private System.Windows.Forms.Label _descriptionLabel;
        private RibbonBar rbTools;
        private ButtonItem btnEditName;
        private ButtonItem _tableGridLinesButton;
        private ComboItem _fontSizeComboItem3;
        private ComboItem _fontSizeComboItem4;
        private ComboItem _fontSizeComboItem5;
        private ComboItem _fontSizeComboItem6;
        private ComboItem _fontSizeComboItem7;
        private ButtonItem _btnShowVariableNames;
        private ErrorPanel errorPanel;
        private ComboItem _fontSizeComboItem1;
        private ComboItem _fontSizeComboItem2;
        private ButtonItem _clearFormattingButton;
        private ButtonItem _insideBordersButton;
        private RibbonBar rbSettings;
        private System.Windows.Forms.ImageList ilStartingLocation;
        private TabControlCustom tcMain;
        private TabPageReportGenerator tpReport;
        private System.Windows.Forms.Panel pDescription;
        private System.Windows.Forms.ImageList ilExpandCollapse;
        private RibbonBar _columnSizeRibbonBar;
        private ItemContainer _itemContainer29;
        private ItemContainer _itemContainer30;
        private ItemContainer _itemContainer31;
        private LabelItem _lbImageSizeColumn;
        private TextBoxItem _tbSizeColumn;
        private ButtonItem btnOpenScriptHeader;
        private ButtonItem btnOpenSourceCode;
        private ItemContainer itemContainer1;
        private LabelItem lStartingLocation;
        private LabelItem lContextLanguage;
        private ComboBoxItem cbStartingLocations;
        private ComboBoxItem cbContextLanguages;
        private ButtonItem _exportDOC;
        private ButtonItem _exportTxTextControl;
        private ButtonItem _exportRTF;
        private RibbonBar _searchRibbonBarCodeEditor;
        private ItemContainer itemContainer3;
        private ButtonItem _findButtonItemCodeEditor;
        private ButtonItem _replaceButtonItemCodeEditor;
        private ButtonItem _compileSaveDocument;
        private RibbonBar _indentRibbonBarCodeEditor;
        private ItemContainer itemContainer11;
        private ButtonItem _indentDecreaseButtonCodeEditor;
        private ButtonItem _indentIncreaseButtonCodeEditor;
        private RibbonBar _paragraphRibbonBarCodeEditor;
        private ButtonItem _commentCodeButton;
        private ButtonItem _uncommentCodeButton;
        private ButtonItem _braceCodeButton;
        private ButtonItem _autoIndentButtonCodeEditor;
        private RibbonBar rbInlineScripts;
        private RibbonBar rbTranslation;
        private ButtonItem btnInsertInlineScript;
        private ButtonItem btnRemoveInlineScript;
        private ButtonItem btnAddTranslation;
        private ButtonItem btnLabelsReport;
        private ButtonItem btnRemoveLabelsReport;
        private System.Windows.Forms.SplitContainer scTextControlAndErrors;
        private RibbonBar rbDEBUG;
        private ButtonItem biGenerateTranslate;
        private ButtonItem btnTranslationHighlight;
        private ButtonItem btnTranslationExport;
        private ButtonItem btnTranslationImport;
        private ButtonItem biApplyTranslationID;
        private ButtonItem biTextsLister;
        private ButtonItem biExportAllTranslations;
        private ButtonItem biImportAllTranslations;
        private ButtonItem biDataHistory;
        private RibbonBar rbCulture;
        private ItemContainer itemContainer2;
        private ComboBoxItem cbCurrentCulture;
        private ItemContainer itemContainer4;
        private LabelItem lCultureDecimal;
        private TextBoxItem tbCultureDecimalDigits;
        private TextBoxItem tbCultureDecimalSeparator;
        private ItemContainer itemContainer5;
        private LabelItem lCultureGroup;
        private TextBoxItem tbCultureGroupSeparator;
        private CheckBoxItem cbCultureApplyByDefaultDigits;
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the working WYSIWYG data and, when store is true, writes it to the database
        /// copy and permanent storage; returns false only when the history prompt is left empty or
        /// the compressed store fails, and true otherwise, including when store is false.
        /// </summary>
        internal bool Save(bool store)
        {
            // The try has no catch, so an exception thrown while rebuilding, compiling or storing
            // still closes the wait form in the finally block and then reaches the caller.
            try
            {
                // The message lines are fetched through Loc.Translate with a numeric key and a
                // fallback text, and the wait form stays on screen until the finally block runs.
                string message = Loc.Translate(458, "__Saving report..");
                WaitForm.ShowForm(Loc.Translate(347, "__Processing document"), Loc.Translate(348, "__Please wait"), message);

                // The working data is rebuilt only in the Editor view; in any other view the
                // working copy is used as it stands, both for the copy to the database data and
                // for the store.
                if (_currentView == eDisplayMode.Editor)
                {
                    // assign data before OnLeave event.
                    _contextTreeControl.SaveData();

                    // 1º Structured Data
                    Structure.UpdateDefinitions(_contextTreeControl.GetCurrentParameters());
                    // The order matters: the tree's data is saved first, definitions are updated
                    // from its current parameters before buffering, the global and report sections
                    // are written from that buffer, the DLL is compiled from the same Structure,
                    // and the binary report text is extracted last, so all four parts describe the
                    // same state.
                    Structure.DataToBuffer();

                    // Global and report data are set separately on the working copy, each from its
                    // own Structure writer.
                    _workingWYSIWYGData.SetGlobalData(Structure.WriteGlobal());
                    _workingWYSIWYGData.SetReportData(Structure.WriteReport());

                    // 2ª Create DLL
                    _workingWYSIWYGData.SetReportDLL(
                       CodeCompiler.CompileStructure(Structure));

                    // 3º BBDD Data
                    _workingWYSIWYGData.SetReportText(Structure.ExtractBinary());
                }

                // With store false the method only refreshes the working copy: nothing is copied
                // to _databaseWYSIWYGData, nothing is persisted, and _isDirty and the window title
                // are left unchanged.
                if (store)
                {
                    // Apply to database
                    _workingWYSIWYGData.CopyTo(_databaseWYSIWYGData);

                    // set HP_FormLanguageTextPtr data
                    // In source mode it holds no sense to save data.
                    if (SourceMode == eSource.PermanentDataID)
                    {
                        // hist stays null when the prompt is skipped, and that null is then passed
                        // to CompressAndStoreWithHistory.
                        string hist = null;

                        _permenantData.SaveDescription(_descriptionTextBox.Text);

                        // The history prompt appears only when SourceID.IsClient() returns false
                        // and the REPORT section's DisableHistoryRequestWhenSaving setting is not
                        // true; a missing setting counts as false, so the prompt is shown by
                        // default.
                        if (!SourceID.IsClient() && !HN_ConfigurationFile.GetINIBool("REPORT", "DisableHistoryRequestWhenSaving", false))
                        {
                            // The input box is prefilled with the last history entry;
                            // Interaction.InputBox returns an empty string when the user cancels,
                            // which the next check treats like an empty answer.
                            hist = Interaction.InputBox(
                                Loc.Translate(868, "__Explain changes made on the report"),
                                Loc.Translate(867, "__History"),
                                _permenantData.GetLastHistory());

                            // Returning here happens after the working copy has already been
                            // copied into _databaseWYSIWYGData and the description has been passed
                            // to SaveDescription, while _isDirty stays true and the title keeps
                            // its asterisk.
                            if (string.IsNullOrEmpty(hist))
                            {
                                MessageBox.Show(Loc.Translate(869, "__History is mandatory on non-K reports"));
                                return false;
                            }
                        }

                        // Compression and storage of the text together with the history entry is a
                        // single call; a false result shows the error and returns false, leaving
                        // the report marked as dirty.
                        if (!_permenantData.CompressAndStoreWithHistory(hist))
                        {
                            // Error on store
                            MessageBox.Show(Loc.Translate(566, "__Cannot save the text for the current language"));
                            return false;
                        }
                    }

                    // The dirty flag and the title asterisk are cleared only after a store that
                    // did not return early, so a failed or cancelled save still shows unsaved
                    // changes.
                    _isDirty = false;
                    RemoveAsteriskFromWindowTitle();
                }
            }
            finally
            {
                // Closing the wait form runs on every exit from the try, including both early
                // false returns.
                WaitForm.CloseForm();
            }

            return true;
        }

        /// <summary>
        /// Prints the editor's content, passing the form's current title text to the control's
        /// Print call.
        /// </summary>
        internal void Print()
        {
            _textControl.Print(this.Text);
        }

        #endregion

        #region Bitmaps
        /// <summary>
        /// Reads the whole stream into a new byte array in 4096-byte chunks; the BinaryReader is
        /// disposed at the end, which also closes the stream passed in, so callers must not use it
        /// afterwards.
        /// </summary>
        internal static byte[] GetBinaryResourceByName(System.IO.Stream resourceStream)
        {
            // The buffer size only sets the chunk size, not a limit: a 10,000-byte stream is read
            // as 4096, 4096 and 1808 bytes, and the next read returns 0.
            byte[] buffer = new byte[4096];
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (BinaryReader reader = new BinaryReader(resourceStream))
                    {
                        while (true)
                        {
                            // Read returns 0 at the end of the stream, which ends the loop; a
                            // partial read is written with its real byte count, so no stale buffer
                            // bytes are copied.
                            int bytesRead = reader.Read(buffer, 0, buffer.Length);
                            if (bytesRead <= 0)
                                break;
                            memoryStream.Write(buffer, 0, bytesRead);
                        }
                        // ToArray copies exactly the bytes written, so an empty stream yields a
                        // zero-length array rather than null.
                        return memoryStream.ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null stream rejected by the BinaryReader constructor,
                // is shown in an error box and turned into a null result, so callers must check
                // for null instead of catching an exception.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Binary Resources", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Encodes the image as JPEG into a new memory stream, so any transparency is lost and the
        /// encoding is lossy; the caller owns the returned stream and must dispose it.
        /// </summary>
        internal static Stream ImageToStream(System.Drawing.Image image)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            // The position is reset to the start after writing so that a reader of the returned
            // stream gets the whole JPEG; without it a read would begin at the end and get no
            // bytes.
            ms.Position = 0;
            return ms;
        }

        #endregion
    }

}
