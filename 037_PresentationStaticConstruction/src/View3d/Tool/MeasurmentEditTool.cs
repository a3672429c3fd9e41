/*
 * Lets the user edit a measurement in the 3d view by typing a new value. A double click on a
 * dimension selects its measurement, shows a textbox and buttons, and hooks their events. Return,
 * leaving the textbox, the OK button or a later single click then run ApplyChanges, which resizes
 * or stretches the model and refreshes the controller. Escape or the other button only close the
 * editor. All handlers share the one selected measurement and return early when it is null, and
 * Deselect removes every subscription that Select adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Kernel.Event;
using Presentation.StaticConstruction.Dialog.Control;
using Presentation.StaticConstruction.Controller;
using Kernel.StaticConstruction.ModelData;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;

namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// this tool provides possibilities to work with edge measurments
    /// </summary>
    public class MeasurmentEditTool :  MultiToolElement
    {
        private Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.Static3DFramework _framework;
        private EdgeMeasurmentGroup _edgeMeasurmentGroup;
        private EdgeMeasurementTool _edgeMeasurementTool;
        private EdgeSelectTool _edgeSelectTool;
        /// <summary>
        /// Measurement being edited; it is null whenever no editor is open, and most handlers check
        /// that first.
        /// </summary>
        private StaticMeasurment _selectedMeasurment;
        /// <summary>
        /// Edges whose measurement OnToolStop hides; the list is cleared there.
        /// </summary>
        private List<StaticSelectableEdge> _showedEdgeMeasurments;
        private Vect2F _lastMousePosition;
        /// <summary>
        /// Size captured in Select. Beam and connected-beam stretches use the typed value minus
        /// this, e.g. an original of 4.0 and a typed 4.5 stretch by 0.5.
        /// </summary>
        private double _selectedMeasurmentOrginalSize;
        /// <summary>
        /// Set after a double click selects a measurement, so the left button up of that same click
        /// does not immediately apply and close the editor.
        /// </summary>
        private bool _dbClickLBUSkip;
        /// <summary>
        /// True from Select until the first key press, which replaces the prefilled value with "0"
        /// so that typed digits start a new number.
        /// </summary>
        private bool _resetTextBoxText;
        /// <summary>
        /// Only a key other than Return or Escape in the textbox sets this. Without it ApplyChanges
        /// changes nothing, so pressing Return on the untouched value does not resize.
        /// </summary>
        private bool _measurmentEdited;

        /// <summary>
        /// When false, double clicks no longer open the editor.
        /// </summary>
        public bool EditAllowed = true;

        public MeasurmentEditTool(MultiTool multitool)
            : base(MultiToolElementType.MeasurmentEdit, multitool )
        {
            _showedEdgeMeasurments = new List<StaticSelectableEdge>();
            _lastMousePosition = Vect2F.Zero;
            _selectedMeasurmentOrginalSize = 0;
        }
        public void Initialize(Static3DFramework framework, EdgeMeasurmentGroup group, EdgeMeasurementTool edgeMeasurementTool, EdgeSelectTool edgeSelectTool)
        {
            _framework = framework;
            _edgeMeasurmentGroup = group;
            _edgeMeasurementTool = edgeMeasurementTool;
            _edgeSelectTool = edgeSelectTool;
        }

        protected override void OnEnabledChanged(bool enabled)
        {
            
        }

       

        #region ViewToolOverrides
        public override void OnToolStart()
        {

        }

        public override void OnToolStop()
        {
            // Closes the editor without applying the typed value, then hides the shown edge
            // measurements.
            Deselect();

            for (int i = 0; i < _showedEdgeMeasurments.Count; i++)
            {
                EdgeMeasurement measurment;
                if (_edgeMeasurmentGroup.TryGetEdgeMeasurment(_showedEdgeMeasurments[i].StaticEdge.ID, out measurment))
                {
                    measurment.Show = false;
                    measurment.Refresh();
                }
            }
            _showedEdgeMeasurments.Clear();
            CommitChanges();
        }
        public override void OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            // An unchanged position skips the refresh, so repeated move events at one spot do not
            // refresh again.
            if (_lastMousePosition == mousepos)
                return;
            _lastMousePosition = mousepos;
            if (_selectedMeasurment == null)
                return;
            _selectedMeasurment.Refresh();
        }
        public override void OnMouseWheel(int delta)
        {
            if (_selectedMeasurment == null)
                return;
            _selectedMeasurment.Refresh();
        }
        public override void OnLeftButtonUp(Vect2F pMousepos)
        {
            // The first left button up after a double-click selection is swallowed and the flag
            // cleared.
            if (_dbClickLBUSkip)
            {
                _dbClickLBUSkip = false;
                return;
            }

            // A plain click applies any pending edit and then closes the editor, in that order, so
            // the typed value is read before Deselect clears the selection.
            ShowMeasurments(pMousepos);
            ApplyChanges();
            Deselect();

            CommitChanges();
        }
        public override void OnDoubleClick(Vect2F mousepos)
        {
            if (_edgeMeasurmentGroup == null || !EditAllowed)
                return;
            // Pending edits of the previous measurement are applied first, because Select would
            // otherwise drop them through Deselect.
            ApplyChanges();
            foreach (Hit r in Hit.FromScreen(Scene, mousepos))
            {
                if (r.Element != null)
                {
                    Kernel.dotnet.SceneGraph.Dimension dim = r.Element as Kernel.dotnet.SceneGraph.Dimension;
                    if (dim != null)
                    {
                        StaticMeasurmentDimension staticDim = dim.data as StaticMeasurmentDimension;
                        StaticMeasurment measurment;
                        // An unknown dimension ID ends the handler without selecting or
                        // committing.
                        if (!_edgeMeasurmentGroup.Measurments.TryGetValue(staticDim.ID, out measurment))
                            return;
                        Select(measurment);
                        _dbClickLBUSkip = true;
                        break;
                    }
                }   
            }
          
            CommitChanges();
        } 
        #endregion


        private void ChangeMeasurmentSelection(StaticSelectableEdge edge, bool selected)
        {
            // Shows or hides a single edge's measurement according to the flag; an edge without a
            // measurement is ignored.
            if (_edgeMeasurmentGroup == null || edge == null)
                return;

            EdgeMeasurement measurment;
            if (_edgeMeasurmentGroup.TryGetEdgeMeasurment(edge.StaticEdge.ID, out measurment))
            {
                measurment.Show = selected;
                measurment.Refresh();
            }
        }

        private void ShowMeasurments(Vect2F mousepos)
        {
        }

        /// <summary>
        /// removes the measurment tools
        /// </summary>
        public void Deselect()
        {
            // Returns at once when nothing is selected, so callers may call it again after
            // ApplyChanges has already closed the editor.
            if (_selectedMeasurment == null)
                return;
            //remove our listener
            _selectedMeasurment.TextBox.KeyUp -= TextBox_KeyUp;
            // Each handler that Select added is removed here, so later textbox and button events
            // do not reach this tool for a measurement it no longer edits.
            _selectedMeasurment.TextBox.Leave -= TextBox_Leave;
            _selectedMeasurment.MeasurmentButtonClick -= _selectedMeasurment_MeasurmentButtonClick;

            _selectedMeasurment.ShowTextbox = false;
            _selectedMeasurment.ShowButtons = false;
            _selectedMeasurment.Refresh();

            _selectedMeasurment = null;
            // Hands key capture back to the control, undoing the CatchFocus change made in Select.
            Control.CatchFocus = true;
        }

        /// <summary>
        /// selects the specified measurment to edit it
        /// </summary>
        /// <param name="measurment">the measurment to select</param>
        public void Select(StaticMeasurment measurment)
        {
            // The previous measurement is closed even when the new one is not selectable, which
            // leaves nothing selected.
            if (_selectedMeasurment != null)
                Deselect();
            if(!measurment.IsSelectable)
                return;

            _resetTextBoxText = true;
            _measurmentEdited = false;
            _selectedMeasurment = measurment;

            _selectedMeasurmentOrginalSize = _selectedMeasurment.GetSize();

            //we dont want to listen for any other keys
            Control.CatchFocus = false;

            //make it selected...
            _selectedMeasurment.ShowTextbox = true;
            _selectedMeasurment.ShowButtons = true;
            _selectedMeasurment.AttachScene(Scene);
            _selectedMeasurment.AttachTextboxToControl(Control);
            // The value is prefilled with two decimals, e.g. 2.3456 shows as 2.35. The string uses
            // the current culture, as does the TryParse in ApplyChanges.
            _selectedMeasurment.TextBox.Text = Math.Round(_selectedMeasurmentOrginalSize, 2).ToString();
            _selectedMeasurment.Refresh();

            //set the edge measurment to selected
            _selectedMeasurment.TextBox.Select();

            //listen for any text changed event
            _selectedMeasurment.TextBox.KeyUp += TextBox_KeyUp;
            _selectedMeasurment.TextBox.Leave += TextBox_Leave;
            _selectedMeasurment.MeasurmentButtonClick += _selectedMeasurment_MeasurmentButtonClick;
        }


        /// <summary>
        /// stretches / resizes the currently selected edge measurment
        /// </summary>
        public void ApplyChanges()
        {
            if (_selectedMeasurment == null)
            {
                return;
            }

            double newSize;
            // On unparsable text this returns without resizing or closing; the caller's Deselect
            // then closes the editor.
            if (!double.TryParse(_selectedMeasurment.TextBox.Text, out newSize))
                return;


            if(!_measurmentEdited)
                return;

            // Values below the minimum are raised to it, e.g. a typed 0.2 with a minimum of 1
            // becomes 1.
            if (newSize < _selectedMeasurment.GetMinimumSize())
                newSize = _selectedMeasurment.GetMinimumSize();

            // Edge measurements take the absolute new size, while beam and connected-beam ones
            // take the change from the size seen in Select. Any other type resizes nothing, but
            // the refresh steps below still run.
            if (_selectedMeasurment.Type == StaticMeasurmentType.Edge)
            {
                (_selectedMeasurment as EdgeMeasurement).ResizeTo(newSize, true);
            }
            else if (_selectedMeasurment.Type == StaticMeasurmentType.Beam)
            {
                (_selectedMeasurment as BeamMeasurment).StretchBy(newSize - _selectedMeasurmentOrginalSize, true);
            }
            else if (_selectedMeasurment.Type == StaticMeasurmentType.ConnectedBeams)
            {
                (_selectedMeasurment as ConnectedBeamsMeasurment).StretchBy(newSize - _selectedMeasurmentOrginalSize, true);
            }

            // After the change the editor is closed and the framework committed. Then the view,
            // the distances, the dimensions, the calculations from the Parameters step onward and
            // the active wizard form are refreshed, in that order.
            Deselect();
            _framework.CommitChanges();
            Control.MainForm._mainController.UpdateView();
            Control.MainForm._mainController.StaticConstructionGeometryController.UpdateModelDistances();
            _edgeMeasurementTool.RefreshDimensions(true);
            Control.MainForm._mainController.ResetCalculations(StaticConstructionWizardStep.Parameters, true,false);
            Control.MainForm._mainController.GetActiveWizardStepForm().ResetValues();
        }

        #region MyMethods
        public override void OnKeyUp(KeyEventArgs e)
        {
            if (_selectedMeasurment == null)
                return;

            switch (e.KeyCode)
            {
                // Return applies and closes. ApplyChanges already deselects when it resizes, so
                // the Deselect here matters only when it returned early.
                case Keys.Return:
                    ApplyChanges();
                    Deselect();
                    CommitChanges();
                    break;
            }
        }
        public override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_selectedMeasurment == null)
                return;
            // The first key press of any character after Select clears the prefilled value.
            if (_resetTextBoxText)
            {
                _resetTextBoxText = false;
                _selectedMeasurment.TextBox.Text = "0";

            }
            if (Char.IsDigit(e.KeyChar))
            {
                // A lone "0" is replaced rather than extended, e.g. keys 4 then 2 after selection
                // give "0", "4", then "42". Non-digit keys are not appended.
                if (_selectedMeasurment.TextBox.Text.Length == 1 //workaround....
                    && _selectedMeasurment.TextBox.Text == "0")
                {
                    _selectedMeasurment.TextBox.Text = e.KeyChar.ToString();
                }
                else
                {
                    _selectedMeasurment.TextBox.Text += e.KeyChar.ToString();
                } 
            }
        }

        private void TextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ApplyChanges();
                Deselect();
                CommitChanges();
                return;
            }

           else if(e.KeyCode == Keys.Escape)
            {
                // Escape closes without applying the value.
                Deselect();
                CommitChanges();
                return;
            }
          
            _measurmentEdited = true;
        }
        private void TextBox_Leave(object sender, EventArgs e)
        {
            // Losing focus applies the value, as Return would.
            ApplyChanges();
            Deselect();
            CommitChanges();
            // The flag is cleared when the textbox loses focus and when a measurement is selected.
            _measurmentEdited = false;
        }
        /// <summary>
        /// OK applies before closing; any other button only closes.
        /// </summary>
        private void _selectedMeasurment_MeasurmentButtonClick(bool btnOK)
        {
            if (btnOK)
            {
                ApplyChanges();
            }
            Deselect();
            CommitChanges();
        } 
        #endregion
    }
}
