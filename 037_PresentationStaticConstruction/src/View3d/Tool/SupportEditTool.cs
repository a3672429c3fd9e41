/*
 * Lets the user pick a support in the 3D view with a left click, highlight it, and then move it
 * through measurement text boxes or delete it with the Delete key. Measurements exist only when
 * ShowMeasurements is on before OnToolStart. Enter, or any later left click, writes the typed
 * position to the model node and resets calculations; Escape puts the marker back on the node.
 * Deleting a support that belongs to a fixation row also edits the shape model's fixation settings
 * and rebuilds the native model. All paths share _selectedSupport, and most of them end with
 * CommitChanges to redraw the scene.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.Dialog;
using Presentation.StaticConstruction.Dialog.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace Presentation.StaticConstruction.View3d.Tool
{
    public class SupportEditTool : MultiToolElement, IElementMeasurementEditable
    {
        /// <summary>
        /// Taken from the main form in the constructor; used for model access, view refreshes and
        /// resetting calculations.
        /// </summary>
        private StaticConstructionMainController _mainController;

        private SupportView3dGroup _supportsGroup;
        private Static3DFramework _framework;
        /// <summary>
        /// Null when nothing is selected. OnLeftButtonUp, removal, EndMeasurementEdit and
        /// MeasurementTbEditEnd set it back to null and then call SelectedSupportChanged.
        /// </summary>
        private volatile SelectableSupport _selectedSupport;

        /// <summary>
        /// Records whether a support row is highlighted, so that the next click or OnToolStop can
        /// clear the highlight with -1.
        /// </summary>
        private bool _rowHighlighted;

        private bool _supportsRemoveEnabled;

        private bool _showMeasurements;

        /// <summary>
        /// Created in OnToolStart only while _showMeasurements is true, and disposed and nulled in
        /// OnToolStop, so it is null outside that window.
        /// </summary>
        private SupportMeasurementManager _measurement;

        public virtual bool SupportIsSelected
        {
            get
            {
                return _selectedSupport != null;
            }
        }

        /// <summary>
        /// Reads and writes through _measurement, so it can only be used between a measuring
        /// OnToolStart and OnToolStop.
        /// </summary>
        public virtual bool MeasurementTextBoxesSelectionEnabled
        {
            get
            {
                return _measurement.TextBoxesSelectionEnabled;
            }
            set
            {
                _measurement.TextBoxesSelectionEnabled = value;
            }
        }

        /// <summary>
        /// Takes effect at the next OnToolStart, because that is the only place that creates the
        /// measurement manager.
        /// </summary>
        public virtual bool ShowMeasurements
        {
            get
            {
                return _showMeasurements;
            }
            set
            {
                _showMeasurements = value;
            }
        }

        public virtual bool SupportsRemoveEnabled
        {
            get
            {
                return _supportsRemoveEnabled;
            }
            set
            {
                _supportsRemoveEnabled = value;
            }
        }

        /// <summary>
        /// Pairs the model support with its view marker, so that edits can reach the node while
        /// highlighting and repositioning reach the drawn object.
        /// </summary>
        private class SelectableSupport
        {
            public StaticSupport StaticSupport;
            public SupportView3d SupportView3d;
        }

        /// <summary>
        /// The tool begins with no group, no framework, no selection and measurements off, while
        /// removal is allowed.
        /// </summary>
        public SupportEditTool(MultiTool multitool) : base(MultiToolElementType.SupportsEdit, multitool)
        {
            _mainController = Control.MainForm._mainController;
            _supportsGroup = null;
            _framework = null;
            _selectedSupport = null;
            _rowHighlighted = false;
            _measurement = null;
            _showMeasurements = false;
            _supportsRemoveEnabled = true;
        }

        /// <summary>
        /// Until this is called, clicks do nothing because _framework is null, and highlight and
        /// removal calls return early.
        /// </summary>
        public void Initialize(SupportView3dGroup group, Static3DFramework framework)
        {
            _supportsGroup = group;
            _framework = framework;
        }

        public override void OnToolStart()
        {
            // Subscribed here and unsubscribed in OnToolStop, so the Delete key works only while
            // the tool is running.
            Control.MainForm.OnProcessKeyPreview += MainForm_OnProcessKeyPreview;
            if (_showMeasurements)
            {
                _measurement = new SupportMeasurementManager(this, Control, _supportsGroup);
                _measurement.MeasurementChanged += _measurement_MeasurementChanged;
            }
        }

        public override void OnToolStop()
        {
            // Teardown order: disable the manager, detach the handler, then dispose, so no change
            // event reaches a disposed manager.
            Control.MainForm.OnProcessKeyPreview -= MainForm_OnProcessKeyPreview;

            if (_measurement != null)
            {
                _measurement.Enabled = false;
                _measurement.MeasurementChanged -= _measurement_MeasurementChanged;
                _measurement.Dispose();
                _measurement = null;
            }

            if (_supportsGroup == null)
                return;
            if (_rowHighlighted)
            {
                // Clears the row highlight by passing -1, the id that means no row.
                _supportsGroup.HighlightSupportsById(-1);
                _rowHighlighted = false;
                CommitChanges();
            }
        }

        protected override void OnEnabledChanged(bool enabled)
        {

        }

        /// <summary>
        /// Any id other than -1 marks a row as highlighted; -1 clears the highlight and the flag
        /// together.
        /// </summary>
        public void HighlightSupportsRow(int rowId)
        {       
            if (_supportsGroup == null)
                return;

            _supportsGroup.HighlightSupportsById(rowId);
            _rowHighlighted = rowId != -1;

            CommitChanges();
        }

        /// <summary>
        /// Brings the measurement manager in line with _selectedSupport: it is disabled when
        /// nothing is selected, otherwise bound to the support and shown. The two 3D text anchors
        /// are projected to screen points so the boxes open next to the support.
        /// </summary>
        private void SelectedSupportChanged()
        {
            if (!_showMeasurements) return;
            if (_measurement == null) return;
            if (_selectedSupport == null)
            {
                _measurement.Enabled = false;
                return;
            }

            _measurement.SetSupport(_selectedSupport.StaticSupport, _selectedSupport.SupportView3d);
            _measurement.Enabled = true;

            Vect3 text1Position = _measurement.GetText1Position();
            Vect3 text2Position = _measurement.GetText2Position();

            Vect2 text1PositionOnScreen = GetPositionOnScreen(text1Position);
            Vect2 text2PositionOnScreen = GetPositionOnScreen(text2Position);

            // The flag is true only here, on a new selection, while mouse moves and measurement
            // changes pass false.
            _measurement.UpdatePosition(text1PositionOnScreen, text2PositionOnScreen, true);
            _measurement.UpdateValues();
        }

        /// <summary>
        /// A click first commits any pending measurement edit, then drops the old selection and row
        /// highlight. It then selects the first hit whose wireframe is a support marker with a
        /// matching model support.
        /// </summary>
        public override void OnLeftButtonUp(Vect2F pMousepos)
        {
            if (_framework == null)
                return;

            // Called with apply set to true, so clicking anywhere writes the typed position and
            // resets calculations whenever a support is selected and measurements are on.
            EndMeasurementEdit(true);

            if (_selectedSupport != null)
            {
                _selectedSupport.SupportView3d.HighlightOff();
                CommitChanges();

                _selectedSupport = null;
                SelectedSupportChanged();
            }

            if (_rowHighlighted)
            {
                HighlightSupportsRow(-1);
                _rowHighlighted = false;
            }

            if (_supportsGroup == null)
                return;

            var hits = Hit.FromScreen(Scene, pMousepos);

            foreach (Hit hit in hits)
            {
                if (hit.Element == null) continue;
                var supportView3d = hit.Element.WireframeRef as SupportView3d;
                if (supportView3d == null)
                    continue;

                // Supports are matched by ID; a marker with no model support of that ID is skipped
                // and the next hit is tried.
                StaticSupport sup = _framework.Supports.FirstOrDefault(x => x.ID == supportView3d.ID);
                if (sup == null)
                {
                    continue;
                }

                supportView3d.HighlightOn();

                _selectedSupport = new SelectableSupport();
                _selectedSupport.StaticSupport = sup;
                _selectedSupport.SupportView3d = supportView3d;
                SelectedSupportChanged();

                CommitChanges();

                // Stops at the first valid hit, so only one support is ever selected.
                return;
            }
        }

        /// <summary>
        /// Re-projects the text anchors on every move while a support is selected, so the boxes
        /// keep following the support on screen.
        /// </summary>
        public override void OnMouseMove(Vect2F mousepos, MouseButtons buttons)
        {
            if (_showMeasurements && _measurement != null && _selectedSupport != null)
            {
                Vect3 text1Position = _measurement.GetText1Position();
                Vect3 text2Position = _measurement.GetText2Position();

                Vect2 text1PositionOnScreen = GetPositionOnScreen(text1Position);
                Vect2 text2PositionOnScreen = GetPositionOnScreen(text2Position);

                _measurement.UpdatePosition(text1PositionOnScreen, text2PositionOnScreen, false);
                CommitChanges();
            }
        }

        public override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_showMeasurements && _measurement != null && _selectedSupport != null)
            {
                // Enter applies the typed value and 27 (Escape) discards it; any other character
                // goes to the measurement input.
                if (e.KeyChar == '\r')
                {
                    EndMeasurementEdit(true);
                    return;
                }

                if (e.KeyChar == 27)
                {
                    EndMeasurementEdit(false);
                    return;
                }

                _measurement.KeyPress(e.KeyChar);
            }
        }

        /// <summary>
        /// Only one window message id gets through; for it, WParam is read as a key code, and
        /// Delete triggers removal.
        /// </summary>
        private void MainForm_OnProcessKeyPreview(ref Message m)
        {
            if (m.Msg != 0x0101) return;
            var key = (Keys)(int)m.WParam;
            if (key == Keys.Delete)
            {
                RemoveSelectedSupport();
            }
        }

        /// <summary>
        /// Does nothing without a selection or framework, or when removal is disabled. A marker
        /// with RowId -1 is a free support that is simply detached. Any other row means the support
        /// comes from the shape model's fixation settings, so those settings are edited and the
        /// native model is rebuilt afterwards.
        /// </summary>
        public void RemoveSelectedSupport()
        {
            if (_selectedSupport == null || _framework == null || !_supportsRemoveEnabled)
                return;

            bool update = _selectedSupport.SupportView3d.RowId != -1;

            if (update)
            {
                var type = _mainController.Model.ShapeModel.ShapeType;
                StaticSupportsFixations ssf = null;
                // Shape types not listed leave ssf null, which falls through to the plain detach
                // path with update reset to false.
                switch (type)
                {
                    case ShapeType.CanopyPyramidalDouble:
                        ssf = (_mainController.Model.ShapeModel as TwoPanesModel).SupportFixation;
                        break;
                    case ShapeType.CanopyPyramidalSimple:
                        ssf = (_mainController.Model.ShapeModel as OnePaneModel).SupportFixation;
                        break;
                    case ShapeType.Facade:
                        ssf = (_mainController.Model.ShapeModel as FacadeModel).SupportFixation;
                        break;
                    case ShapeType.SloppedFacade:
                        ssf = (_mainController.Model.ShapeModel as SloppedFacadeModel).SupportFixation;
                        break;
                    case ShapeType.Veranda:
                        ssf = (_mainController.Model.ShapeModel as VerandaModel).SupportFixation;
                        break;
                }
                List<StaticInternalSupportFixation> lst = ssf != null ? ssf.Panel1InternalSupports : null;
                List<StaticInternalSupportFixation> lst1 = ssf != null ? ssf.Panel2InternalSupports : null;

                if (ssf != null && lst != null)
                {
                    // ToList takes a copy before the loop below removes items from
                    // SupportFixations, so the loop doesn't iterate a collection it is changing.
                    List<StaticViewSupportFixation> lst2GetIf = _framework.SupportFixations.Where(x => x.FixationRowId == _selectedSupport.SupportView3d.RowId).ToList();

                    // RowId -100 turns off the top supports type and -200 the bottom supports
                    // type; any other row is looked up in the internal support lists.
                    if (_selectedSupport.SupportView3d.RowId == -100)
                    {
                        ssf.TopSupportsType = BeamLoadSupportType.None;
                    }

                    else if (_selectedSupport.SupportView3d.RowId == -200)
                    {
                        ssf.BottomSupportsType = BeamLoadSupportType.None;
                    }
                    else
                    {
                        // Only the first fixation with this row id is removed, searching panel 1
                        // first and panel 2 only if panel 1 has no match.
                        bool found = false;
                        for (int i = 0; i < lst.Count; i++)
                        {
                            if (lst[i].RowId == _selectedSupport.SupportView3d.RowId)
                            {
                                lst.RemoveAt(i);
                                found = true;
                                break;
                            }
                        }
                        if (!found && lst1 != null)
                        {
                            for (int i = 0; i < lst1.Count; i++)
                            {
                                if (lst1[i].RowId == _selectedSupport.SupportView3d.RowId)
                                {
                                    lst1.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                        
                        // The lists are assigned back through the properties after being changed
                        // in place.
                        ssf.Panel1InternalSupports = lst;
                        ssf.Panel2InternalSupports = lst1;
                    }
                    // Every view fixation in the removed row leaves SupportFixations and has its
                    // row reset to -1. All of them except the selected support are kept as plain
                    // supports: they go on their node's first connected beam, or else on the first
                    // beam whose line passes through the node.
                    foreach (var fix in lst2GetIf)
                    {
                        _framework.SupportFixations.Remove(fix);
                        fix.FixationRowId = -1;
                        // The selected support is not re-attached, because DetachFromModel below
                        // removes it.
                        if (fix.ID == _selectedSupport.StaticSupport.ID)
                            continue;
                        if (fix.Node.ConnectedBeams.Count > 0)
                            fix.Node.ConnectedBeams[0].Supports.Add(fix);
                        else
                        {
                            bool found = false;
                            foreach (var beam in _framework.Beams.Where(beam => ViewTool.IsPointOnLine(fix.Node.GetPosition(),
                                beam.BeginNode.GetPosition(), beam.EndNode.GetPosition())))
                            {
                                beam.Supports.Add(fix);
                                fix.ConnectedToBeam = beam;
                                found = true;
                                break;
                            }
                            // A fixation that lies on no beam is dropped from the framework, and
                            // from any beam it is still linked to.
                            if (!found)
                            {
                                _framework.SupportFixations.Remove(fix);
                                _framework.Supports.Remove(fix);
                                if (fix.ConnectedToBeam != null && fix.ConnectedToBeam.Supports.Contains(fix))
                                {
                                    fix.ConnectedToBeam.Supports.Remove(fix);
                                }
                            }
                        }
                    }

                }

                else
                {
                    update = false;
                }
            }

            // The selection is cleared right after detaching, so SelectedSupportChanged hides the
            // measurement boxes.
            _selectedSupport.StaticSupport.DetachFromModel(_framework);
            _selectedSupport = null;
            SelectedSupportChanged();

            // Row-based removals changed the shape model, so the native model is regenerated from
            // the framework; plain removals only need a framework commit and a view update.
            if (update)
            {
                RefreshFixationForm();
                _mainController.Static3DFrameworkToNative();
                _mainController.UpdateViewFromNative(false);
            }
            else
            {
                _framework.CommitChanges();
                _mainController.UpdateView();
            }
            CommitChanges();

            // Every removal resets calculations back to the Parameters step.
            _mainController.ResetCalculations(StaticConstructionWizardStep.Parameters, true, true);
        }

        /// <summary>
        /// Keeps only supports whose node lies on a panel edge that runs along the x axis. For
        /// example, edge (0,2,3)-(5,2,3) gives ba (0,2,3), distance 0, and is kept, while
        /// (0,0,0)-(0,4,0) gives ba (0,4,0), distance 4, and is dropped. Fixation supports are
        /// never removed here.
        /// </summary>
        public void RemoveAllSupportsNotOnCircuit()
        {
            if (_framework == null) return;

            List<Tuple<Vect3, Vect3>> lines = new List<Tuple<Vect3, Vect3>>();

            foreach (var panel in _framework.Panels)
            {
                // Adds the closing edge from the last corner back to the first, then adds each
                // consecutive pair.
                lines.Add(new Tuple<Vect3, Vect3>(panel.Corners.Last().GetPosition(), panel.Corners[0].GetPosition()));
                for (int i = 1; i < panel.Corners.Count; i++)
                {
                    lines.Add(new Tuple<Vect3, Vect3>(panel.Corners[i - 1].GetPosition(), panel.Corners[i].GetPosition()));
                }
            }

            for (int i = 0; i < lines.Count; i++)
            {
                var p = lines[i];
                Vect3 ba = new Vect3(p.Item1.x, p.Item2.y, p.Item2.z);
                if ((p.Item1 - ba).Length > 0.00001)
                {
                    lines.RemoveAt(i);
                    // Decrementing after RemoveAt keeps the next line, which shifts into slot i,
                    // from being skipped.
                    i--;
                }
            }

            for (int i = 0; i < _framework.Supports.Count; i++)
            {
                var sup = _framework.Supports[i];

                if (sup is StaticViewSupportFixation) continue;

                bool found = false;
                foreach (var line in lines)
                {
                    if (ViewTool.IsPointOnLine(sup.Node.GetPosition(), line.Item1, line.Item2))
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    sup.DetachFromModel(_framework);
                    _framework.CommitChanges();
                    _mainController.UpdateView();
                    // The index steps back so the element that follows is checked next if
                    // detaching shortened Supports. The framework is committed and the view
                    // updated after each removal, not once at the end.
                    i--;
                }
            }
        }

        /// <summary>
        /// Looks up the fixation sub-form that matches the shape type on the active geometry form,
        /// reloads it from the shape model, and has the framework rebuild its fixation definitions.
        /// Shape types that are not listed return with nothing changed.
        /// </summary>
        private void RefreshFixationForm()
        {
            if (_mainController == null) return;
            if (_framework == null) return;

            SupportsFixationForm supportFixationForm = null;
            switch (_mainController.Model.ShapeModel.ShapeType)
            {
                case ShapeType.CanopyPyramidalDouble:
                    supportFixationForm = (_mainController.StaticConstructionGeometryController.GetActiveForm() as Geometry2PanelsRoofForm)._supportsFixationForm;
                    break;
                case ShapeType.CanopyPyramidalSimple:
                    supportFixationForm = (_mainController.StaticConstructionGeometryController.GetActiveForm() as GeometrySlopedPaneFacadeForm)._supportsFixationForm;
                    break;
                case ShapeType.Facade:
                    supportFixationForm = (_mainController.StaticConstructionGeometryController.GetActiveForm() as GeometryFacadeForm)._supportsFixationForm;
                    break;
                case ShapeType.SloppedFacade:
                    supportFixationForm = (_mainController.StaticConstructionGeometryController.GetActiveForm() as GeometrySlopedFacadeForm)._supportsFixationForm;
                    break;
                case ShapeType.Veranda:
                    supportFixationForm = (_mainController.StaticConstructionGeometryController.GetActiveForm() as GeometryVerandaForm)._supportsFixationForm;
                    break;
                default:
                    return;
            }
            supportFixationForm.FromModel(_mainController.Model.ShapeModel);
            _framework.GetFixationDef(_mainController.Model.ShapeModel);
        }

        /// <summary>
        /// Handles the end of a text-box edit. EndMeasurementEdit returns early without touching
        /// the selection when no manager exists, so this method deselects the support itself in
        /// that case.
        /// </summary>
        public void MeasurementTbEditEnd(bool apply)
        {
            EndMeasurementEdit(apply);
            if (_selectedSupport != null)
            {
                _selectedSupport.SupportView3d.HighlightOff();
                CommitChanges();

                _selectedSupport = null;
                SelectedSupportChanged();
            }
        }

        public void MeasurementTbEdited()
        {

        }

        /// <summary>
        /// Re-projects the text anchors whenever the manager reports a change; the redraw happens
        /// even when measurements are off.
        /// </summary>
        private void _measurement_MeasurementChanged()
        {
            if (_showMeasurements && _measurement != null)
            {
                Vect3 text1Position = _measurement.GetText1Position();
                Vect3 text2Position = _measurement.GetText2Position();

                Vect2 text1PositionOnScreen = GetPositionOnScreen(text1Position);
                Vect2 text2PositionOnScreen = GetPositionOnScreen(text2Position);

                _measurement.UpdatePosition(text1PositionOnScreen, text2PositionOnScreen, false);
            }
            CommitChanges();
        }

        /// <summary>
        /// Applying moves the model node to the typed position, commits, refreshes the view and the
        /// parameters form if it is active, and resets calculations from the step after the current
        /// one. Discarding snaps the marker back to the node's position. In both cases the support
        /// is then deselected.
        /// </summary>
        private void EndMeasurementEdit(bool apply)
        {
            if (_selectedSupport == null)
                return;

            if (_measurement == null)
                return;

            if (apply && _framework != null)
            {
                _selectedSupport.StaticSupport.Node.SetPosition(_measurement.CurrentSupportPosition);
                _framework.CommitChanges();
                Control.MainForm._mainController.UpdateView();

                StaticCalculationParametersForm parfrm = Control.MainForm._mainController.GetActiveWizardStepForm() as StaticCalculationParametersForm;
                if (parfrm != null)
                {
                    parfrm.UpdateToFramework();
                }

                Control.MainForm._mainController.ResetCalculations(
                    StaticConstructionWizardStepHelper.Next(Control.MainForm._mainController._currentStep), true, false);
            }
            else
            {
                _selectedSupport.SupportView3d.SetSupportPosition(_selectedSupport.StaticSupport.Node.GetPosition());
            }


            _selectedSupport.SupportView3d.HighlightOff();

            _selectedSupport = null;
            SelectedSupportChanged();
            CommitChanges();
        }
    }
}
