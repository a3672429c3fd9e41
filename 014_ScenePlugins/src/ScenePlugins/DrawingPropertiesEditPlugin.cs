/*
 * Places and drives floating text boxes, each with optional label and units text, that show
 * numeric properties of a drawing next to scene points and let the user type new values. Native
 * code pushes state in through the UpdateProperty overloads keyed by a byte id, positions are
 * recomputed so fields avoid each other and the cursor, and visibility is applied later on the UI
 * thread by RefreshControls. A field shows only when its own Show flag, _showWhenActive, this
 * plugin and the parent plugin are all active. While _duringValueInput is set, typed text is
 * parsed and sent to native, values pushed from native are ignored, and the viewer's mouse-move
 * focus is switched off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScenePlugins
{
    public unsafe partial class DrawingPropertiesEditPlugin : ScenePlugin, IDisposable
    {
        #region Fields

        DrawingPropertiesEditPluginNative* _nativePlugin;
        /// <summary>
        /// Plugin whose active state also gates visibility in UpdateShowNow.
        /// </summary>
        ScenePlugin _parent;
        /// <summary>
        /// Visibility requested through Show and Hide, before the active checks are applied.
        /// </summary>
        bool _showWhenActive;
        /// <summary>
        /// Cached result of UpdateShowNow; RefreshControls, GetPropertyShow and TextInput read it
        /// instead of recomputing.
        /// </summary>
        bool _showNow;
        /// <summary>
        /// True while the user is typing into a field; it decides whether text changes go to native
        /// and whether native values overwrite the text.
        /// </summary>
        bool _duringValueInput;
        bool _duringPositionsUpdate;

        /// <summary>
        /// The viewer's FocusOnMouseMove as it was at activation, put back when value input ends.
        /// </summary>
        bool _focusOnMoveOriginalState = false;

        /// <summary>
        /// When set, CheckAndMoveArea also pushes fields down out of a 30-pixel margin around the
        /// cursor.
        /// </summary>
        bool _moveFieldAwayFromMouse = false;

        DrawingPropertyField _lastFocusedField;

        /// <summary>
        /// Fields keyed by the byte id that native code uses; an unknown id makes the indexers
        /// below throw KeyNotFoundException.
        /// </summary>
        Dictionary<byte, DrawingPropertyField> _properties;

        #endregion Fields

        #region Methods

        ~DrawingPropertiesEditPlugin() => Dispose(false);

        public override IntPtr GetNativePlugin()
        {
            IntPtr nativePlugin = new IntPtr(_nativePlugin);
            return nativePlugin;
        }

        /// <summary>
        /// Lays out one field around its scene point: textBoxSpace grows to cover text box, units
        /// and label, the text box is offset by half that size, and CheckAndMoveArea may shift it
        /// clear of areas already in screenReserved. Example: text box 50x20, units 20x15, label
        /// LEFT 30x15 gives a 102x20 area with X -32; a point at (200,100) puts the text box at
        /// (149,90) and the reserved area at (117,90).
        /// </summary>
        void UpdateProperty(DrawingPropertyField drawingProperty, ref List<Rectangle> screenReserved)
        {
            Point position = GetPositionOnControl(drawingProperty.PointOnScene);

            Rectangle textBoxSpace = new Rectangle(0, 0, drawingProperty.TextBox.Width, drawingProperty.TextBox.Height);
            // Units sit to the right of the text box, so they only add width, and only when they
            // have text.
            if (!string.IsNullOrEmpty(drawingProperty.Units.Text))
            {
                textBoxSpace.Width += drawingProperty.Units.Width;
                textBoxSpace.Height = Math.Max(textBoxSpace.Height, drawingProperty.Units.Height);
            }

            if (!string.IsNullOrEmpty(drawingProperty.Label.Text))
            {
                switch (drawingProperty.LabelPosition)
                {
                    case LABEL_POSITION.LEFT:
                        textBoxSpace.Height = Math.Max(textBoxSpace.Height, drawingProperty.Label.Height);
                        textBoxSpace.Width += drawingProperty.Label.Width + 2;
                        // A left or top label extends the area before the text box, so the area's
                        // origin moves back by the label size plus the 2-pixel gap.
                        textBoxSpace.X -= 2 + drawingProperty.Label.Width;
                        break;
                    case LABEL_POSITION.RIGHT:
                        textBoxSpace.Height = Math.Max(textBoxSpace.Height, drawingProperty.Label.Height);
                        textBoxSpace.Width += drawingProperty.Label.Width + 2;
                        break;
                    case LABEL_POSITION.TOP:
                        textBoxSpace.Height += drawingProperty.Label.Height + 2;
                        textBoxSpace.Width = Math.Max(textBoxSpace.Width, drawingProperty.Label.Width);
                        textBoxSpace.Y -= 2 + drawingProperty.Label.Height;
                        break;
                    case LABEL_POSITION.BOTTOM:
                        textBoxSpace.Height += drawingProperty.Label.Height + 2;
                        textBoxSpace.Width = Math.Max(textBoxSpace.Width, drawingProperty.Label.Width);
                        break;
                }
            }

            // Integer truncation: a width of 102 moves X back by 51, a width of 101 moves it back
            // by 50.
            position.X -= (int)(textBoxSpace.Width * 0.5);
            position.Y -= (int)(textBoxSpace.Height * 0.5);

            textBoxSpace.X += position.X;
            textBoxSpace.Y += position.Y;

            Point moveByPoint = CheckAndMoveArea(textBoxSpace, ref screenReserved);
            // An empty offset means the area was free and has already been added to
            // screenReserved.
            if (!moveByPoint.IsEmpty)
            {
                Point moveTo = new Point(moveByPoint.X + position.X, moveByPoint.Y + position.Y);
                position = moveTo;
            }

            drawingProperty.TextBox.Location = position;

            Point textBoxLocation = drawingProperty.TextBox.Location;
            // Units follow the text box after a 2-pixel gap and share its top edge.
            var unitsPosition = new Point(position.X + drawingProperty.TextBox.Width + 2, textBoxLocation.Y);
            drawingProperty.Units.Location = unitsPosition;

            switch (drawingProperty.LabelPosition)
            {
                case LABEL_POSITION.LEFT:
                    {
                        var labelPosition = new Point(position.X - 2 - drawingProperty.Label.Width, position.Y);
                        drawingProperty.Label.Location = labelPosition;
                        break;
                    }
                case LABEL_POSITION.RIGHT:
                    {
                        // The right label comes after both text box and units, with two 2-pixel
                        // gaps.
                        var labelPosition = new Point(position.X + drawingProperty.Units.Width + drawingProperty.TextBox.Width + 4, position.Y);
                        drawingProperty.Label.Location = labelPosition;
                        break;
                    }
                case LABEL_POSITION.TOP:
                    {
                        var labelPosition = new Point(position.X, position.Y - 2 - drawingProperty.TextBox.Height);
                        drawingProperty.Label.Location = labelPosition;
                        break;
                    }
                case LABEL_POSITION.BOTTOM:
                    {
                        var labelPosition = new Point(position.X, drawingProperty.TextBox.Height + position.Y + 2);
                        drawingProperty.Label.Location = labelPosition;
                        break;
                    }
            }

            // BeginInvoke queues RefreshControls on the thread that owns the text box's handle, so
            // visibility changes are applied after this layout pass instead of during it.
            drawingProperty.TextBox.BeginInvoke(new Action<DrawingPropertyField>(RefreshControls), drawingProperty);

            if (!_duringValueInput)
            {
                //Remove selection from propery text boxes. Move it to a diferrent control (this one doesn't seem to be selectable)
                RemoveSelection(drawingProperty);
            }
        }

        public void UpdateProperty(byte id, bool show)
        {
            _properties[id].Show = show;
        }

        public void UpdateProperty(byte id, LABEL_POSITION labelPosition)
        {
            _properties[id].LabelPosition = labelPosition;
        }

        /// <summary>
        /// The point already stored on the field is deleted before it is replaced, so the field
        /// keeps the only owning reference; after the new point is stored, every field is laid out
        /// again.
        /// </summary>
        public void UpdateProperty(byte id, HGM_Point3D* pointOnScene)
        {
            var property = _properties[id];
            _HGM_Point3D_Delete(property.PointOnScene);
            property.PointOnScene = pointOnScene;
            UpdatePropertiesPositions();
        }

        /// <summary>
        /// The float and int overloads convert to double and share UpdateValue, so all three round
        /// and display the same way.
        /// </summary>
        public void UpdateProperty(byte id, float value)
        {
            UpdateValue(_properties[id], value);
        }

        public void UpdateProperty(byte id, double value)
        {
            UpdateValue(_properties[id], value);
        }

        public void UpdateProperty(byte id, int value)
        {
            UpdateValue(_properties[id], value);
        }

        /// <summary>
        /// True only when the editor as a whole is showing and this field is enabled.
        /// </summary>
        public bool GetPropertyShow(byte id)
        {
            return _showNow && _properties[id].Show;
        }

        public void UpdatePropertiesPositions()
        {
            UpdatePropertiesPositions(false);
        }

        /// <summary>
        /// UpdateShowNow runs only when the flag actually changes, so repeated Show or Hide calls
        /// do no layout work.
        /// </summary>
        public void Show()
        {
            if (_showWhenActive != true)
            {
                _showWhenActive = true;
                UpdateShowNow();
            }
        }

        public void Hide()
        {
            if (_showWhenActive)
            {
                _showWhenActive = false;
                UpdateShowNow();
            }
        }

        /// <summary>
        /// Picks the first shown field in dictionary order; the input state is set before Focus so
        /// OnGotFocus sees typing in progress and reports the field instead of moving focus away.
        /// Does nothing if no field is shown.
        /// </summary>
        public void EnterTextBox()
        {
            foreach (var property in _properties.Values)
            {
                if (!property.Show)
                    continue;

                ChangeInputState(true);
                property.TextBox.Focus();
                break;
            }
        }

        public bool IsDuringValueInput()
        {
            return _duringValueInput;
        }

        public void SetMoveFieldAwayFromMouse(bool move)
        {
            _moveFieldAwayFromMouse = move;
        }

        #region Active

        /// <summary>
        /// On activation the viewer's current FocusOnMouseMove is saved for ChangeInputState to
        /// restore; if the parent control is not an HGraphicsViewerControl the method returns
        /// before UpdateShowNow.
        /// </summary>
        internal void OnActiveChanged(bool active)
        {
            if (active)
            {
                if (!(_manager.GetParentControl() is HGraphicsViewer.HGraphicsViewerControl hGraphicsViewerControl))
                    return;

                _focusOnMoveOriginalState = hGraphicsViewerControl.FocusOnMouseMove;
            }

            UpdateShowNow();
        }

        /// <summary>
        /// Copies the sender's active state onto this plugin.
        /// </summary>
        void OnActiveStateChanged(bool active, ScenePlugin sender)
        {
            SetActive(active);
        }

        #endregion Active

        void UpdateShowNow()
        {
            // Visible only when requested, this plugin is active and the parent plugin is active;
            // any one false hides every field.
            bool showNow = _showWhenActive && IsActive() && _parent.IsActive();
            if (_showNow != showNow)
            {
                if (!showNow)
                {
                    //Change input state to not focused before hiding the textboxes
                    ChangeInputState(false);
                }
                _showNow = showNow;
                // Layout and visibility are rerun only when the combined result flips.
                UpdatePropertiesPositions(true);
            }
        }

        /// <summary>
        /// Skipped while the user is typing so native updates cannot overwrite their text. Example:
        /// 3.14159 with Round 2 is shown as 3.14, formatted with the current culture.
        /// </summary>
        void UpdateValue(DrawingPropertyField drawingProperty, double newValue)
        {
            if (!_duringValueInput)
            {
                double rounded = Math.Round(newValue, drawingProperty.Round);
                drawingProperty.TextBox.Text = rounded.ToString();
            }
        }

        /// <summary>
        /// Returns the offset needed to place rect without overlapping any reserved area, recursing
        /// from each new spot and adding the moves up. It is added to screenReserved only where it
        /// finally lands. Example: rect at X 100 width 50 overlaps a reserved area 40 wide, so it
        /// is tried at X 141; if that spot is free the result is (41,0).
        /// </summary>
        Point CheckAndMoveArea(Rectangle rect, ref List<Rectangle> screenReserved)
        {
            foreach (var item in screenReserved)
            {
                Rectangle intersection = item;
                if (!rect.IntersectsWith(item))
                {
                    continue;
                }

                //Intersection found. 
                //Move the rectangle to the right of the intersection, to try to overlap the next area
                Rectangle moveRight = new Rectangle(intersection.Width + rect.X + 1, rect.Y, rect.Width, rect.Height);
                // The shift equals the full width of the overlapped area plus 1, not just the
                // overlapping part; the recursion checks the new spot against every reserved area
                // again.
                Point moveBy = CheckAndMoveArea(moveRight, ref screenReserved);
                Point newMove = new Point(moveBy.X + intersection.Width + 1, moveBy.Y);
                return newMove;
            }

            //Also, move the fields away from the mouse location
            //Because the user is probably going to click on it and that can be wrong
            if (_moveFieldAwayFromMouse && !_duringValueInput)
            {
                // Cursor.Position is in screen coordinates, so it is converted to the parent
                // control's client coordinates before the test against rect.
                Point cursorPosition = Cursor.Position;
                Point cursorPositionOnControl = _manager.GetParentControl().PointToClient(cursorPosition);
                Rectangle mouseArea = new Rectangle(rect.X - 30, rect.Y - 30, rect.Width + 60, rect.Height + 60);
                if (mouseArea.Contains(cursorPositionOnControl.X, cursorPositionOnControl.Y))
                {
                    //Move field to a position below the current
                    Rectangle moveRight = new Rectangle(rect.X, rect.Y + rect.Height + 1, rect.Width, rect.Height);
                    Point moveBy = CheckAndMoveArea(moveRight, ref screenReserved);
                    // The downward step adds the rect's height plus 1 to whatever further offset
                    // the recursive call found.
                    Point newMove = new Point(moveBy.X, moveBy.Y + rect.Height + 1);
                    return newMove;

                }
            }

            screenReserved.Add(rect);
            return Point.Empty;
        }

        /// <summary>
        /// A text that cannot be parsed leaves the previous Value in place. Native is told only
        /// during value input, and UpdateValue writes text only outside it, so values pushed from
        /// native are never sent back.
        /// </summary>
        void OnTextChanged(object sender, EventArgs e)
        {
            DrawingPropertyField drawingField = (DrawingPropertyField)((TextBox)sender).Tag;

            if (double.TryParse(drawingField.TextBox.Text, out double value))
            {
                drawingField.Value = value;
            }

            if (_duringValueInput)
            {
                _DrawingPropertiesEditPluginNative_ValueChanged(_nativePlugin, drawingField.ID, drawingField.Value);
            }
        }

        void OnGotFocus(object sender, EventArgs e)
        {
            // The Tag of each text box holds its DrawingPropertyField, which is how a focus event
            // finds its field.
            DrawingPropertyField focusField = (DrawingPropertyField)((Control)sender).Tag;
            _lastFocusedField = focusField;
            if (!_duringValueInput)
            {
                //If not during value input, remove focus from the component
                RemoveSelection(focusField);
                FocusChange(null);
            }
            else
            {
                //If during value input, send the select event (no handles because native code will care about this)
                FocusChange(focusField);
            }
        }

        /// <summary>
        /// Visibility is changed only when it differs, and a control that becomes visible is
        /// brought to the front; Update then repaints the three controls at once instead of waiting
        /// for the message queue.
        /// </summary>
        void RefreshControls(DrawingPropertyField drawingProperty)
        {
            bool showControls = _showNow && drawingProperty.Show;

            bool showLabel = showControls && !string.IsNullOrEmpty(drawingProperty.Label.Text);
            bool showUnits = showControls && !string.IsNullOrEmpty(drawingProperty.Units.Text);

            if (drawingProperty.TextBox.Visible != showControls)
            {
                drawingProperty.TextBox.Visible = showControls;
                if (showControls)
                    drawingProperty.TextBox.BringToFront();
            }

            if (drawingProperty.Label.Visible != showLabel)
            {
                drawingProperty.Label.Visible = showLabel;
                if (showLabel)
                    drawingProperty.Label.BringToFront();
            }

            if (drawingProperty.Units.Visible != showUnits)
            {
                drawingProperty.Units.Visible = showUnits;
                if (showUnits)
                    drawingProperty.Units.BringToFront();
            }

            drawingProperty.TextBox.Update();
            drawingProperty.Label.Update();
            drawingProperty.Units.Update();
        }

        void RemoveSelection(DrawingPropertyField field)
        {
            //Check if the field is focused! If not, the loop is infinite
            if (field == null || !field.TextBox.Focused)
                return;

            // Focus moves to the units label so the text box loses its selection.
            Label unitsControl = field.Units;
            unitsControl.Focus();

            // One-shot hook: OnControlKeyPress removes itself first, so a key typed after focus
            // left the field starts value input.
            unitsControl.KeyPress += OnControlKeyPress;
        }

        void OnControlKeyPress(object sender, KeyPressEventArgs e)
        {
            Control control = (Control)sender;
            control.KeyPress -= OnControlKeyPress;

            // Only a letter or digit typed while not already in input starts input; it replaces
            // the text of the first field in dictionary order, whether shown or not, and leaves
            // the caret after that character.
            if (!_duringValueInput && Char.IsLetterOrDigit(e.KeyChar))
            {
                ChangeInputState(true);
                DrawingPropertyField newActive = null;
                foreach (var item in _properties.Values)
                {
                    newActive = item;
                    break;
                }
                if (newActive != null)
                {
                    newActive.TextBox.Text = "" + e.KeyChar;
                    newActive.TextBox.Select();
                    newActive.TextBox.SelectionStart = 1;
                    newActive.TextBox.SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Starts or continues value input from a raw key code in the first shown field, only when
        /// the editor is showing. Key code 9 selects the field's existing text instead of inserting
        /// a character.
        /// </summary>
        void TextInput(int keyCode, bool append)
        {
            bool keypadAction = keyCode == 9;

            string keyString = null;
            DrawingPropertyField newActive = null;
            if (!keypadAction)
            {
                if (keyCode >= 96 && keyCode <= 105)
                {
                    //Keypad keys are 96-105
                    int number = keyCode - 96;
                    keyString = number.ToString();
                }
                else
                {
                    // Other codes are converted to their key name and kept only when that name is
                    // a single letter or digit, so multi-character names end the method without
                    // changing anything.
                    KeysConverter keysConverter = new KeysConverter();
                    keyString = keysConverter.ConvertToString(keyCode);
                    if (keyString.Length != 1 || !Char.IsLetterOrDigit(keyString, 0))
                        return;
                }
            }

            foreach (var item in _properties.Values)
            {
                if (!item.Show)
                    continue;

                newActive = item;
                break;
            }

            if (newActive != null && _showNow)
            {
                ChangeInputState(true);
                if (keypadAction)
                {
                    newActive.TextBox.SelectAll();
                }
                else
                {
                    // Append adds the key to the existing text; otherwise the key replaces it.
                    // Either way the caret ends at the end of the text.
                    if (append)
                    {
                        newActive.TextBox.Text += keyString;
                    }
                    else
                    {
                        newActive.TextBox.Text = keyString;
                    }

                    newActive.TextBox.Select();
                    newActive.TextBox.SelectionStart = newActive.TextBox.Text.Length;
                    newActive.TextBox.SelectionLength = 0;
                }
            }
        }

        /// <summary>
        /// Acts only when the state changes. During input the viewer's FocusOnMouseMove is turned
        /// off, and afterwards it is set back to the value saved in OnActiveChanged, which stays
        /// false if activation never saved one.
        /// </summary>
        void ChangeInputState(bool input)
        {
            if (input != _duringValueInput)
            {
                _duringValueInput = input;

                if (_manager.GetParentControl() is HGraphicsViewer.HGraphicsViewerControl hGraphicsViewerControl)
                {
                    if (input)
                    {
                        hGraphicsViewerControl.FocusOnMouseMove = false;

                    }
                    else
                    {
                        hGraphicsViewerControl.FocusOnMouseMove = _focusOnMoveOriginalState;
                    }
                }
            }
        }
        #endregion Methods

        #region Plugin dispose functions

        void DisposeNativePlugin()
        {
            ReleaseNativePlugin();
        }

        // MANAGED WRAPPER
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeNativePlugin();
            }
            else
            {
                ReleaseNativePlugin();
            }
        }

        /// <summary>
        /// Both Dispose paths call ReleaseNativePlugin; SuppressFinalize keeps the finalizer from
        /// calling it again after an explicit Dispose.
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Plugin dispose functions
    }
}
