/*
 * Shows a drop-down ListBox of suggestions under this TextBox, added as a sibling in the parent's
 * controls, and puts the chosen item's Name into the text. Each focused text change runs
 * RefreshList. RefreshList clears the lists and raises AutoCompleteUpdate so a handler can fill
 * AutoCompleteSuggestionList, then GetHistoryAndSuggestionItemsCount copies a capped subset into
 * the bound internal list. It then rewrites the public list to that same subset, so a ListBox row
 * index also indexes the public list. Enter or a click picks a row; the keyEnterPressed flag stops
 * the text it writes from reopening the list. Losing focus shows the placeholder; gaining focus
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Presentation.Winforms.CustomControls
{
    // Presentation.Winforms.ListBox, of the enclosing namespace, would hide the Windows Forms list.
    using ListBox = System.Windows.Forms.ListBox;

    /// <summary>
    /// TextBox control which inherits the <see cref="System.Windows.Forms.TextBox"/> control
    /// </summary>
    public class VelranexAutoCompleteTextBox : TextBox
    {
        #region Events

        /// <summary>
        /// Event which will be raised when there is an update is performed on Auto Complete List Box
        /// </summary>
        public event EventHandler AutoCompleteUpdate;

        /// <summary>
        /// Event which will be raised when an item is selected from the Auto Complete List Box 
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        #endregion

        #region Private Variables

        /// <summary>
        /// Filled by AutoCompleteUpdate handlers; after each refresh it holds only the shown rows,
        /// in shown order, which the Return and Click paths index by the ListBox's SelectedIndex.
        /// </summary>
        private BindingList<VelranexAutoCompleteTextBoxItem> _autoCompleteList;
        /// <summary>
        /// The ListBox's DataSource; ListBoxDrawItem reads rows from it by e.Index.
        /// </summary>
        private BindingList<VelranexAutoCompleteTextBoxItem> _internalAutoCompleteList;
        /// <summary>
        /// Hidden until RefreshList finds rows; TabStop false keeps it out of the tab order so
        /// focus does not land on it by keyboard.
        /// </summary>
        private readonly ListBox _autoCompleteListBox = new ListBox{Visible = false, TabStop = false};
        /// <summary>
        /// The user's font and fore color are captured in the constructor before the placeholder
        /// styling replaces them, and OnGotFocus restores them.
        /// </summary>
        private Font _fontTextBackup;
        private Font _defaultTextFont;
        private Color _foreColorTextBackup;
        private Color _defaultForeColorText;
        /// <summary>
        /// Scratch values reset on every row draw.
        /// </summary>
        private Color _drawItemForeColor;
        private Font _drawItemTextFont;
        private SolidBrush _highLightMouseOverBrush;
        /// <summary>
        /// Set just before a selection writes Text, and cleared by the OnTextChanged call that
        /// write causes, so picking an item does not refresh the list again.
        /// </summary>
        private bool keyEnterPressed;
        private object _internalLock = new object();
        /// <summary>
        /// Row under the mouse, or -1 for none; ListBoxDrawItem fills this row with the highlight
        /// brush.
        /// </summary>
        private int _highlightItemIndex;
        private ImageList _imageList;
        private int _maxStaticHistoryItems;
        private int _maxSuggestHistoryItems;
        private int _maxSuggestItems;
        private string _defaultText;
        /// <summary>
        /// Reset to -1 by ShowListBox and set from the ListBox on Enter or click.
        /// </summary>
        private int _selectIndex;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets imagelist for the items in VelranexAutoCompleteTextBox
        /// </summary>
        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        /// <summary>
        /// Gets or sets Maximum history items to show when text is not available in the textbox
        /// </summary>
        public int MaxStaticHistoryItems
        {
            get { return _maxStaticHistoryItems; }
            set { _maxStaticHistoryItems = value; }
        }

        /// <summary>
        /// Gets or sets Maximum history items to show when some is typed in the textbox
        /// </summary>
        public int MaxSuggestHistoryItems
        {
            get { return _maxSuggestHistoryItems; }
            set { _maxSuggestHistoryItems = value; }
        }

        /// <summary>
        /// Gets or sets Maximum new suggestion items to show
        /// </summary>
        public int MaxSuggestItems
        {
            get { return _maxSuggestItems; }
            set { _maxSuggestItems = value; }
        }

        /// <summary>
        /// Gets or sets default text when the VelranexAutoCompleteTextBox doesnt have any focus
        /// </summary>
        public string DefaultText
        {
            get { return _defaultText; }
            set { _defaultText = value; }
        }

        /// <summary>
        /// Gets selected index value in the Suggestion list
        /// </summary>
        public int SelectIndex
        {
            get { return _selectIndex; }
        }

        /// <summary>
        /// Gets or sets the color which is used to show the highlight of the row when mouse moving on the listbox items
        /// </summary>
        public Color HighLightMouseOverListItem
        {
            // The brush is created in the constructor, so this property is usable as soon as the
            // control exists.
            get { return _highLightMouseOverBrush.Color; }
            set { _highLightMouseOverBrush.Color = value; }
        }

        /// <summary>
        /// Gets a BindingList of AutoCompleteSuggestionList for VelranexAutoCompleteTextbox
        /// </summary>
        public BindingList<VelranexAutoCompleteTextBoxItem> AutoCompleteSuggestionList
        {
            get { return _autoCompleteList; }
        }

        #endregion

        /// <summary>
        /// Initializes tht VelranexAutoCompleteTextBox
        /// </summary>
        public VelranexAutoCompleteTextBox()
        {
            #region Set Events

            ParentChanged += OnParentChanged;
            _autoCompleteListBox.DrawMode = DrawMode.OwnerDrawFixed;
            _autoCompleteListBox.ItemHeight = 20;
            _autoCompleteListBox.BorderStyle = BorderStyle.None;
            _autoCompleteListBox.ScrollAlwaysVisible = false;
            // The list uses its own fixed font, independent of the TextBox font.
            _autoCompleteListBox.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point,
                                                 0);
            _autoCompleteListBox.DrawItem += ListBoxDrawItem;
            _autoCompleteListBox.MouseMove += _autoCompleteListBox_MouseMove;
            _autoCompleteListBox.MouseLeave += _autoCompleteListBox_MouseLeave;
            _autoCompleteListBox.Click += _autoCompleteListBox_Click;

            _autoCompleteList = new BindingList<VelranexAutoCompleteTextBoxItem>();
            _internalAutoCompleteList = new BindingList<VelranexAutoCompleteTextBoxItem>();
            // The binding makes the ListBox row count follow the internal list; RefreshList
            // suspends and then resets its change events.
            _autoCompleteListBox.DataSource = _internalAutoCompleteList;
            _imageList = new ImageList();
            // The image width also sets the text offset in ListBoxDrawItem: 20 + 2 puts text 22 px
            // right of the row's left edge.
            _imageList.ImageSize = new Size(20, 20);

            #endregion

            _defaultText = "__Search";
            _defaultTextFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic, GraphicsUnit.Point,
                                        0);
            _defaultForeColorText = SystemColors.ScrollBar;
            // Order matters: the fore color and font backups are taken before they are overwritten
            // with the placeholder values.
            _foreColorTextBackup = ForeColor;
            // The control is not focused here, so OnTextChanged does not open the list for the
            // placeholder text.
            Text = _defaultText;
            _fontTextBackup = Font;
            ForeColor = _defaultForeColorText;
            Font = _defaultTextFont;

            keyEnterPressed = false;
            _maxStaticHistoryItems = 15;
            _maxSuggestHistoryItems = 5;
            _maxSuggestItems = 5;
            // Starts with no row highlighted.
            _highlightItemIndex = -1;

            _highLightMouseOverBrush = new SolidBrush(Color.LightBlue);
        }

        private void _autoCompleteListBox_MouseLeave(object sender, EventArgs e)
        {
            // Clears the highlight and repaints only the row that held it, not the whole list.
            if (_highlightItemIndex > 0 && _highlightItemIndex < _autoCompleteListBox.Items.Count)
            {
                Rectangle r = _autoCompleteListBox.GetItemRectangle(_highlightItemIndex);
                _highlightItemIndex = -1;
                if (!r.IsEmpty)
                {
                    _autoCompleteListBox.Invalidate(r);
                }
            }
            // With no typed text and the list not holding focus, leaving the list with the mouse
            // closes it.
            if (Text.Length == 0 && !_autoCompleteListBox.Focused) HideSuggBox();
        }

        private void _autoCompleteListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the cursor is below the last row, which becomes the
            // "no highlight" value.
            int index = _autoCompleteListBox.IndexFromPoint(_autoCompleteListBox.PointToClient(Cursor.Position));
            // Repaints only when the hovered row changes, not on every mouse move.
            if (index != _highlightItemIndex)
            {
                Rectangle oldR = new Rectangle();
                Rectangle newR = new Rectangle();
                if (_highlightItemIndex > 0 && _highlightItemIndex < _autoCompleteListBox.Items.Count)
                    oldR = _autoCompleteListBox.GetItemRectangle(_highlightItemIndex);
                if (index > 0 && index < _autoCompleteListBox.Items.Count)
                    newR = _autoCompleteListBox.GetItemRectangle(index);
                _highlightItemIndex = index;
                // When both rows are known, their union is repainted in one pass; with ItemHeight
                // 20, moving from row 2 to row 3 repaints y 40 to 80.
                if (!oldR.IsEmpty && !newR.IsEmpty)
                    _autoCompleteListBox.Invalidate(Rectangle.Union(oldR, newR));
                else
                    _autoCompleteListBox.Invalidate(newR);
            }
        }

        /// <summary>
        /// Refreshing/Hiding the VelranexAutoCompleteTextBox depend upon the custom logic
        /// </summary>
        /// <param name="e">OnTextChanged EventArgs</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Only typing while focused drives the list; the placeholder writes made after focus
            // is lost do not refresh it.
            if (Focused)
            {
                if (keyEnterPressed)
                {
                    keyEnterPressed = false;
                }
                else
                {
                    // An open list is refreshed in place; a closed one goes through ShowListBox,
                    // which also resets the selection index.
                    if (_autoCompleteListBox.Visible)
                    {
                        RefreshList();
                    }
                    else
                    {
                        ShowListBox();
                    }
                }
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Method to Draw the VelranexAutoCompleteTextBox items
        /// </summary>
        /// <param name="sender">objsender</param>
        /// <param name="e">event</param>
        private void ListBoxDrawItem(object sender, DrawItemEventArgs e)
        {
            var lb = ((ListBox) sender);
            // Nothing is drawn while the bound list is empty.
            if (_internalAutoCompleteList.Count() <= 0) return;
            try
            {
                // Any exception raised while drawing a row is swallowed by the catch below.
                VelranexAutoCompleteTextBoxItem item = _internalAutoCompleteList[e.Index];
                e.DrawBackground();
                e.DrawFocusRectangle();

                Rectangle rec = e.Bounds;
                Size imgSize = _imageList.ImageSize;
                // History rows are drawn in gray italic so they stand apart from new suggestions.
                if (item.IsFromHistory)
                {
                    _drawItemForeColor = SystemColors.GrayText;
                    _drawItemTextFont = new Font(e.Font, FontStyle.Italic);
                }
                else
                {
                    _drawItemForeColor = e.ForeColor;
                    _drawItemTextFont = e.Font;
                }
                // A selected row keeps the system selection background with window-colored text;
                // the mouse-over fill is used only for unselected rows.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    _drawItemForeColor = SystemColors.Window;
                }
                else if (e.Index == _highlightItemIndex)
                {
                    e.Graphics.FillRectangle(_highLightMouseOverBrush, rec);
                }
                // An ImageIndex of -1 means no image, and the text starts at the row's left edge.
                if (item.ImageIndex != -1)
                {
                    _imageList.Draw(e.Graphics, rec.Left, rec.Top, item.ImageIndex);
                    e.Graphics.DrawString(item.Text, _drawItemTextFont,
                                          new SolidBrush(_drawItemForeColor), rec.Left + imgSize.Width + 2, rec.Top);
                }
                else
                {
                    e.Graphics.DrawString(item.Text, _drawItemTextFont,
                                          new SolidBrush(_drawItemForeColor), rec.Left, rec.Top);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Overridden OnLocationChanged when the location of the VelranexAutoCompleteTextBox is changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The list sits 3 px above the TextBox's bottom edge so the two overlap slightly.
            _autoCompleteListBox.Top = Top + Height - 3;
            // Right-aligns the list with the TextBox: a box at Left 100 and Width 150 with a 200
            // px list gives the list Left 50.
            _autoCompleteListBox.Left = Left - (_autoCompleteListBox.Width - Width);
        }

        /// <summary>
        /// Overridden OnSizeChanged when the size of the VelranexAutoCompleteTextBox is changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The width is at least the TextBox width; see getListBoxMaxWidth.
            _autoCompleteListBox.Width = getListBoxMaxWidth();
        }

        /// <summary>
        /// OnParent Changed events
        /// </summary>
        /// <param name="sender">listbox control</param>
        /// <param name="e">parentchanged event args</param>
        private void OnParentChanged(object sender, EventArgs e)
        {
            // A control removed from its parent has nothing to host the list.
            if (Parent == null) return;
            Parent.Controls.Add(_autoCompleteListBox);
            // Index 0 is the front of the z-order, so the drop-down draws over sibling controls.
            Parent.Controls.SetChildIndex(_autoCompleteListBox, 0);
            _autoCompleteListBox.Top = Top + Height - 3;
            _autoCompleteListBox.Left = Left - (_autoCompleteListBox.Width - Width);
            // RefreshList recomputes the width and calls OnLocationChanged again whenever it shows
            // rows, so placement is redone with the final width.
            _autoCompleteListBox.Width = getListBoxMaxWidth();
        }

        /// <summary>
        /// Overridden OnLostFocus
        /// </summary>
        /// <param name="e">lostfocusevent args</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // Clicking a row moves focus to the ListBox; keeping it open in that case lets its
            // Click handler take the selection.
            if (!_autoCompleteListBox.Focused)
                HideSuggBox();
            // The placeholder is restored on every focus loss, discarding whatever was typed.
            Text = _defaultText;
            Font = _defaultTextFont;
            ForeColor = _defaultForeColorText;
            _highlightItemIndex = -1;
        }

        /// <summary>
        /// Overridden OnGotFocus
        /// </summary>
        /// <param name="e">GotFocus event args</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Font = _fontTextBackup;
            ForeColor = _foreColorTextBackup;
            // Setting empty text while focused fires OnTextChanged, which can already open the
            // list before the explicit ShowListBox below refreshes it again.
            Text = "";
            Select(0, Text.Length);
            ShowListBox();
        }

        /// <summary>
        /// Overridden OnMouseClick
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Clicking while the list is closed replays the focus-gained logic, which clears the
            // text and reopens the list.
            if (!_autoCompleteListBox.Visible)
                OnGotFocus(null);
        }

        /// <summary>
        /// Make the VelranexAutoCompleteTextBox visible
        /// </summary>
        private void ShowListBox()
        {
            // A fresh list starts with no confirmed selection.
            _selectIndex = -1;
            RefreshList();
        }

        /// <summary>
        /// Refreshing the items in the VelranexAutoCompleteTextBox
        /// </summary>
        private void RefreshList()
        {
            // Holds the clear, fill and bind steps as one unit for callers that share
            // _internalLock.
            lock (_internalLock)
            {
                _internalAutoCompleteList.Clear();
                AutoCompleteSuggestionList.Clear();
                // Images are cleared on each refresh, so handlers must add images again when they
                // fill the list.
                _imageList.Images.Clear();
                _internalAutoCompleteList.RaiseListChangedEvents = false;

                // Handlers fill AutoCompleteSuggestionList here; the list is empty when they run.
                if (AutoCompleteUpdate != null)
                    AutoCompleteUpdate(this, EventArgs.Empty);

                // Empty text shows history items only, up to MaxStaticHistoryItems; typed text
                // mixes history and new suggestions under separate caps.
                if (Text == "")
                    GetHistoryAndSuggestionItemsCount(true);
                else
                    GetHistoryAndSuggestionItemsCount(false);

                if (_internalAutoCompleteList.Any())
                {
                    // The height fits every row exactly: 5 rows at ItemHeight 20 give 100 px, so
                    // no scrolling is needed.
                    _autoCompleteListBox.Height = _internalAutoCompleteList.Count*_autoCompleteListBox.ItemHeight;
                    _autoCompleteListBox.Width = getListBoxMaxWidth();
                    // Realigns the list to the right edge now that its width may have changed.
                    OnLocationChanged(null);
                    _autoCompleteListBox.Visible = true;
                }
                else
                {
                    _autoCompleteListBox.Visible = false;
                }
                _internalAutoCompleteList.RaiseListChangedEvents = true;
                _internalAutoCompleteList.ResetBindings();
            }
        }

        /// <summary>
        /// Hiding the VelranexAutoCompleteTextBox
        /// </summary>
        private void HideSuggBox()
        {
            _autoCompleteListBox.Visible = false;
        }

        /// <summary>
        /// OnPreviewkeyDown events
        /// </summary>
        /// <param name="e">KeyDwon args</param>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (_autoCompleteListBox.Visible)
            {
                Keys key = e.KeyCode;
                switch (key)
                {
                    case Keys.Down:
                        // Down stops at the last row and Up stops at the first row, so the
                        // selection never leaves the list.
                        if (_autoCompleteListBox.SelectedIndex < _internalAutoCompleteList.Count - 1)
                            _autoCompleteListBox.SelectedIndex = _autoCompleteListBox.SelectedIndex + 1;
                        break;
                    case Keys.Up:
                        if (_autoCompleteListBox.SelectedIndex > 0)
                            _autoCompleteListBox.SelectedIndex = _autoCompleteListBox.SelectedIndex - 1;
                        break;
                    case Keys.Return:
                        _selectIndex = _autoCompleteListBox.SelectedIndex;
                        // The index is checked against the public list, which mirrors the shown
                        // rows after each refresh; with nothing selected (-1) Enter does nothing.
                        if (_selectIndex < 0 || _selectIndex >= _autoCompleteList.Count)
                            break;
                        // Must be set before Text changes so the resulting OnTextChanged clears it
                        // instead of refreshing the list.
                        keyEnterPressed = true;
                        // Name, not Text, becomes the box's text; Text is only what the row
                        // displays.
                        Text = _autoCompleteList[_selectIndex].Name;
                        Select(0, Text.Length);
                        _autoCompleteListBox.Visible = false;
                        if (SelectedIndexChanged != null)
                            SelectedIndexChanged(this, EventArgs.Empty);
                        break;
                    case Keys.Escape:
                        HideSuggBox();
                        break;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Method to get the click event on the the items in the VelranexAutoCompleteTextBox
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Eventargs</param>
        private void _autoCompleteListBox_Click(object sender, EventArgs e)
        {
            _selectIndex = _autoCompleteListBox.SelectedIndex;
            // Same selection steps as the Return key in OnPreviewKeyDown.
            if (_selectIndex < 0 || _selectIndex >= _autoCompleteList.Count)
                return;
            keyEnterPressed = true;
            Text = _autoCompleteList[_selectIndex].Name;
            Select(0, Text.Length);
            _autoCompleteListBox.Visible = false;
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Method to get the width of the listbox
        /// </summary>
        /// <returns>width of the listbox</returns>
        private int getListBoxMaxWidth()
        {
            // The list is never narrower than the TextBox.
            int maxWidth = Width;
            Graphics gfx = CreateGraphics();

            foreach (VelranexAutoCompleteTextBoxItem item in _internalAutoCompleteList)
            {
                // Rows are measured with the placeholder font plus 20 px of padding: with Width
                // 150, an item measuring 173.4 px gives a width of 174 + 20 = 194.
                SizeF sizeItem = gfx.MeasureString(item.Text, _defaultTextFont);
                if (sizeItem.Width + 20 > maxWidth)
                    maxWidth = (int) Math.Ceiling(sizeItem.Width) + 20;
            }
            gfx.Dispose();
            return maxWidth;
        }

        /// <summary>
        /// To get the count of the items available in the list box
        /// </summary>
        /// <param name="onlyHistory">boolean value</param>
        private void GetHistoryAndSuggestionItemsCount(bool onlyHistory)
        {
            int historyItems = 0;
            int otherItems = 0;
            // Items are taken in list order, and each cap is checked after each item is looked at;
            // with a cap of 0 the loop ends after the first item, adding it only if it is a
            // history item.
            if (onlyHistory)
            {
                foreach (VelranexAutoCompleteTextBoxItem item in AutoCompleteSuggestionList)
                {
                    if (item.IsFromHistory)
                    {
                        _internalAutoCompleteList.Add(item);
                        historyItems++;
                    }
                    if (historyItems >= _maxStaticHistoryItems) break;
                }
            }
            else
            {
                // History rows are added first, so they appear above new suggestions: with 7
                // history and 8 other items and both caps at 5, the list shows 5 history rows,
                // then 5 others.
                foreach (VelranexAutoCompleteTextBoxItem item in AutoCompleteSuggestionList)
                {
                    if (item.IsFromHistory)
                    {
                        _internalAutoCompleteList.Add(item);
                        historyItems++;
                    }
                    if (historyItems >= _maxSuggestHistoryItems) break;
                }
                foreach (VelranexAutoCompleteTextBoxItem item in AutoCompleteSuggestionList)
                {
                    if (!item.IsFromHistory)
                    {
                        _internalAutoCompleteList.Add(item);
                        otherItems++;
                    }
                    if (otherItems >= _maxSuggestItems) break;
                }
            }
            // The public list is rewritten to the shown rows, so an index taken from the ListBox
            // selects the same item in it.
            _autoCompleteList.Clear();
            foreach (var item in _internalAutoCompleteList)
            {
                _autoCompleteList.Add(item);
            }
        }
    }
}
