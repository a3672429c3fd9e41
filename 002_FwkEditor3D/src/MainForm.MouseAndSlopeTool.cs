/*
 * Handles the 3D panel's mouse events, the infill-equal drop-down and its hover previews, the
 * slope tool, camera and graphics-API toggles, and the preparation of model resources for face
 * division. A MouseDown sets the shared click flag and any MouseMove clears it, so MouseClick
 * opens a context menu only when the pointer did not move in between. The slope tool runs in three
 * steps: bt_Slope_Click stores the selected edges, enterSlopeTool builds the tool from them and
 * puts it in the panel in place of the select tool, and leaveSlopeTool rebuilds the model and puts
 * the select tool back. Face division swaps edge, face and vertex resources for face-division
 * ones, and a committed or aborted division calls restoreModelResourcesFromFaceDivision.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FwkEditor3D.Tools;
using Presentation.Winforms.GraphicPanel;
using FwkEditor3D.Tools.Modeler;
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.SceneGraph.Picking;
using Framework3D.VirtualDatabase;
using Framework3D.Geometry;
using Presentation.Winforms.Translation;
using Presentation.Winforms.Framework.Tools;
using Welnevan.AppFwExt.ProjectFramework;
using FwkEditor3D.FaceDivision;
using Welnevan.Wireframe;
using static FwkEditor3D.Tools.InfillEqualMenu;
using Welnevan.Math.LinearAlgebra;
using FwkEditor3D.Properties;

using RenviRenViewTypes = RenviRen.Tools.RenviRenViewTypes;

namespace FwkEditor3D
{
    public partial class MainForm : UserControl
    {
        /// <summary>
        /// Equalizes on glazing width and passes the current overlap-dimension setting. The
        /// drop-down button then takes this item's image, so it shows the last choice.
        /// </summary>
        private void glDimWidthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InfillEqTool.InfillEquallDo(InfillEqualMenu.Glazing_Witdh, GridDimensionTool.ShowOverlapDimensions);
            bt_InfillEqual.Image = glDimWidthToolStripMenuItem.Image;
        }

        /// <summary>
        /// Once the sash dialog returns, the scene is rebuilt, infill symbols are refreshed and the
        /// panel is repainted, so any change made in the dialog becomes visible.
        /// </summary>
        private void sashDimensionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bt_InfillEqual.Image = sashDimensionToolStripMenuItem.Image;
            InfillEqTool.ShowSashDimensionDialog();

            Scene.Update();
            updateInfillSymbolDisplay();
            panel_3D1.Invalidate();
        }

        /// <summary>
        /// Passes the camera's angles to SaveView subscribers, with theta offset by π/2 from
        /// AngleX. For example, AngleX = -π/2 gives theta = 0. With no subscriber the confirmation
        /// box still appears.
        /// </summary>
        private void btnSaveView_Click(object sender, EventArgs e)
        {
            var phi = mCamera.AngleZ;
            var theta = mCamera.AngleX + Math.PI / 2;

            SaveView?.Invoke(theta, phi, e);
            H_Translate trans = new H_Translate("FRMW3D");
            MessageBox.Show(trans.TranslateMessage("FRMW3D", 302, "__Local camera saved"), trans.TranslateMessage("FRMW3D", 346, "__View"));
            trans.End();
        }

        /// <summary>
        /// Resize can fire while mCamera is still null, and the check skips the projection update
        /// in that case.
        /// </summary>
        private void panel_3D1_Resize(object sender, EventArgs e)
        {
            if (mCamera != null)
                mCamera.UpdateProjection(panel_3D1.Width, panel_3D1.Height);
        }

        /// <summary>
        /// Clearing click here means a press followed by movement is not treated as a click in
        /// panel_3D1_MouseClick. Hover info is shown only with no button held and while the block
        /// tool is neither adding nor dragging.
        /// </summary>
        private void panel_3D1_MouseMove(object sender, MouseEventArgs e)
        {
            click = false;
            if (e.Button == MouseButtons.None && blockEditTool.mode != BlockEditTool.Mode.AddNew && blockEditTool.mode != BlockEditTool.Mode.Dragging)
            {
                // The screen cursor position is converted to panel coordinates before a pick ray
                // is cast through the camera.
                var cursorPosition = Cursor.Position;
                Point point = panel_3D1.PointToClient(cursorPosition);
                Ray ray = Scene.Camera.Cast(point);
                List<GraphElement> list = Scene.Pick(ray);

                // Takes the first element of one of the four kinds in the order Scene.Pick returns
                // them. Other picked element types are ignored.
                var hovered = list.Find(element => element is Edge || element is Infill || element is Node || element is Dimension);

                if (hovered != null)
                {
                    if (hovered is Node)
                    {
                        onScreenEdgeInfo.Visible = false;
                        onScreenInfillInfo.Visible = false;
                        // A direct cast, so a WireframeRef of another type throws
                        // InvalidCastException.
                        var vertex = (HydroWireframeVertex)hovered.WireframeRef;
                        if (vertex.NodeType != null)
                        {
                            onScreenNodeInfo.Node = vertex.NodeTypeName;
                            onScreenNodeInfo.Id = vertex.NodeType.IDcode;
                            onScreenNodeInfo.Subtype = vertex.NodeType.SubType.ToString();
                        }
                        else
                        {
                            onScreenNodeInfo.Node = "---";
                            onScreenNodeInfo.Id = "";
                            onScreenNodeInfo.Subtype = "";
                        }
                        onScreenNodeInfo.Visible = true;

                        // Returning here keeps the node panel visible and skips the hide-all at
                        // the end of the method.
                        return;
                    }
                    else if (hovered is Infill)
                    {
                        onScreenEdgeInfo.Visible = false;
                        onScreenNodeInfo.Visible = false;
                        var infill = (HydroWireframeFace)hovered.WireframeRef;
                        if (infill.InfillType != null)
                        {
                            onScreenInfillInfo.Infill = infill.InfillTypeName;
                            onScreenInfillInfo.Id = infill.InfillType.IDcode;
                            onScreenInfillInfo.Subtype = infill.InfillType.SubType.ToString();
                        }
                        else
                        {
                            onScreenInfillInfo.Infill = "---";
                            onScreenInfillInfo.Id = "";
                            onScreenInfillInfo.Subtype = "";
                        }
                        // Projects the face normal onto the horizontal plane. If that projection
                        // is shorter than 0.00001, the slope is reported as 0°.
                        Vect3 vect2 = new Vect3(infill.Normal.x, infill.Normal.y, 0);
                        vect2.Normalize();
                        if (vect2.Length < 0.00001) onScreenInfillInfo.Angle = "0°";
                        else
                        {
                            // Gives the tilt from horizontal: 90 minus the angle between the
                            // normal and its horizontal projection. For example, normal (0.5, 0,
                            // 0.866) projects to (1, 0, 0), the enclosing angle is 60°, so 30° is
                            // shown. A vertical wall with normal (1, 0, 0) shows 90°.
                            double angle = 90 - Vect3.EnclosingAngle(infill.Normal, vect2) * (180 / Math.PI);
                            onScreenInfillInfo.Angle = angle.ToString() + "°";
                        }
                        onScreenInfillInfo.Visible = true;

                        return;
                    }
                    else if (hovered is Edge)
                    {
                        onScreenInfillInfo.Visible = false;
                        onScreenNodeInfo.Visible = false;
                        var edge = (HydroWireframeEdge)hovered.WireframeRef;
                        if (edge.EdgeType != null)
                        {
                            onScreenEdgeInfo.Edge = edge.EdgeTypeName;
                            onScreenEdgeInfo.Id = edge.EdgeType.IDcode;
                            onScreenEdgeInfo.Subtype = edge.EdgeType.SubType.ToString();
                            // The main profile comes from EndEdgeType while the other fields come
                            // from EdgeType. It is left empty when the edge has no end type.
                            if (edge.EndEdgeType != null)
                            {
                                onScreenEdgeInfo.MainProfile = edge.EndEdgeType.GetMainProfile();
                            }
                            else
                            {
                                onScreenEdgeInfo.MainProfile = "";
                            }
                        }
                        else
                        {
                            onScreenEdgeInfo.Edge = "---";
                            onScreenEdgeInfo.Id = "";
                            onScreenEdgeInfo.Subtype = "";
                            onScreenEdgeInfo.MainProfile = "";
                        }
                        onScreenEdgeInfo.Visible = true;

                        return;
                    }
                    else if (hovered is Dimension && !(hovered as Dimension).IsFictive)
                    {

                        // Only one dimension lock is visible at a time, so the one shown before is
                        // hidden first. If the hovered dimension has no lock, the old one stays
                        // hidden and CurrentDimensionLockDisplayed still refers to it.
                        if (GridDimensionTool.CurrentDimensionLockDisplayed != null)
                        {
                            GridDimensionTool.CurrentDimensionLockDisplayed.Visible = false;
                        }
                        if ((hovered as Dimension).TargetDimensionLock != null)
                        {
                            GridDimensionTool.CurrentDimensionLockDisplayed = (hovered as Dimension).TargetDimensionLock;
                            GridDimensionTool.CurrentDimensionLockDisplayed.Visible = true;
                        }
                        GridDimensionTool.RefreshScene();
                    }
                }
                // Reached when nothing of interest is hovered or after a dimension has been
                // handled.
                onScreenEdgeInfo.Visible = false;
                onScreenInfillInfo.Visible = false;
                onScreenNodeInfo.Visible = false;
            }
        }

        /// <summary>
        /// The eq and gl height items share one preview, and the width items share another. Each
        /// MouseLeave handler below calls ResetPreview.
        /// </summary>
        private void eqDimHeightToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            InfillEqTool.SetSelectedHeightPreview();
        }

        private void eqDimWidthToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            InfillEqTool.SetSelectedWidthPreview();
        }


        private void glDimHeightToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            InfillEqTool.SetSelectedHeightPreview();
        }

        private void glDimWidthToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            InfillEqTool.SetSelectedWidthPreview();
        }

        private void eqDimHeightToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            InfillEqTool.ResetPreview();
        }


        private void glDimHeightToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            InfillEqTool.ResetPreview();
        }

        private void glDimWidthToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            InfillEqTool.ResetPreview();
        }

        private void eqDimWidthToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            InfillEqTool.ResetPreview();
        }
        #region #############################################   SlopeTool   ###########################################

        /// <summary>
        /// Copies the selected edges before DeselectAll empties the selection, so enterSlopeTool
        /// still has them to work on.
        /// </summary>
        private void bt_Slope_Click(object sender, EventArgs e)
        {
            previouslySelectedElements = new List<ProjectElement>(selectTool.SelectedEdges);
            selectTool.DeselectAll();
            Phase = UIPhase.SlopeTool;
        }

        /// <summary>
        /// Builds the slope tool from the stored selection, keeping only WireframeEdge entries.
        /// </summary>
        private void enterSlopeTool()
        {

            IEnumerable<WireframeEdge> wireframeEdges =
                previouslySelectedElements
                    .OfType<WireframeEdge>();
            // The HashSet removes shared vertices: two edges that meet at one vertex give 3
            // vertices, not 4.
            var allVertices = new HashSet<WireframeVertex>(wireframeEdges.SelectMany(ed => ed.AllVertices));

            var tool = new SlopeTool(
                                        allVertices.ToList(),
                                        framework3D,
                                        Scene,
                                        wireframeEdges
                                        );

            // When the tool reports that it has been applied, Phase returns to previousPhase.
            tool.Applyed += OnSlopeToolApplyed;

            // The tool's refresh callback only repaints the panel; it does not call Scene.Update.
            tool.RefreshScene = () => { panel_3D1.Invalidate(); };

            slopeTool = tool;
            // Swaps the select tool for the slope tool, so clicks go to the slope tool until
            // leaveSlopeTool swaps them back.
            panel_3D1.Tools.Remove(selectTool);
            panel_3D1.Tools.Add(slopeTool);
            ShowGroup(null);

            ShowElements(wireframeEdges, true);
            ShowElements(allVertices, true);
            Scene.DisplayNodes = true;
            // Shows only the wireframe, with nodes displayed, so the vertices the tool works on
            // can be seen.
            activeViewFilter = RenviRenViewTypes.Wireframe;
            framework3D.structure.SetVisibleExclusive(activeViewFilter, true);

            Scene.Update();
            panel_3D1.Invalidate();


        }

        private void OnSlopeToolApplyed(object obj)
        {
            Phase = previousPhase;
        }

        /// <summary>
        /// Restores groups, rebuilds the wireframe model object with a new M_Error, and invalidates
        /// dimensions and views before Scene.Update. Then it swaps the select tool back in and
        /// disables bt_Slope.
        /// </summary>
        private void leaveSlopeTool()
        {
            ShowGroup(null, true);
            var error = new M_Error();
            this.Framework3D.UpdateWireframeModelObject(error);
            Scene.DisplayNodes = false;
            GridDimensionTool.InvalidateDimensions();
            GridDimensionTool.InvalidateViews();
            GridDimensionTool.UpdateViews(true);

            Scene.Update();
            updateInfillSymbolDisplay();

            panel_3D1.Invalidate();

            panel_3D1.Tools.Remove(slopeTool);
            panel_3D1.Tools.Add(selectTool);
            bt_Slope.Enabled = false;
        }
        #endregion #############################################   SlopeTool   ###########################################

        private void cb_CameraMode_Click(object sender, EventArgs e)
        {
            // Toggles grid-slide camera mode, and the button icon follows the new state.
            mCamera.GridSlide = !mCamera.GridSlide;
            cb_CameraMode.Image = mCamera.GridSlide ? Resources.slideCamera : Resources.standardCamera;
        }

        private void ChangeAPI()
        {
            // Postrender runs on the current API before the switch. Any API other than OpenGL
            // switches to OpenGL.
            Scene.Postrender();
            if (panel_3D1.GraphicsAPI == GraphicsAPI.OpenGL)
            {

                panel_3D1.GraphicsAPI = GraphicsAPI.DirectX;
            }
            else
            {
                panel_3D1.GraphicsAPI = GraphicsAPI.OpenGL;
            }

            panel_3D1.Invalidate();
        }

        private void panel_3D1_MouseClick(object sender, MouseEventArgs e)
        {
            // click is true only if MouseDown happened with no MouseMove after it, so a right-drag
            // opens no menu.
            if (click && e.Button == MouseButtons.Right)
            {
                if (phase == UIPhase.Infill && InfillEqTool.CanDisplayInfillEqualMenu(selectTool.SelectedFaces))
                {
                    // Items 4 and 5 of the infill menu are hidden every time this context menu is
                    // opened.
                    InfillEqualMenuStrip.Items[4].Visible = false;
                    InfillEqualMenuStrip.Items[5].Visible = false;
                    InfillEqualMenuStrip.Show(panel_3D1.PointToScreen(e.Location));
                }
                if (phase == UIPhase.Node)
                {
                    nodesMenuStrip.Show(panel_3D1.PointToScreen(e.Location));
                }
            }
        }

        private void panel_3D1_MouseDown(object sender, MouseEventArgs e)
        {
            click = true;
        }

        /// <summary>
        /// Double-clicking empty space means different things by phase: Executed shows the edit
        /// objects, Tool goes back to Infill, and any other phase backs out of infill.
        /// </summary>
        private void OnDoubleClickOnNothing()
        {
            switch (Phase)
            {
                case UIPhase.Executed:
                    DisplayEditObjects();
                    break;
                case UIPhase.Tool:
                    Phase = UIPhase.Infill;
                    break;
                default:
                    backOutInfill();
                    break;
            }

        }

        /// <summary>
        /// Passes the mouse event to the select tool as a down for a Dimension or as an up for an
        /// edge. For a DimensionLock it sets the lock on the lock's target dimension. Any element
        /// that is not an edge, including null, then switches to the single-segment tool and Phase
        /// Tool.
        /// </summary>
        public void OnChangeToSelectTool(object sender, MouseEventArgs e, object element)
        {
            if (element is Dimension)
            {
                selectTool.OnMouseDown(sender, e);
            }
            else if (element is HydroWireframeEdge)
            {
                selectTool.OnMouseUp(sender, e);
            }
            else if (element is DimensionLock)
            {
                GridDimensionTool.setDimensionLock((element as DimensionLock).TargetDim);
            }

            if (!(element is HydroWireframeEdge))
            {
                UserTool = singleSegmentTool;
                Phase = UIPhase.Tool;
            }
        }

        public void UpdateButtonInfillEqualTool()
        {
            // Within an infill group the button also turns on when only the sash dimension tool
            // applies. Otherwise it needs the infill-equal menu and a building type other than
            // NONE or SASH_SIDE.
            if (GridDimensionTool.OperationGroup is HydroWireframeInfillGroup)
            {
                bt_InfillEqual.Enabled =
                    InfillEqTool.CanDisplayInfillEqualMenu(selectTool.SelectedFaces)
                    || InfillEqTool.CanDisplaySashDimensionTool();
            }
            else
            {
                bt_InfillEqual.Enabled =
                    InfillEqTool.CanDisplayInfillEqualMenu(selectTool.SelectedFaces)
                    && framework3D.BuildingType != BuildingTypeEnum.NONE
                    && framework3D.BuildingType != BuildingTypeEnum.SASH_SIDE;
            }

        }

        private void UpdateFrameworkStatus()
        {
            // Sends message 0x481 with zero parameters to the parent window handle.
            SendMessage(ParentHWND, 0x481, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Substitutes the resource of the edge by a FaceDivisionEdgeResource
        /// initialized with the same values.
        /// </summary>
        public void SubstutiteFaceDivisionEdgeResources(HydroWireframeEdge edge)
        {
            // Overwritten by each Getd call below through its out parameter.
            double length = 0;

            // An edge that already has a face-division resource is left alone, so calling this
            // again changes nothing.
            if (edge.ValidResource is FaceDivisionEdgeResource)
            {
                return;
            }
            var resource = new FaceDivisionEdgeResource();


            resource.Name = edge.EdgeTypeName;
            // Each side width tries the ABREITE_ key first and the WIDTH_ key only if that fails,
            // with 0 if neither exists. For example, if only WIDTH_R exists, VarWidthR takes its
            // value.
            if (edge.EndEdgeType.Getd("ABREITE_R", out length) ||
                edge.EndEdgeType.Getd("WIDTH_R", out length))
                resource.VarWidthR = length;
            else
                resource.VarWidthR = 0;
            if (edge.EndEdgeType.Getd("ABREITE_L", out length) ||
                edge.EndEdgeType.Getd("WIDTH_L", out length))
                resource.VarWidthL = length;
            else
                resource.VarWidthL = 0;

            if (edge.EndEdgeType.Getd("ABREITE_ML", out length) ||
                edge.EndEdgeType.Getd("WIDTH_ML", out length))
                resource.VarWidthML = length;
            else
                resource.VarWidthML = 0;
            if (edge.EndEdgeType.Getd("ABREITE_MR", out length) ||
                edge.EndEdgeType.Getd("WIDTH_MR", out length))
                resource.VarWidthMR = length;
            else
                resource.VarWidthMR = 0;

            // GL and GR read only the ABREITE_ key. Getd's return value is not checked, so the
            // value taken is whatever the call leaves in length.
            edge.EndEdgeType.Getd("ABREITE_GL", out length);
            resource.VarWidthGL = length;
            edge.EndEdgeType.Getd("ABREITE_GR", out length);
            resource.VarWidthGR = length;

            // The input angles are copied only when the current resource is a
            // HydroWireframeEdgeResource; otherwise the new resource keeps its own defaults.
            var originalResource = edge.ValidResource as HydroWireframeEdgeResource;
            if (originalResource != null)
            {
                resource.InputAngle = originalResource.InputAngle;
                resource.InputAngleR = originalResource.InputAngleR;
                resource.InputAngleL = originalResource.InputAngleL;
            }
            resource.Mirrored = edge.Mirrored;
            // The new resource becomes the valid one, which the type check at the top sees on
            // later calls.
            edge.ResourceCollection.SetValidResource(resource);
        }

        /// <summary>
        /// For each selected covering plane, it converts internal and contour edges, gives every
        /// face a new face resource, and gives each distinct vertex of those edges a vertex
        /// resource. Validation runs once over the whole wireframe after all planes are done.
        /// </summary>
        public void PrepareModelResourcesForFaceDivision()
        {

            // Substitute EdgeResources
            foreach (CoveringPlane cp in coveringPlaneSelectionTool.SelectedCoveringPlane)
            {
                foreach (HydroWireframeEdge e in cp.AllInternalEdges)
                {
                    if (!(e.ValidResource is FaceDivisionEdgeResource))
                    {
                        SubstutiteFaceDivisionEdgeResources(e);
                    }
                }
                foreach (HydroWireframeEdge e in cp.ContourEdges)
                {
                    if (!(e.ValidResource is FaceDivisionEdgeResource))
                    {
                        SubstutiteFaceDivisionEdgeResources(e);
                    }
                }

                // add faceDivision resources to each HydroWireframeFace
                foreach (HydroWireframeFace face in cp.Faces)
                {
                    // Faces are not type-checked like edges, so each call replaces their resource
                    // again.
                    FaceDivisionFaceResource faceRes = new FaceDivisionFaceResource();
                    faceRes.Name = face.InfillTypeName;
                    faceRes.Alignement = face.Alignement;
                    face.ResourceCollection.SetValidResource(faceRes);
                }

                // add faceDivision resources to each HydroWireframeVertex
                var nodeDict = new Dictionary<HydroWireframeVertex, HydroWireframeVertex>();
                foreach (HydroWireframeEdge e in cp.ContourEdges)
                {
                    if (!nodeDict.ContainsKey(e.StartVertex))
                        nodeDict.Add(e.StartVertex, e.StartVertex);
                    if (!nodeDict.ContainsKey(e.EndVertex))
                        nodeDict.Add(e.EndVertex, e.EndVertex);
                }
                foreach (HydroWireframeEdge e in cp.AllInternalEdges)
                {
                    if (!nodeDict.ContainsKey(e.StartVertex))
                        nodeDict.Add(e.StartVertex, e.StartVertex);
                    if (!nodeDict.ContainsKey(e.EndVertex))
                        nodeDict.Add(e.EndVertex, e.EndVertex);
                }

                foreach (KeyValuePair<HydroWireframeVertex, HydroWireframeVertex> keyValue in nodeDict)
                {
                    FaceDivisionVertexResource vRes = new FaceDivisionVertexResource();
                    vRes.Name = keyValue.Value.NodeTypeName;
                    keyValue.Value.ResourceCollection.SetValidResource(vRes);
                }
            }

            // Runs once after the loop, over the whole wireframe and not only the selected planes.
            FaceDivisionResourceValidator.Validate(Framework3D.Wireframe);
        }

        /// <summary>
        /// When a division is revoked, the editor dialog is opened through BeginInvoke. The modal
        /// ShowDialog then runs later from the message loop and does not block this StateChanging
        /// handler.
        /// </summary>
        private void DivisionManager_StateChanging(HydroExtendedDivisionManager mgr, HydroExtendedDivisionManager.StateTransitionType transitionType)
        {
            if (transitionType == HydroExtendedDivisionManager.StateTransitionType.Revoked)
            {

                BeginInvoke(new Action(() =>
                {
                    DivisionEditorDialog.ShowDialog();
                }));
            }
        }

        private void DivisionManager_StateChanged(HydroExtendedDivisionManager mgr, HydroExtendedDivisionManager.StateTransitionType transitionType)
        {
            // On abort the dialog closes, plane selection clears and the face-division button is
            // disabled before resources are restored below.
            if (transitionType == HydroExtendedDivisionManager.StateTransitionType.Aborded)
            {
                DivisionEditorDialog.Close();
                coveringPlaneSelectionTool.DeselectAll();

                buttonXFaceDivision.Enabled = false;
            }

            // Both commit and abort restore the model resources that
            // PrepareModelResourcesForFaceDivision replaced.
            if (transitionType == HydroExtendedDivisionManager.StateTransitionType.Committed ||
                transitionType == HydroExtendedDivisionManager.StateTransitionType.Aborded)
            {
                restoreModelResourcesFromFaceDivision();
            }
        }
    }
}
