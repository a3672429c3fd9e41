/*
 * Implements an interactive tool on a 3D graphics panel for placing, moving, selecting, deleting
 * and re-parameterising parametric building blocks of a framework structure. Assigning BlockToAdd
 * switches the tool into adding mode and gathers the existing faces it could connect to. Each
 * mouse move then projects the cursor onto the z = 0 plane, snaps the block to a nearby compatible
 * face and refreshes an orange preview that InitFeedbackLines builds. Pressing on the already
 * selected block copies it into BlockToAdd and enters drag mode. Structural edits run as commands
 * on CommandStack, each preceded by pushing the wireframe root operation group and followed by the
 * BlocksChanged callback.
 */
using Framework3D.VirtualDatabase;
using GlmSharp;
using Welnevan.Commands;
using Welnevan.ParametricBlocks;
using Kernel.dotnet.SceneGraph;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using RenviRen.Structure;
using PWF = Presentation.Winforms.Framework.Tools;

namespace FwkEditor3D.Tools
{
    public class BlockEditTool : Presentation.Winforms.GraphicPanel.Tool
    {
        public Framework Framework { get; set; }
        public CommandStack CommandStack { get; private set; } = new CommandStack();

        /// <summary>
        /// Handed to the parameter update command in PopupParameterForm.
        /// </summary>
        private HydroWireframeResourceValidator ResourceValidator = new HydroWireframeResourceValidator();

        public Scene Scene { get; set; }

        /// <summary>
        /// Raised after every command this tool executes, so listeners can refresh their view of
        /// the structure.
        /// </summary>
        public Action BlocksChanged;

        /// <summary>
        /// AddNew is set by the BlockToAdd setter, Drag by pressing on the selected block, and
        /// Dragging by the first mouse move after Drag.
        /// </summary>
        public enum Mode
        {
            None,
            Selected,
            Drag,
            Dragging,
            AddNew,
        }

        /// <summary>
        /// Highlight material applied to the selected block by the SelectedBlock setter.
        /// </summary>
        private Material mSelectedMat = new Material(1.0f, new GlmSharp.vec3(1.0f, 0.15f, 0.15f), new GlmSharp.vec3(0.0f, 0.0f, 0.0f), 0.0f);
        private Material mEdgeMat = new Material(1.0f, new GlmSharp.vec3(0.5f, 0.6f, 0.6f), new GlmSharp.vec3(0.5f, 0.6f, 0.6f), 4.0f);
        private Material mInfillMat = new Material(0.3f, new GlmSharp.vec3(0.2f, 0.8f, 0.9f), new GlmSharp.vec3(0.5f, 0.6f, 0.6f), 8.0f);

        public Mode mode = Mode.None;

        /// <summary>
        /// Root scene node of the placement preview; it is null whenever no preview is shown, which
        /// UpdateFeedbackLines and OnMouseLeave rely on.
        /// </summary>
        GraphElement buildingBlockRoot;
        /// <summary>
        /// Owner of the existing face that Snap last aligned BlockToAdd with, or null when no snap
        /// happened; passed to the add and move commands as the block to attach to.
        /// </summary>
        BuildingBlock SnappedBlock;

        /// <summary>
        /// Faces of blocks already in the structure that some face of BlockToAdd can connect to; a
        /// face is added once per matching own face, so it can appear more than once.
        /// </summary>
        public List<ConnectionFace> ConnectionFaces { get; set; } = new List<ConnectionFace>();
        /// <summary>
        /// Faces of BlockToAdd that matched at least one structure face, kept without duplicates.
        /// </summary>
        public List<ConnectionFace> PlacementConnectionFaces { get; set; } = new List<ConnectionFace>();

        public BlockEditTool()
        {
        }

        /// <summary>
        /// Returns the blocks directly attached to the given block through any of its faces,
        /// skipping unconnected faces.
        /// </summary>
        private Queue<BuildingBlock> GetConnectedBlocks(BuildingBlock block)
        {
            Queue<BuildingBlock> list = new Queue<BuildingBlock>();
            foreach (ConnectionFace face in block.ConnectionFaces)
            {
                if (face.ConnectedBuildingBlock != null)
                    list.Enqueue(face.ConnectedBuildingBlock);
            }
            return list;
        }

        /// <summary>
        /// Walks breadth-first over every block reachable from the given block through its
        /// connections. It returns false only when BlockToAdd is an infill type and the reached
        /// group already holds an infill block, and true otherwise, including for blocks with no
        /// connections. The block itself belongs to the group.
        /// </summary>
        private bool IsConnectable(BuildingBlock block)
        {
            bool retVal = true;
            List<BuildingBlock> checkedBlocks = new List<BuildingBlock>();
            checkedBlocks.Add(block);
            Queue<BuildingBlock> tmpBlocks = new Queue<BuildingBlock>();
            tmpBlocks.Enqueue(block);
            while (tmpBlocks.Count != 0)
            {
                BuildingBlock currentBlock = tmpBlocks.Dequeue();
                var connectedBlocks = GetConnectedBlocks(currentBlock);
                // The null sentinel marks the end of the neighbour queue, so the inner loop stops
                // after draining it without checking Count.
                connectedBlocks.Enqueue(null);
                BuildingBlock connectedBlock = connectedBlocks.Dequeue();
                while (connectedBlock != null)
                {
                    // The visited list stops cycles in the connection graph from being queued
                    // again.
                    if (!checkedBlocks.Contains(connectedBlock))
                    {
                        checkedBlocks.Add(connectedBlock);
                        tmpBlocks.Enqueue(connectedBlock);
                    }
                    connectedBlock = connectedBlocks.Dequeue();
                }
            }
            // Uses the blockToAdd field, so the result depends on the block currently being placed
            // as well as on the argument.
            if(blockToAdd.GetObjectType() == ParametricObjectType.InfillRectangle || blockToAdd.GetObjectType() == ParametricObjectType.InfillTriangle || blockToAdd.GetObjectType() == ParametricObjectType.InfillParallelogram)
            {
                foreach(BuildingBlock bl in checkedBlocks)
                {
                    if (bl.GetObjectType() == ParametricObjectType.InfillRectangle || bl.GetObjectType() == ParametricObjectType.InfillTriangle || bl.GetObjectType() == ParametricObjectType.InfillParallelogram)
                    {
                        retVal = false;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds both face lists by testing every face of every block in every chain against
        /// every face of BlockToAdd. It does nothing while BlockToAdd is null, so the lists then
        /// keep their previous contents.
        /// </summary>
        private void CollectMatchingConnectionFaces()
        {
            if (blockToAdd == null)
                return;
            ConnectionFaces.Clear();
            PlacementConnectionFaces.Clear();
            foreach (BuildingBlockChain chain in Framework.Structure.Blocks.Chains)
            {
                foreach (BuildingBlock block in chain.Blocks)
                {
                    foreach (ConnectionFace connectingFace in block.ConnectionFaces)
                    {
                        foreach (ConnectionFace ownFace in blockToAdd.ConnectionFaces)
                        {
                            if(connectingFace.Connectable(ownFace))
                            {
                                // The group check only filters Root-side faces: a non-Root face is
                                // accepted even when IsConnectable would reject the block.
                                if (IsConnectable(block) || connectingFace.ConnectionSide != ConnectionSide.Root)
                                {
                                    ConnectionFaces.Add(connectingFace);
                                    if (!PlacementConnectionFaces.Contains(ownFace))
                                        PlacementConnectionFaces.Add(ownFace);
                                }
                            }
                        }
                    }
                }
            }
        }

        private BuildingBlock blockToAdd = null;
        public BuildingBlock BlockToAdd
        {
            get
            {
                return blockToAdd;
            }

            // Setting a block selects AddNew mode and setting null selects None; either way the
            // candidate faces are recollected, and that step returns early for null.
            set
            {
                blockToAdd = value;
                if (blockToAdd == null)
                    mode = Mode.None;
                else
                    mode = Mode.AddNew;
                CollectMatchingConnectionFaces();
            }
        }         

        Block selectedBlock = null;
        /// <summary>
        /// Keeps the visual highlight, child visibility and the structure's selection flag in step
        /// with the selected scene block.
        /// </summary>
        Block SelectedBlock
        {
            get
            {
                return selectedBlock;
            }
            set
            {
                if (selectedBlock != null)
                {
                    foreach (GraphElement e in selectedBlock.Children)
                        e.Visible = false;
                    selectedBlock.SetMaterial(null);
                    // Runs before selectedBlock is reassigned, so the getter still returns the old
                    // block being deselected.
                    Framework.Structure.Blocks.SetSelection((SelectedBlock.WireframeRef as BuildingBlock), false);
                }
                selectedBlock = value;
                if (selectedBlock != null)
                {
                    // Shows the block's child elements, which the previous deselection had hidden.
                    foreach (GraphElement e in selectedBlock?.Children)
                        e.Visible = true;
                    selectedBlock.SetMaterial(mSelectedMat);
                    Framework.Structure.Blocks.SetSelection((SelectedBlock.WireframeRef as BuildingBlock), true);
                }
            }
        }

        public void DeselectBlock()
        {
            SelectedBlock = null;
        }

        /// <summary>
        /// Aligns BlockToAdd with the first compatible structure face whose screen position lies
        /// within 10 units of one of its own faces. It rotates the block so the two faces point at
        /// each other, then moves it so their origins coincide. When no pair qualifies, the block
        /// keeps the cursor position and SnappedBlock stays null.
        /// </summary>
        private void Snap()
        {
            // A rotation smaller than 0.001 in magnitude is cancelled out, so a near-zero rotation
            // becomes exactly zero before snapping.
            if(Math.Abs(BlockToAdd.Rotation) < 0.001)
                BlockToAdd.Rotate(-BlockToAdd.Rotation);
            // for safety reasons we (initially)reset the stored connection side
            BlockToAdd.ActiveConnectionFace = null;

            SnappedBlock = null;
            var currentlySelectedBlock = selectedBlock?.WireframeRef as BuildingBlock;
            foreach(ConnectionFace cFace in ConnectionFaces)
            {
                // Faces of the selected block are ignored, so a dragged copy does not snap back
                // onto the block it was copied from.
                if (currentlySelectedBlock != null && currentlySelectedBlock.ConnectionFaces.Contains(cFace)) //skip faces of currently selected block
                    continue;
                vec3 g1 = new vec3((float)cFace.Origo.x, (float)cFace.Origo.y, (float)cFace.Origo.z);
                // if not currently selected block then check the place for distance
                foreach (ConnectionFace face in BlockToAdd.ConnectionFaces)
                {
                    vec3 f1 = new vec3((float)face.Origo.x, (float)face.Origo.y, (float)face.Origo.z);
                    if (face.Connectable(cFace))
                    {
                        var mo = Scene.Camera.ProjectToViewport(f1);
                        var mw = Scene.Camera.ProjectToViewport(g1);
                        // The distance is measured between viewport projections, so the snap
                        // radius stays the same on screen whatever the zoom.
                        if ((mo - mw).Length>10.0f) //skip faces that are too far away
                            continue;
                        // Reverses the target normal and wraps it into the range 0 to 2π, then
                        // takes the turn needed for the own face normal to match it. Example: a
                        // target angle of 0 gives n1 = π, and an own face angle of 3π/2 gives rot
                        // = π - 3π/2 = -π/2, wrapped to 3π/2.
                        double n1 = cFace.Normal.Angle + Math.PI;
                        if (n1 > 2 * Math.PI)
                            n1 = n1 - 2 * Math.PI;
                        double rot = n1 - face.Normal.Angle;
                        if (rot < 0.0)
                            rot += 2 * Math.PI;
                        BlockToAdd.Rotate(rot);
                        // Translates by the offset between the two face origins, as read after the
                        // rotation.
                        BlockToAdd.Origo += cFace.Origo - face.Origo;
                        // Looks up which block owns the target face; the return ends the search at
                        // the first matching face pair.
                        foreach (BuildingBlockChain chain in Framework.Structure.Blocks.Chains)
                        {
                            foreach (BuildingBlock block in chain.Blocks)
                            {
                                if (block.ConnectionFaces.Contains(cFace))
                                {
                                    SnappedBlock = block;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the block to the structure as a command, attached to SnappedBlock when Snap found
        /// one.
        /// </summary>
        private void PlaceBuildingBlock(BuildingBlock block)
        {
            Framework.Wireframe.PushOperationGroup(Framework.Wireframe.RootGroup);
            var addBlock = new RenviRen.Structure.AddBuildingBlockCommand(Framework.Structure, block, SnappedBlock);
            CommandStack.Execute(addBlock);
            BlocksChanged?.Invoke();
        }

        private void MoveBuildingBlock(BuildingBlock toDelete, BuildingBlock toPlace, BuildingBlock snappedBlock)
        {
            Framework.Wireframe.PushOperationGroup(Framework.Wireframe.RootGroup);
            RenviRen.Structure.MoveBuildingBlockCommand moveBlock;
            // When the snap target is the block being removed, null is passed instead, so the
            // command is not given the block it deletes as the anchor.
            if (snappedBlock == toDelete)
                moveBlock = new RenviRen.Structure.MoveBuildingBlockCommand(Framework.Structure, toDelete, toPlace, null);
            else
                moveBlock = new RenviRen.Structure.MoveBuildingBlockCommand(Framework.Structure, toDelete, toPlace, snappedBlock);
            CommandStack?.Execute(moveBlock);
            BlocksChanged?.Invoke();
        }

        private void DeleteBuildingBlock(BuildingBlock block)
        {
            Framework.Wireframe.PushOperationGroup(Framework.Wireframe.RootGroup);
            RenviRen.Structure.DeleteBuildingBlockCommand deleteBlock = new RenviRen.Structure.DeleteBuildingBlockCommand(Framework.Structure, block);
            CommandStack.Execute(deleteBlock);
            BlocksChanged?.Invoke();
        }

        /// <summary>
        /// Clears the field directly rather than through SelectedBlock, so the setter's unhide,
        /// material reset and SetSelection(false) steps do not run here.
        /// </summary>
        public void DeleteSelectedBlock()
        {
            if (selectedBlock != null)
            {
                DeleteBuildingBlock(selectedBlock.WireframeRef as BuildingBlock);
                selectedBlock = null;
            }
        }

        /// <summary>
        /// Deletes every block of each chain that has no wireframe edge flagged IsInBlock. It first
        /// collects the chains that own at least one such edge by casting each edge's group to the
        /// block wireframe type.
        /// </summary>
        public void DeleteEmptyBlocks()
        {
            HashSet<BuildingBlockChain> isInBlock = new HashSet<BuildingBlockChain>();
            foreach (var edge in Framework.Structure.Wireframe.AllEdges)
            {
                var e = edge as Framework3D.Geometry.HydroWireframeEdge;
                if (e.IsInBlock && !isInBlock.Contains(((e.Group as BuildingBlockWireframeObject).BuildingBlockChain)))
                {
                    isInBlock.Add((e.Group as BuildingBlockWireframeObject).BuildingBlockChain);
                }
            }
            // The chains, and then each chain's blocks, are copied into lists before any deletion,
            // so the delete commands can change the structure without disturbing these loops.
            List<BuildingBlockChain> block = new List<BuildingBlockChain>();
            foreach (var b in Framework.Structure.Blocks.Chains)
            {
                block.Add(b);
            }
            foreach (var bb in block)
            {
                if (!isInBlock.Contains(bb))
                {
                    List<BuildingBlock> remove = new List<BuildingBlock>();
                    foreach (var b in bb.Blocks)
                    {
                        remove.Add(b);
                    }
                    foreach (BuildingBlock b in remove)
                    {
                        DeleteBuildingBlock(b);
                    }
                }
                selectedBlock = null;
            }

        }

        /// <summary>
        /// Builds the preview from a throwaway wireframe of BlockToAdd. It adds one line per edge,
        /// then one dot per structure candidate face, then one dot per own candidate face, and
        /// attaches the result under the scene root. UpdateFeedbackLines depends on this child
        /// order.
        /// </summary>
        private void InitFeedbackLines()
        {
            RenviRenWireframeModel tmpModel = new RenviRenWireframeModel();
            BlockToAdd.CreateWireframe(tmpModel, tmpModel.RootGroup);
            buildingBlockRoot = new GraphElement();
            foreach (Welnevan.Wireframe.WireframeEdge edge in tmpModel.Edges)
            {
                vec3 start = new vec3((float)edge.StartVertex.Coords.x,
                    (float)edge.StartVertex.Coords.y,
                    (float)edge.StartVertex.Coords.z);
                vec3 end = new vec3((float)edge.EndVertex.Coords.x,
                    (float)edge.EndVertex.Coords.y,
                    (float)edge.EndVertex.Coords.z);
                buildingBlockRoot.Children.Add(new Line(start, end, new vec4(1, 0.5f, 0, 1)));
            }
            foreach (var cFace in ConnectionFaces)
            {
                vec3 v1 = new vec3((float)cFace.Origo.x, (float)cFace.Origo.y, (float)cFace.Origo.z);
                buildingBlockRoot.Children.Add(new Dot(v1, new vec4(1, 0.5f, 0, 1)));
            }
            foreach (var ownFace in PlacementConnectionFaces)
            {
                vec3 v2 = new vec3((float)ownFace.Origo.x, (float)ownFace.Origo.y, (float)ownFace.Origo.z);
                buildingBlockRoot.Children.Add(new Dot(v2, new vec4(1, 0.5f, 0, 1)));
            }
            Scene.Root.Children.Add(buildingBlockRoot);
            Scene.Invalidate(buildingBlockRoot);
        }

        /// <summary>
        /// Moves the existing preview elements in place by index instead of rebuilding them. This
        /// holds only while BlockToAdd yields the same number of wireframe edges and both face
        /// lists keep the lengths they had when InitFeedbackLines ran.
        /// </summary>
        private void UpdateFeedbackLines()
        {
            if (BlockToAdd != null)
            {
                if (buildingBlockRoot != null)
                {
                    RenviRenWireframeModel tmpModel = new RenviRenWireframeModel();
                    BlockToAdd.CreateWireframe(tmpModel, tmpModel.RootGroup);
                    int edgeCount = 0;
                    foreach (Welnevan.Wireframe.WireframeEdge edge in tmpModel.Edges)
                    {
                        vec3 start = new vec3((float)edge.StartVertex.Coords.x,
                            (float)edge.StartVertex.Coords.y,
                            (float)edge.StartVertex.Coords.z);
                        vec3 end = new vec3((float)edge.EndVertex.Coords.x,
                            (float)edge.EndVertex.Coords.y,
                            (float)edge.EndVertex.Coords.z);
                        (buildingBlockRoot.Children[edgeCount] as Line).SetLine(start, end);
                        // The post-increment advances the shared index, so the face dots continue
                        // right after the last edge line.
                        Scene.Invalidate(buildingBlockRoot.Children[edgeCount++]); //edgeCount altered
                    }
                    foreach (var cFace in ConnectionFaces)
                    {
                        vec3 v1 = new vec3((float)cFace.Origo.x, (float)cFace.Origo.y, (float)cFace.Origo.z);
                        (buildingBlockRoot.Children[edgeCount] as Dot).SetPosition(v1);
                        Scene.Invalidate(buildingBlockRoot.Children[edgeCount++]); //edgeCount altered
                    }
                    foreach(var ownFace in PlacementConnectionFaces)
                    {
                        vec3 v2 = new vec3((float)ownFace.Origo.x, (float)ownFace.Origo.y, (float)ownFace.Origo.z);
                        (buildingBlockRoot.Children[edgeCount] as Dot).SetPosition(v2);
                        Scene.Invalidate(buildingBlockRoot.Children[edgeCount++]); 
                    }
                }
            }
        }

        /// <summary>
        /// Calls Postrender on the preview before emptying and detaching it; nulling the field
        /// turns later updates into no-ops.
        /// </summary>
        private void ClearFeedbackLines()
        {
            if (buildingBlockRoot != null)
            {
                buildingBlockRoot.Postrender();
                buildingBlockRoot.Children.Clear();
                Scene.Root.Children.Remove(buildingBlockRoot);
                buildingBlockRoot = null;
            }
        }

        /// <summary>
        /// The preview exists only while the cursor is inside the panel during adding or dragging.
        /// </summary>
        public override bool OnMouseEnter(object sender, EventArgs e)
        {
            if (mode == Mode.AddNew || mode == Mode.Dragging)
            {
                InitFeedbackLines();
                return true;
            }
            return false;
        }

        public override bool OnMouseLeave(object sender, EventArgs e)
        {
            if (buildingBlockRoot != null)
            {
                ClearFeedbackLines();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adding and dragging behave the same: the cursor ray is intersected with the z = 0 plane,
        /// the block is placed there with z = 0, then snapped and the preview refreshed. A ray that
        /// misses the plane leaves the event unhandled.
        /// </summary>
        public override bool OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (mode)
            {
                case Mode.AddNew:
                    {
                        if (BlockToAdd != null)
                        {
                            Kernel.dotnet.SceneGraph.Picking.Ray r = Scene.Camera.Cast(e.Location);
                            vec3 pos = new vec3();
                            // The vector (0, 0, 1, 0) gives the plane with normal +z through the
                            // origin.
                            if (r.IntersectPlane(new vec4(0, 0, 1, 0), ref pos))
                            {
                                BlockToAdd.Origo = new Welnevan.Math.LinearAlgebra.Vect3(pos.x, pos.y, 0);
                                Snap();
                                UpdateFeedbackLines();
                                return true;
                            }
                        }
                    }
                    break;
                case Mode.Drag:
                case Mode.Dragging:
                    // The first move after a press turns Drag into Dragging, which OnMouseEnter
                    // also treats as a preview state.
                    mode = Mode.Dragging;
                    if (BlockToAdd != null)
                    {
                        Kernel.dotnet.SceneGraph.Picking.Ray r = Scene.Camera.Cast(e.Location);
                        vec3 pos = new vec3();
                        if (r.IntersectPlane(new vec4(0, 0, 1, 0), ref pos))
                        {
                            BlockToAdd.Origo = new Welnevan.Math.LinearAlgebra.Vect3(pos.x, pos.y, 0);
                            Snap();
                            UpdateFeedbackLines();
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only a left press that picks the already selected block while in Selected mode starts a
        /// drag. The event is never reported as handled, so other handlers still receive it.
        /// </summary>
        public override bool OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return false;

            var r = Scene.Camera.Cast(e.Location);
            var p = Scene.Pick(r);

            // Keeps the first picked element that is a Block or a Dimension; only the Block case
            // is acted on here.
            var GraphElement = p.FirstOrDefault(element => element is Block || element is Dimension);

            if (mode == Mode.Selected && GraphElement is Block && GraphElement == selectedBlock)
            {
                ClearFeedbackLines();
                // Assigning a clean copy goes through the setter, which sets AddNew mode and
                // collects candidate faces before the preview is built; the next line overrides
                // the mode with Drag.
                BlockToAdd = ((selectedBlock.WireframeRef as BuildingBlock).CleanCopy());
                InitFeedbackLines();
                mode = Mode.Drag;
            }
            return false;
        }

        /// <summary>
        /// Clearing both properties through their setters removes the selection highlight and
        /// returns the mode to None.
        /// </summary>
        public override void Detach()
        {
            SelectedBlock = null;
            BlockToAdd = null;
        }

        /// <summary>
        /// Shows the dimension dialog again for as long as the result is Retry. An accepted value
        /// within the parameter's minimum and maximum is applied to the selected block as an update
        /// command. The face-children groups are saved and the root operation group is pushed
        /// first.
        /// </summary>
        private void PopupParameterForm(Point pos, ParametricObjectDimension dim)
        {
            if (dim == null)
                return;
            ConstraintBlockDimensionForm f = new ConstraintBlockDimensionForm();
            f.Dim = dim;
            f.Framework = Framework;
            f.Location = pos;
            var result = System.Windows.Forms.DialogResult.Retry;
            while (result == System.Windows.Forms.DialogResult.Retry)
            {
                result = f.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    double v = 0;
                    double c = 1;
                    double z = Math.Abs(dim.Object.GetInvalidParameterRangeAroundZero(dim.Parameter));
                    try
                    {
                        v = c * f.Value;
                    }
                    catch
                    {
                        result = System.Windows.Forms.DialogResult.Retry;
                        break;
                    }
                    // A value outside the allowed range leaves the method without changing the
                    // block.
                    if (v < (double)dim.Object.GetMinValue(dim.Parameter) ||
                        v > (double)dim.Object.GetMaxValue(dim.Parameter))
                    {
                        result = System.Windows.Forms.DialogResult.Retry;
                        return;
                    }
                    Framework.Wireframe.SaveFacesChildrenGroups();
                    Framework.Wireframe.PushOperationGroup(Framework.Wireframe.RootGroup);
                    PWF.UpdateBuildingBlockParametersCommand p = new PWF.UpdateBuildingBlockParametersCommand(Framework.Structure, (selectedBlock.WireframeRef as BuildingBlock),
                        dim.Parameter, v, ResourceValidator);
                    CommandStack.Execute(p);
                    BlocksChanged?.Invoke();
                    selectedBlock = null;
                }
            }
        }

        /// <summary>
        /// Delete reports the key as handled even when nothing is selected.
        /// </summary>
        public override bool OnKeyPress(object sender, System.Windows.Forms.Keys keyData)
        {
            if(keyData == System.Windows.Forms.Keys.Delete)
            {
                DeleteSelectedBlock();
                return true;
            }
            return false;
        }
    }
}
