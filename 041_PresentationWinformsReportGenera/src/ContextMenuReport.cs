/*
 * Builds the context menu of the report's text control and refreshes it before each opening. The
 * constructor creates two mini toolbar rows, hosts each in a ToolStripControlHost, and adds menu
 * items whose clicks call the EventManager's handlers, so the menu's order is the order of those
 * calls. updateContextMenu must run before the menu shows: it has the FieldManager read the
 * objects at the input position, then sets each row's and item's visibility from them and from the
 * display mode. UCMainMiniToolBarReport is the first row, a strip of font buttons wired to the
 * same EventManager.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.dotnet;
using TXTextControl;

namespace Presentation.Winforms.ReportGenerator
{
    /// <summary>
    /// The context menu of the report's text: the mini toolbars of the font and of the borders,
    /// the clipboard, and the commands on the field at the input position (delete it, find it in
    /// the tree, show the variables' names). In the viewer only copying is offered.
    /// </summary>
    public class ContextMenuReport : ContextMenuStrip
    {
        /// <summary>
        /// Shared with the rest of the form; its Selected properties are read only after
        /// updateContextMenu has called UpdateFieldsSelected, so they describe the current input
        /// position.
        /// </summary>
        private readonly FieldManager _fieldManager;
        /// <summary>
        /// Rows kept through the interface so updateContextMenu can set IsVisible and call
        /// UpdateMinitoolBar on each, in the order they were added.
        /// </summary>
        private readonly List<IMiniToolBarRow> _rows = new List<IMiniToolBarRow>();
        private readonly ToolStripMenuItem _cut;
        private readonly ToolStripMenuItem _copy;
        private readonly ToolStripMenuItem _paste;
        /// <summary>
        /// The three delete items carry the same translated text and are told apart only by which
        /// of them updateContextMenu leaves visible.
        /// </summary>
        private readonly ToolStripMenuItem _deleteTextField;
        private readonly ToolStripMenuItem _deleteParameter;
        private readonly ToolStripMenuItem _deleteImageField;
        private readonly ToolStripMenuItem _selectInTree;
        private readonly ToolStripMenuItem _showVariableNames;

        public ContextMenuReport(MyTextControl textControl, MainForm.EventManager eventManager, FieldManager fieldManager)
        {
            _fieldManager = fieldManager;
            HN_Localization loc = new HN_Localization("REPORT_GEN");

            UCMainMiniToolBarReport main = new UCMainMiniToolBarReport();
            main.Init(eventManager);
            UCBorderMiniToolBarReport border = new UCBorderMiniToolBarReport();
            // The border row gets the text control, this menu and the field manager as well, while
            // the font row needs only the event manager.
            border.Init(textControl, this, eventManager, fieldManager);
            foreach (Control row in new Control[] { main, border })
            {
                // The cast requires every row control to implement IMiniToolBarRow; one that does
                // not throws InvalidCastException here, before its host is added.
                _rows.Add((IMiniToolBarRow)row);
                Items.Add(new ToolStripControlHost(row));
            }
            Items.Add(new ToolStripSeparator());
            _cut = add(loc.Translate(9, "__Cut"), eventManager.OnCutButtonClick);
            _copy = add(loc.Translate(10, "__Copy"), eventManager.OnCopyButtonClick);
            _paste = add(loc.Translate(8, "__Paste"), eventManager.OnPasteButtonClick);
            Items.Add(new ToolStripSeparator());
            _deleteTextField = add(loc.Translate(35, "__Delete"), eventManager.OnDeleteTextFieldToolStripMenuItemClick);
            _deleteParameter = add(loc.Translate(35, "__Delete"), eventManager.OnDeleteParameterToolStripMenuItemClick);
            _deleteImageField = add(loc.Translate(35, "__Delete"), eventManager.OnDeleteImageFieldToolStripMenuItemClick);
            _selectInTree = add(loc.Translate(339, "__Open Context Help"), eventManager.OnSelectInTreeToolStripMenuItemClick);
            _showVariableNames = add("Variable names", eventManager.OnTextFieldShowVariableNames);
        }

        /// <summary>
        /// Wraps a parameterless handler in a Click subscription that ignores sender and arguments,
        /// appends the item at the end of Items, and returns it so the constructor can keep it for
        /// later visibility changes.
        /// </summary>
        private ToolStripMenuItem add(string text, Action action)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            item.Click += (s, e) => action();
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Shows the rows and commands that apply where the menu opens.
        /// </summary>
        public void updateContextMenu(TextContextMenuEventArgs e, eDisplayMode currentView)
        {
            // Must come first: every Selected property read below would otherwise describe the
            // previous position.
            _fieldManager.UpdateFieldsSelected();
            // Any mode other than Viewer counts as editing here, so all modes but Viewer get the
            // full menu.
            bool editor = currentView != eDisplayMode.Viewer;
            foreach (IMiniToolBarRow row in _rows)
            {
                row.IsVisible = editor;
                // Rows are refreshed even while hidden, so they are current when the mode changes
                // back.
                row.UpdateMinitoolBar(e, currentView);
            }
            // Hides the hosts that carry the rows in the viewer; setting IsVisible alone does not
            // hide a hosted control.
            foreach (ToolStripItem item in Items)
                if (item is ToolStripControlHost && !(item is ToolStripMenuItem))
                    item.Visible = editor;
            _cut.Visible = _paste.Visible = editor;
            _copy.Visible = true;
            // A selected parameter wins over a text field: with both selected, only the
            // parameter's delete shows, because the text field's line tests this item's
            // visibility.
            _deleteParameter.Visible = editor && _fieldManager.ParameterFieldSelected != null;
            _deleteTextField.Visible = editor && !_deleteParameter.Visible && _fieldManager.TextFieldSelected != null;
            _deleteImageField.Visible = editor && _fieldManager.ImageFieldSelected != null;
            // Select in tree applies to text and image fields, not to parameters.
            _selectInTree.Visible = editor && (_fieldManager.TextFieldSelected != null || _fieldManager.ImageFieldSelected != null);
            _showVariableNames.Visible = editor;
        }
    }

    /// <summary>
    /// The first row of the report's context menu: the buttons of the font.
    /// </summary>
    public class UCMainMiniToolBarReport : UserControl, IMiniToolBarRow
    {
        /// <summary>
        /// The rows of the context menu.
        /// </summary>
        public enum IndexRowRibbonBar
        {
            Main,
            Border
        }

        /// <summary>
        /// The buttons flow left to right in the order Init adds them.
        /// </summary>
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };

        public IndexRowRibbonBar Index { get; set; } = IndexRowRibbonBar.Main;
        public bool IsVisible { get; set; } = true;

        public UCMainMiniToolBarReport()
        {
            Controls.Add(_buttons);
            // Fixed row size; five buttons 32 pixels wide plus the panel's margins fit within 301
            // pixels.
            Size = new System.Drawing.Size(301, 30);
        }

        /// <summary>
        /// Each call adds another set of five buttons, so it belongs once after construction.
        /// </summary>
        public void Init(MainForm.EventManager eventManager)
        {
            add("B", eventManager.OnBoldButtonClick);
            add("I", eventManager.OnItalicButtonClick);
            add("U", eventManager.OnUnderlinedButtonClick);
            add("A+", eventManager.OnFontSizeIncreaseButtonClick);
            add("A-", eventManager.OnFontSizeDecreaseButtonClick);
        }

        private void add(string text, Action action)
        {
            Button button = new Button { Text = text, Width = 32, Height = 24 };
            button.Click += (s, e) => action();
            _buttons.Controls.Add(button);
        }

        /// <summary>
        /// The font row has nothing that depends on the position; the empty body only satisfies
        /// IMiniToolBarRow.
        /// </summary>
        public void UpdateMinitoolBar(TextContextMenuEventArgs e, eDisplayMode currentView)
        {
        }
    }
}
