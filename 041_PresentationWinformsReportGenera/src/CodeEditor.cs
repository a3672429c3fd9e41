/*
 * A monospace text box for editing one piece of a report's code, chosen by the page type of its
 * tab. RefreshCodeTab loads the code and records it as saved, Save writes it back and records it
 * again, and IsDirty compares the text with that record; a refresh therefore discards unsaved
 * edits. The line commands rewrite the selected lines through changeSelectedLines, and Find and
 * Replace ask for their text in input boxes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet.ReportGenerator;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The editor of a report's code, in a tab of the report generator: the code of a script, the
    /// script header, the report's script, or the generated source (read only). Save writes the
    /// code back into the structure.
    /// </summary>
    public class CodeEditor : RichTextBox
    {
        private const string Indent = "    ";
        private readonly TextStructure _structure;
        private readonly TabPageReportGenerator _tabPage;
        private string _savedCode = string.Empty;

        public bool IsDirty
        {
            // The read-only source page never counts as dirty.
            get { return !ReadOnly && Text != _savedCode; }
        }

        public CodeEditor(TextStructure structure, TabPageReportGenerator tabPage)
        {
            _structure = structure;
            _tabPage = tabPage;
            Dock = DockStyle.Fill;
            Font = new Font(FontFamily.GenericMonospace, 10f);
            AcceptsTab = true;
            WordWrap = false;
        }

        /// <summary>
        /// Shows the code of the tab, with the caret on the given line (numbered from 0) when it
        /// is one.
        /// </summary>
        public void RefreshCodeTab(int line)
        {
            // Only the generated source is read only; it is rebuilt from the structure at each
            // refresh.
            ReadOnly = _tabPage.PageType == TabPageReportGenerator.ePageType.SourceCode;
            switch (_tabPage.PageType)
            {
                case TabPageReportGenerator.ePageType.Script:
                    Script script;
                    // A script name missing from the definitions, or a script whose code is null,
                    // shows as empty.
                    _savedCode = _structure.ScriptsDefinitions.TryGetValue(_tabPage.DataName, out script) ? script.Code ?? string.Empty : string.Empty;
                    break;
                case TabPageReportGenerator.ePageType.ScriptHeader:
                    _savedCode = _structure.ScriptHeader ?? string.Empty;
                    break;
                case TabPageReportGenerator.ePageType.ScriptReport:
                    _savedCode = _structure.ScriptReport ?? string.Empty;
                    break;
                case TabPageReportGenerator.ePageType.SourceCode:
                    _savedCode = new ReportCodeGenerator().GenerateSourceCode(_structure, false);
                    break;
            }
            Text = _savedCode;
            // A negative or too large line number selects nothing.
            if (line >= 0 && line < Lines.Length)
                Select(GetFirstCharIndexFromLine(line), Lines[line].Length);
        }

        /// <summary>
        /// Writes the code into the report's structure.
        /// </summary>
        public void Save()
        {
            switch (_tabPage.PageType)
            {
                case TabPageReportGenerator.ePageType.Script:
                    // Replaces any script of that name with a new one that holds the text.
                    _structure.ScriptsDefinitions[_tabPage.DataName] = new Script(_tabPage.DataName, Text);
                    break;
                case TabPageReportGenerator.ePageType.ScriptHeader:
                    _structure.ScriptHeader = Text;
                    break;
                case TabPageReportGenerator.ePageType.ScriptReport:
                    _structure.ScriptReport = Text;
                    break;
            }
            _savedCode = Text;
        }

        public void InsertText(string text)
        {
            SelectedText = text;
        }

        /// <summary>
        /// Applies a change to each line of the selection, and keeps the lines selected.
        /// </summary>
        private void changeSelectedLines(Func<string, string> change)
        {
            int first = GetLineFromCharIndex(SelectionStart);
            // The last selected character decides the last line, so a selection that ends just
            // after a line break does not take in the next line; an empty selection covers the
            // caret's line.
            int last = GetLineFromCharIndex(SelectionStart + Math.Max(0, SelectionLength - 1));
            int start = GetFirstCharIndexFromLine(first);
            string[] lines = Lines;
            string changed = string.Join("\n", lines.Skip(first).Take(last - first + 1).Select(change));
            // Selects the whole lines without the final break: lines ab and cd give (2 + 1) + (2 +
            // 1) - 1 = 5 characters, ab, a break, then cd.
            Select(start, lines.Skip(first).Take(last - first + 1).Sum(l => l.Length + 1) - 1);
            SelectedText = changed;
            Select(start, changed.Length);
        }

        public void CommentSelected()
        {
            changeSelectedLines(l => "//" + l);
        }

        public void UncommentSelected()
        {
            // Removes the first // when it is the first non-blank text on the line, keeping any
            // indentation before it.
            changeSelectedLines(l => l.TrimStart().StartsWith("//") ? l.Remove(l.IndexOf("//"), 2) : l);
        }

        public void IncreaseIndent()
        {
            changeSelectedLines(l => Indent + l);
        }

        public void DecreaseIndent()
        {
            // Takes off one indent of four spaces, or else all the leading spaces.
            changeSelectedLines(l => l.StartsWith(Indent) ? l.Substring(Indent.Length) : l.TrimStart(' '));
        }

        /// <summary>
        /// Indents every line by its depth of braces.
        /// </summary>
        public void AutoIndentAll()
        {
            int depth = 0;
            // Existing indentation is thrown away first and rebuilt from the brace depth alone.
            string[] lines = Lines.Select(l => l.Trim()).ToArray();
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].StartsWith("}"))
                    depth = Math.Max(0, depth - 1);
                string line = lines[i];
                lines[i] = string.Concat(Enumerable.Repeat(Indent, depth)) + line;
                // A line that starts with } was outdented before it was written, so the + 1 undoes
                // that early decrement: at depth 1, "} else {" is written at depth 0 and leaves
                // the depth at 1.
                depth += line.Count(c => c == '{') - line.Count(c => c == '}') + (line.StartsWith("}") ? 1 : 0);
                depth = Math.Max(0, depth);
            }
            Text = string.Join("\n", lines);
        }

        /// <summary>
        /// Puts the selection between braces, or takes away the braces around it.
        /// </summary>
        public void SwitchBrace()
        {
            string selected = SelectedText;
            // Unwraps only when both ends of the selection are braces; otherwise it wraps the
            // selection.
            SelectedText = selected.StartsWith("{") && selected.EndsWith("}") ? selected.Substring(1, selected.Length - 2) : "{" + selected + "}";
        }

        public void Find()
        {
            string text = Microsoft.VisualBasic.Interaction.InputBox("Find", "Find", SelectedText);
            // Searches from the end of the selection, so repeated finds move forward through the
            // text.
            int index = string.IsNullOrEmpty(text) ? -1 : base.Find(text, SelectionStart + SelectionLength, RichTextBoxFinds.None);
            // When nothing is found after the selection, the search runs again from the top.
            if (index < 0 && !string.IsNullOrEmpty(text))
                base.Find(text, 0, RichTextBoxFinds.None);
        }

        public void Replace()
        {
            string find = Microsoft.VisualBasic.Interaction.InputBox("Find", "Replace", SelectedText);
            if (string.IsNullOrEmpty(find))
                return;
            string replacement = Microsoft.VisualBasic.Interaction.InputBox("Replace with", "Replace", string.Empty);
            // Replaces every occurrence in the whole text, case-sensitively; an empty replacement
            // deletes them.
            Text = Text.Replace(find, replacement);
        }
    }
}
