/*
 * Handlers for the Home tab's ribbon on the main form pass clipboard, search, font, paragraph,
 * list and line-spacing commands to _eventManager. The clipboard, find, replace and go-to handlers
 * are checked by Loc.OnControlTranslate and run their command only when it returns false. The
 * font, paragraph, list and spacing handlers skip that check and always forward. Handlers for
 * combo boxes, color pickers and the super/sub index buttons pass the sender cast with as, so a
 * sender of another type arrives as null. In this file only the control-characters handler changes
 * form state itself, by flipping its button's Checked flag.
 */
using System;
using DevComponents.DotNetBar;
using Kernel.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm
    {
        /// <summary>
        /// Gives the tab click to Loc only and drops the returned flag, because there is no command
        /// to suppress.
        /// </summary>
        private void OnHomeTabClick(object sender, EventArgs e)
        {
            Loc.OnControlTranslate(sender, e);
        }

        #region Clipboard

        /// <summary>
        /// Paste text from system clipboard
        /// </summary>
        private void OnPasteButtonClick(object sender, EventArgs e)
        {
            // A true result from Loc.OnControlTranslate means the click was handled there, so the
            // paste is not run; the cut and copy handlers below follow the same rule.
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnPasteButtonClick();
        }
        /// <summary>
        /// Cut selected text into clipboard
        /// </summary>
        private void OnCutButtonClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnCutButtonClick();
        }

        /// <summary>
        /// Copy selected text into clipboard
        /// </summary>
        private void OnCopyButtonClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnCopyButtonClick();
        }

        #endregion

        /// <summary>
        /// Open the Search teleBox and puts foucs on its search field
        /// </summary>
        private void OnFindButtonHomeItemClick(object sender, EventArgs e)
        {
            // Checked by Loc like the clipboard buttons, so a click that Loc consumes never
            // reaches the search command.
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnFindButtonHomeItemClick();
        }

        /// <summary>
        /// Open the teleBox at search and replace tab and puts focus on its search and replace field
        /// </summary>
        private void OnReplaceButtonHomeItemClick(object sender, EventArgs e)
        {
            // Uses the same Loc check as the find handler; only the manager method it calls is
            // different.
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnReplaceButtonHomeItemClick();
        }

        /// <summary>
        /// Uses the same Loc check as find and replace before the go-to command is forwarded.
        /// </summary>
        private void OnGoToButtonHomeClick(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnGoToButtonHomeClick();
        }

        #region Font

        /// <summary>
        /// From here on the font handlers call the event manager directly, with no Loc check, so
        /// every click runs its formatting command.
        /// </summary>
        private void OnBoldButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBoldButtonClick();
        }

        private void OnItalicButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnItalicButtonClick();
        }

        private void OnUnderlinedButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnUnderlinedButtonClick();
        }

        private void OnStrikeThroughButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStrikeThroughButtonClick();
        }

        private void OnFontSettingsButtonClick(object sender, EventArgs e)
        {
            // Font settings forwards with no arguments, unlike the combo and picker handlers
            // below, which hand over their sender.
            _eventManager.OnFontSettingsButtonClick();
        }

        /// <summary>
        /// Appliess changes made to the _fontSizeComboBox on the selected text or preview it otherwize
        /// </summary>
        private void OnFontSizeComboBoxTextChanged(object sender, EventArgs e)
        {
            // Passes the sender as a ComboBoxItem, so if the event came from another type of
            // control the manager receives null; the font name handler below does the same.
            _eventManager.OnFontSizeComboBoxTextChanged(sender as ComboBoxItem);
        }

        /// <summary>
        /// Appliess changes made to the _fontNameComboBox on the selected text or preview it otherwize
        /// </summary>
        private void OnFontNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            _eventManager.OnFontNameComboBoxSelectedIndexChanged(sender as ComboBoxItem);
        }

        /// <summary>
        /// Appliess changes made to the _fontColorPickerDropDown on the selected text or preview it otherwize
        /// </summary>
        private void OnFontColorPickerDropDownSelectedColorChanged(object sender, EventArgs e)
        {
            // Passes the picker control itself rather than a color value, and a sender that is not
            // a ColorPickerDropDown becomes null; the background handler and both picker-click
            // handlers pass their sender the same way.
            _eventManager.OnFontColorPickerDropDownSelectedColorChanged(sender as ColorPickerDropDown);
        }

        /// <summary>
        /// Appliess changes made to the _fontBackgroundPickerDropDown on the selected text or preview it otherwize
        /// </summary>
        private void OnFontBackgroundPickerDropDownSelectedColorChanged(object sender, EventArgs e)
        {
            _eventManager.OnFontBackgroundPickerDropDownSelectedColorChanged(sender as ColorPickerDropDown);
        }

        /// <summary>
        /// Opens a Color picker from _fontBackgroundPickerDropDown
        /// </summary>
        private void OnFontBackgroundPickerClicked(object sender, EventArgs e)
        {
            _eventManager.OnFontBackgroundPickerClicked(sender as ColorPickerDropDown);
        }

        /// <summary>
        /// Opens a Color picker from _fontColorPickerDropDown
        /// </summary>
        private void OnFontColorPickerClicked(object sender, EventArgs e)
        {
            _eventManager.OnFontColorPickerClicked(sender as ColorPickerDropDown);
        }

        /// <summary>
        /// Increase and decrease pass no size value, so any step that is applied comes from the
        /// manager.
        /// </summary>
        private void OnFontSizeIncreaseButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnFontSizeIncreaseButtonClick();
        }

        private void OnFontSizeDecreaseButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnFontSizeDecreaseButtonClick();
        }

        private void OnClearFormattingClicked(object sender, EventArgs e)
        {
            _eventManager.OnClearFormattingClicked();
        }

        /// <summary>
        /// The super and sub index handlers pass the clicked ButtonItem along, or null if the
        /// sender is of another type.
        /// </summary>
        private void OnSuperIndexButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnSuperIndexButtonClick(sender as ButtonItem);
        }

        private void OnSubIndexButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnSubIndexButtonClick(sender as ButtonItem);
        }
        #endregion

        #region Paragraph

        /// <summary>
        /// The alignment, indent, paragraph-settings and list handlers all forward straight to the
        /// event manager, with no Loc check and no arguments.
        /// </summary>
        private void OnLeftAlignButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnLeftAlignButtonClick();
        }

        private void OnCenterAlignButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnCenterAlignButtonClick();
        }

        private void OnRightAlignButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnRightAlignButtonClick();
        }

        private void OnJustifyAlignButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnJustifyAlignButtonClick();
        }

        private void OnIndentIncreaseButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnIndentIncreaseButtonClick();
        }

        private void OnIndentDecreaseButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnIndentDecreaseButtonClick();
        }

        private void OnParagraphSettingsButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnParagraphSettingsButtonClick();
        }

        private void OnControlCharsButtonClick(object sender, EventArgs e)
        {
            // The manager call runs first, and the Checked flip that follows is the only form
            // state this file changes.
            _eventManager.OnControlCharsButtonClick();
            // Because the flip comes after the call, any read of Checked during the manager call
            // still sees the value from before the click.
            _controlCharsButton.Checked = !_controlCharsButton.Checked;
        }

        private void OnUnorderedListButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnUnorderedListButtonClick();
        }

        private void OnFormatBulletsButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnFormatBulletsButtonClick();
        }

        /// <summary>
        /// Each of the five bullet-style buttons maps to its own manager method, and none of them
        /// passes the sender.
        /// </summary>
        private void OnBulletDiscButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBulletDiscButtonClick();
        }

        private void OnBulletDashButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBulletDashButtonClick();
        }

        private void OnBulletAsteriskButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBulletAsteriskButtonClick();
        }

        private void OnBulletDiamondButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBulletDiamondButtonClick();
        }

        private void OnBulletArrowButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnBulletArrowButtonClick();
        }

        private void OnOrderedListButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnOrderedListButtonClick();
        }

        private void OnFormatNumberedListsButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnFormatNumberedListsButtonClick();
        }

        /// <summary>
        /// Each numbered-list style button has its own handler and manager method, with no style
        /// value passed as an argument.
        /// </summary>
        private void OnList123ButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnList123ButtonClick();
        }

        private void OnListABCCapitalButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnListABCCapitalButtonClick();
        }

        private void OnListABCLowerButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnListABCLowerButtonClick();
        }

        private void OnListICaptitalButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnListICaptitalButtonClick();
        }

        private void OnListILowerButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnListILowerButtonClick();
        }

        /// <summary>
        /// The structured-list handlers mirror the numbered-list ones: one manager method per
        /// style, plus a separate format entry point.
        /// </summary>
        private void OnStructuredListButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStructuredListButtonClick();
        }

        private void OnStructuredList123ButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStructuredList123ButtonClick();
        }

        private void OnStructuredListABCCapitalButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStructuredListABCCapitalButtonClick();
        }

        private void OnStructuredListABCLowerButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStructuredListABCLowerButtonClick();
        }

        private void OnStructuredListICapitalButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStructuredListICapitalButtonClick();
        }

        private void OnStructuredListILowerButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnStructuredListILowerButtonClick();
        }

        private void OnFormatStructuredListButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnFormatStructuredListButtonClick();
        }

        #endregion

        #region Lines & paragraphs spacing
        /// <summary>
        /// No spacing value is passed here; which preset is applied depends only on which manager
        /// method is called.
        /// </summary>
        private void OnLineSpace10ButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnLineSpace10ButtonClick();
        }

        private void OnLineSpace115ButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnLineSpace115ButtonClick();
        }

        private void OnLineSpace15ButtonClick(object sender, EventArgs e)
        {
            _eventManager.OnLineSpace15ButtonClick();
        }
        #endregion
    }
}
