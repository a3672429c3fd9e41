/*
 * Translates the View tab and the table, object and code-editor tool groups of the main form, and
 * handles the code-editor tab's buttons. Each Translate method reads a control's current text,
 * passes it with a numeric id to Loc.Translate, and writes the result back into the same property.
 * It then calls the narrower Translate methods for the ribbon bars it contains. The code-editor
 * button handlers use the Loc.OnControlTranslate check seen on the other tabs and forward to
 * _eventManager only when it returns false.
 */
using System;
using DevComponents.DotNetBar;
using Kernel.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm
    {
        /// <summary>
        /// Entry point for the View tab: it sets the tab caption first, then the document-views bar
        /// and the show bar.
        /// </summary>
        private void TranslateViewTab()
        {
            // Because the result replaces _viewTab.Text, a second call hands the already
            // translated caption back to Loc.Translate as its second argument; every Translate
            // line in this file that reads a control's own property works this way.
            _viewTab.Text = Loc.Translate(98, _viewTab.Text);

            TranslateDocumentViewsRibbonBar();
            TranslateShowRibbonBar();
        }

        private void TranslateDocumentViewsRibbonBar()
        {
            _documentViewsRibbonBar.Text = Loc.Translate(81, _documentViewsRibbonBar.Text);
            _pageLayoutButton.Text = Loc.Translate(82, _pageLayoutButton.Text);
            _draftButton.Text = Loc.Translate(83, _draftButton.Text);
            _zoomButton.Text = Loc.Translate(84, _zoomButton.Text);
            _customZoomButton.Text = Loc.Translate(336, _customZoomButton.Text);
        }

        /// <summary>
        /// Covers the bar caption and its five toggle controls, each with its own id.
        /// </summary>
        private void TranslateShowRibbonBar()
        {
            _showRibbonBar.Text = Loc.Translate(80, _showRibbonBar.Text);
            _horizontalRulerCheckBox.Text = Loc.Translate(314, _horizontalRulerCheckBox.Text);
            _verticalRulerCheckBox.Text = Loc.Translate(315, _verticalRulerCheckBox.Text);
            _statusBarCheckBox.Text = Loc.Translate(316, _statusBarCheckBox.Text);
            _btnShowVariableNames.Text = Loc.Translate(625, _btnShowVariableNames.Text);
            _tableGridLinesButton.Text = Loc.Translate(50, _tableGridLinesButton.Text);
        }
        
        /// <summary>
        /// Sets the group's GroupTitle rather than a Text property, then moves on to the Layout
        /// tab.
        /// </summary>
        private void TranslateTableToolsGroup()
        {
            _tableTabItemGroup.GroupTitle = Loc.Translate(312, _tableTabItemGroup.GroupTitle);

            TranslateLayoutTab();
        }

        /// <summary>
        /// Translates the Layout tab caption, then each of its five ribbon bars in turn.
        /// </summary>
        private void TranslateLayoutTab()
        {
            _layoutTabItem.Text = Loc.Translate(99, _layoutTabItem.Text);

            TranslateTableLayoutRibbonBar();
            TranslateTableRowsColumnsRibbonBar();
            TranslateTableMergeRibbonBar();
            TranslateTableAlignmentRibbonBar();
            TranslateTableColumnsSizeRibbonBar();
        }

        private void TranslateTableLayoutRibbonBar()
        {
            // Id 24 is used for this bar, _selectTableTableButton and _deleteTableTableButton, so
            // all three ask Loc.Translate for the same entry.
            _tableRibbonBar.Text = Loc.Translate(24, _tableRibbonBar.Text);
            _selectTableButton.Text = Loc.Translate(46, _selectTableButton.Text);
            _selectTableTableButton.Text = Loc.Translate(24, _selectTableTableButton.Text);
            _selectCellButton.Text = Loc.Translate(47, _selectCellButton.Text);
            _selectColumnButton.Text = Loc.Translate(48, _selectColumnButton.Text);
            _selectRowButton.Text = Loc.Translate(49, _selectRowButton.Text);
            _tableSettingsButton.Text = Loc.Translate(51, _tableSettingsButton.Text);
        }

        private void TranslateTableRowsColumnsRibbonBar()
        {
            _rowsColumnsRibbonBar.Text = Loc.Translate(34, _rowsColumnsRibbonBar.Text);
            _deleteTableButton.Text = Loc.Translate(35, _deleteTableButton.Text);
            _deleteTableTableButton.Text = Loc.Translate(24, _deleteTableTableButton.Text);
            _deleteTableColumnsButton.Text = Loc.Translate(36, _deleteTableColumnsButton.Text);
            _deleteTableRowsButton.Text = Loc.Translate(37, _deleteTableRowsButton.Text);
            _deleteTableCellsButton.Text = Loc.Translate(38, _deleteTableCellsButton.Text);
            _deleteTableShiftCellsLeftButton.Text = Loc.Translate(39, _deleteTableShiftCellsLeftButton.Text);
            _deleteTableDeleteEntireRowButton.Text = Loc.Translate(40, _deleteTableDeleteEntireRowButton.Text);
            _deleteTableDeleteEntireColumnButton.Text = Loc.Translate(41, _deleteTableDeleteEntireColumnButton.Text);
            _insertRowAboveButton.Text = Loc.Translate(42, _insertRowAboveButton.Text);
            _insertRowBelowButton.Text = Loc.Translate(43, _insertRowBelowButton.Text);
            _insertColumnLeftButton.Text = Loc.Translate(44, _insertColumnLeftButton.Text);
            _insertColumnRightButton.Text = Loc.Translate(45, _insertColumnRightButton.Text);
        }

        private void TranslateTableMergeRibbonBar()
        {
            _mergeRibbonBar.Text = Loc.Translate(28, _mergeRibbonBar.Text);
            _mergeCellsButton.Text = Loc.Translate(29, _mergeCellsButton.Text);
            _splitCellsButton.Text = Loc.Translate(30, _splitCellsButton.Text);
            _splitTableButton.Text = Loc.Translate(31, _splitTableButton.Text);
            _splitTableAboveButton.Text = Loc.Translate(32, _splitTableAboveButton.Text);
            _splitTableBelowButton.Text = Loc.Translate(33, _splitTableBelowButton.Text);
        }

        private void TranslateTableAlignmentRibbonBar()
        {
            // The tooltips below differ from the rest of the file: their second argument is a
            // literal string beginning with "__" instead of the control's current value, so
            // repeated calls always pass the same text.
            _tableAlignmentRibbonBar.Text = Loc.Translate(27, _tableAlignmentRibbonBar.Text);
            _topLeftButton.Tooltip = Loc.Translate(440, "__Top left");
            _topCenterButton.Tooltip = Loc.Translate(441, "__Top center");
            _topRightButton.Tooltip = Loc.Translate(442, "__Top right");
            _topJustifiedButton.Tooltip = Loc.Translate(443, "__Top justified");
            _middleLeftButton.Tooltip = Loc.Translate(444, "__Middle left");
            _middleCenterButton.Tooltip = Loc.Translate(445, "__Middle center");
            _middleRightButton.Tooltip = Loc.Translate(446, "__Middle right");
            _middleJustifiedButton.Tooltip = Loc.Translate(447, "__Middle justified");
            _bottomLeftButton.Tooltip = Loc.Translate(448, "__Bottom left");
            _bottomCenterButton.Tooltip = Loc.Translate(449, "__Bottom center");
            _bottomRightButton.Tooltip = Loc.Translate(450, "__Bottom right");
            _bottomJustifiedButton.Tooltip = Loc.Translate(451, "__Bottom justified");
        }

        /// <summary>
        /// Sets the object group title, then the format tab caption and the arrange bar.
        /// </summary>
        private void TranslateObjectToolsGroup()
        {
            _objectTabItemGroup.GroupTitle = Loc.Translate(313, _objectTabItemGroup.GroupTitle);

            TranslateObjectFormatTab();
            TranslateObjectArrangeTab();
        }

        private void TranslateObjectFormatTab()
        {
            // Only the tab caption is translated here; no controls inside the format tab are
            // touched.
            _objectFormatTabItem.Text = Loc.Translate(297, _objectFormatTabItem.Text);
        }

        private void TranslateObjectArrangeTab()
        {
            _objectArrangeRibbonBar.Text = Loc.Translate(274, _objectArrangeRibbonBar.Text);
            _objectPositionButton.Text = Loc.Translate(275, _objectPositionButton.Text);
            // Left and right position use ids 148 and 150, outside the range the nearby lines use;
            // changing them changes which entry Loc.Translate looks up.
            _objectLeftPositionButton.Text = Loc.Translate(148, _objectLeftPositionButton.Text);
            _objectCenterPositionButton.Text = Loc.Translate(277, _objectCenterPositionButton.Text);
            _objectRightPositionButton.Text = Loc.Translate(150, _objectRightPositionButton.Text);
            _objectSendToBackButton.Text = Loc.Translate(279, _objectSendToBackButton.Text);
            _objectSendBackwardButton.Text = Loc.Translate(281, _objectSendBackwardButton.Text);
            _objectSendBehindTextButton.Text = Loc.Translate(282, _objectSendBehindTextButton.Text);
            _objectBringToFrontButton.Text = Loc.Translate(283, _objectBringToFrontButton.Text);
            _objectBringForwardButton.Text = Loc.Translate(285, _objectBringForwardButton.Text);
            _objectBringInFrontOfTextButton.Text = Loc.Translate(286, _objectBringInFrontOfTextButton.Text);
            _objectWrapTextButton.Text = Loc.Translate(287, _objectWrapTextButton.Text);
            _objectWrapInLineWithTextButton.Text = Loc.Translate(288, _objectWrapInLineWithTextButton.Text);
            _objectWrapTopAndBottomButton.Text = Loc.Translate(289, _objectWrapTopAndBottomButton.Text);
            _objectWrapSquareButton.Text = Loc.Translate(290, _objectWrapSquareButton.Text);
            _objectWrapBehindTextButton.Text = Loc.Translate(291, _objectWrapBehindTextButton.Text);
            _objectWrapInFrontOfTextButton.Text = Loc.Translate(292, _objectWrapInFrontOfTextButton.Text);
        }

        /// <summary>
        /// Only the bar caption is translated, and TranslateLayoutTab calls this method last.
        /// </summary>
        private void TranslateTableColumnsSizeRibbonBar()
        {
            _columnSizeRibbonBar.Text = Loc.Translate(684, _columnSizeRibbonBar.Text);
        }

        /// <summary>
        /// Covers the code-editor tab caption and its search, indent and paragraph bars in one
        /// method; neither the View tab nor the tool-group methods in this file call it.
        /// </summary>
        private void TranslateCodeEditorToolsGroup()
        {
            _codeEditorTabItem.Text = Loc.Translate(709, _codeEditorTabItem.Text);

            _searchRibbonBarCodeEditor.Text = Loc.Translate(710, _searchRibbonBarCodeEditor.Text);
            // Find and replace use small ids rather than ids from the 71x range that this tab's
            // own captions use.
            _findButtonItemCodeEditor.Text = Loc.Translate(1, _findButtonItemCodeEditor.Text);
            _replaceButtonItemCodeEditor.Text = Loc.Translate(2, _replaceButtonItemCodeEditor.Text);

            _indentRibbonBarCodeEditor.Text = Loc.Translate(711, _indentRibbonBarCodeEditor.Text);
            _indentIncreaseButtonCodeEditor.Text = Loc.Translate(425, _indentIncreaseButtonCodeEditor.Text);
            _indentDecreaseButtonCodeEditor.Text = Loc.Translate(426, _indentDecreaseButtonCodeEditor.Text);
            _autoIndentButtonCodeEditor.Text = Loc.Translate(712, _autoIndentButtonCodeEditor.Text);

            _paragraphRibbonBarCodeEditor.Text = Loc.Translate(5, _paragraphRibbonBarCodeEditor.Text);
            _commentCodeButton.Text = Loc.Translate(713, _commentCodeButton.Text);
            _uncommentCodeButton.Text = Loc.Translate(714, _uncommentCodeButton.Text);
            _braceCodeButton.Text = Loc.Translate(715, _braceCodeButton.Text);
        }

        /// <summary>
        /// The tab click goes to Loc alone, and the returned flag is dropped because the tab has no
        /// command.
        /// </summary>
        private void OnCodeEditorTabItemClick(object sender, EventArgs e)
        {
            Loc.OnControlTranslate(sender, e);
        }

        /// <summary>
        /// Each code-editor button below runs its manager command only when Loc.OnControlTranslate
        /// returns false, the same check the Home tab's clipboard and find handlers use.
        /// </summary>
        private void OnIndentCodeButtonClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnIndentCodeButtonClick();
        }

        private void OnUncommentButtonClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnUncommentButtonClick();
        }

        private void OnBraceButtonClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnBraceButtonClick();
        }

        private void OnCommentButtonClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnCommentButtonClick();
        }

        /// <summary>
        /// The source-code find and replace handlers are separate from the Home tab ones and call
        /// their own manager methods.
        /// </summary>
        private void OnFindButtonSourceCodeClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnFindButtonSourceCodeClick();
        }

        private void OnReplaceButtonSourceCodeClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnReplaceButtonSourceCodeClick();
        }

        /// <summary>
        /// Unlike the Home tab's indent handlers, which skip the Loc check, these two source-code
        /// indent handlers are checked before forwarding.
        /// </summary>
        private void OnIndentIncreaseButtonSourceCodeClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnIndentIncreaseButtonSourceCodeClick();
        }

        private void OnIndentDecreaseButtonSourceCodeClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnIndentDecreaseButtonSourceCodeClick();
        }
    }
}
