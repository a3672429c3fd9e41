/*
 * Keeps the report structure in step with the TX Text Control document: each table, text frame,
 * text field, image or barcode created or deleted in the editor is mirrored into Structure, but
 * only while control events are enabled and the view is not the viewer. It also manages the dirty
 * marker in the window title and the code-editor tab pages beside the fixed report tab. The ribbon
 * is refreshed when a switch leaves or enters the report tab. Keyboard shortcuts drive printing,
 * saving, parsing and compiling, and toggling between view and edit. Option commands maintain
 * translation IDs and translation files, export or import translations for every stored analysis,
 * and export change history as CSV.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Kernel.dotnet;
using Kernel.dotnet.ReportGenerator;
using Kernel.dotnet.wrapper;
using Presentation.Winforms.RMF;

namespace Presentation.Winforms.ReportGenerator
{
    public partial class MainForm : Office2007RibbonForm
    {
        #region Events

        /// <summary>
        /// Explorer - add table event
        /// </summary>
        /// <param name="table">Table to be added</param>
        private void explorerAddTable(TXTextControl.Table table)
        {
            // Registers the new table under the text part currently selected in the field manager,
            // so it lands in the part the user is editing.
            Structure.AddTable(table, _fieldManager.TextPartSelected, -1);
        }

        /// <summary>
        /// Explorer - add content event
        /// </summary>
        /// <param name="textFrame">TextFrame to be added</param>
        private void explorerAddTextFrame(TXTextControl.TextFrame textFrame)
        {
            // Like tables, the new frame is attached to the text part currently selected in the
            // field manager.
            Structure.AddTextFrame(textFrame, _fieldManager.TextPartSelected, -1);
        }

        /// <summary>
        /// Explorer - remove text field
        /// </summary>
        /// <param name="textField">Text field to be removed</param>
        private void explorerRemoveTextField(TXTextControl.TextField textField)
        {
            Structure.RemoveTextField(textField);
        }

        /// <summary>
        /// Explorer - remove image
        /// </summary>
        /// <param name="imageField">Image field to be removed</param>
        private void explorerRemoveImage(TXTextControl.Image imageField)
        {
            Structure.RemoveImageField(imageField);
        }

        /// <summary>
        /// Explorer - remove barcode
        /// </summary>
        /// <param name="frame">BarcodeFrame field to be removed</param>
        private void explorerRemoveBarcode(TXTextControl.DataVisualization.BarcodeFrame frame)
        {
            Structure.RemoveBarcodeField(frame);
        }

        /// <summary>
        /// Explorer - remove table
        /// </summary>
        /// <param name="table">Table to be removed</param>
        private void explorerRemoveTable(TXTextControl.Table table)
        {
            Structure.RemoveTableSimple(table);
        }

        /// <summary>
        /// Explorer - remove textframe
        /// </summary>
        /// <param name="textFrame">TextFrame to be removed</param>
        private void explorerRemoveTextFrame(TXTextControl.TextFrame textFrame)
        {
            Structure.RemoveTextFrame(textFrame);
            // update the label report flag
            btnLabelsReport.Checked = Structure.IsLabelsReport;
            // Removal of the labels report stays possible only while Structure still reports one
            // after this frame is gone.
            btnRemoveLabelsReport.Enabled = Structure.IsLabelsReport;
        }

        /// <summary>
        /// When a table is created
        /// </summary>
        private void OnTextControlTableCreated(object sender, TXTextControl.TableEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Every handler below uses the same two guards, so edits made while
            // TextControl.DisableEvents is set, or while the viewer is shown, never reach
            // Structure.
            explorerAddTable(e.Table);
        }

        /// <summary>
        /// When a table is deleted
        /// </summary>
        private void OnTextControlTableDeleted(object sender, TXTextControl.TableEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Uses the simple table removal on Structure, the counterpart of AddTable in
            // explorerAddTable.
            explorerRemoveTable(e.Table);
        }

        /// <summary>
        /// When a textframe is deleted
        /// </summary>
        private void OnTextControlTextFrameDeleted(object sender, TXTextControl.TextFrameEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Goes through explorerRemoveTextFrame so the labels-report buttons are refreshed as
            // well as the structure.
            explorerRemoveTextFrame(e.TextFrame);
        }

        /// <summary>
        /// When a textframe is created
        /// </summary>
        private void OnTextControlTextFrameCreated(object sender, TXTextControl.TextFrameEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // A frame drawn in the editor is registered under the currently selected text part.
            explorerAddTextFrame(e.TextFrame);
        }

        /// <summary>
        /// When a text field is created
        /// </summary>
        private void OnTextControlTextFieldCreated(object sender, TXTextControl.TextFieldEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Routes the new field to explorerAddTextField, the counterpart of
            // explorerRemoveTextField.
            explorerAddTextField(e.TextField);
        }

        /// <summary>
        /// When a text field is deleted
        /// </summary>
        private void OnTextControlTextFieldDeleted(object sender, TXTextControl.TextFieldEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Removes the matching entry from Structure through explorerRemoveTextField.
            explorerRemoveTextField(e.TextField);
        }

        /// <summary>
        /// When a image is created
        /// </summary>
        private void OnTextControlImageCreated(object sender, TXTextControl.ImageEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Mirrors an inserted image into Structure.
            explorerAddImage(e.Image);
        }

        /// <summary>
        /// When a image is deleted
        /// </summary>
        private void OnTextControlImageDeleted(object sender, TXTextControl.ImageEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Removes the image entry from Structure.
            explorerRemoveImage(e.Image);
        }

        /// <summary>
        /// When a barcode is created
        /// </summary>
        private void OnTextControlBarcodeCreated(object sender, TXTextControl.DataVisualization.BarcodeEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Mirrors an inserted barcode frame into Structure.
            explorerAddBarcode(e.BarcodeFrame);
        }

        /// <summary>
        /// When a barcode is deleted
        /// </summary>
        private void OnTextControlBarcodeDeleted(object sender, TXTextControl.DataVisualization.BarcodeEventArgs e)
        {
            // do not throw event if not in structure mode
            if (TextControl.DisableEvents || _currentView == eDisplayMode.Viewer) return;
            // Removes the barcode entry from Structure.
            explorerRemoveBarcode(e.BarcodeFrame);
        }

        #endregion

        #region File Session

        /// <summary>
        /// Remove asterisk from title to show that the file is saved.
        /// </summary>
        private void RemoveAsteriskFromWindowTitle()
        {
            // Only one trailing asterisk is stripped, so "Report*" becomes "Report" and an
            // unmarked title is left as it is.
            if (Text.EndsWith("*"))
            {
                // Removes exactly the last character, which the check above proved is the
                // asterisk.
                Text = Text.Remove(Text.Length - 1, 1);
            }
        }

        /// <summary>
        /// Add asterisk to title to show that the file has been modified
        /// </summary>
        private void AddAsteriskToWindowTitle()
        {
            // The check keeps repeated modifications from stacking markers, so the title never
            // becomes "Report**".
            if (!Text.EndsWith("*"))
            {
                // Appends the single dirty marker that RemoveAsteriskFromWindowTitle later strips.
                Text = Text + "*";
            }
        }
        #endregion

        #region TabPages

        /// <summary>
        /// Close one tab
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">the event arguments</param>
        private void evCloseTabPage(object sender, CloseEventArgs e)
        {
            // Looks up the tab being closed by the index the close event reports.
            var tabPage = tcMain.TabPages[e.SelectedIndex] as TabPageReportGenerator;
            // The report tab can never be closed; returning here leaves it in place without a
            // prompt.
            if (tabPage.PageType == TabPageReportGenerator.ePageType.Report) return;
            if (tabPage.IsDirty)
            {
                // Only dirty pages ask; Yes saves through the page's code editor, No closes
                // without saving, and Cancel keeps the tab open.
                var dlgRes = MessageBox.Show(Loc.Translate(667, "__Do you want to save changes made on '{0}' ?", tabPage.Text),
                                             Loc.Translate(533, "__Script"),
                                             MessageBoxButtons.YesNoCancel);

                // Cancel returns before the removal below, so the page and its unsaved changes
                // survive.
                if (dlgRes == DialogResult.Yes) tabPage.GetCodeEditor()?.Save();
                else if (dlgRes == DialogResult.Cancel) return;
            }
            // Reached after a clean page, a Yes answer or a No answer.
            tcMain.TabPages.Remove(tabPage);
        }

        /// <summary>
        /// Display ribbon when switching back to report, remove it when coming back on code
        /// </summary>
        /// <param name="sender">The caller</param>
        /// <param name="e">the event arguments</param>
        private void evTabSwitch(object sender, TabSwitchEventArgs e)
        {
            // The page type of the tab being entered decides, together with the old one, whether
            // the ribbon must change.
            var newType = ((TabPageReportGenerator)tcMain.TabPages[e.NewIndex]).PageType;
            // An old index of -1 means no tab was selected before, so the ribbon is always
            // refreshed in that case.
            if (e.OldIndex != -1)
            {
                var oldType = ((TabPageReportGenerator)tcMain.TabPages[e.OldIndex]).PageType;
                // One of them is the report tabpage ? update the ribbon
                if (oldType == TabPageReportGenerator.ePageType.Report || newType == TabPageReportGenerator.ePageType.Report)
                {
                    // Switching between two code tabs skips this call; the ribbon is rebuilt only
                    // when leaving or entering the report tab.
                    UpdateRibbonControl();
                }
            }
            else UpdateRibbonControl();
        }

        /// <summary>
        /// Create a new tabpage if required and select it
        /// </summary>
        /// <param name="type">The tabpage type</param>
        /// <param name="name">The data name</param>
        /// <param name="id">its ID</param>
        /// <returns></returns>
        private TabPageReportGenerator AddTabPage(TabPageReportGenerator.ePageType type, string name = null, int id = -1)
        {
            // Search if logic page already opened
            TabPageReportGenerator tabPage = null;
            // Reuses an open page instead of opening a duplicate.
            foreach (TabPageReportGenerator buf in tcMain.TabPages)
            {
                if (buf.PageType == type)
                {
                    // Single-instance kinds match on type alone; other kinds need the same data
                    // name and ID, so two Script pages named "X" with IDs 3 and 4 are separate
                    // tabs.
                    if (pageCannotBeOpenedMoreThanOnce(type) || (buf.DataName == name && buf.ID == id))
                    {
                        tabPage = buf;
                        break;
                    }
                }
            }
            // The check follows the search, so a Report request throws whether or not a report tab
            // exists; that tab is never created here.
            if (type == TabPageReportGenerator.ePageType.Report)
            {
                // The fixed report tab is the only Report page.
                throw new ArgumentException("Adding TabPage 'Report' should not be possible!");
            }
            // this is a new page
            if (tabPage == null)
            {
                // ScriptReport and SourceCode pages store no data name and an ID of -1, since they
                // are single-instance and matched by type alone.
                tabPage = new TabPageReportGenerator
                {
                    PageType = type,
                    DataName = (type == TabPageReportGenerator.ePageType.ScriptReport || type == TabPageReportGenerator.ePageType.SourceCode) ? null : name,
                    ID = (type == TabPageReportGenerator.ePageType.ScriptReport || type == TabPageReportGenerator.ePageType.SourceCode) ? -1 : id
                };
                // Each new page hosts a CodeEditor built on the shared Structure and on the page
                // itself, which GetCodeEditor later returns.
                tabPage.Controls.Add(new CodeEditor(Structure, tabPage));
                // Script, ScriptReport and SourceCode tabs are titled with the given name,
                // ScriptHeader gets a fixed title, and all other kinds combine ID and name, such
                // as "n°12 - Total" for ID 12.
                if (type == TabPageReportGenerator.ePageType.Script || type == TabPageReportGenerator.ePageType.ScriptReport || type == TabPageReportGenerator.ePageType.SourceCode)
                {
                    tabPage.Text = name;
                }
                else if (type == TabPageReportGenerator.ePageType.ScriptHeader)
                {
                    tabPage.Text = "Script Header";
                }
                else tabPage.Text = String.Format("n°{0} - {1}", id, name);
                // New pages go at the end of the tab strip.
                tcMain.TabPages.Add(tabPage);
            }
            // Refresh code and select tab
            tabPage.GetCodeEditor()?.RefreshCodeTab(id);
            // The code is refreshed with the requested ID even when an existing page was reused,
            // then that page becomes the selected tab.
            tcMain.SelectedTab = tabPage;

            // Callers get the selected page, whether it was reused or new.
            return tabPage;
        }

        /// <summary>
        /// Report, ScriptReport, SourceCode and ScriptHeader pages exist at most once; other kinds
        /// may be open once per data name and ID pair.
        /// </summary>
        private bool pageCannotBeOpenedMoreThanOnce(TabPageReportGenerator.ePageType type)
        {
            return type == TabPageReportGenerator.ePageType.Report || type == TabPageReportGenerator.ePageType.ScriptReport || type == TabPageReportGenerator.ePageType.SourceCode || type == TabPageReportGenerator.ePageType.ScriptHeader;
        }

        /// <summary>
        /// Is the current tab a code editor
        /// </summary>
        /// <returns>True, it this a code editor</returns>
        public bool IsCurrentCodeEditor()
        {
            // Relies on every tab in tcMain being a TabPageReportGenerator; the result is true
            // only when the selected page yields a code editor.
            return ((TabPageReportGenerator)tcMain.SelectedTab).GetCodeEditor() != null;
        }

        /// <summary>
        /// Get current code editor or null
        /// </summary>
        /// <returns>current code editor</returns>
        private CodeEditor GetCurrentCodeEditor()
        {
            // Returns null when the selected page has no code editor, which the Ctrl+S handler
            // uses to leave saving to the editor.
            return ((TabPageReportGenerator)tcMain.SelectedTab).GetCodeEditor();
        }

        #endregion

        #region Ribbon

        /// <summary>
        /// Main form key down even in order to activate short cuts
        /// </summary>
        /// <param name="sender">the caller</param>
        /// <param name="e">Key event</param>
        private void OnMainFormKeyDown(object sender, KeyEventArgs e)
        {
            // Handles the shortcuts at form level.
            switch (e.KeyCode)
            {
                case Keys.P:
                    // Only plain Ctrl+P prints, and the report tab is selected first so printing
                    // acts on the report whichever tab was active.
                    if (e.Control && !e.Alt && !e.Shift)
                    {
                        tcMain.SelectedTab = tpReport;
                        Print();
                    }
                    break;

                case Keys.S:
                    // Ctrl+S and Ctrl+Shift+S both save; Shift also parses and compiles
                    // afterwards.
                    if (e.Control && !e.Alt)
                    {
                        // With a code editor tab active, the form-level save is skipped.
                        if (GetCurrentCodeEditor() != null) return;
                        // Saving is allowed only for a DirectData source, a client source ID, or a
                        // user with special rights; everyone else returns without saving.
                        if (SourceMode != eSource.DirectData
                            && !SourceID.IsClient()
                            && !HN_UserConfiguration.GetInstance().HasSpecialRights()) return;

                        // The report is saved before the Shift branch, so parsing works on what
                        // was just saved.
                        Save(true);
                        // The compile step runs only after a successful parse; on a failed parse
                        // the navigation tree keeps its previous state.
                        if (e.Shift)
                        {
                            tcMain.SelectedTab = tpReport;
                            if (Structure.ParseAll())
                            {
                                //rebuild treeview
                                _contextTreeControl.BuildNavigation();
                                CodeCompiler.CompileStructure(Structure, _errors);
                            }
                        }
                    }
                    break;

                case Keys.F2:
                    // Errors from earlier runs are cleared so the list holds only this parse and
                    // compile.
                    _errors.Clear();
                    WaitForm.ShowForm(Loc.Translate(347, "__Processing document"),
                        Loc.Translate(348, "__Please wait"),
                        Loc.Translate(858, "__Parsing and Compiling report.."));

                    // The order matters: the context tree's data is saved, its current parameters
                    // update the definitions, and the data goes into the buffer before ParseAll
                    // reads it.
                    _contextTreeControl.SaveData();
                    Structure.UpdateDefinitions(_contextTreeControl.GetCurrentParameters());
                    Structure.DataToBuffer();
                    // As with Ctrl+Shift+S, navigation is rebuilt and the structure compiled only
                    // when parsing succeeds.
                    if (Structure.ParseAll())
                    {
                        _contextTreeControl.BuildNavigation();
                        CodeCompiler.CompileStructure(Structure, _errors);
                    }

                    // Closes the wait form shown before parsing.
                    WaitForm.CloseForm();
                    break;

                case Keys.F5: // View or Edit Report
                    {
                        // F5 does nothing when neither the view nor the edit button is visible, so
                        // the shortcut obeys the same availability as the ribbon.
                        if (!_editReportButton.Visible && !_viewReportButton.Visible) break;
                        tcMain.SelectedTab = tpReport;
                        // Toggles: from the editor it views the report, from any other mode it
                        // returns to editing.
                        if (_currentView == eDisplayMode.Editor)
                        {
                            _eventManager.evViewReport();
                        }
                        else
                        {
                            _eventManager.evEditReport();
                        }
                        break;
                    }
            }
        }

        #endregion

        #region OPTIONS

        /// <summary>
        /// Assigns IDs to every ContextProperty or ContextClass attribute line whose TranslateID is
        /// 0 in the files of the chosen folder, with no subfolders. A first pass collects the
        /// existing IDs and a second pass rewrites the files that have zero IDs.
        /// </summary>
        private void evApplyTranslationIDs(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            // Groups: 1 is the text before the attribute, 2 the attribute kind, 3 the ID digits
            // and 4 the default label.
            var validLine = new Regex(@"(.*?)\[(ContextProperty|ContextClass)\(TranslateID = (\d+), DefaultLabel = \""(.+?)\""\)\]");
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK) return;
            // Ends one above the highest ID found; if IDs 5 and 17 exist, new labels start at 18.
            int nextID = 1;
            Dictionary<string, int> knownTranslations = new Dictionary<string, int>();
            List<string> noIDFiles = new List<string>();
            foreach (string f in Directory.GetFiles(folderBrowserDialog.SelectedPath))
            {
                string[] lines = File.ReadAllLines(f, Encoding.Default);
                for (int i = 0; i < lines.Length; i++)
                {
                    Match match = validLine.Match(lines[i]);
                    if (!match.Success) continue;
                    // In the first pass a zero ID only marks the file for rewriting; every other
                    // ID is recorded.
                    int translateID = int.Parse(match.Groups[3].Value);
                    if (translateID == 0)
                    {
                        if (!noIDFiles.Contains(f)) noIDFiles.Add(f);
                    }
                    else
                    {
                        if (!knownTranslations.ContainsKey(match.Groups[4].Value))
                        {
                            // The first ID seen for a label wins, so later lines with the same
                            // label reuse it.
                            knownTranslations.Add(match.Groups[4].Value, translateID);
                        }
                        if (translateID >= nextID) nextID = translateID + 1;
                    }
                }
            }
            // Only files holding at least one zero ID are read again and possibly written.
            foreach (string f in noIDFiles)
            {
                string[] lines = File.ReadAllLines(f, Encoding.Default);
                bool changed = false;
                for (int i = 0; i < lines.Length; i++)
                {
                    Match match = validLine.Match(lines[i]);
                    if (!match.Success) continue;
                    int translateID = int.Parse(match.Groups[3].Value);
                    if (translateID == 0)
                    {
                        if (!knownTranslations.ContainsKey(match.Groups[4].Value))
                        {
                            // A label that already has an ID keeps it; an unseen label takes the
                            // next free number, and the counter only grows.
                            knownTranslations.Add(match.Groups[4].Value, nextID++);
                        }
                        // Rebuilds the attribute from the captured groups with the chosen ID and
                        // keeps the text after the match; with nextID 18, TranslateID = 0 on a new
                        // label becomes TranslateID = 18.
                        lines[i] = match.Result($"$1[$2(TranslateID = {knownTranslations[match.Groups[4].Value]}, DefaultLabel = \"$4\")]") + lines[i].Substring(match.Index + match.Length);
                        changed = true;
                    }
                }
                // Files are rewritten only when a line changed, and with the same default encoding
                // they were read in.
                if (changed) File.WriteAllLines(f, lines, Encoding.Default);
            }
        }

        /// <summary>
        /// Builds two maps: each translation ID to its distinct labels, and each label to a count
        /// of uses per ID. evGenerateTranslate reads them to find IDs with several labels and
        /// labels under several IDs.
        /// </summary>
        private void generateTranslateAdd(Dictionary<int, List<string>> translationIDs, Dictionary<string, Dictionary<int, int>> countTranslastions, int translationID, string defaultLabel)
        {
            if (translationIDs.ContainsKey(translationID))
            {
                // A non-empty label is added to an ID's list only once.
                bool hasdefaultLabel = !string.IsNullOrEmpty(translationIDs[translationID].FirstOrDefault(s => s == defaultLabel));
                if (!hasdefaultLabel)
                {
                    translationIDs[translationID].Add(defaultLabel);
                }
            }
            else
            {
                translationIDs.Add(translationID, new List<string> {defaultLabel});
            }
            // Counts occurrences per ID, so the same label under IDs 4 and 9 yields two entries in
            // its inner map.
            if (countTranslastions.ContainsKey(defaultLabel))
            {
                var counter = countTranslastions[defaultLabel];
                if (counter.ContainsKey(translationID)) counter[translationID]++;
                else counter.Add(translationID, 1);
            }
            else countTranslastions.Add(defaultLabel, new Dictionary<int, int>() { {translationID, 1} });
        }

        /// <summary>
        /// Reads the context attributes from the report-generator assembly next to the executable,
        /// checks them for conflicts, and only when none are found writes a translation file.
        /// </summary>
        private void evGenerateTranslate(object sender, EventArgs e)
        {
            //Translation found in Kernel.dotnet.cli.ReportGenerator.dll
            string my_loc = Path.GetDirectoryName(Application.ExecutablePath);
            string loc_dll = Path.Combine(my_loc, "Kernel.dotnet.cli.ReportGenerator.dll");
            // Returns silently when the assembly is not beside the executable.
            if (!File.Exists(loc_dll)) return;
            Assembly dll = Assembly.LoadFile(loc_dll);
            Dictionary<int, List<string>> translationIDs = new Dictionary<int, List<string>>();
            Dictionary<string, Dictionary<int, int>> countTranslastions = new Dictionary<string, Dictionary<int, int>>();
            List<Type> enumTypes = new List<Type>();
            foreach (Type type in dll.GetTypes())
            {
                string nameSpace = type.Namespace ?? string.Empty;
                // Only types in the Kernel.dotnet.wrapper namespaces are scanned.
                if (!nameSpace.StartsWith("Kernel.dotnet.wrapper")) continue;
                ContextClass ctxClass = ContextClass.CreateFrom(type);
                // Types for which CreateFrom yields null are skipped along with all their
                // properties.
                if (ctxClass == null) continue;
                generateTranslateAdd(translationIDs, countTranslastions, ctxClass.TranslateID, ctxClass.DefaultLabel);
                foreach (PropertyInfo prop in type.GetProperties())
                {
                    ContextProperty ctxProperty = ContextProperty.CreateFrom(prop);
                    if (ctxProperty == null) continue;
                    generateTranslateAdd(translationIDs, countTranslastions, ctxProperty.TranslateID, ctxProperty.DefaultLabel);
                    // Each enum type used by a context property is collected once for its own
                    // section in the output.
                    if (prop.PropertyType.IsEnum && !enumTypes.Contains(prop.PropertyType)) enumTypes.Add(prop.PropertyType);
                }
            }

            M_Error error = new M_Error();

            int ind = 0;
            foreach (var trad in translationIDs)
            {
                // An ID with two or more labels is an error; for ID 0 the labels are not listed.
                if (trad.Value.Count <= 1) continue;
                if (trad.Key == 0) error.AppendError(ind++, $"ID {trad.Key} has {trad.Value.Count} translations");
                else error.AppendError(ind++, $"ID {trad.Key} has {trad.Value.Count} translations: {string.Join(", ", trad.Value)}");
            }
            foreach (var trad in countTranslastions)
            {
                // A label used under two or more IDs is also an error, listing those IDs.
                if (trad.Value.Count <= 1) continue;
                error.AppendError(ind++, $"Translation '{trad.Key}' appears in {trad.Value.Count} IDs: {string.Join(", ", trad.Value.Select(kvp1 => kvp1.Key))}");
            }
            foreach (Type enumType in enumTypes)
            {
                string categoryName = $"[REPORT_{enumType.Name}]";
                // The wrapper adds 9 characters, so an enum name of up to 41 characters passes and
                // a name of 42 makes the category 51 characters.
                if (categoryName.Length > 50)
                {
                    error.AppendError(ind++, $"Category name '{categoryName}' is way too long");
                }
            }
            // Any error stops the export before the save dialog; the errors are shown instead.
            if (error.Count != 0)
            {
                setErrors(error);
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "translate.txt";
            saveFileDialog.Filter = "TXT File|*.txt";
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            List<string> lines = new List<string>();
            List<KeyValuePair<int, List<string>>> translationList = translationIDs.ToList();
            // Once validation has passed each ID has one label, so the section holds one line per
            // ID in ascending ID order.
            lines.Add("[CONTEXT_RG]");
            translationList.Sort((pair1, pair2) => pair1.Key.CompareTo(pair2.Key));

            foreach (var translation in translationList)
            {
                foreach (string label in translation.Value)
                {
                    lines.Add($"{translation.Key}, \"{label}\"");
                }
            }
            // Enum sections follow in name order, each preceded by a blank line.
            foreach (Type enumType in enumTypes.OrderBy(en => en.Name))
            {
                Array enums = Enum.GetValues(enumType);
                lines.Add(string.Empty);
                lines.Add($"[REPORT_{enumType.Name}]");
                // Sorts by underlying value and numbers the entries by position from 0, so an enum
                // with values 0 and 5 is written as 0 and 1.
                Array.Sort(enums);
                for (int i = 0; i < enums.Length; i++)
                {
                    Enum val = enums.GetValue(i) as Enum;
                    lines.Add($"{i}, \"{val.ToString()}\"");
                }
            }
            // The file uses the system default encoding.
            File.WriteAllLines(saveFileDialog.FileName, lines, Encoding.Default);
        }

        private void evTextsLister(object sender, EventArgs e)
        {
            // Opens the text lister dialog modally.
            new DEBUGTextsLister().ShowDialog();
        }

        /// <summary>
        /// Writes one CSV file per stored analysis with the languages chosen in TranslationsForm.
        /// </summary>
        private void evExportAllTranslations(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            // Holding Shift when the command is invoked selects the XML format for every file in
            // this run.
            bool asXml = ModifierKeys.HasFlag(Keys.Shift);

            if (folderBrowserDialog.ShowDialog() != DialogResult.OK) return;
            TranslationsForm form = new TranslationsForm(this);
            if (form.ShowDialog() != DialogResult.OK) return;
            WaitForm.ShowForm("Translations", "Exporting all translations..", string.Empty);
            List<Tuple<string, string>> analysises = HN_PermanentDataId.GetAllObjectsByType(ePermanentData.Analysis);
            foreach (Tuple<string, string> analysis in analysises)
            {
                // Slashes in the analysis code are replaced, so "A/B" is written as "A_B.csv".
                string fileName = analysis.Item1.Replace("/", "_") + ".csv";
                string exportFileName = Path.Combine(folderBrowserDialog.SelectedPath, fileName);
                List<string> export = null;
                int countLabels = 0;
                int countParameters = 0;
                // The analysis open in this form is exported from the in-memory Structure, after
                // UpdateCurrent on each translation field, rather than from stored data.
                if (analysis.Item1 == SourceID.AsText())
                {
                    foreach (TranslationField translationField in Structure.TranslationFields)
                    {
                        translationField.UpdateCurrent();
                    }
                    export = EventManager.ExportTranslationsOf(Structure, out countLabels, out countParameters, asXml, form.Translations.ToList(), ";");
                }
                else
                {
                    HP_FormLanguageTextPtr textPtr = HP_FormLanguageTextPtr.Get(analysis.Item1);
                    if (textPtr != null)
                    {
                        HM_LanguageTextPtr languageTextPtr = textPtr.GetLanguageText();
                        // Only WYSIWYG texts are exported; other texts leave export null.
                        if (textPtr.IsWYSIWYG())
                        {
                            var error = new M_Error();
                            var structure = new TextStructure(languageTextPtr.GetWYSIWYGData().GetReportText(),
                                languageTextPtr.GetWYSIWYGData().GetGlobalData(), languageTextPtr.GetWYSIWYGData().GetReportData(), error);
                            export = EventManager.ExportTranslationsOf(structure, out countLabels, out countParameters, asXml, form.Translations.ToList(), ";");
                        }
                        // The pointer is released whether or not the text was WYSIWYG.
                        textPtr.Release();
                    }
                }
                // A file is written only when at least one label or parameter was exported;
                // otherwise an existing file of that name is deleted so it cannot hold stale
                // translations.
                if (export != null && (countLabels > 0 || countParameters > 0))
                {
                    File.WriteAllLines(exportFileName, export, Encoding.Default);
                }
                else if (File.Exists(exportFileName))
                {
                    File.Delete(exportFileName);
                }
            }
            // Closes the wait form after every analysis is processed.
            WaitForm.CloseForm();
        }

        /// <summary>
        /// Imports translations from the chosen folder for every stored analysis that has a
        /// matching CSV file, and collects errors and per-file counts in one report.
        /// </summary>
        private void evImportAllTranslations(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK) return;
            List<Tuple<string, string>> analysises = HN_PermanentDataId.GetAllObjectsByType(ePermanentData.Analysis);
            M_Error errors = new M_Error();
            WaitForm.ShowForm("Translations", "Importing all translations..", string.Empty);
            foreach (Tuple<string, string> analysis in analysises)
            {
                // Uses the same slash-to-underscore file naming as the export.
                string fileName = analysis.Item1.Replace("/", "_") + ".csv";
                string importFileName = Path.Combine(folderBrowserDialog.SelectedPath, fileName);
                int countLabels = 0;
                int countParameters = 0;
                if (File.Exists(importFileName))
                {
                    List<eLanguageCode> languages;
                    // The analysis open in this form is updated in memory rather than in storage.
                    if (analysis.Item1 == SourceID.AsText())
                    {
                        M_Error importError = new M_Error();
                        EventManager.ImportTranslationsOf(importFileName, Structure, out countLabels, out countParameters, out languages, importError);
                        if (importError.GetErrors().Count > 0)
                        {
                            errors.Merge(importError);
                        }
                        // When labels were imported, each translation field reloads from
                        // Structure.TranslationsData and shows the text of the current language.
                        if (countLabels > 0)
                        {
                            foreach (TranslationField translationField in Structure.TranslationFields)
                            {
                                translationField.ReadFrom(Structure.TranslationsData[translationField.ID]);
                                translationField.SetLanguage(Structure.CurrentLanguage, translationField.Translations[Structure.CurrentLanguage]);
                            }
                        }
                        if (countParameters > 0)
                        {
                            // Imported parameters only become visible after the context tree is
                            // refreshed.
                            _contextTreeControl.RefreshParameters();
                        }
                    }
                    else
                    {
                        HP_FormLanguageTextPtr textPtr = HP_FormLanguageTextPtr.Get(analysis.Item1);
                        if (textPtr != null)
                        {
                            HM_LanguageTextPtr languageTextPtr = textPtr.GetLanguageText();
                            // Stored WYSIWYG texts are loaded into a separate TextStructure,
                            // updated, written back and stored with a history entry naming the
                            // imported languages.
                            if (textPtr.IsWYSIWYG())
                            {
                                M_Error importError = new M_Error();
                                TextStructure structure = new TextStructure(languageTextPtr.GetWYSIWYGData().GetReportText(),
                                    languageTextPtr.GetWYSIWYGData().GetGlobalData(), languageTextPtr.GetWYSIWYGData().GetReportData(), importError);
                                EventManager.ImportTranslationsOf(importFileName, structure, out countLabels, out countParameters, out languages, importError);
                                if (importError.GetErrors().Count > 0)
                                {
                                    errors.Merge(importError);
                                }
                                // Global and report data are written back even when the import
                                // reported errors.
                                languageTextPtr.GetWYSIWYGData().SetGlobalData(structure.WriteGlobal());
                                languageTextPtr.GetWYSIWYGData().SetReportData(structure.WriteReport());
                                textPtr.CompressAndStoreWithHistory("Import of translations: " + string.Join(",", languages));
                            }
                            textPtr.Release();
                        }
                    }

                    // Each imported file adds a summary line, even when nothing was translated.
                    errors.AppendExtraInfo($"{fileName}: {countLabels} labels and {countParameters} parameters have been translated");
                }
            }
            // Errors and summaries for all files are shown together once the loop ends.
            setErrors(errors);
            WaitForm.CloseForm();
        }

        /// <summary>
        /// Exports, as semicolon-separated CSV, every recorded change to stored WYSIWYG texts made
        /// at or after the date picked in the history dialog.
        /// </summary>
        private void evDataHistory(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            bool withMessages = ModifierKeys.HasFlag(Keys.Shift);
            saveFileDialog.Filter = "CSV File|*.csv";
            // The default file name carries today's date in the same day-month-year order used for
            // the rows.
            saveFileDialog.FileName = $"history_{DateTime.Now.ToString("dd-MM-yyyy")}.csv";
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            DEBUGDataHistory dataHistory = new DEBUGDataHistory();
            if (dataHistory.ShowDialog() != DialogResult.OK) return;
            WaitForm.ShowForm("History", "Getting all requested histories..", string.Empty);
            List<Tuple<string, string>> analysises = HN_PermanentDataId.GetAllObjectsByType(ePermanentData.Analysis);
            List<string> lines = new List<string>();
            // The header row matches the three fields written for each change.
            lines.Add($"Code;Date;Description");
            foreach (Tuple<string, string> analysis in analysises)
            {
                HP_FormLanguageTextPtr textPtr = HP_FormLanguageTextPtr.Get(analysis.Item1);
                if (textPtr != null)
                {
                    HM_LanguageTextPtr languageTextPtr = textPtr.GetLanguageText();
                    if (textPtr.IsWYSIWYG())
                    {
                        HP_BasisPtr history = textPtr.GetHistory();
                        // Changes are listed newest first within each analysis.
                        List<HP_ChangePtr> changes = history.GetChanges().OrderByDescending(c => c.Date()).ToList();
                        foreach (HP_ChangePtr change in changes)
                        {
                            // The cutoff is inclusive, so a change made exactly at the chosen time
                            // is kept.
                            if (change.Date() >= dataHistory.GetDateTime())
                            {
                                lines.Add($"{analysis.Item1};{change.Date().ToString("dd-MM-yyyy HH:mm:ss")};{change.Description()}");
                            }
                        }
                        // The history is released before the text pointer that provided it.
                        history.Release();
                    }

                    textPtr.Release();
                }
            }
            // A file holding only the header is not written.
            if (lines.Count > 1) File.WriteAllLines(saveFileDialog.FileName, lines, Encoding.Default);
            // Closes the wait form after all analyses are scanned.
            WaitForm.CloseForm();
        }

        #endregion

        #region utility functions overriden
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                // The text control is disposed on the same explicit path before the base form
                // cleans up.
                _textControl.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
