/*
 * Event handlers of the main editor control that import shapes, build grids, rerun class analysis,
 * toggle display options and step back out of nested infills in the wireframe model. Most handlers
 * change Framework3D.Wireframe and then run the same refresh chain: class analysis of edges, nodes
 * and infills, applying types from those classes, UpdateWireframeModelObject with an M_Error,
 * Scene.Update, and panel_3D1.Invalidate so the 3D panel repaints. After each change,
 * GridDimensionTool is pointed at the current operation group and covering face. Operation groups,
 * frame locks, edit forms and the selection stack are pushed and popped as a set, and
 * backOutInfill unwinds one level of all of them together.
 */
using FwkEditor3D.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FwkEditor3D.Tools;
using Presentation.Winforms.GraphicPanel;
using Presentation.Winforms.Framework.Tools;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Framework3D.Geometry;
using Kernel.dotnet.SceneGraph;
using Framework3D.VirtualDatabase;
using FwkEditor3D.Tools.Modeler;
using System.Linq;
using Kernel.dotnet;
using RenviRen.Tools;
using Framework3D.AfterExecution;
using Welnevan.Math;
using Framework3D.Tools;
using System.IO.Packaging;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling.LegacyCMF;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {

        #region Interface Events

        /// <summary>
        /// Asks for a file and picks the Collada/3DS branch or the DXF/DWG branch from its
        /// extension. It clears the current wireframe, imports into it, reruns the class analysis
        /// and refresh, and finally updates the camera and the error panel. For example,
        /// "Facade.DAE" matches "dae" ignoring case, so isDA3D is true. "plan.txt" matches neither
        /// list, so the method returns before anything is cleared.
        /// </summary>
        public void CurtainWallShapeImport()
        {
            var ofDlg = new OpenFileDialog();
            ofDlg.Filter = "RenviRen Export files (Collada files|*.zip;*.dae; *.kmz;|3DS files|*.3ds;*.zip|DXF Files|*.dxf;*.dwg;|All files (*.*)|*.*";

            System.Windows.Forms.DialogResult result = ofDlg.ShowDialog(this);

            if (result != DialogResult.OK)
            {
                return;
            }

            var Da3DExtention = new List<string> { "zip", "dae", "kmz", "3ds" };
            var DxfExtentions = new List<string> { "dxf", "dwg" };

            // Aggregate step that ORs the accumulator with an EndsWith test. Starting from false,
            // the result is true as soon as the file name ends with any extension in the list.
            Func<bool, string, bool> isOk = (acc, x) => acc || ofDlg.SafeFileName.EndsWith(x, StringComparison.OrdinalIgnoreCase);

            bool isDA3D = Da3DExtention.Aggregate<string, bool>(false, isOk);
            bool isCADdxf = DxfExtentions.Aggregate<string, bool>(false, isOk);

            // Files chosen through "All files" with an unknown extension end here, and the current
            // model stays untouched.
            if (isDA3D == false && isCADdxf == false)
            {
                return;
            }

            // Collects errors from UpdateWireframeModelObject. They are shown by ShowErrors on the
            // failure path or at the end of the method.
            M_Error Result = new M_Error();

            // The wireframe, covering faces and frame locks are cleared before the import runs and
            // are not restored if it fails. The failure path then redraws the emptied model.
            Framework3D.Wireframe.Clear();
            framework3D.Wireframe.ClearCoveringFaces();
            framework3D.FrameLockedClear();

            if (isDA3D)
            {
                var importFilename = ofDlg.FileName;

                // The importer gets its own new command stack, and no view context is passed to
                // it.
                var Cstack = new Welnevan.Commands.CommandStack();

                var Importer = new ModelImporter(Cstack, null);

                // The importer writes into the root group, so that group is pushed for the import
                // and popped straight after. On failure the cleared model is redrawn, the camera
                // and errors are updated and the user is told before the method returns.
                Framework3D.Wireframe.PushOperationGroup(Framework3D.Wireframe.RootGroup);

                var result2 = Importer.Import(importFilename, Framework3D.Structure.Wireframe);

                Framework3D.Wireframe.PopOperationGroup(true);

                // On failure the cleared model is refreshed and shown, and the user is told before
                // returning. The tail at the end of the method is skipped, so the camera is not
                // focused on the scene root.
                if (result2 == false)
                {
                    Framework3D.UpdateWireframeModelObject(Result);
                    Scene.Update();
                    updateInfillSymbolDisplay();
                    panel_3D1.Invalidate();
                    UpdateCamera();
                    ShowErrors(Result);
                    MessageBox.Show("The selected file could not be imported.", "Information");
                    return;
                }

                // A successful import is organised first, then the default operation group is
                // pushed. That group is still pushed when the method returns.
                Framework3D.Wireframe.OrganizeDataStructure();

                Framework3D.Wireframe.PushOperationGroup(Framework3D.Wireframe.DefaultOperationGroup);

                // Only the first root construction gets its covering planes forced to update. The
                // count check avoids indexing an empty list.
                if (Framework3D.Wireframe.RootConstructions.Count > 0)
                {
                    Framework3D.Wireframe.RootConstructions[0].ForceUpdateCoveringPlanes();
                }

                Framework3D.Wireframe.UpdateCoveringFaces();

                // Each element kind is classified for the current building type. The matching
                // types are then applied to all root edges, vertices and faces, with true as the
                // last argument; the DXF branch passes false and only the new construction's
                // elements.
                EdgeClass.ModelAnalysis(Framework3D.Wireframe.RootEdges, BuildingType);
                NodeClass.ModelAnalysis(Framework3D.Wireframe.RootVerts, BuildingType);
                InfillClass.ModelAnalysis(Framework3D.Wireframe.RootFaces, BuildingType);

                Framework3D.ApplyEdgeTypeFromEdgeClass(Framework3D.Wireframe.RootEdges, Framework3D.EdgeTypes, true);
                Framework3D.ApplyNodeTypeFromNodeClass(Framework3D.Wireframe.RootVerts, framework3D.NodeTypes, true);
                Framework3D.ApplyInfillTypeFromInfillClass(Framework3D.Wireframe.RootFaces, framework3D.InfillTypes, true);

                Framework3D.UpdateWireframeModelObject(Result);

                Scene.Update();

                updateInfillSymbolDisplay();

                // Only the Collada/3DS path forces a context resize on the panel before
                // invalidating it.
                panel_3D1.ForceContextResize();
                panel_3D1.Invalidate();

                if (mCamera.Perspective)
                {
                    ChangeCameraPerspective();
                }

                // Update the grid dimension tool based on the new construction
                HydroWireframeConstructionGroup newConstruction = framework3D.Wireframe.RootConstructions.FirstOrDefault();
                // With no root construction, the dimension tool falls back to the wireframe's
                // default operation group.
                if (newConstruction == null)
                {
                    GridDimensionTool.OperationGroup = framework3D.Wireframe.DefaultOperationGroup;
                }
                else
                {
                    GridDimensionTool.OperationGroup = newConstruction;
                }
            }
            else if (isCADdxf)
            {
                // The construction group is created before the file is read. The analysis below
                // therefore runs on it even when the dialog is cancelled or FillWith fails.
                var newConstruction = new HydroWireframeConstructionGroup(this.Framework3D.Wireframe);

                var dxf = new DxfInformationPtr(ofDlg.FileName);

                if (dxf != null)
                {
                    Presentation.WPF.CadImport.Dlg_WPF_CadImport dlg = new Presentation.WPF.CadImport.Dlg_WPF_CadImport();

                    // Sets the WinForms control's window handle as owner of the WPF dialog, so the
                    // dialog is tied to the editor window.
                    var helper = new System.Windows.Interop.WindowInteropHelper(dlg);
                    helper.Owner = this.Handle;

                    //give the information to dialog and show it
                    dlg.dxfInformation = dxf;
                    // ShowDialog returns a nullable bool, so only an explicit true continues.
                    // False or null skips filling the construction.
                    if (dlg.ShowDialog() == true)
                    {
                        // Fills the new construction from the polygon points of the layer chosen
                        // in the dialog, scaled by the file's scale. On false a translated message
                        // is shown, but the analysis and refresh below still run.
                        if (!framework3D.Wireframe.FillWith(dxf.GetPolygonPoints(dlg.SelectedLayer), dxf.GetScale(), newConstruction))
                        {
                            var pTranslate = new Presentation.Winforms.Translation.H_Translate("FRMW3D");
                            MessageBox.Show(pTranslate.TranslateMessage("FRMW3D", 345, "__This DXF constrution is not supported"), "Information");
                        }
                    }
                }



                EdgeClass.ModelAnalysis(newConstruction.Edges, BuildingType);
                NodeClass.ModelAnalysis(newConstruction.Verts, Framework3D.BuildingType);
                InfillClass.ModelAnalysis(newConstruction.Faces, Framework3D.BuildingType);

                Framework3D.ApplyEdgeTypeFromEdgeClass(newConstruction.Edges, Framework3D.EdgeTypes, false);
                Framework3D.ApplyNodeTypeFromNodeClass(newConstruction.Verts, framework3D.NodeTypes, false);
                Framework3D.ApplyInfillTypeFromInfillClass(newConstruction.Faces, framework3D.InfillTypes, false);

                this.Framework3D.UpdateWireframeModelObject(Result);

                Scene.Update();

                updateInfillSymbolDisplay();

                panel_3D1.Invalidate();

                if (mCamera.Perspective)
                {
                    ChangeCameraPerspective();
                }

                // Update the grid dimension tool based on the new construction
                HydroWireframeConstructionGroup newFirstConstruction = framework3D.Wireframe.RootConstructions.FirstOrDefault();
                if (newFirstConstruction == null)
                {
                    GridDimensionTool.OperationGroup = framework3D.Wireframe.DefaultOperationGroup;
                }
                else
                {
                    GridDimensionTool.OperationGroup = newFirstConstruction;
                }
            }
            // Shared tail for both branches. It runs after a successful import or after the DXF
            // branch, whatever the DXF dialog returned.
            UpdateCamera();
            ShowErrors(Result);
            FocusCameraOnElement(Scene.Root);
        }

        private void buttonXCurtainWall_Click(object sender, EventArgs e)
        {
            CurtainWallShapeImport();
        }

        /// <summary>
        /// Only the checked state reacts. It switches to the face division tab and phase, and
        /// unchecking does nothing here.
        /// </summary>
        private void cbtnLassoSelectionCoveringFace_CheckedChanged(object sender, EventArgs e)
        {
            if (cbtnLassoSelectionCoveringFace.Checked)
            {
                // handle the change to lasso selection
                tc_main.SelectedTab = TPFormFaceDivision;
                Phase = UIPhase.FaceDivision;
            }
        }

        /// <summary>
        /// Order matters: model resources are prepared and the root group is pushed before the
        /// selected covering planes are copied into _dManager and the division definition starts.
        /// Cast throws InvalidCastException if any selected item is not a CoveringPlane, and ToList
        /// copies the selection at this moment.
        /// </summary>
        private void buttonXFaceDivision_Click(object sender, EventArgs e)
        {
            PrepareModelResourcesForFaceDivision();

            Framework3D.Wireframe.PushOperationGroup(Framework3D.Wireframe.RootGroup);

            _dManager.SelectedCoveringPlanes = coveringPlaneSelectionTool.SelectedCoveringPlane.Cast<CoveringPlane>().ToList();

            _dManager.BeginComplexDivisionDefinition();
        }

        private void nud_strapn_ValueChanged(object sender, EventArgs e)
        {
            // The decimal value of the control is cast to int, which drops any fraction.
            Framework3D.Wireframe.StrapN = (int)nud_strapn.Value;
        }

        #endregion

        #region UserControl Events

        /// <summary>
        /// Copies StrapN into the control. Setting Value raises ValueChanged, which writes the same
        /// number back to StrapN. The control and its label are visible, and the control enabled,
        /// only for curtain walls that have a strap.
        /// </summary>
        public void UpdateStrap()
        {
            nud_strapn.Value = Framework3D.Wireframe.StrapN;
            nud_strapn.Enabled = Framework3D.BuildingType == BuildingTypeEnum.Curtainwall && Framework3D.HasStrap();
            nud_strapn.Visible = Framework3D.BuildingType == BuildingTypeEnum.Curtainwall && Framework3D.HasStrap();
            l_strapn.Visible = Framework3D.BuildingType == BuildingTypeEnum.Curtainwall && Framework3D.HasStrap();
        }

        /// <summary>
        /// Clears the error panel and forces an immediate repaint. It then converts the M_Error
        /// into a list through the Amadeus interface and hands that list to the panel.
        /// </summary>
        public void ShowErrors(M_Error Errors)
        {
            p_errors.Clear();
            p_errors.Update();
            var theList = global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.GetErrorList(Errors);
            p_errors.Errors = theList;
        }

        /// <summary>
        /// Selecting an error drops the wireframe's scene graph root and refreshes the error status
        /// of the edit objects. This happens only if an error was selected and a root was present.
        /// </summary>
        private void p_errors_OnErrorSelected(object sender, Presentation.Winforms.ErrorSelectedEventArgs e)
        {
            if (e.Error != null)
            {
                if (Framework3D.Wireframe.SceneGraphRoot != null)
                {
                    //Clear scene graph data
                    Framework3D.Wireframe.SceneGraphRoot = null;

                    UpdateEditObjectsErrorStatus();
                }
            }
        }

        #endregion




        /// <summary>
        /// Like the covering face lasso: checking opens the pergola block tab and phase, and
        /// unchecking is ignored.
        /// </summary>
        private void cbtnLassoSelectionPergolaBlocks_CheckedChanged(object sender, EventArgs e)
        {
            if (cbtnLassoSelectionPergolaBlocks.Checked)
            {
                tc_main.SelectedTab = pergolaBlockPanel;
                Phase = UIPhase.PergolaBlock;
            }
        }


        private void bt_backToEditMode_Click(object sender, EventArgs e)
        {
            DisplayEditObjects();
        }

        /// <summary>
        /// Opens the CreateInfill dialog. On OK it replaces the whole model with a generated grid
        /// of the chosen width, height, rows and columns, then reruns analysis, slope values,
        /// covering faces, dimension tool, camera and edit forms. The panel is invalidated on
        /// cancel too.
        /// </summary>
        private void bt_createGrid_Click(object sender, EventArgs e)
        {
            CreateInfill CI = new CreateInfill(Scene, panel_3D1);

            if (CI.ShowDialog() == DialogResult.OK)
            {
                DisplayEditObjects();

                //Clears selection
                selectTool.DeselectAll();

                // Node display is switched off during the rebuild and switched back on after
                // Scene.Update, if the phase is still Node.
                if (Phase == UIPhase.Node)
                {
                    Scene.DisplayNodes = false;
                }

                // The generator is built on the same wireframe before it is cleared, so the grid
                // is added into the emptied model.
                WireframeGenerator wg = new WireframeGenerator(framework3D.Wireframe, framework3D.Wireframe.ViewContext);
                
                //Clear all wireframe and covering face data
                framework3D.Wireframe.Clear();
                framework3D.Wireframe.ClearCoveringFaces();
                framework3D.FrameLockedClear();

                // Check for block template to maintain
                wg.SameEdgeDir = framework3D.SameEdgeDir();
                // Add grid
                wg.AddGrid(CI.DimensionWidth, CI.DimensionHeight, CI.Row, CI.Column);
                
                // Update class analysis
                EdgeClass.ModelAnalysis(Framework3D.Wireframe.RootEdges, Framework3D.BuildingType);
                NodeClass.ModelAnalysis(Framework3D.Wireframe.RootVerts, Framework3D.BuildingType);
                InfillClass.ModelAnalysis(Framework3D.Wireframe.RootFaces, Framework3D.BuildingType);

                Framework3D.ApplyEdgeTypeFromEdgeClass(Framework3D.Wireframe.RootEdges, Framework3D.EdgeTypes, true);
                Framework3D.ApplyNodeTypeFromNodeClass(Framework3D.Wireframe.RootVerts, framework3D.NodeTypes, true);
                Framework3D.ApplyInfillTypeFromInfillClass(Framework3D.Wireframe.RootFaces, framework3D.InfillTypes, true);

                M_Error error = new M_Error();

                //Converts slope values
                Framework3D.MakeValuesAll(true, error);

                // Covering planes are dropped and covering faces rebuilt only after the slope
                // values are converted, so they reflect the new grid.
                Framework3D.Wireframe.RootGroup.ForceDropCoveringPlanes();
                Framework3D.Wireframe.RebuildCoveringFaces();

                // Select a default covering face
                HydroWireframeCoveringFace defaultCovFace = framework3D.Wireframe.CoveringFaces.FirstOrDefault();
                if (defaultCovFace != null)
                {
                    GridDimensionTool.SelectedCoveringFace = defaultCovFace;
                }
                // Update the grid dimension tool based on the new construction
                HydroWireframeConstructionGroup newConstruction = framework3D.Wireframe.RootConstructions.FirstOrDefault();
                // Unlike the import, there is no fallback here. With no root construction the
                // tool's operation group becomes null.
                GridDimensionTool.OperationGroup = newConstruction;

                // Update grid dimension tool contents
                GridDimensionTool.InvalidateDimensions();
                GridDimensionTool.InvalidateViews();
                GridDimensionTool.SelectedElement.Clear();
                GridDimensionTool.UpdateViews();

                if (mCamera.Perspective)
                {
                    ChangeCameraPerspective();
                }
                UpdateCamera();

                // Fold edge and slope buttons start disabled on a fresh grid.
                bt_FoldEdge.Enabled = false;
                bt_Slope.Enabled = false;

                //Reset the edit form
                TPFormEdge.InvalidateItems();
                TPFormNode.InvalidateItems();
                TPFormInfill.InvalidateItems();

                Scene.Update();

                if (Phase == UIPhase.Node)
                {
                    Scene.DisplayNodes = true;
                }

                updateInfillSymbolDisplay();

                mCamera.Focus(Scene, Scene.Root);
            }
            panel_3D1.Invalidate();
        }


        private void cb_Normal_CheckedChanged(object sender, EventArgs e)
        {
            Infill.NormalVisibility = cb_Normal.Checked;
            panel_3D1.Invalidate();
        }

        /// <summary>
        /// When the selected covering face has lost all its faces, looks for a covering face whose
        /// bottom-left and top-right corners match it within the large tolerance, and selects the
        /// first match. If no covering faces remain, the selection is cleared. If some remain but
        /// none match, the old selection is kept.
        /// </summary>
        private void OnElementsDeleted(Phase phase)
        {

            if (GridDimensionTool.SelectedCoveringFace != null && GridDimensionTool.SelectedCoveringFace.Faces.Count == 0)
            {
                if (this.Framework3D.Wireframe.CoveringFaces.Count > 0)
                {
                    foreach (var covFace in this.Framework3D.Wireframe.CoveringFaces)
                    {
                        if (covFace.BottomLeft.ApproximateEquals(GridDimensionTool.SelectedCoveringFace.BottomLeft, ref ApproximateComparer.LargeTolerance) &&
                            covFace.TopRight.ApproximateEquals(GridDimensionTool.SelectedCoveringFace.TopRight, ref ApproximateComparer.LargeTolerance))
                        {
                            GridDimensionTool.SelectedCoveringFace = covFace;
                            return;
                        }
                    }
                }
                else
                {
                    GridDimensionTool.SelectedCoveringFace = null;
                }
            }
        }



        void updateLockDimensionTrees()
        {
            // Each covering face rebuilds its lock dimension tree from a set of all covering
            // faces. A new set is built for every face, so n faces create n sets of n entries.
            this.framework3D.Wireframe.CoveringFaces.ToList().ForEach(cd => cd.updateLockDimensionTree(new HashSet<HydroWireframeCoveringFace>(this.framework3D.Wireframe.CoveringFaces)));
        }


        /// <summary>
        /// Runs after a modeler tool is applied. It resets the dimension selection and views,
        /// rebuilds the lock trees and updates the model. For modeler tools it may move the
        /// selected covering face to the one holding the new geometry, then refreshes views, scene
        /// and panel.
        /// </summary>
        private void OnToolApplyed(object Sender)
        {
            GridDimensionTool.SelectedElement.Clear();
            // Force to recompute the dimensions in the viewer
            GridDimensionTool.InvalidateDimensions();
            GridDimensionTool.InvalidateViews();

            updateLockDimensionTrees();

            M_Error Result = new M_Error();
            this.Framework3D.UpdateWireframeModelObject(Result);

            // Only modeler tools with a selected covering face are considered.
            if (Sender is AbsModelerTool && GridDimensionTool.SelectedCoveringFace != null)
            {
                // Grid Dimensions are displayed only when the created is to be an infill
                if (GridDimensionTool.OperationGroup is HydroWireframeInfillGroup ||
                    GridDimensionTool.SelectedCoveringFace.Faces.Count == 0)
                {
                    var lastHit = (Sender as AbsModelerTool).LastHitFace;

                    // Find the covering face in which we've created the face
                    // (Could be more efficient, but nb of covering faces in general very low so don't bother)
                    foreach (var covFace in this.Framework3D.Wireframe.CoveringFaces)
                    {
                        // Picks the first face of this covering face whose bounding box lies
                        // inside the last hit face's box, within the large tolerance. The first
                        // covering face with such a face becomes selected; if none has one, the
                        // selection is unchanged.
                        var firstHit = covFace.Faces.FirstOrDefault(
                            (face) => lastHit.BoundingBox.Contains(face.BoundingBox, ref ApproximateComparer.LargeTolerance));
                        if (firstHit != null)
                        {
                            GridDimensionTool.SelectedCoveringFace = covFace;
                            break;
                        }
                    }
                }
            }

            GridDimensionTool.UpdateViews();
            Scene.Update();
            panel_3D1.Invalidate();
        }

        /// <summary>
        /// Horizontal segment confined to the hit face. The phase is set before the tool becomes
        /// active.
        /// </summary>
        private void bt_AddHorizontalSegment_Click(object sender, EventArgs e)
        {
            Phase = UIPhase.Tool;
            singleSegmentTool.Orientation = ModelerSegmentOrientation.Horizontal;
            singleSegmentTool.LimitedToFace = true;
            UserTool = singleSegmentTool;
        }

        /// <summary>
        /// Vertical counterpart of the horizontal segment button, also confined to the face.
        /// </summary>
        private void bt_AddVerticalSegment_Click(object sender, EventArgs e)
        {
            Phase = UIPhase.Tool;
            singleSegmentTool.Orientation = ModelerSegmentOrientation.Vertical;
            singleSegmentTool.LimitedToFace = true;
            UserTool = singleSegmentTool;
        }

        /// <summary>
        /// Transom
        /// </summary>
        private void bt_transom_Click(object sender, EventArgs e)
        {
            // Needs a selected covering face. The same segment tool is used, horizontal and not
            // confined to a single face.
            if (GridDimensionTool.SelectedCoveringFace == null) return;

            Phase = UIPhase.Tool;
            singleSegmentTool.Orientation = ModelerSegmentOrientation.Horizontal;
            singleSegmentTool.LimitedToFace = false;
            UserTool = singleSegmentTool;
        }

        /// <summary>
        /// Mullion
        /// </summary>
        private void bt_mullion_Click(object sender, EventArgs e)
        {
            // Vertical counterpart of the transom button, with the same covering face requirement.
            if (GridDimensionTool.SelectedCoveringFace == null) return;

            Phase = UIPhase.Tool;
            singleSegmentTool.Orientation = ModelerSegmentOrientation.Vertical;
            singleSegmentTool.LimitedToFace = false;
            UserTool = singleSegmentTool;
        }

        /// <summary>
        /// Reruns the class analysis and type assignment on all root elements. Errors from the
        /// model update replace those in the panel.
        /// </summary>
        private void bt_classAnalysis_Click(object sender, EventArgs e)
        {
            EdgeClass.ModelAnalysis(this.Framework3D.Wireframe.RootEdges, this.BuildingType);
            NodeClass.ModelAnalysis(this.Framework3D.Wireframe.RootVerts, this.BuildingType);
            InfillClass.ModelAnalysis(this.Framework3D.Wireframe.RootFaces, this.Framework3D.BuildingType);

            this.Framework3D.ApplyEdgeTypeFromEdgeClass(this.Framework3D.Wireframe.RootEdges, this.Framework3D.EdgeTypes, true);
            this.Framework3D.ApplyNodeTypeFromNodeClass(this.Framework3D.Wireframe.RootVerts, this.Framework3D.NodeTypes, true);
            this.Framework3D.ApplyInfillTypeFromInfillClass(this.Framework3D.Wireframe.RootFaces, this.Framework3D.InfillTypes, true);

            var error = new M_Error();
            this.Framework3D.UpdateWireframeModelObject(error);

            clearErrors();
            ShowErrors(error);

            Scene.Update();

            panel_3D1.Invalidate();
        }

        private void bt_reset_numbering_MouseClick(object sender, MouseEventArgs e)
        {
            // Each root vertex has its geometry and graph element invalidated, so the model update
            // below recomputes them. The update gets an M_NoError instance.
            foreach (HydroWireframeVertex v in Framework3D.Wireframe.RootVerts)
            {
                v.EndEdges.AutomaticMode = true;  // Reset manual placement
                v.InvalidateGeometry();
                v.InvalidateGraphElement();
            }

            Framework3D.UpdateWireframeModelObject(new M_NoError());
            Scene.Update();

            panel_3D1.Invalidate();
        }

        private void cb_displayInfillID_CheckedChanged(object sender, EventArgs e)
        {
            Scene.DisplayInfillID = cb_displayInfillID.Checked;
            panel_3D1.Invalidate();
        }

        private void cb_display_InfillThickness_CheckedChanged(object sender, EventArgs e)
        {
            // The scene cycles its thickness display mode and returns the new index, which picks
            // the button icon. For example, 1 gives the composition icon. Any value other than 0
            // or 1 uses the no-info icon, and the checked state is not read.
            var i = Scene.CycleDisplayInfillThickness();
            if (i == 0) { this.cb_display_InfillThickness.Image = Properties.Resources.infillThickness_16; }
            else if (i == 1) { this.cb_display_InfillThickness.Image = Properties.Resources.infillComposition_16; }
            else if (i == 2) { this.cb_display_InfillThickness.Image = Properties.Resources.infillNoInfo_16; }
            else this.cb_display_InfillThickness.Image = Properties.Resources.infillNoInfo_16;
            panel_3D1.Invalidate();
        }

        private void cb_display_InfillComposition_CheckedChanged(object sender, EventArgs e)
        {
            // Only repaints; no scene setting is changed here.
            panel_3D1.Invalidate();
        }

        private void cb_display_EdgeID_CheckedChanged(object sender, EventArgs e)
        {
            Scene.DisplayEdgeID = cb_display_EdgeID.Checked;
            panel_3D1.Invalidate();
        }

        private void cb_display_EdgeOrientation_CheckedChanged(object sender, EventArgs e)
        {
            Scene.DisplayEdgeDir = cb_display_EdgeOrientation.Checked;
            panel_3D1.Invalidate();
        }
        /// <summary>
        /// Leaves one nested selection level, and does nothing when the selection stack is empty.
        /// It finds the parent face, pops the selection scope, shows the outer groups and restores
        /// the covering face dimension state. It also moves the operation group up, pops the
        /// operation group, frame lock and edit forms, refocuses the camera and updates the back
        /// and grid buttons.
        /// </summary>
        public void backOutInfill()
        {
            if (selectTool.selectionGroupStack.Count > 0)
            {
                selectTool.DeselectAll();

                // Deactivate node edition if nccessary
                if (Phase == UIPhase.Node)
                {
                    Scene.DisplayNodes = false;
                }

                //Is the selection made at root level ?
                var gr = selectTool.SelectionGroup.Groups[0];

                HydroWireframeFace parentFace = null;
                bool hasParent = false;
                // The parent face must be read before popping. If the current group has a parent,
                // that parent is cast to an infill group and its ParentFace is used.
                if (selectTool.SelectionGroup.Groups[0].Parent != null)
                {
                    hasParent = true;
                    parentFace = (selectTool.SelectionGroup.Groups[0].Parent as HydroWireframeInfillGroup).ParentFace;
                }

                selectTool.ShowInfillSymbol(false);

                //Remove current scope
                selectTool.selectionGroupStack.Pop();

                // At root level there is no parent group. The first face of the first group in the
                // selection that is current after the pop is used instead.
                if (!hasParent)
                {
                    parentFace = selectTool.SelectionGroup.Groups[0].Faces.First() as HydroWireframeFace;
                }

                // Update the covering face dimension tool
                var covFace = parentFace.CoveringFace;

                // If levels remain, the outer groups are shown. At the top level, ShowGroup is
                // called with null and true.
                if (selectTool.selectionGroupStack.Count > 0)
                {
                    ShowGroups(selectTool.SelectionGroup.Groups, false);
                }
                else // Undo at the maximal level
                {
                    ShowGroup(null, true);
                }

                selectTool.ShowInfillSymbol(true);

                global::Framework3D.AmadeusInterface.InterfClass.amadeusInterface.PopVariables1(this.Framework3D.CFramework);

                // remove the locks generated by the covering face
                GridDimensionTool.CoveringFaceDimension.globalDimensionLockable = true;
                GridDimensionTool.CoveringFaceDimension.globalDimensionLockedDefaultState = false;

                // The dimension tool's operation group moves up one level, or two when the parent
                // is a sash, so a sash is never left as the target.
                if (GridDimensionTool.OperationGroup.ParentGroup is HydroWireframeSash)
                {
                    GridDimensionTool.OperationGroup = GridDimensionTool.OperationGroup.ParentGroup.ParentGroup;
                }
                else
                {
                    GridDimensionTool.OperationGroup = GridDimensionTool.OperationGroup.ParentGroup;
                }
                framework3D.Wireframe.PopOperationGroup(true);

                GridDimensionTool.SelectedElement.Clear();
                GridDimensionTool.DefaultSelectedElement.Clear();
                // The dimension tool is pointed back at the parent face's covering face and its
                // edge contour.
                GridDimensionTool.SelectedCoveringFace = covFace;
                GridDimensionTool.SetEdgeContour(covFace);

                framework3D.FrameLockedPop();

                GridDimensionTool.InvalidateDimensions();
                GridDimensionTool.InvalidateViews();

                GridDimensionTool.UpdateViews(false);

                if (Phase == UIPhase.Node)
                {
                    Scene.DisplayNodes = true;
                }

                Scene.Update();

                // If the parent face lies in a sash or infill group whose own parent is an infill
                // group, the camera focuses on that outer infill's scene element. Any other case
                // focuses on the whole scene root.
                if (parentFace.Group is HydroWireframeSash || parentFace.Group is HydroWireframeInfillGroup)
                {
                    if (parentFace.Group.ParentGroup is HydroWireframeInfillGroup)
                    {
                        FocusCameraOnElement((parentFace.Group.ParentGroup as HydroWireframeInfillGroup).ParentFace.SceneInfill);
                    }
                    else
                    {
                        FocusCameraOnElement(Scene.Root);
                    }
                }
                else
                {
                    FocusCameraOnElement(Scene.Root);
                }

                // Back and regen only if needed
                TPFormEdge.Pop();
                TPFormNode.Pop();
                TPFormInfill.Pop();

                // The back button availability
                bt_back.Visible = (selectTool.selectionGroupStack.Count > 0);
                bt_CreateGrid.Enabled = !(bt_back.Visible);

                // The face to display as the selected face
                if (selectTool.selectionGroupStack.Count > 0)
                {
                    CurrentFace = (selectTool.SelectionGroup.Groups[0].Parent as HydroWireframeInfillGroup).ParentFace;
                }
                else
                {
                    CurrentFace = null;
                }
                UpdateButtonInfillEqualTool();
            }
        }

        private void bt_back_Click(object sender, EventArgs e)
        {
            backOutInfill();
        }

    }

}
