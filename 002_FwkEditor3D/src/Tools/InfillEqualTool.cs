/*
 * Equalizes the heights or widths of selected infill faces, and decides which equalize menu
 * entries can be enabled. The selection is held in FacesSelected and read by the menu checks, the
 * highlight previews and InfillEquallDo. When the grid dimension tool's operation group is an
 * infill group, InfillEquallDo works on one sash's local lock dimension root through
 * InfillGridEqualDo. Otherwise it resizes dimensions in the selected covering face's vertical or
 * horizontal lock tree, after checking each one with canDoInfillEquall. ShowSashDimensionDialog
 * separately redistributes sash widths by ratio or equally, and both edit paths end by refreshing
 * the grid dimension views.
 */
using FwkEditor3D.Forms.Dimensions;
using Framework3D;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using Presentation.Winforms.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FwkEditor3D.Tools
{
    public class InfillEqualTool
    {
        /// <summary>
        /// Current selection that the menu checks, previews and InfillEquallDo work on. It is null
        /// until a caller assigns it; InfillEquallDo returns at once on null, and the preview
        /// methods also return on an empty list.
        /// </summary>
        private List<WireframeFace> facesSelected;
        public Scene Scene { get; set; }
        public List<WireframeFace> FacesSelected { get => facesSelected; set => facesSelected = value; }

        /// <summary>
        /// Owning form, used for menu items, the select tool, the grid dimension tool, the
        /// framework model update and the 3D panel redraw.
        /// </summary>
        private MainForm mainform;


        public InfillEqualTool(MainForm form)
        {
            // The tool starts with no selection, so InfillEquallDo and the previews do nothing
            // until FacesSelected is set.
            facesSelected = null;
            mainform = form;
        }

        /// <summary>
        /// The height result enables both the wireframe and glazing height items, and the width
        /// result enables both width items. Both results are recomputed from FacesSelected on every
        /// call, so this must run again after the selection changes.
        /// </summary>
        public void CheckMenu()
        {
            var canDisplayHeight = CanDisplayInfillSubMenu(FacesSelected, InfillEqualOrientation.Height);
            var canDisplayWidth = CanDisplayInfillSubMenu(FacesSelected, InfillEqualOrientation.Width);
            mainform.WireframeDimensionHeightMenuItem.Enabled = canDisplayHeight;
            mainform.GlazingDimensionHeightMenuItem.Enabled = canDisplayHeight;
            mainform.WireframeDimensionWidthMenuItem.Enabled = canDisplayWidth;
            mainform.GlazingDimensionWidthMenuItem.Enabled = canDisplayWidth;
            mainform.SashDimensionToolStripMenuItem.Enabled = CanDisplaySashDimensionTool();
        }

        /// <summary>
        /// Returns true only when there are at least two elements, every element is a
        /// HydroWireframeFace, all share the first element's CoveringFace (compared with !=), and
        /// the faces qualify for width or for height equalizing. For example, a single element, or
        /// two faces on different covering faces, gives false.
        /// </summary>
        public bool CanDisplayInfillEqualMenu(IEnumerable<ProjectElement> Elements)
        {
            // The first element's type is tested before its CoveringFace is read on the next line,
            // so a non-face first element returns false instead of failing.
            if(Elements.Count() < 2 || !(Elements.First() as HydroWireframeFace != null))
                return false;
            var parent = (Elements.First() as HydroWireframeFace).CoveringFace;
            foreach (var element in Elements)
            {
                if (element as HydroWireframeFace == null || (element as HydroWireframeFace).CoveringFace != parent)
                    return false;
            }
            List<WireframeFace> listOfFaces = Elements.Cast<WireframeFace>().ToList();
            // Width is tried first and height second; either one passing is enough for the menu to
            // be shown.
            if (CanDisplayInfillSubMenu(listOfFaces, InfillEqualOrientation.Width))
                return true;
            if (CanDisplayInfillSubMenu(listOfFaces, InfillEqualOrientation.Height))
                return true;
            return false;
        }

        internal void ShowSashDimensionDialog()
        {
            // Clears the selection and redraws before the dialog opens, so the dialog is not shown
            // over highlighted faces.
            mainform.selectTool.DeselectAll();
            mainform.Scene.Update();
            mainform.panel_3D1.Invalidate();
            // infillGroup is null unless the operation group is a HydroWireframeInfillGroup;
            // CheckMenu enables the sash menu item only in that case and only when it has more
            // than one child.
            var infillGroup = mainform.GridDimensionTool.OperationGroup as HydroWireframeInfillGroup;

            var sashlist = infillGroup.Sashes(LockOrientation.LANDSCAPE);
            // Every child is cast explicitly to HydroWireframeSash, so a child of any other type
            // throws InvalidCastException here.
            foreach (ICoreProjectElement elem in infillGroup.Children)
            {
                var NewElem = (HydroWireframeSash) elem;
                NewElem.InvalidateGeometry(true);
            }
            var sashDimensionForm = new SashDimensionForm(sashlist);
            // Nothing changes unless the dialog returns OK; on OK the model update and view
            // refresh at the end run even when neither branch applies.
            if(sashDimensionForm.ShowDialog() == DialogResult.OK)
            {
                // Ratio branch, for exactly two sashes: only sash 0 is given a new width, computed
                // from the combined outer width of both sashes.
                if(sashlist.Count == 2 && !sashDimensionForm.RbEqualUsed())
                {
                    var lisOfIvfillWidth = new List<double>();
                    double sumOfSashWidth = 0;
                    double leftSideOverlap = 0;
                    double rightSideOverlap = 0;
                    double topSideOverlap = 0;
                    double bottomSideOverlap = 0;
                    // The overlap is read from infillGroup.Sash[i] and the width from sashlist[i]
                    // at the same index, so both lists are expected to list the sashes in the same
                    // order.
                    for (int i = 0; i < sashlist.Count; i++)
                    {
                        // Each call writes all four overlaps of that sash.
                        infillGroup.Sash[i].GetOverlap(out leftSideOverlap, out rightSideOverlap, out topSideOverlap, out bottomSideOverlap);
                        lisOfIvfillWidth.Add(leftSideOverlap + rightSideOverlap);
                        // Outer width of a sash is its width plus its left and right overlaps.
                        // Example: widths 1000 and 800 with overlaps 20+20 on each give a total of
                        // 1040 + 840 = 1880.
                        sumOfSashWidth += sashlist[i].Width + leftSideOverlap + rightSideOverlap;
                    }
                    // The form's Ratio is the share of the total outer width given to the first
                    // sash. Continuing the example, a Ratio of 0.5 gives 940.
                    double InfillWitdh = (sumOfSashWidth) * sashDimensionForm.Ratio;

                    // Removing the first sash's own overlaps turns its outer share back into the
                    // value passed to SetSashDimension: 940 - 40 = 900 in the example.
                    InfillWitdh -= lisOfIvfillWidth[0];
                    infillGroup.SetSashDimension(0, InfillWitdh, LockOrientation.LANDSCAPE);
                }
                else if (sashlist.Count >= 2 && sashDimensionForm.RbEqualUsed())
                {
                    var lisOfIvfillWidth = new List<double>();
                    double sumOfSashWidth = 0;
                    double leftSideOverlap = 0;
                    double rightSideOverlap = 0;
                    double topSideOverlap = 0;
                    double bottomSideOverlap = 0;
                    for (int i = 0; i < sashlist.Count; i++)
                    {
                        infillGroup.Sash[i].GetOverlap(out leftSideOverlap, out rightSideOverlap, out topSideOverlap, out bottomSideOverlap);
                        sumOfSashWidth += sashlist[i].Width + leftSideOverlap + rightSideOverlap;
                        lisOfIvfillWidth.Add(leftSideOverlap + rightSideOverlap);
                    }

                    // The count is at least two here, so there is no division by zero. Example:
                    // outer widths 1040, 840 and 920 sum to 2800, and the mean is 933.33.
                    sumOfSashWidth /= sashlist.Count;
                    var listSash = Enumerable.Repeat<double>(sumOfSashWidth, sashlist.Count).ToList();
                    for (int i = 0; i < listSash.Count; i++)
                    {
                        // Continuing the example with overlap sums 40, 40 and 20, the targets
                        // become 893.33, 893.33 and 913.33.
                        listSash[i] -= lisOfIvfillWidth[i];
                    }

                    infillGroup.SetSashDimensions(listSash);
                }
                // A fresh error object is handed to the model update; the dimensions and views are
                // then invalidated and redrawn.
                var error = new Kernel.dotnet.M_Error();
                mainform.Framework3D.UpdateWireframeModelObject(error);
                mainform.GridDimensionTool.InvalidateDimensions();
                mainform.GridDimensionTool.InvalidateViews();
                mainform.GridDimensionTool.UpdateViews(true);
                
            }
        }

        /// <summary>
        /// Rejects the resize when the root partially contains the node, or when the root reports
        /// it cannot resize the node by the given offset. The containment test runs first, so
        /// canResizeDimension is only asked about nodes that pass it.
        /// </summary>
        public bool canDoInfillEquall(LockDimensionTree dimensionTree, LockDimensionNode tmp, double offset)
        {
            if(dimensionTree.Root.containsPartially(tmp)){
                return false;
            }
            if(!dimensionTree.Root.canResizeDimension(tmp,offset)){
                return false;
            }
            return true;
        }

        public void InfillEquallDo(InfillEqualMenu infillMenu, bool ShowOverlapDimensions)
        {
            // Each entry pairs a face with the offset that getFaceHeight or getFaceWidth returned
            // for it; InfillGridEqualDo later adds this offset to the average for that face's
            // edge.
            var listOfFacesAndOffset = new List<Tuple<WireframeFace, double>>();
            var average = 0.0;
            var heightOffsetSum = 0.0;
            var widthOffsetSum = 0.0;
            var heght = false;
            if (facesSelected == null)
                return;
            // Stored as a double so that the averages below are floating-point divisions. The
            // covering-face path later replaces it with the count of distinct dimensions.
            var numberOfFaces = (double)facesSelected.Count();
            double infillWidthOffset = -1;
            // Sash path: the edit happens in the sash's own lock dimension roots rather than in
            // the covering face's trees.
            if (mainform.GridDimensionTool.OperationGroup is HydroWireframeInfillGroup)
            {
                // The sash is taken from the first selected face's group, and its vertical or
                // horizontal root is the one edited.
                var sash = (facesSelected[0] as HydroWireframeFace).Group as HydroWireframeSash;
                if (infillMenu == InfillEqualMenu.Glazing_Height || infillMenu == InfillEqualMenu.Wireframe_Height)
                {
                    var dimensionTreeHeight = sash.VerticalRoot;
                    var heightSum = 0.0;
                    var heightOverlapSum = 0.0;
                    double height;
                    foreach (WireframeFace face in facesSelected)
                    {
                        // For Wireframe_Height with overlaps shown, the offset is -(top+bottom)
                        // and top+bottom is added to heightOverlapSum. For Glazing_Height, height
                        // is the clearance height and the offset is +(top+bottom), and the sum is
                        // left unchanged.
                        getFaceHeight(face, infillMenu, out height, out infillWidthOffset, ref heightOverlapSum, ShowOverlapDimensions);
                        heightSum += height;
                        listOfFacesAndOffset.Add(Tuple.Create(face, infillWidthOffset));
                    }
                    // Mean height plus mean overlap. Example: heights 600 and 400 with 10+10
                    // overlap on each give 500 + 20 = 520. With an offset of -20 per face, each
                    // edge is resized to 500.
                    average = heightSum / numberOfFaces + (heightOverlapSum / numberOfFaces);
                    InfillGridEqualDo(listOfFacesAndOffset, average, sash, dimensionTreeHeight);
                }
                else
                {
                    var dimensionTreeWidth = sash.HorizontalRoot;
                    var widthSum = 0.0;
                    var widthOverlapSum = 0.0;
                    double width;
                    foreach (WireframeFace face in facesSelected)
                    {
                        getFaceWidth(face, infillMenu, out width, out infillWidthOffset, ref widthOverlapSum, ShowOverlapDimensions);
                        widthSum += width;
                        listOfFacesAndOffset.Add(Tuple.Create(face, infillWidthOffset));
                    }
                    // Same rule as for height. Example for Glazing_Witdh: box widths 600 and 400
                    // with side values of 15+15 give clearances 570 and 370, an average of 470,
                    // and a per-edge value of 470 + 30 = 500.
                    average = widthSum / numberOfFaces + (widthOverlapSum / numberOfFaces);
                    InfillGridEqualDo(listOfFacesAndOffset, average, sash, dimensionTreeWidth);
                }
            }
            else
            {
                LockDimensionTree dimensionTree;
                var dimNode = new List<LockDimensionNode>();

                // The heght flag picks the vertical tree and the height helpers; any other menu
                // value uses the horizontal tree and the width helpers.
                if (infillMenu == InfillEqualMenu.Glazing_Height || infillMenu == InfillEqualMenu.Wireframe_Height)
                    heght = true;

                heightOffsetSum = 0;
                widthOffsetSum = 0;

                double infillHeightOffset = -1;

                if (heght)
                    dimensionTree = mainform.GridDimensionTool.SelectedCoveringFace.VerticalLockDimTree;
                else
                    dimensionTree = mainform.GridDimensionTool.SelectedCoveringFace.HorizontalLockDimTree;
                List<WireframeFace> listOfFacesVerticalOrHorizontal = new List<WireframeFace>();
                List<LockDimensionNode> listOfDimNode = new List<LockDimensionNode>();
                // Keeps only the first face for each distinct side dimension, matched with
                // EqualsPlanes. For example, two faces stacked in one column share a width
                // dimension and count once.
                foreach (WireframeFace face in facesSelected)
                {
                    if (heght)
                        getFaceHeight(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    else
                        getFaceWidth(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);

                    var tmp = Utility.getSideDimension(face, heght, dimensionTree.Root.Orientation);
                    var tmp2 = listOfDimNode.FirstOrDefault(e => e.EqualsPlanes(tmp));

                    if (tmp2 == null)
                    {
                        listOfDimNode.Add(tmp);
                        listOfFacesVerticalOrHorizontal.Add(face);
                    }
                }
                // Averaging is over distinct dimensions, not over all selected faces.
                numberOfFaces = listOfFacesVerticalOrHorizontal.Count();
                foreach (WireframeFace face in listOfFacesVerticalOrHorizontal)
                {
                    if (heght)
                        getFaceHeight(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    else
                        getFaceWidth(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    // In this path the helper's first out value is the face's full size (height or
                    // width), so heightOffsetSum becomes a sum of sizes. Example: widths 700, 500
                    // and 600 give an average of 600.
                    heightOffsetSum += infillHeightOffset;
                }
                average = heightOffsetSum / numberOfFaces;
                // Every dimension is validated before any is resized, so a single failing face
                // leaves the tree unchanged.
                foreach (WireframeFace face in listOfFacesVerticalOrHorizontal)
                {
                    if (heght)
                        getFaceHeight(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    else
                        getFaceWidth(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    


                    // The body either breaks or returns on its first pass, so each face with at
                    // least one edge is checked exactly once. The loop variable itself is not
                    // read.
                    foreach (var wireframe in face.AllEdges)
                    {
                        var tmp = Utility.getSideDimension(face, heght, dimensionTree.Root.Orientation);
                        // The offset checked is the change needed to reach the average. In the
                        // example above, the changes are -100, +100 and 0.
                        if (canDoInfillEquall(dimensionTree, tmp, average - infillHeightOffset))
                            break;
                        else
                        {
                            var tr = new H_Translate("FRMW3D");
                            var messageFalse = tr.TranslateMessage("FRMW3D", 331, "__Check that a locked dimension does not constrain resizing.");
                            var SupportTitreForm = tr.TranslateMessage("FRMW3D", 330, "__Infill equal tool");
                            MessageBox.Show(messageFalse, SupportTitreForm, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    
                }

                // Resizes each distinct dimension by average minus its current size, reading the
                // size again for each face.
                foreach (WireframeFace face in listOfFacesVerticalOrHorizontal)
                {
                    if (heght)
                        getFaceHeight(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    else
                        getFaceWidth(face, infillMenu, out infillHeightOffset, out infillWidthOffset, ref widthOffsetSum, ShowOverlapDimensions);
                    var tmp = Utility.getSideDimension(face, heght, dimensionTree.Root.Orientation);
                    // The lock state is read before LockDimension runs, so isLocked reflects the
                    // tree as it was before this operation.
                    bool isLocked = dimensionTree.Root.IsLocked(tmp);
                    dimensionTree.LockDimension(tmp);
                    EOrientation orientation = EOrientation.TOP;
                    // getOrientation sets the orientation through ref; ResizeDimension runs only
                    // when it returns true, and otherwise that dimension keeps its size.
                    if (mainform.GridDimensionTool.getOrientation(tmp, dimensionTree, heght, false, ref orientation))
                        mainform.GridDimensionTool.ResizeDimension(tmp,  
                                                                        average - infillHeightOffset, orientation, new M_Error(), heght);

                    // Nodes that were not locked before this operation are collected and removed
                    // from the tree once all resizes are done.
                    if (!isLocked)
                    {
                        dimensionTree.LockDimension(tmp);
                        dimNode.Add(tmp);
                    }
                }
                dimNode.ForEach(item => dimensionTree.removeNode(item));
                // The framework model is rebuilt only in this covering-face path; the sash path
                // leaves its resizing to ResizeLocalSashDimension.
                mainform.Framework3D.UpdateWireframeModelObject(new Kernel.dotnet.M_NoError());
            }
            mainform.GridDimensionTool.InvalidateDimensions();
            mainform.GridDimensionTool.InvalidateViews();
            mainform.GridDimensionTool.UpdateViews(true);
            mainform.Scene.Update();
            mainform.updateInfillSymbolDisplay();
            mainform.GridDimensionTool.RefreshScene.Invoke();
        }

        /// <summary>
        /// Takes one edge per face along the root's orientation, builds its node in sash-local
        /// coordinates, and locks every other resizable dimension. It then locks each selected edge
        /// in turn while resizing it to average plus that face's offset. Afterwards, nodes added
        /// here and the resizable dimensions collected here are removed, while selected dimensions
        /// that were locked beforehand are kept.
        /// </summary>
        private void InfillGridEqualDo(List<Tuple<WireframeFace,double>> ListOfFacesAndOffset, double average, HydroWireframeSash sash, LockDimensionRoot sashRoot)
        {
            var deleteListIndex = new List<int>();
            var infillEdges = new List<Tuple<WireframeEdge, double>>();
            var dimensionsAdded = new List<LockDimensionNode>();
            var locksToBeDeleted = new List<LockDimensionNode>();

            Matrix4x4 NormalMatrix = sash.GetMatrixCoordinateSystemFromNormal();
            // The inverse maps world coordinates into the sash's local system, so that the nodes
            // built here match the nodes already in sashRoot.
            Matrix4x4 InverseMatrix = NormalMatrix.Inverse;

            int indexWireframe = 0;
            foreach (var tuple in ListOfFacesAndOffset)
            {
                foreach (var wireframe in tuple.Item1.AllEdges)
                {
                    // LANDSCAPE skips non-horizontal edges and PORTRAIT skips horizontal ones, so
                    // the first edge left is the one whose node measures this face.
                    if ((sashRoot.Orientation == LockOrientation.LANDSCAPE && !wireframe.IsHorizontal)
                       || (sashRoot.Orientation == LockOrientation.PORTRAIT && wireframe.IsHorizontal))
                        continue;

                    Vect3 startVertex = InverseMatrix.HomogeneTransform(wireframe.StartVertex.Coords);
                    Vect3 endVertex = InverseMatrix.HomogeneTransform(wireframe.EndVertex.Coords);

                    LockDimensionNode dim = new LockDimensionNode(startVertex, endVertex, endVertex - startVertex, sashRoot.Orientation);

                    // A node that is partly covered, has a parent in the root, or contains a
                    // locked dimension cannot be resized freely. Locks already added during this
                    // loop are released before returning, but the nodes themselves stay in the
                    // root.
                    if (sashRoot.containsPartially(dim) || sashRoot.getParentNode(dim) != null || sashRoot.nodeContainsLockedDimension(dim, false))
                    {
                        var tr = new H_Translate("FRMW3D");
                        var messageFalse = tr.TranslateMessage("FRMW3D", 331, "__Check that a locked dimension does not constrain resizing.");
                        var SupportTitreForm = tr.TranslateMessage("FRMW3D", 330, "__Infill equal tool");
                        MessageBox.Show(messageFalse, SupportTitreForm, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        dimensionsAdded.ForEach((node) => sashRoot.LockDimension(node, false));
                        return;
                    }

                    // An edge that was already locked is unlocked later for resizing. Its index is
                    // recorded so its node is not removed at the end, which keeps the user's lock.
                    if (sashRoot.IsLocked(dim))
                    {
                        deleteListIndex.Add(indexWireframe);
                        locksToBeDeleted.Add(dim);
                    }
                    else
                    {
                        dimensionsAdded.Add(dim);
                        sashRoot.LockDimension(dim, true);
                    }
                    // indexWireframe only advances for edges that are used, so it stays equal to
                    // that edge's index in infillEdges.
                    indexWireframe++;
                    infillEdges.Add(Tuple.Create(wireframe, tuple.Item2));
                    // Only the first qualifying edge of each face is used.
                    break;
                }
            }

            var resizableDimensions = sashRoot.getResizableDimensions(sashRoot);

            // Freezes every resizable dimension first; the next steps then unlock only the
            // selected ones, so the resizes below can move nothing else.
            resizableDimensions.ForEach((dim) => sashRoot.LockDimension(dim, true));

            dimensionsAdded.ForEach((dim) => sashRoot.LockDimension(dim, false));

            dimensionsAdded.Clear();

            locksToBeDeleted.ForEach((dim) => sashRoot.LockDimension(dim, false));

            // Each selected node is locked just before its own resize, so later resizes cannot
            // move dimensions that were already equalized. The last edge is locked but not
            // resized.
            for (int i = 0; i < infillEdges.Count(); i++)
            {
                var wireframe = infillEdges[i].Item1;
                // Example: an average of 520 with an offset of -20 resizes this edge's dimension
                // to 500.
                var offset = average + infillEdges[i].Item2;

                Vect3 startVertex = InverseMatrix.HomogeneTransform(wireframe.StartVertex.Coords);
                Vect3 endVertex = InverseMatrix.HomogeneTransform(wireframe.EndVertex.Coords);

                LockDimensionNode dim = new LockDimensionNode(startVertex, endVertex, endVertex - startVertex, sashRoot.Orientation);

                dimensionsAdded.Add(dim);

                sashRoot.LockDimension(dim, true);
                if (i < infillEdges.Count() - 1)
                {
                    // The resize call takes the edge's world coordinates as float vectors, not the
                    // sash-local vertices built above.
                    GlmSharp.vec3 startVect = new GlmSharp.vec3((float)wireframe.StartVertex.Coords.x, (float)wireframe.StartVertex.Coords.y, (float)wireframe.StartVertex.Coords.z);
                    GlmSharp.vec3 EndVect = new GlmSharp.vec3((float)wireframe.EndVertex.Coords.x, (float)wireframe.EndVertex.Coords.y, (float)wireframe.EndVertex.Coords.z);
                    EOrientation orientation = EOrientation.NONE;
                    // A node lying on the root's smaller plane (same |D|, normal equal or opposite
                    // within LargeTolerance) is resized from TOP when vertical and from RIGHT
                    // otherwise. A node on the taller plane uses BOTTOM or LEFT, and any other
                    // node keeps NONE.
                    if (ApproximateComparer.LargeTolerance.Equals(System.Math.Abs(sashRoot.SmallerPlaneDx.D), System.Math.Abs(dim.SmallerPlaneDx.D))
                        && (ApproximateComparer.LargeTolerance.Equals(sashRoot.SmallerPlaneDx.Normal, dim.SmallerPlaneDx.Normal) || ApproximateComparer.LargeTolerance.Equals(-1 * sashRoot.SmallerPlaneDx.Normal, dim.SmallerPlaneDx.Normal)))
                    {
                        orientation = dim.isVertical() ? EOrientation.TOP : EOrientation.RIGHT;
                    }
                    else if (ApproximateComparer.LargeTolerance.Equals(System.Math.Abs(sashRoot.TallerPlaneDx.D), System.Math.Abs(dim.TallerPlaneDx.D))
                        && (ApproximateComparer.LargeTolerance.Equals(sashRoot.TallerPlaneDx.Normal, dim.TallerPlaneDx.Normal) || ApproximateComparer.LargeTolerance.Equals(-1 * sashRoot.TallerPlaneDx.Normal, dim.TallerPlaneDx.Normal)))
                    {
                        orientation = dim.isVertical() ? EOrientation.BOTTOM : EOrientation.LEFT;
                    }
                    mainform.GridDimensionTool.ResizeLocalSashDimension(orientation, sash, sashRoot.Orientation, startVect, EndVect, offset);
                }
                // The dimension was locked before the operation, so its node is left in the root
                // rather than removed with the others.
                if (deleteListIndex.Contains(i))
                    dimensionsAdded.Remove(dim);
            }

            dimensionsAdded.ForEach((dim) => sashRoot.removeNode(dim));

            resizableDimensions.ForEach((dim) => sashRoot.removeNode(dim));
        }

        public void SetSelectedWidthPreview()
        {
            if (facesSelected == null || facesSelected.Count == 0)
                return;
            // Collects every face of each selected face's covering face, so that collinear matches
            // can come from faces that are not selected.
            var setOfFaces = new HashSet<WireframeFace>();
            foreach (var face in facesSelected)
            {
                setOfFaces.UnionWith((face as HydroWireframeFace).CoveringFace.Faces);
            }
            // The width preview highlights faces returned by the vertical collinear search, and
            // the height preview below uses the horizontal one.
            var colinearFaceList = Utility.getVerticalColinearFace(facesSelected, setOfFaces);
            var SceneInfillList = new List<GraphElement>();
            colinearFaceList.ForEach(face => SceneInfillList.Add((face as HydroWireframeFace).SceneInfill));
            mainform.selectTool.Highlight(SceneInfillList);
            mainform.panel_3D1.Invalidate();
        }

        public void SetSelectedHeightPreview()
        {
            if (facesSelected == null || facesSelected.Count == 0)
                return;
            var setOfFaces = new HashSet<WireframeFace>();
            foreach (var face in facesSelected)
            {
                setOfFaces.UnionWith((face as HydroWireframeFace).CoveringFace.Faces);
            }
            var colinearFaceList = Utility.getHorizontalColinearFace(facesSelected, setOfFaces);
            var SceneInfillList = new List<GraphElement>();
            colinearFaceList.ForEach(face => SceneInfillList.Add((face as HydroWireframeFace).SceneInfill));

            mainform.selectTool.Highlight(SceneInfillList);
            mainform.panel_3D1.Invalidate();
        }

        public void ResetPreview()
        {
            // Restores the highlight to just the selected faces' infill scene elements, replacing
            // any wider preview.
            if (facesSelected != null && facesSelected.Count > 0)
            {
                var SceneInfillList = new List<GraphElement>();
                facesSelected.ForEach(face => SceneInfillList.Add((face as HydroWireframeFace).SceneInfill));
                mainform.selectTool.Highlight(SceneInfillList);
                mainform.panel_3D1.Invalidate();
            }
        }

        /// <summary>
        /// True when an endpoint of either interval lies strictly inside the other by more than
        /// epsilon. Example: [0,100] and [50,150] overlap, while [0,100] and [100,200] only touch
        /// and do not. Identical intervals also return false, which ContainsSameInterval handles.
        /// </summary>
        private bool ContainsOverlappingInterval(Tuple<double,double> interval, List<Tuple<double,double>> listIntervals)
        {
            double epsilon = 0.01;
            foreach (var tuple in listIntervals)
            {
                if (tuple.Item1 + epsilon < interval.Item1 && tuple.Item2 - epsilon > interval.Item1)
                    return true;
                if (tuple.Item1 + epsilon < interval.Item2 && tuple.Item2 - epsilon > interval.Item2)
                    return true;
                if (interval.Item1 + epsilon < tuple.Item1 && interval.Item2 - epsilon > tuple.Item1)
                    return true;
                if (interval.Item1 + epsilon < tuple.Item2 && interval.Item2 - epsilon > tuple.Item2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when both ends match within 0.01. For example, [0,100] and [0.005,99.995] count as
        /// the same interval.
        /// </summary>
        private bool ContainsSameInterval(Tuple<double, double> interval, List<Tuple<double, double>> listIntervals)
        {
            double epsilon = 0.01;
            foreach (var tuple in listIntervals)
            {
                if (System.Math.Abs(tuple.Item1 - interval.Item1) < epsilon && System.Math.Abs(tuple.Item2 - interval.Item2) < epsilon)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Projects each face into the covering face's 2D system and takes its x extent for width
        /// or its y extent for height. The selection qualifies only if no two extents partly
        /// overlap and at least two distinct extents remain.
        /// </summary>
        public bool CanDisplayInfillSubMenu(List<WireframeFace> facelist, InfillEqualOrientation orientation)
        {
            // Fewer than two faces can never be equalized, so the menu is hidden.
            if (facelist.Count() <= 1)
                return false;
            var listofintervals = new List<Tuple<double, double>>();
            var coveringFace = (facelist.First() as HydroWireframeFace).CoveringFace;
            if (coveringFace == null)
                return false;
            // The inverse of the covering face's 2D-to-3D transform maps each face into its plane,
            // so the bounding boxes there give extents along the covering face's own axes.
            var matrix = coveringFace.Transform2Dto3D.Inverse;
            foreach (WireframeFace face in facelist)
            {
                var boundingBox = face.GetPolygon2D(matrix).BoundingBox;
                Tuple<double, double> interval;
                if (orientation == InfillEqualOrientation.Width)
                    interval = new Tuple<double, double>(boundingBox.Min.x, boundingBox.Max.x);
                else
                    interval = new Tuple<double, double>(boundingBox.Min.y, boundingBox.Max.y);
                if (ContainsOverlappingInterval(interval, listofintervals))
                    return false;
                // Repeated extents are kept once. Example: two faces in one column have the same x
                // interval, so width gives one entry and false, while their y intervals [0,500]
                // and [500,1200] give true for height.
                if (!ContainsSameInterval(interval, listofintervals))
                    listofintervals.Add(interval);
            }
            return listofintervals.Count() > 1 ? true : false;
        }

        public bool CanDisplaySashDimensionTool()
        {
            // The sash dialog needs an infill group with at least two children to share width
            // between.
            return mainform.GridDimensionTool.OperationGroup as HydroWireframeInfillGroup != null &&
                mainform.GridDimensionTool.OperationGroup.ChildCount > 1;
        }

        /// <summary>
        /// The offset is left plus right from GetAbreite, and the clearance is the 2D bounding-box
        /// width minus that offset. The offset is positive here, unlike the negative overlap offset
        /// in getFaceWidth.
        /// </summary>
        private void getFaceCleareanceWidth(WireframeFace fc, out double width, out double offset)
        {
            width = 0;
            var leftOverlap = 0.0;
            var rightOverlap = 0.0;
            var topOverlap = 0.0;
            var bottomOverlap = 0.0;
            (fc as HydroWireframeFace).GetAbreite(out leftOverlap, out rightOverlap, out topOverlap, out bottomOverlap);
            offset = leftOverlap + rightOverlap;
            width = fc.BoundingBox2.Width - offset;
        }

        /// <summary>
        /// Same as the width version, but using top plus bottom and the bounding-box height.
        /// </summary>
        private void getFaceCleareanceHeight(WireframeFace fc, out double height, out double offset)
        {
            height = 0;
            var leftOverlap = 0.0;
            var rightOverlap = 0.0;
            var topOverlap = 0.0;
            var bottomOverlap = 0.0;
            (fc as HydroWireframeFace).GetAbreite(out leftOverlap, out rightOverlap, out topOverlap, out bottomOverlap);
            offset = topOverlap + bottomOverlap;
            height = fc.BoundingBox2.Height - offset;
        }
    
        /// <summary>
        /// Wireframe_Height returns the full bounding-box height; only with ShowOverlapDimensions
        /// does it add top+bottom to the running sum and return the negated overlap as the offset.
        /// Glazing_Height returns the clearance height with a positive offset. Any other menu value
        /// leaves both outputs at 0.
        /// </summary>
        private void getFaceHeight(WireframeFace fc, InfillEqualMenu infillMenu, out double height, out double infillHeightOffset, 
                                                                                                        ref double heightOffsetSum, bool ShowOverlapDimensions)
        {
            height = 0;
            infillHeightOffset = 0;
            if (infillMenu == InfillEqualMenu.Wireframe_Height)
            {
                height = fc.BoundingBox2.Height;
                if (ShowOverlapDimensions)
                {
                    double topOverlap, rightOverlap,
                           leftOverlap, bottomOverlap;
                    (fc as HydroWireframeFace).getOverlaps(out topOverlap, out rightOverlap, out bottomOverlap, out leftOverlap);

                    heightOffsetSum += (topOverlap + bottomOverlap);
                    infillHeightOffset = -(topOverlap + bottomOverlap);
                }
            }
            else if (infillMenu == InfillEqualMenu.Glazing_Height)
                getFaceCleareanceHeight(fc, out height, out infillHeightOffset);
        }
    
        /// <summary>
        /// Width counterpart of getFaceHeight, using left+right overlaps for Wireframe_Width and
        /// the clearance width for Glazing_Witdh; any other menu value returns 0 for both outputs.
        /// </summary>
        private void getFaceWidth(WireframeFace fc, InfillEqualMenu infillMenu, out double width, out double infillWidthOffset, 
                                                                                                    ref double widthOffsetSum, bool ShowOverlapDimensions)
        {
            width = 0;
            infillWidthOffset = 0;
            if (infillMenu == InfillEqualMenu.Wireframe_Width)
            {
                width = fc.BoundingBox2.Width;
                if (ShowOverlapDimensions)
                {
                    double topOverlap, rightOverlap,
                           leftOverlap, bottomOverlap;
                    (fc as HydroWireframeFace).getOverlaps(out topOverlap, out rightOverlap, out bottomOverlap, out leftOverlap);

                    widthOffsetSum += (rightOverlap + leftOverlap);
                    infillWidthOffset = -(rightOverlap + leftOverlap);
                }
            }
            else if (infillMenu == InfillEqualMenu.Glazing_Witdh)
                getFaceCleareanceWidth(fc, out width, out infillWidthOffset);
        }
    }
}
