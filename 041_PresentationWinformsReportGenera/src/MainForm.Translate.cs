/*
 * Part of the main form that handles three jobs. It inserts context-tree elements (placeholder
 * images, text fields, barcodes) into the selected text frame or table, and opens that container's
 * properties panel when it has no code list loop yet. It closes the script tabs of tcMain, asking
 * whether to save each unsaved one, and can abort form closing. It also pushes localized labels
 * and tooltips onto the ribbon through Loc.Translate. Each Translate call takes a numeric element
 * id and a fallback text, either the control's current text or a fixed "__"-prefixed string.
 * Translate is the single entry point and fans out into one method per tab, ribbon bar or tool
 * group.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;


using DevComponents.DotNetBar;
using Microsoft.VisualBasic;
using TXTextControl;
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Kernel.dotnet.cli.ReportGenerator;
using Kernel.dotnet.Email;
using DevComponents.DotNetBar.Controls;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm : DevComponents.DotNetBar.Office2007RibbonForm
    {
		#region Events
		#region _contextTreeControl
		/// <summary>
		/// Inserts a placeholder image for the context element into the selected text frame. It
		/// then opens the frame's properties panel with code lists initialised if the frame had no
		/// CodeListLoop before the insertion.
		/// </summary>
		private void InsertContextImageFromTreeInFrame(IFormattedText textPartSelected, ContextTree.ContextElement ce)
        {
            // textPartSelected must be a TextFrame for this cast to succeed. Its ID is used to
            // find the matching TextFrameField in the report Structure.
            var frame = Structure.GetFieldByID(((TextFrame)textPartSelected).ID, ReportField.eFieldType.TextFrame) as TextFrameField;
            // Read before the insertion so the check reflects the frame's state as the user left
            // it, not any change the insertion itself might make.
            var wasLoopable = frame.CodeListLoop == null;
            // The element is inserted whatever the frame's code list state is; only the follow-up
            // panel depends on wasLoopable.
            InsertPlaceholderImage(ce);
            // When the frame already has a CodeListLoop, the properties panel is not opened and
            // the insertion is the only effect.
            if (wasLoopable)
            {
                // Sélectionne le textFrame pour spécifier la codeList si il n'y est pas déjà présent
                _contextTreeControl.ShowTextFramePropertiesPanel(frame, initCodeLists: true);
            }
        }

        /// <summary>
        /// Same sequence as the image variant, but inserts a text field for the context element
        /// through InsertTextField.
        /// </summary>
        private void InsertContextTextFieldFromTreeInFrame(IFormattedText textPartSelected, ContextTree.ContextElement ce)
        {
            var frame = Structure.GetFieldByID(((TextFrame)textPartSelected).ID, ReportField.eFieldType.TextFrame) as TextFrameField;
            // Captured before InsertTextField runs, for the same reason as in the image variant.
            var wasLoopable = frame.CodeListLoop == null;
            InsertTextField(ce);
            if (wasLoopable)
            {
                // Sélectionne le textFrame pour spécifier la codeList si il n'y est pas déjà présent
                _contextTreeControl.ShowTextFramePropertiesPanel(frame, initCodeLists: true);
            }
        }

        /// <summary>
        /// Table counterpart of the barcode insertion: looks up the TableField by the table's ID
        /// and inserts the barcode. It opens the table properties panel with code lists initialised
        /// when the table had no CodeListLoop.
        /// </summary>
        private void InsertContextBarcodeFromTreeInTable(Table tableSelected, ContextTree.ContextElement ce)
        {
            // The lookup asks for the Table field type and casts the result to
            // TableField. If the lookup does not return a TableField, field is null and the next
            // line throws.
            var field = Structure.GetFieldByID(tableSelected.ID, ReportField.eFieldType.Table) as TableField;
            // Captured before InsertBarcode so the decision uses the table's code list state prior
            // to the insertion.
            var wasLoopable = field.CodeListLoop == null;
            InsertBarcode(ce);

            // Uses ShowTablePropertiesPanel rather than the text frame panel, so the user picks
            // the code list at table level.
            if (wasLoopable)
            {
                // Sélectionne la table pour spécifier la codeList si il n'y est pas déjà présent
                _contextTreeControl.ShowTablePropertiesPanel(field, initCodeLists: true);
            }
        }
		
        /// <summary>
        /// Text frame counterpart of the table barcode insertion. It shares InsertBarcode with it
        /// and differs only in the field lookup and the panel that is opened.
        /// </summary>
        private void InsertContextBarcodeFromTreeInFrame(IFormattedText textPartSelected, ContextTree.ContextElement ce)
        {
            var frame = Structure.GetFieldByID(((TextFrame)textPartSelected).ID, ReportField.eFieldType.TextFrame) as TextFrameField;
            // Captured before InsertBarcode, as in the other insertion handlers.
            var wasLoopable = frame.CodeListLoop == null;
            InsertBarcode(ce);

            if (wasLoopable)
            {
                // Sélectionne le textFrame pour spécifier la codeList si il n'y est pas déjà présent
                _contextTreeControl.ShowTextFramePropertiesPanel(frame, initCodeLists: true);
            }
        }
		#endregion _contextTreeControl

		#region tcMain
        /// <summary>
        /// Closes every tab in tcMain except BasicScript pages, and asks about saving each one with
        /// unsaved changes. Returns false if the user cancels, and then also sets e.Cancel when
        /// FormClosingEventArgs were passed. Returns true once all other tabs are gone.
        /// </summary>
        private bool clearTcMain(FormClosingEventArgs e = null)
        {
            // Walks from the last index down to zero, so removing tab i never shifts the indices
            // of tabs still to be visited. For example, with 3 tabs it handles index 2, then 1,
            // then 0.
            for (int i = tcMain.TabPages.Count - 1; i >= 0; i--)
            {
				// Each tab page is expected to be a TabPageReportGenerator, since p is used
				// without a null check.
				var p = tcMain.TabPages[i] as TabPageReportGenerator;
				// BasicScript pages are neither prompted for nor removed, so they stay open after
				// a successful clear.
				if (p.PageType == TabPageReportGenerator.eEditTabPageType.BasicScript) continue; 
                    
				if (p.IsDirty)
				{
					// The message text is formatted with the tab's caption through args, so the
					// user sees which tab the question is about.
					var res = MessageBox.Show(Loc.Translate(elt: 667, defaultValue: "__Do you want to save changes made on '{0}' ?", args: p.Text), Loc.Translate(elt: 533, defaultValue: "__Script"), MessageBoxButtons.YesNoCancel);
					if (res == DialogResult.Cancel)
					{
						// Cancel stops the loop immediately. Tabs at higher indices that were
						// already removed stay removed, and tab i and the ones below it are left
						// untouched.
						if (e != null) e.Cancel = true;
						return false;
					}
					else if (res == DialogResult.Yes)
						p.GetCodeEditor()?.Save();
				}
				// Reached for clean tabs and for dirty tabs answered Yes or No; only Cancel skips
				// the removal.
				tcMain.TabPages.Remove(tcMain.TabPages[i]);
            }
            // True means the loop ran to index 0 without a Cancel.
            return true;
        }
		#endregion tcMain
		#endregion Events

		#region Methods
		#region Translate       
        /// <summary>
        /// Applies the current localization to the whole window. It starts with the translation
        /// button tooltip and the report tab caption, then moves on to the description panel, each
        /// ribbon tab and the contextual tool groups.
        /// </summary>
        private void Translate()
        {
            // The fallback is the tooltip already on the button. After a first call has translated
            // it, a later call falls back to the translated text instead of the designer value.
            _currentTranslationButton.Tooltip = Loc.Translate(elt: 341, defaultValue: _currentTranslationButton.Tooltip);
            tpReport.Text = Loc.Translate(elt: 795, defaultValue: "__Report");
			
			// Each helper only assigns texts, so the order here affects nothing but which controls
			// are updated first.
			TranslateDescriptionPanel();
			TranslateFileTab();
			TranslateHomeTab();
			TranslateInsertTab();
			TranslatePageLayoutTab();
			TranslateViewTab();
            TranslateTableToolsGroup();
            TranslateObjectToolsGroup();
			TranslateCodeEditorToolsGroup();
        }

		/// <summary>
		/// Translates the description label and the tooltips of the history and description buttons
		/// held by _toolTip.
		/// </summary>
		private void TranslateDescriptionPanel()
        {
            _descriptionLabel.Text = Loc.Translate(elt: 100, defaultValue: _descriptionLabel.Text);
            // The tooltip's fallback is the button's Text, not an existing tooltip, because
            // SetToolTip attaches the tooltip to the control from outside.
            _toolTip.SetToolTip(_historyButton, Loc.Translate(elt: 342, defaultValue: _historyButton.Text));
	        _toolTip.SetToolTip(_descriptionButton, Loc.Translate(elt: 343, defaultValue: _descriptionButton.Text));
        }

		#region FileTab
		/// <summary>
		/// Translates the File tab caption, its tools, settings and culture ribbon bars, and the
		/// culture field labels and tooltips.
		/// </summary>
		private void TranslateFileTab()
        {
            _fileTab.Text = Loc.Translate(elt: 15, defaultValue: _fileTab.Text);
            TranslateFileToolsRibbonBar();
            rbTools.Text = Loc.Translate(elt: 558, defaultValue: rbTools.Text);
            rbSettings.Text = Loc.Translate(elt: 546, defaultValue: rbSettings.Text);
            rbCulture.Text = Loc.Translate(elt: 568, defaultValue: rbCulture.Text);

            lStartingLocation.Text = Loc.Translate(elt: 627, defaultValue: lStartingLocation.Text);
            lContextLanguage.Text = Loc.Translate(elt: 628, defaultValue: lContextLanguage.Text);

            lCultureDecimal.Text = Loc.Translate(elt: 872, defaultValue: lCultureDecimal.Text);
            lCultureGroup.Text = Loc.Translate(elt: 873, defaultValue: lCultureGroup.Text);
            // Tooltips here fall back to fixed "__" strings instead of the controls' current
            // values.
            tbCultureDecimalDigits.Tooltip = Loc.Translate(elt: 874, defaultValue: "__Number of decimals");
            tbCultureDecimalSeparator.Tooltip = Loc.Translate(elt: 875, defaultValue: "__Character to use as decimal separator");
            tbCultureGroupSeparator.Tooltip = Loc.Translate(elt: 876, defaultValue: "__Character to use as group separator");
            cbCultureApplyByDefaultDigits.Text = Loc.Translate(elt: 879, defaultValue: "__Apply default decimals");

        }

        /// <summary>
        /// Translates the three buttons of the file tools ribbon bar, using their current text as
        /// fallback.
        /// </summary>
        private void TranslateFileToolsRibbonBar()
        {
            btnOpenSourceCode.Text = Loc.Translate(elt: 629, defaultValue: btnOpenSourceCode.Text);
            btnEditName.Text = Loc.Translate(elt: 158, defaultValue: btnEditName.Text);
            btnOpenScriptHeader.Text = Loc.Translate(elt: 631, defaultValue: btnOpenScriptHeader.Text);
        }
		#endregion FileTab

		#region HomeTab
		/// <summary>
		/// Translates the Home tab caption and then each of its ribbon bars in turn.
		/// </summary>
		private void TranslateHomeTab()
        {
            _homeTab.Text = Loc.Translate(elt: 97, defaultValue: _homeTab.Text);
            TranslateClipboardRibbonBar();
            TranslateFontRibbonBar();
            TranslateParagraphRibbonBar();
            TranslateStylesRibbonBar();
            TranslateEditingRibbonBar();
            TranslatePreviewRibbonBar();
        }

        /// <summary>
        /// Translates the clipboard ribbon bar caption and its paste, cut and copy buttons.
        /// </summary>
        private void TranslateClipboardRibbonBar()
        {
            _clipboardRibbonBar.Text = Loc.Translate(elt: 7, defaultValue: _clipboardRibbonBar.Text);

            _pasteButton.Text = Loc.Translate(elt: 8, defaultValue: _pasteButton.Text);
            _cutButton.Text = Loc.Translate(elt: 9, defaultValue: _cutButton.Text);
            _copyButton.Text = Loc.Translate(elt: 10, defaultValue: _copyButton.Text);
        }

        /// <summary>
        /// Button texts fall back to the current value, while every tooltip in this bar falls back
        /// to a fixed "__" string.
        /// </summary>
        private void TranslateFontRibbonBar()
        {
            _fontRibbonBar.Text = Loc.Translate(elt: 6, defaultValue: _fontRibbonBar.Text);

            _boldButton.Tooltip = Loc.Translate(elt: 412, defaultValue: "__Bold");
            _italicButton.Tooltip = Loc.Translate(elt: 413, defaultValue: "__Italic");
            _underlinedButton.Tooltip = Loc.Translate(elt: 414, defaultValue: "__Underline");
            _strikeThroughButton.Tooltip = Loc.Translate(elt: 415, defaultValue: "__Strike Through");
            _superIndexButton.Tooltip = Loc.Translate(elt: 416, defaultValue: "__Super index");
            _subIndexButton.Tooltip = Loc.Translate(elt: 417, defaultValue: "__Sub index");
            _fontBackgroundPickerDropDown.Tooltip = Loc.Translate(elt: 418, defaultValue: "__Background color");
            _fontColorPickerDropDown.Tooltip = Loc.Translate(elt: 419, defaultValue: "__Foreground color");
            _fontSizeIncreaseButton.Tooltip = Loc.Translate(elt: 420, defaultValue: "__Increase font size");
            _fontSizeDecreaseButton.Tooltip = Loc.Translate(elt: 421, defaultValue: "__Decrease font size");
			_clearFormattingButton.Tooltip = Loc.Translate(elt: 656, defaultValue: "__Clear formatting");

            _fontNameComboBox.Tooltip = Loc.Translate(elt: 438, defaultValue: "__Font name");
            _fontSizeComboBox.Tooltip = Loc.Translate(elt: 439, defaultValue: "__Font size");
        }

        /// <summary>
        /// Translates the border menu entries, list formatting entries, and the tooltips for lists,
        /// indentation, tabs, alignment, spacing and paragraph settings.
        /// </summary>
        private void TranslateParagraphRibbonBar()
        {
            _paragraphRibbonBar.Text = Loc.Translate(elt: 5, defaultValue: _paragraphRibbonBar.Text);

            _leftBorderButton.Text = Loc.Translate(elt: 148, defaultValue: _leftBorderButton.Text);
            _topBorderButton.Text = Loc.Translate(elt: 149, defaultValue: _topBorderButton.Text);
            _rightBorderButton.Text = Loc.Translate(elt: 150, defaultValue: _rightBorderButton.Text);
            _bottomBorderButton.Text = Loc.Translate(elt: 151, defaultValue: _bottomBorderButton.Text);
            _outsideBordersButton.Text = Loc.Translate(elt: 152, defaultValue: _outsideBordersButton.Text);
            _allBordersButton.Text = Loc.Translate(elt: 153, defaultValue: _allBordersButton.Text);
            _insideBordersButton.Text = Loc.Translate(elt: 657, defaultValue: _insideBordersButton.Text);
            _insideHorizontalBorderButton.Text = Loc.Translate(elt: 154, defaultValue: _insideHorizontalBorderButton.Text);
            _insideVerticalBorderButton.Text = Loc.Translate(elt: 155, defaultValue: _insideVerticalBorderButton.Text);
            _noBordersButton.Text = Loc.Translate(elt: 156, defaultValue: _noBordersButton.Text);

            // Menu entries for list formatting keep their current text as fallback. The matching
            // toolbar buttons further down get tooltips with fixed fallbacks.
            _formatBulletsButton.Text = Loc.Translate(elt: 319, defaultValue: _formatBulletsButton.Text);
            _formatNumberedListsButton.Text = Loc.Translate(elt: 320, defaultValue: _formatNumberedListsButton.Text);
            _formatStructuredListButton.Text = Loc.Translate(elt: 321, defaultValue: _formatStructuredListButton.Text);

            _unorderedListButton.Tooltip = Loc.Translate(elt: 422, defaultValue: "__Unordered list");
            _orderedListButton.Tooltip = Loc.Translate(elt: 423, defaultValue: "__Ordered list");
            _structuredListButton.Tooltip = Loc.Translate(elt: 424, defaultValue: "__Structured list");

            _indentIncreaseButtonHome.Tooltip = Loc.Translate(elt: 425, defaultValue: "__Increase indent");
            _indentDecreaseButtonHome.Tooltip = Loc.Translate(elt: 426, defaultValue: "__Decrease indent");

            _tabsButton.Tooltip = Loc.Translate(elt: 429, defaultValue: "__Tabs settings");
            _controlCharsButton.Tooltip = Loc.Translate(elt: 430, defaultValue: "__Show all");
            _leftAlignButton.Tooltip = Loc.Translate(elt: 431, defaultValue: "__Left align");
            _centerAlignButton.Tooltip = Loc.Translate(elt: 432, defaultValue: "__Center align");
            _rightAlignButton.Tooltip = Loc.Translate(elt: 433, defaultValue: "__Right align");
            _justifyAlignButton.Tooltip = Loc.Translate(elt: 434, defaultValue: "__Justify align");
            _lineSpacingButton.Tooltip = Loc.Translate(elt: 435, defaultValue: "__Line spacing");
            _bordersButton.Tooltip = Loc.Translate(elt: 436, defaultValue: "__Borders");
            _paragraphSettingsButton.Tooltip = Loc.Translate(elt: 437, defaultValue: "__Paragraph settings");
        }

        private void TranslateStylesRibbonBar()
        {
            // Only the bar caption and the manage-styles button are translated here.
            _stylesRibbonBar.Text = Loc.Translate(elt: 3, defaultValue: _stylesRibbonBar.Text);

            _manageStylesButton.Text = Loc.Translate(elt: 318, defaultValue: _manageStylesButton.Text);
        }

        private void TranslateEditingRibbonBar()
        {
            // Element id 0 is a valid key here, the same as any other id.
            _editingRibbonBar.Text = Loc.Translate(elt: 0, defaultValue: _editingRibbonBar.Text);

            _findButtonItemHome.Text = Loc.Translate(elt: 1, defaultValue: _findButtonItemHome.Text);
            _replaceButtonItemHome.Text = Loc.Translate(elt: 2, defaultValue: _replaceButtonItemHome.Text);
            _goToButtonHome.Text = Loc.Translate(elt: 166, defaultValue: _goToButtonHome.Text);
        }

        /// <summary>
        /// Sets tooltips for the save, export, print, edit/preview and email buttons, all with
        /// fixed "__" fallbacks.
        /// </summary>
        private void TranslatePreviewRibbonBar()
        {
            _saveDocument.Tooltip = Loc.Translate(elt: 90, defaultValue: "__Save");
            // The compile-and-save entry gets its Text set rather than a Tooltip, unlike the other
            // entries of this bar.
            _compileSaveDocument.Text = Loc.Translate(elt: 577, defaultValue: "__Compile and Save");
            _exportPDF.Tooltip = Loc.Translate(elt: 92, defaultValue: "__Export as PDF");
            _printButton.Tooltip = Loc.Translate(elt: 93, defaultValue: "__Print");
            _exportPlainText.Tooltip = Loc.Translate(elt: 548, defaultValue: "__Export as TXT");
            _exportDOC.Tooltip = Loc.Translate(elt: 547, defaultValue: "__Export as DOC");
            _editReportButton.Tooltip = Loc.Translate(elt: 329, defaultValue: "__Edit Text");
            _viewReportButton.Tooltip = Loc.Translate(elt: 330, defaultValue: "__Preview");
            _exportTxTextControl.Tooltip = Loc.Translate(elt: 587, defaultValue: "__Export as TxTextControl file");
            _exportASC.Tooltip = Loc.Translate(elt: 588, defaultValue: "__Export as ASCII");
            _sendEmailButton.Tooltip = Loc.Translate(elt: 794, defaultValue: "__Send by email");
        }
		
        /// <summary>
        /// Called from TranslateInsertTab, not from TranslateHomeTab, even though it sits in the
        /// HomeTab region.
        /// </summary>
        private void TranslateTranslationRibbonBar()
        {
            rbTranslation.Text = Loc.Translate(elt: 859, defaultValue: rbTranslation.Text);
            
            // Shares element id 13 with the Insert tab caption and the insert inline script
            // button, so all three show the same translated text.
            btnAddTranslation.Text = Loc.Translate(elt: 13, defaultValue: btnAddTranslation.Text);
            btnTranslationHighlight.Text = Loc.Translate(elt: 860, defaultValue: btnTranslationHighlight.Text);
            btnTranslationExport.Text = Loc.Translate(elt: 854, defaultValue: btnTranslationExport.Text);
            btnTranslationImport.Text = Loc.Translate(elt: 855, defaultValue: btnTranslationImport.Text);
        }
		#endregion HomeTab

		#region InsertTab
		/// <summary>
		/// Translates the Insert tab caption, then each Insert ribbon bar including the translation
		/// bar.
		/// </summary>
		private void TranslateInsertTab()
        {
            _insertTab.Text = Loc.Translate(elt: 13, defaultValue: _insertTab.Text);
            TranslatePagesRibbonBar();
            TranslateTablesRibbonBar();
            TranslateIllustrationsRibbonBar();
            TranslateLinksRibbonBar();
            TranslateHeadersAndFootersRibbonBar();
            TranslateTextRibbonBar();
            TranslateSymbolsRibbonBar();
            TranslateInlineScriptRibbonBar();
            TranslateTranslationRibbonBar();
        }

        /// <summary>
        /// Translates the inline script insert and remove buttons and the bar caption.
        /// </summary>
        private void TranslateInlineScriptRibbonBar()
        {
            btnInsertInlineScript.Text = Loc.Translate(elt: 13, defaultValue: btnInsertInlineScript.Text);
            // Id 270 is also used for the remove hyperlink and remove labels report buttons, so
            // these removal buttons share one translated text.
            btnRemoveInlineScript.Text = Loc.Translate(elt: 270, defaultValue: btnRemoveInlineScript.Text);
            rbInlineScripts.Text = Loc.Translate(elt: 745, defaultValue: rbInlineScripts.Text);
        }

        private void TranslatePagesRibbonBar()
        {
            _pagesRibbonBar.Text = Loc.Translate(elt: 25, defaultValue: _pagesRibbonBar.Text);

            _blankPageButton.Text = Loc.Translate(elt: 273, defaultValue: _blankPageButton.Text);
        }

        private void TranslateTablesRibbonBar()
        {
            _tablesRibbonBar.Text = Loc.Translate(elt: 23, defaultValue: _tablesRibbonBar.Text);

            _insertTableButton.Text = Loc.Translate(elt: 24, defaultValue: _insertTableButton.Text);
        }

        private void TranslateIllustrationsRibbonBar()
        {
            _illustrationsRibbonBar.Text = Loc.Translate(elt: 21, defaultValue: _illustrationsRibbonBar.Text);

            _imageButton.Text = Loc.Translate(elt: 22, defaultValue: _imageButton.Text);
        }

        private void TranslateLinksRibbonBar()
        {
            _linksRibbonBar.Text = Loc.Translate(elt: 267, defaultValue: _linksRibbonBar.Text);

            _hyperlinkButton.Text = Loc.Translate(elt: 269, defaultValue: _hyperlinkButton.Text);
            _removeHyperlinkButton.Text = Loc.Translate(elt: 270, defaultValue: _removeHyperlinkButton.Text);
        }

        /// <summary>
        /// Translates the header, footer and page number menus, including their edit, remove and
        /// reset entries.
        /// </summary>
        private void TranslateHeadersAndFootersRibbonBar()
        {
            _headersAndFootersRibbonBar.Text = Loc.Translate(elt: 16, defaultValue: _headersAndFootersRibbonBar.Text);

            _headerButton.Text = Loc.Translate(elt: 17, defaultValue: _headerButton.Text);
            _editHeaderButton.Text = Loc.Translate(elt: 18, defaultValue: _editHeaderButton.Text);
            _removeHeaderButton.Text = Loc.Translate(elt: 265, defaultValue: _removeHeaderButton.Text);

            _footerButton.Text = Loc.Translate(elt: 19, defaultValue: _footerButton.Text);
            _editFooterButton.Text = Loc.Translate(elt: 20, defaultValue: _editFooterButton.Text);
            _removeFooterButton.Text = Loc.Translate(elt: 266, defaultValue: _removeFooterButton.Text);

            _pageNumberButton.Text = Loc.Translate(elt: 137, defaultValue: _pageNumberButton.Text);
            _insertPageNumberButton.Text = Loc.Translate(elt: 138, defaultValue: _insertPageNumberButton.Text);
            _insertNumberOfPagesButton.Text = Loc.Translate(elt: 139, defaultValue: _insertNumberOfPagesButton.Text);
            _removePageNumbersButton.Text = Loc.Translate(elt: 140, defaultValue: _removePageNumbersButton.Text);
            _resetPageNumbersButton.Text = Loc.Translate(elt: 141, defaultValue: _resetPageNumbersButton.Text);
        }

        private void TranslateTextRibbonBar()
        {
            _textRibbonBar.Text = Loc.Translate(elt: 11, defaultValue: _textRibbonBar.Text);

            _textFrameButton.Text = Loc.Translate(elt: 12, defaultValue: _textFrameButton.Text);
            _showTextFrameMarkerLinesButtonItem.Text = Loc.Translate(elt: 264, defaultValue: _showTextFrameMarkerLinesButtonItem.Text);
        }

        private void TranslateSymbolsRibbonBar()
        {
            _symbolsRibbonBar.Text = Loc.Translate(elt: 262, defaultValue: _symbolsRibbonBar.Text);

            _insertSymbolButton.Text = Loc.Translate(elt: 263, defaultValue: _insertSymbolButton.Text);
        }
		#endregion InsertTab

		#region PageLayoutTab
		/// <summary>
		/// Translates the Page Layout tab caption, then its single page setup ribbon bar.
		/// </summary>
		private void TranslatePageLayoutTab()
        {
            _pageLayoutTab.Text = Loc.Translate(elt: 82, defaultValue: _pageLayoutTab.Text);
            TranslatePageSetupRibbonBar();
        }

        /// <summary>
        /// Translates margins, orientation, columns, breaks, page borders and the labels report
        /// entries, each falling back to the current text.
        /// </summary>
        private void TranslatePageSetupRibbonBar()
        {
            _pageSetupRibbonBar.Text = Loc.Translate(elt: 247, defaultValue: _pageSetupRibbonBar.Text);

            _marginsAndPaperButton.Text = Loc.Translate(elt: 248, defaultValue: _marginsAndPaperButton.Text);
            _orientationButtonItem.Text = Loc.Translate(elt: 249, defaultValue: _orientationButtonItem.Text);
            _portraitButtonItem.Text = Loc.Translate(elt: 250, defaultValue: _portraitButtonItem.Text);
            _landscapeButtonItem.Text = Loc.Translate(elt: 251, defaultValue: _landscapeButtonItem.Text);
            _columnsButton.Text = Loc.Translate(elt: 36, defaultValue: _columnsButton.Text);
            _oneColumnButtonItem.Text = Loc.Translate(elt: 252, defaultValue: _oneColumnButtonItem.Text);
            _twoColumnsButtonItem.Text = Loc.Translate(elt: 253, defaultValue: _twoColumnsButtonItem.Text);
            _threeColumnsButtonItem.Text = Loc.Translate(elt: 254, defaultValue: _threeColumnsButtonItem.Text);
            _moreColumnsButtonItem.Text = Loc.Translate(elt: 255, defaultValue: _moreColumnsButtonItem.Text);
            _breaksButtonItem.Text = Loc.Translate(elt: 256, defaultValue: _breaksButtonItem.Text);
            _breakPageButtonItem.Text = Loc.Translate(elt: 257, defaultValue: _breakPageButtonItem.Text);
            _breakColumnButtonItem.Text = Loc.Translate(elt: 48, defaultValue: _breakColumnButtonItem.Text);
            _breakTextWrappingButtonItem.Text = Loc.Translate(elt: 259, defaultValue: _breakTextWrappingButtonItem.Text);
            _breakNextPageButtonItem.Text = Loc.Translate(elt: 260, defaultValue: _breakNextPageButtonItem.Text);
            _breakContinousButtonItem.Text = Loc.Translate(elt: 261, defaultValue: _breakContinousButtonItem.Text);
            _pageBordersButton.Text = Loc.Translate(elt: 87, defaultValue: _pageBordersButton.Text);
            btnLabelsReport.Text = Loc.Translate(elt: 549, defaultValue: btnLabelsReport.Text);
            // Shares element id 270 with the other remove buttons, so it follows the same
            // translation entry.
            btnRemoveLabelsReport.Text = Loc.Translate(elt: 270, defaultValue: btnRemoveLabelsReport.Text);
        }
        #endregion PageLayoutTab
		#endregion Translate
		#endregion Methods
    }
}
