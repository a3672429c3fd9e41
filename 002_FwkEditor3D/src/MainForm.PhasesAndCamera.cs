/*
 * Part of the MainForm user control that switches the 3D editor between phases, drives the camera
 * and runs the F40 construction execution. Each phase entry stores its view types in
 * activeViewFilter and makes the structure show only those, and some entries also wire the select
 * tool's dimension callbacks to GridDimensionTool. The camera handlers change mCamera's view or
 * projection, refocus on the scene and invalidate panel_3D1 to repaint. ExecuteF40 saves the
 * wireframe, runs the external execution while a progress bar runs on its own thread, and marks
 * the returned errors on wireframe edges, faces and vertices. ProcessCmdKey routes Ctrl shortcuts
 * to the tab page that matches the current Phase.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using System.Windows.Forms;

using RenviRen.Structure;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;
using Framework3D.AmadeusInterface;

using Framework3D;
using Framework3D.Geometry;
using BuildingTypeEnum = Framework3D.VirtualDatabase.BuildingTypeEnum;

using FwkEditor3D.Forms;
using FwkEditor3D.Tools;
using Presentation.Winforms.Framework.Tools;
using Presentation.Winforms.Translation;
using Presentation.Winforms.GraphicPanel;
using GlmSharp;
using DevComponents.DotNetBar;
using Welnevan.Wireframe;
using FwkEditor3D.FaceDivision;
using Welnevan.AppFwExt.ProjectFramework;

using RenviRenViewTypes = RenviRen.Tools.RenviRenViewTypes;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {

        #region Functions/Methods
        #region Phases
        /// <summary>
        /// Builds a new division manager on each entry, from a fresh command stack, the wireframe
        /// view context, the resource validator and a configuration built from framework3D. It then
        /// attaches the editor dialog, subscribes to the manager's state events and enters the
        /// manager with the structure. The `as` cast yields null if the view context is not a
        /// RenviRenViewContext.
        /// </summary>
        public void enterPanelDivision()
        {
            this.buttonXFaceDivision.Enabled = false;
            activeViewFilter = RenviRenViewTypes.Wireframe | RenviRenViewTypes.CoveringPlane;
            this.framework3D.structure.SetVisibleExclusive(activeViewFilter);
            this.framework3D.structure.SetVisibleExclusive(RenviRen.Tools.RenviRenViewTypes.Wireframe | RenviRen.Tools.RenviRenViewTypes.CoveringPlane);


            // The configuration is built from the current framework3D, so it reflects the
            // structure as it is when the phase is entered.
            var facedivisionConfiguration = FaceDivisionTestConfiguration.Create(this.framework3D);
            _dManager = new Presentation.Winforms.Framework.Tools.HydroExtendedDivisionManager(new Welnevan.Commands.CommandStack(),
                 this.Framework3D.Wireframe.ViewContext as RenviRen.Tools.RenviRenViewContext,
                FaceDivisionResourceValidator,
                facedivisionConfiguration);

            this._dManager.ShowToolTips = false;

            // ToList takes a copy of the selection at entry, so later changes in the covering
            // plane selection tool do not change the manager's list; Cast throws if any selected
            // item is not a CoveringPlane.
            this._dManager.SelectedCoveringPlanes = coveringPlaneSelectionTool.SelectedCoveringPlane.Cast<CoveringPlane>().ToList();

            DivisionEditorDialog = new Presentation.Winforms.Framework.Tools.HydroExtendedDivisionEditorDialog();
            DivisionEditorDialog.Manager = _dManager; // must be set before eintering the manager because the gui depends to it
            DivisionEditorDialog.Size = new Size(900, 700);

            // The handlers are attached before Enter is called, so any state transition that Enter
            // raises reaches them; each entry subscribes on a newly created manager, so handlers
            // do not pile up on one instance.
            _dManager.StateChanging += new HydroExtendedDivisionManager.TransitionDelegate(DivisionManager_StateChanging);
            _dManager.StateChanged += new HydroExtendedDivisionManager.TransitionDelegate(DivisionManager_StateChanged);

            _dManager.Enter(this.framework3D.structure);
            
            // The scene is updated before invalidating, so the repaint shows the covering planes
            // made visible above.
            Scene.Update();
            this.panel_3D1.Invalidate();
        }
        /// <summary>
        /// Only disables the face division button; _dManager and DivisionEditorDialog stay assigned
        /// until the next entry replaces them.
        /// </summary>
        public void leavePanelDivision()
        {
            this.buttonXFaceDivision.Enabled = false;
        }
        /// <summary>
        /// Each entry removes the block event handlers before adding them, so entering this phase
        /// again never runs a handler twice.
        /// </summary>
        public void enterPanelBlock()
        {
            // activeViewFilter is kept as state because ExecuteF40 restores it after a failed
            // execution.
            activeViewFilter = RenviRenViewTypes.Wireframe | RenviRenViewTypes.BuildingBlock;
            this.framework3D.structure.SetVisibleExclusive(activeViewFilter);

            // we need to subscribe to the events that are triggered by the service to update the GUI.
            framework3D.structure.Blocks.BuildingBlockAdded -= OnBuildingBlockAdded;
            framework3D.structure.Blocks.BuildingBlockSelected -= OnBuildingBlockSelected;
            framework3D.structure.Blocks.BuildingBlockDeselected -= OnBuildingBlockDeselected;
            framework3D.structure.Blocks.BuildingBlockChainRemoved -= OnBuildingBlockChainRemoved;
            framework3D.structure.Blocks.BuildingBlockAdded += OnBuildingBlockAdded;
            framework3D.structure.Blocks.BuildingBlockSelected += OnBuildingBlockSelected;
            framework3D.structure.Blocks.BuildingBlockDeselected += OnBuildingBlockDeselected;
            framework3D.structure.Blocks.BuildingBlockChainRemoved += OnBuildingBlockChainRemoved;

            // Each dimension control is null-checked, and a missing control is skipped without
            // error.
            if (cb_BlockDimensionCotationType != null)
                cb_BlockDimensionCotationType.Visible = true;

            if (lb_BlockDimensionType != null)
                lb_BlockDimensionType.Visible = true;

            // Pushes the current floorDimensions flag to Framework3D without changing the label
            // text; UpdateDimensions also updates the label.
            UpdateDimensionsMode();
        }
        /// <summary>
        /// Hides the dimension controls but leaves the block event handlers attached; the next
        /// enterPanelBlock removes them before adding them again.
        /// </summary>
        public void leavePanelBlock()
        {
            if (cb_BlockDimensionCotationType != null)
                cb_BlockDimensionCotationType.Visible = false;

            if (lb_BlockDimensionType != null)
                lb_BlockDimensionType.Visible = false;
        }
        /// <summary>
        /// The callbacks are plain assignments, not +=, so each entry replaces whatever dimension
        /// handlers another phase installed on selectTool.
        /// </summary>
        public void enterPanelCurtainWall()
        {
            selectTool.LockDimensionClicked = (lockableDim) => GridDimensionTool.setDimensionLock(lockableDim);
            selectTool.DimensionClicked = (dimension, mousePoint, WindowRect) => GridDimensionTool.OnDimensionClicked(dimension, mousePoint, WindowRect);

            // Curtain wall editing shows only the wireframe.
            activeViewFilter = RenviRenViewTypes.Wireframe;
            this.framework3D.structure.SetVisibleExclusive(activeViewFilter);
        }
        /// <summary>
        /// Nothing is undone on leave, so the dimension callbacks set on entry stay in place until
        /// another phase replaces them.
        /// </summary>
        public void leavePanelCurtainWall() { }
        /// <summary>
        /// Tool mode shows only the wireframe and leaves the select tool callbacks as they are.
        /// </summary>
        void enterTool()
        {
            activeViewFilter = RenviRenViewTypes.Wireframe;
            this.framework3D.structure.SetVisibleExclusive(activeViewFilter);
        }
        void leaveTool()
        {

        }
        /// <summary>
        /// Same setup as the curtain wall phase: dimension clicks and lock clicks go to
        /// GridDimensionTool, and only the wireframe is visible.
        /// </summary>
        void enterPanelResource(Type[] mainTypes, Type[] secondaryTypes, ElementTypeEnum elementType)
        {
            selectTool.LockDimensionClicked = (lockableDim) => GridDimensionTool.setDimensionLock(lockableDim);
            selectTool.DimensionClicked = (dimension, mousePoint, WindowRect) => GridDimensionTool.OnDimensionClicked(dimension, mousePoint, WindowRect);

            activeViewFilter = RenviRenViewTypes.Wireframe;
            this.framework3D.structure.SetVisibleExclusive(activeViewFilter);
        }
        /// <summary>
        /// Same setup as enterPanelResource, used for the colinear variant.
        /// </summary>
        void enterColinearPanelResource(Type[] types, ElementTypeEnum elementType)
        {
            selectTool.LockDimensionClicked = (lockableDim) => GridDimensionTool.setDimensionLock(lockableDim);
            selectTool.DimensionClicked = (dimension, mousePoint, WindowRect) => GridDimensionTool.OnDimensionClicked(dimension, mousePoint, WindowRect);

            activeViewFilter = RenviRenViewTypes.Wireframe;
            this.framework3D.structure.SetVisibleExclusive(activeViewFilter);
        }

        /// <summary>
        /// Cross-section tools are shown or hidden only through the visibility of the pCrossSection
        /// panel.
        /// </summary>
        private void hideCrossSectionTools()
        {
            pCrossSection.Visible = false;
        }

        private void showCrossSectionTools()
        {
            pCrossSection.Visible = true;
        }
        #endregion

        #region Event-subscribed methods

        /// <summary>
        /// Passes the checkbox state straight through, so the colour mode always follows the box
        /// after a click.
        /// </summary>
        private void checkBoxColorForLeftPosition_Click(object sender, EventArgs e)
        {
            UseDifferentColorsForEdgePositionLeft(checkBoxColorForLeftPosition.Checked);
        }

        private void checkBoxColorForRightPosition_Click(object sender, EventArgs e)
        {
            UseDifferentColorsForEdgePositionRight(checkBoxColorForRightPosition.Checked);
        }

        /// <summary>
        /// The sender's Tag must hold a CameraDefaultView; a null or differently typed Tag makes
        /// the cast throw. A right click swaps each of the four button views for its opposite and
        /// stores that in viewType, so the info overlay names the view actually shown. Example: a
        /// right click on the Top button sets viewType to Bottom and the camera to
        /// DefaultView.Bottom. Any other button selects the view on the Tag itself.
        /// </summary>
        private void changeCameraView_Click(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            CameraDefaultView viewType = (CameraDefaultView)((Control)(sender)).Tag;

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                switch (viewType)
                {
                    case CameraDefaultView.Front:
                        viewType = CameraDefaultView.Back;
                        mCamera.View = DefaultView.Back;
                        break;
                    case CameraDefaultView.Top:
                        viewType = CameraDefaultView.Bottom;
                        mCamera.View = DefaultView.Bottom;
                        break;
                    case CameraDefaultView.Right:
                        viewType = CameraDefaultView.Left;
                        mCamera.View = DefaultView.Left;
                        break;
                    case CameraDefaultView.Perspective:
                        viewType = CameraDefaultView.PerspectiveInversed;
                        mCamera.View = DefaultView.PerspectiveInversed;
                        break;
                }
            }
            else
            {
                // A Tag outside these four cases leaves mCamera.View unchanged, but the camera
                // still refocuses below.
                switch (viewType)
                {
                    case CameraDefaultView.Front:
                        mCamera.View = DefaultView.Front;
                        break;
                    case CameraDefaultView.Top:
                        mCamera.View = DefaultView.Top;
                        break;
                    case CameraDefaultView.Right:
                        mCamera.View = DefaultView.Right;
                        break;
                    case CameraDefaultView.Perspective:
                        mCamera.View = DefaultView.Perspective;
                        break;
                }
            }

            // Only the on-screen label is changed here; the camera itself was already moved by
            // setting mCamera.View above.
            MoveCameraToDefaultView(viewType);
            // Refocusing on the scene root after the view change frames the whole model from the
            // new direction.
            mCamera.Focus(Scene, Scene.Root);

            this.panel_3D1.Invalidate();
        }

        /// <summary>
        /// Forwards the view to onScreenViewInfo and nothing else; mCamera is not changed by this
        /// method.
        /// </summary>
        private void MoveCameraToDefaultView(CameraDefaultView viewType)
        {
            onScreenViewInfo.DisplayViewInformation(viewType);
        }

        /// <summary>
        /// Maps a view to an axis vector: Front is -Y, Back +Y, Top +Z, Bottom -Z, Right +X and
        /// Left -X. The two perspective diagonals are not normalized (length √3) and differ only in
        /// the sign of X and Y; any other value falls back to Vect3F.One.
        /// </summary>
        Vect3F GetCameraDirection(CameraDefaultView viewType)
        {
            Vect3F dir = Vect3F.Zero;

            switch (viewType)
            {
                case CameraDefaultView.Front:
                    dir = -Vect3F.UnitY;
                    break;
                case CameraDefaultView.Back:
                    dir = Vect3F.UnitY;
                    break;
                case CameraDefaultView.Top:
                    dir = Vect3F.UnitZ;
                    break;
                case CameraDefaultView.Bottom:
                    dir = -Vect3F.UnitZ;
                    break;
                case CameraDefaultView.Right:
                    dir = Vect3F.UnitX;
                    break;
                case CameraDefaultView.Left:
                    dir = -Vect3F.UnitX;
                    break;
                case CameraDefaultView.Perspective:
                    dir = new Vect3F(1f, -1f, 1f);
                    break;
                case CameraDefaultView.PerspectiveInversed:
                    dir = new Vect3F(-1f, 1f, 1f);
                    break;
                default:
                    dir = Vect3F.One;
                    break;
            }
            return dir;
        }

        /// <summary>
        /// Each click flips navigationEnabled and sets the matching icon: the 3D icon while
        /// navigation is enabled, the lock icon while it is disabled.
        /// </summary>
        private void viewLockCamera_Click(System.Object sender, System.EventArgs e)
        {
            navigationEnabled = !navigationEnabled;
            cb_LockCamera.Image = navigationEnabled
                ? Properties.Resources._3d_20
                : Properties.Resources.LockRotation_20;
        }

        /// <summary>
        /// Defaults to the perspective view; Portico and Gateway buildings use the front view
        /// instead. Their grid is hidden only when the wireframe's recursive bounding box is
        /// non-empty, so an empty model keeps its grid as a reference.
        /// </summary>
        public void UpdateCamera()
        {
            CameraDefaultView cameraView = CameraDefaultView.Perspective;

            // Change camera angle
            if (BuildingType == BuildingTypeEnum.Portico || BuildingType == BuildingTypeEnum.Gateway)
            {
                cameraView = CameraDefaultView.Front;
                if (!framework3D.Wireframe.RootGroup.BoundingBoxRecursive.IsZeroSize)
                {
                    Scene.Grid.Visible = false;
                    this.panel_3D1.Invalidate();
                }
            }
            // Only the view information display is updated here, through MoveCameraToDefaultView.
            MoveCameraToDefaultView(cameraView);
        }

        /// <summary>
        /// For an Infill, the camera looks along the infill's transformed local +Z axis and frames
        /// the infill together with the grid dimension group, when that group exists, so the
        /// dimensions stay in view. Any other element gets the front view and is framed alone.
        /// </summary>
        public void FocusCameraOnElement(GraphElement element)
        {
            if ((element is Kernel.dotnet.SceneGraph.Infill))
                // Looks better with the camera pointing towards the right
                // direction instead of trying to adjust anything once
                // we focus on the element
            {
                // w = 0 makes this a direction, so the transform's translation is ignored and only
                // its rotation and scale act on the normal.
                var elementNormal = new vec3(((Kernel.dotnet.SceneGraph.Infill)element).Transform * new vec4(0f, 0f, 1f, 0f));
                mCamera.LookDirection = elementNormal;
                // Focus on the element and also the grid dimensions
                var elements = new List<GraphElement>();
                elements.Add(element);
                if (GridDimensionTool.GridDimensionGroup != null)
                    elements.Add(GridDimensionTool.GridDimensionGroup);
                mCamera.Focus(Scene, elements);
            }
            else
            {
                mCamera.View = DefaultView.Front;
                mCamera.Focus(Scene, element);
            }
            this.panel_3D1.Invalidate();
        }

        void PictureWorkPlane_Click(System.Object sender, System.EventArgs e)
        {
            ChangePictureWorkPlane();
        }

        /// <summary>
        /// Toggles the grid and repaints; calling it twice restores the original state.
        /// </summary>
        void ChangePictureWorkPlane()
        {
            Scene.Grid.Visible = !Scene.Grid.Visible;
            this.panel_3D1.Invalidate();
        }

        void Perspective_Click(System.Object sender, System.EventArgs e)
        {
            ChangeCameraPerspective();
        }

        /// <summary>
        /// The icon is chosen from the old mode before the flip, so it shows the new mode: leaving
        /// perspective sets the orthographic icon. Refocusing afterwards fits the model to the
        /// changed projection.
        /// </summary>
        void ChangeCameraPerspective()
        {
            picturePerspective.Image = mCamera.Perspective ? Properties.Resources.Depth_24_Ortho : Properties.Resources.Depth_24;
            mCamera.Perspective = !mCamera.Perspective;
            mCamera.Focus(Scene, Scene.Root);
            this.panel_3D1.Invalidate();
        }

        void cb_display_EndEdgeNumbers_CheckedChanged(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// A checked box means floor dimensions and an unchecked box means roof dimensions.
        /// </summary>
        private void BlockDimentionCotationType_CheckedChanged(object sender, EventArgs e)
        {
            floorDimensions = cb_BlockDimensionCotationType.Checked;
            UpdateDimensions();
        }

        public void UpdateDimensionsMode()
        {
            Framework3D.UpdateDimensionsMode(floorDimensions);
        }
        /// <summary>
        /// Pushes the mode first, then relabels the dimension type with a translated message whose
        /// English fallback matches the mode, then refreshes the veranda blocks panel. The label is
        /// skipped when it does not exist, but the panel refresh always runs.
        /// </summary>
        public void UpdateDimensions()
        {
            UpdateDimensionsMode();

            if (null != lb_BlockDimensionType)
            {
                var H = new H_Translate("FRMW3D");
                // This condition holds when floorDimensions is true.
                if (false != floorDimensions)
                {
                    lb_BlockDimensionType.Text = H.TranslateMessage("FRMW3D", 94, "Floor dimensions");
                }
                else
                {
                    lb_BlockDimensionType.Text = H.TranslateMessage("FRMW3D", 95, "Roof dimensions");
                }
            }
            verandaBlocksExpandablePanel.UpdateDialog();
        }
        /// <summary>
        /// For each error, scans every edge, face and vertex for a matching EditId, which costs
        /// errors × (edges + faces + vertices) comparisons. The status precedence is asymmetric: a
        /// Warning always overwrites, an Error lands only if the object is not already Warning, and
        /// a FatalError only if it is neither Warning nor Error. Example: HETError followed by
        /// HETFatalError leaves Error, while HETFatalError followed by HETWarning leaves Warning.
        /// Statuses are not reset here, so whatever status an object already holds takes part in
        /// these checks. Error types outside the three cases leave the status unchanged.
        /// </summary>
        void ApplyErrorsOnEditObjects()
        {
            foreach (Error error in p_errors.Errors)
            {
                foreach (HydroWireframeEdge edge in Framework3D.Wireframe.AllEdges)
                {
                    if (edge.EditId.CompareTo(error.OId) == 0)
                    {
                        switch (error.Type)
                        {
                            case ErrorType.HETWarning:
                                edge.ModelStatus = ModelExecutionStatusEnum.Warning;
                                break;
                            case ErrorType.HETError:
                                if (edge.ModelStatus != ModelExecutionStatusEnum.Warning)
                                {
                                    edge.ModelStatus = ModelExecutionStatusEnum.Error;
                                }
                                break;
                            case ErrorType.HETFatalError:
                                if (edge.ModelStatus != ModelExecutionStatusEnum.Warning && edge.ModelStatus != ModelExecutionStatusEnum.Error)
                                {
                                    edge.ModelStatus = ModelExecutionStatusEnum.FatalError;
                                }
                                break;
                        }
                    }
                }
                // Faces use the same precedence rules as edges.
                foreach (HydroWireframeFace face in Framework3D.Wireframe.AllFaces)
                {
                    if (face.EditId.CompareTo(error.OId) == 0)
                    {
                        switch (error.Type)
                        {
                            case ErrorType.HETWarning:
                                face.ModelStatus = ModelExecutionStatusEnum.Warning;
                                break;
                            case ErrorType.HETError:
                                if (face.ModelStatus != ModelExecutionStatusEnum.Warning)
                                {
                                    face.ModelStatus = ModelExecutionStatusEnum.Error;
                                }
                                break;
                            case ErrorType.HETFatalError:
                                if (face.ModelStatus != ModelExecutionStatusEnum.Warning && face.ModelStatus != ModelExecutionStatusEnum.Error)
                                {
                                    face.ModelStatus = ModelExecutionStatusEnum.FatalError;
                                }
                                break;
                        }
                    }
                }
                // Vertices use the same precedence rules, taken from the Verts collection.
                foreach (HydroWireframeVertex vertex in Framework3D.Wireframe.Verts)
                {
                    if (vertex.EditId.CompareTo(error.OId) == 0)
                    {
                        switch (error.Type)
                        {
                            case ErrorType.HETWarning:
                                vertex.ModelStatus = ModelExecutionStatusEnum.Warning;
                                break;
                            case ErrorType.HETError:
                                if (vertex.ModelStatus != ModelExecutionStatusEnum.Warning)
                                {
                                    vertex.ModelStatus = ModelExecutionStatusEnum.Error;
                                }
                                break;
                            case ErrorType.HETFatalError:
                                if (vertex.ModelStatus != ModelExecutionStatusEnum.Warning && vertex.ModelStatus != ModelExecutionStatusEnum.Error)
                                {
                                    vertex.ModelStatus = ModelExecutionStatusEnum.FatalError;
                                }
                                break;
                        }
                    }
                }
            }
        }
        void UpdateEditObjectsErrorStatus()
        {
        }
        /// <summary>
        /// Empties the error panel and refreshes it before the objects' error status is updated.
        /// </summary>
        public void clearErrors()
        {
            p_errors.Clear();
            p_errors.Update();

            UpdateEditObjectsErrorStatus();
        }

        /// <summary>
        /// Runs the F40 execution. The phase is remembered and switched to Executed. Root variables
        /// are pushed, a fresh scene graph root is created, and the wireframe is saved before the
        /// external call. The call runs while a progress bar runs on its own thread. On failure the
        /// edit view is restored. On success the execution scene replaces the model, and the ID
        /// overlays and the cross-section tool use it. PushRootVariables1 here is paired with
        /// PopVariables1 at the end.
        /// </summary>
        void ExecuteF40()
        {
            var original = Phase;
            Phase = UIPhase.Executed;
            buttonTrims.Visible = false;
            // Zero flags hide every filtered view type during execution; activeViewFilter itself
            // is kept so the failure path can restore it.
            this.framework3D.structure.SetVisibleExclusive(0);
            
            // To make amadeus re-create SG_Elements in to HydroEditModel
            p_errors.Clear();
            p_errors.Update();

            global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.PushRootVariables1(Framework3D.CFramework);
            Framework3D.Wireframe.SceneGraphRoot = new global::Framework3D.AfterExecution.SG_Element(Framework3D.Wireframe.ViewContext);
            Framework3D.SaveWireframeToAmadeus();

            var errors = new List<Error>();
            // The panel receives the object ids before execution so that the errors reported for
            // them can be listed.
            p_errors.Objects = Framework3D.GetObjectsIds();

            ProgressBarThreadHandleData progressBarData = new ProgressBarThreadHandleData();
            ProgressBarThreadHandle PBthreadHandle = new ProgressBarThreadHandle(Parent, progressBarData);

            // The progress bar gets its own STA thread, because WinForms UI needs a
            // single-threaded apartment and the UI thread stays busy in the blocking call below.
            System.Threading.Thread ProgressBarThread1 = new System.Threading.Thread(new System.Threading.ThreadStart(PBthreadHandle.DoWork));
            ProgressBarThread1.SetApartmentState(System.Threading.ApartmentState.STA);

            var T = new H_Translate("FRMW3D");
            progressBarData.Title = T.TranslateMessage("FRMW3D", 210, "Execution...");
            // The progress starts at 10 percent; later updates come through progressBarData, which
            // is passed to the execution call.
            progressBarData.Percentage = 10;
            ProgressBarThread1.Start();

            ExecutedSceneElements execSceneElements = null;
            // DetailedDrawing comes from the button that started the run. The call fills
            // execSceneElements by ref and appends to errors, and its integer result decides the
            // branch below.
            int F40success = global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.ExecuteConstructionF40(Framework3D, DetailedDrawing, ref execSceneElements, errors, progressBarData, ParentHWND);
            // Close runs through Invoke on this control's thread, and Join then waits until the
            // progress thread has ended before results are shown.
            this.Invoke(new MethodInvoker(() => PBthreadHandle.Close()));
            ProgressBarThread1.Join();
            // A new empty M_Error is passed so that the type references drop errors left from an
            // earlier run.
            Framework3D.UpdateTypeReferenceModelObject(new Kernel.dotnet.M_Error()); //Clearing Errors from TypeReferences
            p_errors.Errors = errors;

            // The errors must be assigned to p_errors first, because ApplyErrorsOnEditObjects
            // reads p_errors.Errors.
            ApplyErrorsOnEditObjects();

            // Infill types that no model object uses have their model object invalidated after
            // each run.
            foreach (InfillTypeReferencePtr type in framework3D.InfillTypes)
            {
                if (!type.IsUsed)
                {
                    type.InvalidateModelObject();
                }
            }

            // A result of zero or less is treated as failure: the model is shown again, the
            // execution root is cleared and the saved filter is restored. A run started from Tool
            // returns to Infill instead of Tool.
            if (F40success <= 0)
            {
                Scene.RootModel.Visible = true;
                Scene.RootExecution = null;

                this.framework3D.structure.SetVisibleExclusive(activeViewFilter);
                buttonTrims.Visible = true;
                Phase = original == UIPhase.Tool
                    ? UIPhase.Infill : original;
            }
            else
            {
                // On success both execute buttons are hidden and only the back-to-edit button
                // remains, so execution cannot run twice from the buttons.
                buttonXF40.Visible = false;
                buttonXF40HD.Visible = false;
                bt_backToEditMode.Visible = true;

                Scene.RootModel.Visible = false;
                // This branch relies on execSceneElements having been set by the call, since a
                // null value would throw here.
                Scene.RootExecution = execSceneElements.Root;
                EdgeIDs = execSceneElements.EdgeIDs;
                NodeIDs = execSceneElements.NodeIDs;
                InfillIDs = execSceneElements.InfillIDs;
                // The ID overlays follow the current check state of their menu items, and those
                // items only become visible after a successful run.
                EdgeIDs.Visible = this.edgeIDsToolStripMenuItem.Checked;
                NodeIDs.Visible = this.nodeIDsToolStripMenuItem.Checked;
                InfillIDs.Visible = this.infillIDsToolStripMenuItem.Checked;
                edgeIDsToolStripMenuItem.Visible = true;
                nodeIDsToolStripMenuItem.Visible = true;
                infillIDsToolStripMenuItem.Visible = true;

                // Bounding boxes are recomputed before the cross-section tool takes the root, so
                // it works with the executed geometry's extents.
                execSceneElements.Root.RecursiveUpdateBoundingBox();
                crosssectionTool.Root = execSceneElements.Root;
            }

            // The scene graph tree is rebound in both branches, because SceneGraphRoot was
            // replaced before execution.
            tv_SceneGraph.Root = Framework3D.Wireframe.SceneGraphRoot;
            UpdateEditObjectsErrorStatus();
            this.panel_3D1.Invalidate();
            UpdateFrameworkStatus();
            global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.PopVariables1(Framework3D.CFramework);
        }

        /// <summary>
        /// DetailedDrawing must be set before ExecuteF40, which reads it; this button runs the
        /// normal drawing and the HD button runs the detailed one.
        /// </summary>
        void btnF40_Click(object sender, System.EventArgs e)
        {
            DetailedDrawing = false;
            ExecuteF40();
        }

        void btnF40HD_Click(object sender, System.EventArgs e)
        {
            DetailedDrawing = true;
            ExecuteF40();
        }

        /// <summary>
        /// Keys go to the 3D panel first whenever it has focus, even when a shortcut below then
        /// consumes them. Ctrl+A, X, C and V are routed to the Edge, Infill or Node tab handlers by
        /// Phase, with ColinearEdge sharing the Edge tab. They return true even when Phase has no
        /// case, so the key is consumed anyway. Ctrl+A appends at the buffer end and Ctrl+V appends
        /// the buffer.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (panel_3D1.Focused)
            {
                panel_3D1.KeyHandle(keyData);
            }


            // ModifierKeys reads the live keyboard state, and keyData must then equal the exact
            // combination. Ctrl+Shift+C holds Control but does not equal C|Control, so it matches
            // no branch and goes to the base handler.
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (keyData == (Keys.A | Keys.Control))
                {
                    switch (Phase)
                    {
                        case UIPhase.Edge:
                        case UIPhase.ColinearEdge:
                            TPFormEdge.tsmi_appendBufferEnd_Click(null, null);
                            break;
                        case UIPhase.Infill:
                            TPFormInfill.tsmi_appendBufferEnd_Click(null, null);
                            break;
                        case UIPhase.Node:
                            TPFormNode.tsmi_appendBufferEnd_Click(null, null);
                            break;
                    }
                    return true;
                }
                else if (keyData == (Keys.X | Keys.Control))
                {
                    switch (Phase)
                    {
                        case UIPhase.Edge:
                        case UIPhase.ColinearEdge:
                            TPFormEdge.tsmi_Cut_Click(null, null);
                            break;
                        case UIPhase.Infill:
                            TPFormInfill.tsmi_Cut_Click(null, null);
                            break;
                        case UIPhase.Node:
                            TPFormNode.tsmi_Cut_Click(null, null);
                            break;
                    }
                    return true;
                }
                else if (keyData == (Keys.C | Keys.Control))
                {
                    switch (Phase)
                    {
                        case UIPhase.Edge:
                        case UIPhase.ColinearEdge:
                            TPFormEdge.tsmi_copy_Click(null, null);
                            break;
                        case UIPhase.Infill:
                            TPFormInfill.tsmi_copy_Click(null, null);
                            break;
                        case UIPhase.Node:
                            TPFormNode.tsmi_copy_Click(null, null);
                            break;
                    }
                    return true;
                }
                else if (keyData == (Keys.V | Keys.Control))
                {
                    switch (Phase)
                    {
                        case UIPhase.Edge:
                        case UIPhase.ColinearEdge:
                            TPFormEdge.tsmi_appendBuffer_Click(null, null);
                            break;
                        case UIPhase.Infill:
                            TPFormInfill.tsmi_appendBuffer_Click(null, null);
                            break;
                        case UIPhase.Node:
                            TPFormNode.tsmi_appendBuffer_Click(null, null);
                            break;
                    }
                    return true;
                }
            }
            else
            {
                // Without Control, F9 and F7 both start a normal or detailed run depending on the
                // current DetailedDrawing value, and a plain W or X is consumed here. Shift+X does
                // not equal Keys.X and reaches the base handler.
                if (keyData == Keys.F9 || keyData == Keys.F7)
                {
                    ExecuteF40();
                    return true;
                }
                else if (keyData == Keys.W)
                {
                    return true;
                }
                else if (keyData == Keys.X)
                {
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only checking the box acts: it opens the node tab and sets the Node phase. Unchecking
        /// leaves tab and phase unchanged.
        /// </summary>
        private void cbtnLassoSelectionNode_CheckedChanged(object sender, EventArgs e)
        {
            if (cbtnLassoSelectionNode.Checked == true)
            {
                tc_main.SelectedTab = TPFormNode;
                Phase = UIPhase.Node;

            }
        }

        /// <summary>
        /// Checking the box opens the infill tab and sets the Infill phase; unchecking changes
        /// nothing.
        /// </summary>
        private void cbtnLassoSelectionFace_CheckedChanged(object sender, EventArgs e)
        {
            if (cbtnLassoSelectionFace.Checked == true)
            {
                tc_main.SelectedTab = TPFormInfill;
                Phase = UIPhase.Infill;
            }
        }

        /// <summary>
        /// Group lasso selection maps to the veranda blocks panel and the VerandaBlock phase;
        /// unchecking changes nothing.
        /// </summary>
        private void cbtnLassoSelectionGroup_CheckedChanged(object sender, EventArgs e)
        {
            if (cbtnLassoSelectionGroup.Checked == true)
            {
                tc_main.SelectedTab = verandaBlocksExpandablePanel;
                Phase = UIPhase.VerandaBlock;

            }
        }
        #endregion
        #endregion
    }
}
