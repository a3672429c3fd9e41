/*
 * Handlers for the File tab's ribbon controls on the main form pass each click or selection change
 * on to _eventManager, which carries out the action. Most button handlers first give the event to
 * Loc.OnControlTranslate and call the manager only when that returns false. The compile-and-save,
 * number-format, culture, starting-location and context-language handlers skip that check and
 * always forward. Tab and combo-box clicks go to Loc alone, and three helpers take a line number
 * and pass it straight to the event manager's open methods.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Kernel.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm
    {
        /// <summary>
        /// Only Loc sees this click, and its return value is ignored because this handler has no
        /// action of its own to skip.
        /// </summary>
        private void OnFileTabClick(object sender, EventArgs e)
        {
            Loc.OnControlTranslate(sender, e);
        }

        /// <summary>
        /// Saves the project file
        /// </summary>
        private void OnFileSaveButtonClick(object sender, EventArgs e)
        {
            // When Loc.OnControlTranslate returns true, the click counts as consumed and the save
            // is skipped; the script and name handlers below use the same check.
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.OnFileSaveButtonClick();
        }

        /// <summary>
        /// Compiles, then saves the project file
        /// </summary>
        private void OnFileCompileSaveButtonClick(object sender, EventArgs e)
        {
            // Unlike plain save, this handler has no Loc check, so every click reaches the event
            // manager.
            _eventManager.OnFileCompileSaveButtonClick();
        }

        private void evOpenScriptReport(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.evOpenScriptReport();
        }
        private void evEditName(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.evEditName();
        }
        private void evOpenScriptHeader(object sender, EventArgs e)
        {
            if (!Loc.OnControlTranslate(sender, e))
                _eventManager.evOpenScriptHeader();
        }

        private void evApplyNumberOfDigitsByDefaultChanged(object sender, CheckBoxChangeEventArgs e)
        {
            _eventManager.evApplyNumberOfDigitsByDefaultChanged();
        }

        private void evCultureChanged(object sender, EventArgs e)
        {
            // The as cast gives null when the sender is not a ComboBoxItem, and that null is
            // passed on unchanged; the starting-location and context-language handlers below work
            // the same way.
            _eventManager.evCultureChanged(sender as ComboBoxItem);
        }

        private void evCultureDecimalDigitsChanged(object sender, EventArgs e)
        {
            _eventManager.evCultureDecimalDigitsChanged();
        }

        private void evCultureDecimalSeparatorChanged(object sender, EventArgs e)
        {
            _eventManager.evCultureDecimalSeparatorChanged();
        }

        private void evCultureGroupSeparatorChanged(object sender, EventArgs e)
        {
            _eventManager.evCultureGroupSeparatorChanged();
        }

        private void evStartingLocationChanged(object sender, EventArgs e)
        {
            _eventManager.evStartingLocationChanged(sender as ComboBoxItem);
        }

        private void evContextTreeLanguageChanged(object sender, EventArgs e)
        {
            _eventManager.evContextTreeLanguageChanged(sender as ComboBoxItem);
        }

        /// <summary>
        /// Not tied to a control event: it takes a line number and passes it to the event manager,
        /// and the two helpers after it do the same for source code and the script header.
        /// </summary>
        private void openScriptReport(int lineNumber)
        {
            _eventManager.openScriptReport(lineNumber);
        }

        private void openSourceCode(int lineNumber)
        {
            _eventManager.openSourceCode(lineNumber);
        }

        private void openScriptHeader(int lineNumber)
        {
            _eventManager.openScriptHeader(lineNumber);
        }

        private void OnStatingLocationClick(object sender, EventArgs e)
        {
            Loc.OnControlTranslate(sender, e);
        }

        private void OnContexteLanguageClick(object sender, EventArgs e)
        {
            Loc.OnControlTranslate(sender, e);
        }

        private void OnCultureClick(object sender, EventArgs e)
        {
            Loc.OnControlTranslate(sender, e);
        }
    }
}
