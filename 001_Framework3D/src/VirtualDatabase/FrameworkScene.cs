/*
 * Builds and maintains an interactive scene graph for a structure's hydro wireframe model.
 * Vertices, edges and faces become Node, Edge and Infill elements under RootModel, and each
 * wireframe element keeps a back-reference to its scene element (SceneNode, SceneEdge,
 * SceneInfill), which the add and remove methods use to find and replace it. Text labels for
 * infill ID, thickness and composition, and edge IDs, sit in four hidden group nodes under
 * RootInfo; the display properties show or hide a whole group at once. Edits are queued in
 * Scene_Updater, and Update replays them in a fixed order, rebuilds the building-block graphs when
 * they are invalid, then refreshes bounding boxes and the grid. The constructor creates the label
 * groups and lock textures that the display setters and UpdateBlocks rely on.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Framework3D.Geometry;
using Framework3D.Geometry.Blocks;
using GlmSharp;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using Math = System.Math;
using PB023 = Framework3D.Geometry.Blocks.PB023;
using PB024 = Framework3D.Geometry.Blocks.PB024;

#endregion
namespace Framework3D.VirtualDatabase
{
    /// <summary>
    ///   <para> A container for interactive Framework3D scene.</para>
    /// </summary>
    public class FrameworkScene : Scene
    {
        #region private variables

        /// <summary>
        /// Holds the scene elements of vertices, edges, faces and building blocks; it is attached
        /// to Root only through the RootModel setter.
        /// </summary>
        private GraphElement rootModel;
        private GraphElement rootExecution;
        private Grid grid;
        private GraphElement rootInfo;

        /// <summary>
        /// The four label groups are children of rootInfo and are created hidden in the
        /// constructor. The Display* setters flip only these group flags, so the individual labels
        /// do not need to be visited.
        /// </summary>
        private GraphElement mInfillIDRoot;
        private GraphElement mInfillThicknessRoot;
        private GraphElement mInfillCompRoot;
        private GraphElement mEdgeIDRoot;

        /// <summary>
        /// Maps each face to its six labels. setInfillInfo adds an entry only for faces that have
        /// an infill type and an empty infill grid; removeInfillInfo deletes it.
        /// </summary>
        private Dictionary<HydroWireframeFace, InfillInfo> mInfillInfos = new Dictionary<HydroWireframeFace, InfillInfo>();
        /// <summary>
        /// Maps each edge to the billboard that carries its ID label inside mEdgeIDRoot.
        /// </summary>
        private Dictionary<HydroWireframeEdge, GraphElement> mEdgeInfos = new Dictionary<HydroWireframeEdge, GraphElement>();

        /// <summary>
        /// Closed and open lock images for the toggle buttons that UpdateBlocks attaches to
        /// lockable dimensions.
        /// </summary>
        private Texture mLockOpenTex;
        private Texture mLockClosedTex;

        /// <summary>
        /// These flags mirror the display state. AddGraphElement reads them, so elements created
        /// later start in the current mode.
        /// </summary>
        private bool mDisplayEdgeID = false;
        private bool mDisplayEdgeDir = false;
        private bool mDisplayNodes = false;
        private bool mDisplayInfillID = false;
        private bool mDisplayInfillThickness = false;
        private bool mDisplayInfillComposition = false;
        private bool mDisplayNodeNumbers = false;

        /// <summary>
        /// mCylinderMat is used for end-edge markers at vertices, mSelectedMat for selected edges
        /// and faces, mTransparentMat for faces with a non-empty infill grid, and mTypelessMat for
        /// faces without an infill type.
        /// </summary>
        private Material mCylinderMat = new Material(1.0f, new vec3(1f, 1f, 1f), new vec3(1f, 1f, 1f), 0);
        private Material mDefaultEdgeMat = new Material(1.0f, new vec3(0.5f, 0.55f, 0.55f), new vec3(0.5f, 0.5f, 0.5f), 4);
        private Material mDefaultInfillMat = new Material(0.3f, new vec3(0.2f, 0.8f, 0.9f), new vec3(0.5f, 0.6f, 0.6f), 8);
        private Material mDefaultNodeMat = new Material(0.3f, new vec3(0.9f, 0.9f, 0.9f), new vec3(0, 0, 0), 0);
        private Material mTransparentMat = new Material(0, new vec3(1f, 1f, 1f), new vec3(0, 0, 0), 0);
        private Material mTypelessMat = new Material(0.35f, new vec3(0.35f, 0.5f, 0.5f), new vec3(0.5f, 0.6f, 0.6f), 0);
        private Material mSelectedMat = new Material(1.0f, new vec3(1.0f, 0.15f, 0.15f), new vec3(0f, 0f, 0f), 0f);
        private Material mSelectedNodeMat = new Material(0.6f, new vec3(1f, 0.15f, 0.15f), new vec3(0, 0, 0), 0f);

        /// <summary>
        /// Scale passed to ComputeEndEdgeTransform for the end-edge markers around each vertex.
        /// </summary>
        private float mNodeNumbersSize = 1.0f;
        /// <summary>
        /// Caps every infill label scale at 2.4 times this value. setInfillInfo reads it only when
        /// it builds labels, so a change shows once a face is rebuilt.
        /// </summary>
        public float InfillInfoSize = 1.0f;

        #endregion

        #region properties

        /// <summary>
        ///   <para>A scene always has a root element.</para>
        /// </summary>
        private new GraphElement Root => base.Root;

        /// <summary>
        ///   <para> The root-element, who contains only graph elements of the model.</para>
        /// </summary>
        public GraphElement RootModel
        {
            get => rootModel;
            set
            {
                // Reassigning the same instance does nothing. Otherwise the old root is detached
                // from Root, and a non-null new one is attached and invalidated; assigning null
                // only detaches.
                if (value == rootModel)
                    return;
                if (rootModel != null)
                    Root.Children.Remove(rootModel);
                rootModel = value;
                if (rootModel == null)
                    return;
                Root.Children.Add(rootModel);
                Invalidate(rootModel);
            }
        }

        /// <summary>
        ///   <para>The root-element, who contains only graph elements of the execution model.</para>
        /// </summary>
        public GraphElement RootExecution
        {
            get => rootExecution;
            set
            {
                // Same attach and detach pattern as RootModel. Update uses this root as the grid
                // source whenever RootModel is hidden.
                if (value == rootExecution)
                    return;
                if (rootExecution != null)
                    Root.Children.Remove(rootExecution);
                rootExecution = value;
                if (rootExecution == null)
                    return;
                Root.Children.Add(rootExecution);
                Invalidate(rootExecution);
            }
        }

        /// <summary>
        ///   <para>A bounded grid, visualizing the distances.</para>
        /// </summary>
        public Grid Grid
        {
            get => grid;
            set
            {
                // Unlike the model roots, the grid is not invalidated here; Update invalidates it
                // on every pass.
                if (value == grid)
                    return;
                if (grid != null)
                    Root.Children.Remove(grid);
                grid = value;
                if (grid == null)
                    return;
                Root.Children.Add(grid);
            }
        }

        /// <summary>
        ///   <para>The regarded Structure.</para>
        /// </summary>
        public RenviRen.Structure.Structure Structure { get; set; }

        /// <summary>
        /// The regarded model.
        /// </summary>
        public HydroWireframeModel Model => Structure.Wireframe as HydroWireframeModel;

        /// <summary>
        ///   <para>The root-element, who contains all info as ID, infill thickness, infill composition and so on.</para>
        /// </summary>
        private GraphElement RootInfo
        {
            get { return rootInfo; }
            set
            {
                // Same pattern as the other roots. The constructor sets this once and then hangs
                // the four label groups under it.
                if (value == rootInfo)
                    return;
                if (rootInfo != null)
                    Root.Children.Remove(rootInfo);
                rootInfo = value;
                if (rootInfo == null)
                    return;
                Root.Children.Add(rootInfo);
            }
        }

        /// <summary>
        ///   <para>Toggles the visibility of edge IDs.</para>
        /// </summary>
        public bool DisplayEdgeID
        {
            get => mDisplayEdgeID;
            set
            {
                // Only the group node changes. Per-edge Visible values set through
                // setEdgeInfoVisibility stay as they are.
                if (mDisplayEdgeID != value)
                {
                    mDisplayEdgeID = value;
                    mEdgeIDRoot.Visible = value;
                }
            }
        }

        /// <summary>
        ///   <para>Toggles the visibility of edge directions.</para>
        /// </summary>
        public bool DisplayEdgeDir
        {
            get => mDisplayEdgeDir;
            set
            {
                if (mDisplayEdgeDir == value)
                    return;
                mDisplayEdgeDir = value;
                // Edges have no shared group for direction arrows, so every edge that has a scene
                // element is told directly. Edges without a SceneEdge are skipped and pick up the
                // flag when AddGraphElement creates them.
                foreach (var edge in Model.AllEdges)
                    if (((HydroWireframeEdge)edge).SceneEdge != null)
                        ((HydroWireframeEdge)edge).SceneEdge.DisplayDir(mDisplayEdgeDir);
            }
        }

        /// <summary>
        ///   <para>Toggles the visibility of vertices.</para>
        /// </summary>
        public bool DisplayNodes
        {
            get => mDisplayNodes;
            set
            {
                if (mDisplayNodes != value)
                {
                    mDisplayNodes = value;

                    // Only vertices in CurrentVisibleVerts are updated here. Nodes created later
                    // take mDisplayNodes in AddGraphElement.
                    foreach (var vert in Model.CurrentVisibleVerts)
                        if (((HydroWireframeVertex)vert).SceneNode != null)
                            ((HydroWireframeVertex)vert).SceneNode.Visible = mDisplayNodes;
                }
            }
        }

        /// <summary>
        ///   <para>Toggles the visibility of vertex coordinates.</para>
        /// </summary>
        public bool DisplayNodeCoord
        {
            // Write-only; it forwards to Node.CoordVisible, which is set on the Node type and so
            // affects every node at once.
            set => Node.CoordVisible = value;
        }

        /// <summary>
        ///   <para>Toggles the visibility of infill IDs.</para>
        /// </summary>
        public bool DisplayInfillID
        {
            set
            {
                // Write-only. It toggles the ID label group as a whole.
                if (mDisplayInfillID == value) return;
                mDisplayInfillID = value;
                mInfillIDRoot.Visible = value;
            }
        }

        /// <summary>
        ///   <para>Iteratively switches from not visible to visible-thickness to visible-composition to not visible
        ///   modes for infill thickness and composition.</para>
        /// </summary>
        public int CycleDisplayInfillThickness()
        {
            // Cycles the modes: both off → thickness (returns 1), thickness → composition (returns
            // 2), composition → both off (returns 0). If both flags were set through the setters,
            // the thickness check wins and composition is shown.
            if (mDisplayInfillThickness)
            {
                DisplayInfillThickness = false;
                DisplayInfillComposition = true;
                return 2;
            }

            if (mDisplayInfillComposition)
            {
                DisplayInfillThickness = false;
                DisplayInfillComposition = false;
                return 0;
            }

            DisplayInfillThickness = true;
            DisplayInfillComposition = false;
            return 1;
        }

        /// <summary>
        ///   <para>Toggles the visibility of infill thicknesses.
        ///   Remark: This method does not switch to composition if thickness visiblity is turned off.</para>
        /// </summary>
        public bool DisplayInfillThickness
        {
            set
            {
                // Setting the same value again returns early, so the group flag is written only on
                // change.
                if (mDisplayInfillThickness == value) return;
                mDisplayInfillThickness = value;
                mInfillThicknessRoot.Visible = value;
            }
        }
        /// <summary>
        ///   <para>Toggles the visibility of infill compositions.
        ///   Remark: This method does not switch to thickness if composition visiblity is turned off.</para>
        /// </summary>
        public bool DisplayInfillComposition
        {
            set
            {
                // Independent of the thickness flag: only CycleDisplayInfillThickness keeps the
                // two exclusive.
                if (mDisplayInfillComposition == value) return;
                mDisplayInfillComposition = value;
                mInfillCompRoot.Visible = value;
            }
        }

        /// <summary>
        ///   <para>Toggles the visibility of node numbers (starting by 1).</para>
        /// </summary>
        public bool DisplayNodeNumbers
        {
            set
            {
                // Walks every vertex, not only the visible ones, and switches the per-node
                // EdgeIDRoot. AddGraphElement applies the same flag to roots it creates.
                if (mDisplayNodeNumbers == value)
                    return;
                mDisplayNodeNumbers = value;
                foreach (var vert in Model.Verts)
                {
                    if (((HydroWireframeVertex)vert).SceneNode != null)
                        ((HydroWireframeVertex)vert).SceneNode.EdgeIDRoot.Visible =
                            mDisplayNodeNumbers;
                }
            }
        }

        /// <summary>
        /// Sets the size of the node numbers.
        /// </summary>
        public float NodeNumbersSize
        {
            set
            {
                // Only EndEdge children of each node's EdgeIDRoot get a new transform. Their
                // number labels are children of the EndEdge and move with it.
                if (mNodeNumbersSize != value)
                {
                    mNodeNumbersSize = value;
                    foreach (var vert in Model.Verts)
                    {
                        if (((HydroWireframeVertex)vert).SceneNode != null)
                        {
                            foreach (GraphElement element in ((HydroWireframeVertex)vert).SceneNode.EdgeIDRoot
                                                              .Children)
                            {
                                if (element is EndEdge)
                                {
                                    element.Transform = ComputeEndEdgeTransform(
                                        (HydroWireframeEndEdge)((EndEdge)element).WireframeRef, mNodeNumbersSize);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queue of wireframe changes consumed by Update; created once with the scene.
        /// </summary>
        public Scene_Updater Scene_Updater { get; private set; } = new Scene_Updater();
        #endregion
        #region constructor

        /// <summary>
        ///   <para>Constructs a scene graph structure for the specified structure.</para>
        /// </summary>
        /// <param name="structure">The structure</param>
        public FrameworkScene(RenviRen.Structure.Structure structure)
        {
            // Structure is assigned first because Model and the display setters read through it.
            Structure = structure;

            // Assigned through the setters so each one is attached to Root. RootExecution stays
            // null until a caller sets it.
            RootModel = new GraphElement();
            RootInfo = new GraphElement();
            Grid = new Grid();

            // Each label group starts hidden to match the false display flags.
            mInfillIDRoot = new GraphElement();
            mInfillIDRoot.Visible = false;
            RootInfo.Children.Add(mInfillIDRoot);
            mInfillThicknessRoot = new GraphElement();
            mInfillThicknessRoot.Visible = false;
            RootInfo.Children.Add(mInfillThicknessRoot);
            mInfillCompRoot = new GraphElement();
            mInfillCompRoot.Visible = false;
            RootInfo.Children.Add(mInfillCompRoot);
            mEdgeIDRoot = new GraphElement();
            mEdgeIDRoot.Visible = false;
            RootInfo.Children.Add(mEdgeIDRoot);

            // The lock icons are converted to raw bitmap data and wrapped as textures using the
            // resources' own width and height.
            var openBmp =
                Utility.getBitmapData(Framework3D.Properties.Resources.lock_open, true);
            var closedBmp =
                Utility.getBitmapData(Framework3D.Properties.Resources.lock_closed, true);
            mLockOpenTex = new Texture(openBmp, 4,
                Framework3D.Properties.Resources.lock_open.Width, Framework3D.Properties.Resources.lock_open.Height);
            mLockClosedTex = new Texture(closedBmp, 4,
                Framework3D.Properties.Resources.lock_closed.Width, Framework3D.Properties.Resources.lock_closed.Height);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Dispose the scene.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Applies the changes queued in Scene_Updater in a fixed order: changed vertices, edges
        /// and faces are rebuilt, then added ones are created, then removed ones are dropped.
        /// Blocks, bounding boxes and the grid are refreshed last, and the queue is only validated
        /// after all of that.
        /// </summary>
        /// <summary>
        /// Brings the bounding boxes of the scene up to date, before picking.
        /// </summary>
        public void updateBB()
        {
            // Walks the whole Root, including label groups and grid; Update refreshes only
            // RootModel.
            Root.RecursiveUpdateBoundingBox();
        }

        /// <summary>
        /// Within each phase vertices run before edges and edges before faces. Removals come last,
        /// so an element that is both added and removed in the same batch ends without a scene
        /// element.
        /// </summary>
        public void Update()
        {
            // Remove-then-add discards the old node together with its labels; because
            // RemoveGraphElement nulls SceneNode, AddGraphElement then builds a fresh one.
            foreach (HydroWireframeVertex vertu in Scene_Updater.VertexChanged)
            {
                HydroWireframeVertex vert = vertu;
                RemoveGraphElement(vert);
                AddGraphElement(vert);
            }

            foreach (HydroWireframeEdge edgeu in Scene_Updater.EdgeChanged)
            {
                HydroWireframeEdge edge = edgeu;
                RemoveGraphElement(edge);
                AddGraphElement(edge);
            }

            foreach (HydroWireframeFace faceu in Scene_Updater.FaceChanged)
            {
                HydroWireframeFace face = faceu;
                RemoveGraphElement(face);
                AddGraphElement(face);
            }

            foreach (HydroWireframeVertex vertu in Scene_Updater.VertexAdded)
            {
                AddGraphElement(vertu);
            }

            foreach (HydroWireframeEdge edgeu in Scene_Updater.EdgeAdded)
            {
                AddGraphElement(edgeu);
            }

            foreach (HydroWireframeFace faceu in Scene_Updater.FaceAdded)
            {
                AddGraphElement(faceu);
            }

            foreach (HydroWireframeVertex vert in Scene_Updater.VertexRemoved)
            {
                RemoveGraphElement(vert);
            }

            foreach (HydroWireframeEdge edge in Scene_Updater.EdgeRemoved)
            {
                RemoveGraphElement(edge);
            }

            foreach (HydroWireframeFace face in Scene_Updater.FaceRemoved)
            {
                RemoveGraphElement(face);
            }

            // Block graphs are rebuilt only when Scene_Updater reports them invalid.
            UpdateBlocks();
            // Bounding boxes are refreshed before the grid is updated from the root it is given.
            RootModel.RecursiveUpdateBoundingBox();

            // The grid follows RootModel when it is visible, otherwise RootExecution if one is
            // set. With neither, the grid keeps its old state but is still invalidated.
            if (RootModel.Visible)
            {
                Grid.Postrender();
                Grid.Update(RootModel);
            }
            else if (RootExecution != null)
            {
                Grid.Postrender();
                Grid.Update(RootExecution);
            }
            Invalidate(Grid);
            Scene_Updater.Validate();
        }

        public void UpdateAll()
        {
            // Rebuilds every vertex, edge and face of the wireframe, whatever is queued. The
            // following Update still replays the queue, so elements marked as changed are rebuilt
            // a second time.
            foreach (var vert in Structure.Wireframe.Verts)
            {
                RemoveGraphElement((HydroWireframeVertex)vert);
                AddGraphElement((HydroWireframeVertex)vert);
            }

            foreach (var edge in Structure.Wireframe.AllEdges)
            {
                RemoveGraphElement((HydroWireframeEdge)edge);
                AddGraphElement((HydroWireframeEdge)edge);
            }

            foreach (var face in Structure.Wireframe.AllFaces)
            {
                RemoveGraphElement((HydroWireframeFace)face);
                AddGraphElement((HydroWireframeFace)face);
            }

            // Forces UpdateBlocks, called from Update, to rebuild all block graphs.
            Scene_Updater.InvalidateBlocks();
            Update();
        }

        #endregion

        #region private methods

        private void UpdateBlocks(bool force = false)
        {
            // When blocks are valid nothing is rebuilt. Otherwise all Block children are removed,
            // and one new Block graph per block of every chain is built from its non-ground faces,
            // its dimensions and lock buttons, and for PB023/PB024 an angle arc with a label.
            if (!Scene_Updater.AreBlockValid)
            {
                // Iterates backwards so RemoveAt does not shift children that have not been
                // visited yet.
                for (int i = RootModel.Children.Count - 1; i >= 0; i--)
                {
                    GraphElement element = RootModel.Children[i];
                    if ((element is Kernel.dotnet.SceneGraph.Block) && element != null)
                    {
                        // As everywhere in this scene, Postrender runs before an element is
                        // detached.
                        element.Postrender();
                        RootModel.Children.RemoveAt(i);
                    }
                }

                // GlmSharp indexes mat4 as [column, row], so [3,2] is the z translation: face
                // points move 2 units along the face's local z before faceTransform is applied.
                var reverse_trafo = mat4.Identity;
                reverse_trafo[3, 2] = 2; // raise the 2D elements to get the visiblity right for arcs etc.
                // Zero vector, used as the black colour of the dimension items.
                var rerverse_vec = new vec3(0);

                foreach (BuildingBlockChain chain in Structure.Blocks.Chains)
                {
                    foreach (BuildingBlock block in chain.Blocks)
                    {
                        var faceVertexCoordinates = new List<List<vec2>>();
                        var transformations = new List<mat4>();

                        // Ground faces are skipped. The two lists stay parallel: entry i of the
                        // coordinates belongs with entry i of the transformations.
                        foreach (WireframeFace face in block.Model.AllFaces)
                        {
                            if (!face.LiesOnGround)
                            {
                                // Narrows the face's double matrix element by element into a float
                                // mat4, in the same order as GetMat4.
                                var faceTransform = new mat4((float)(face.Transform).m11, (float)(face.Transform).m12,
                                    (float)(face.Transform).m13, (float)(face.Transform).m14, (float)(face.Transform).m21,
                                    (float)(face.Transform).m22, (float)(face.Transform).m23, (float)(face.Transform).m24,
                                    (float)(face.Transform).m31, (float)(face.Transform).m32, (float)(face.Transform).m33,
                                    (float)(face.Transform).m34, (float)(face.Transform).m41, (float)(face.Transform).m42,
                                    (float)(face.Transform).m43, (float)(face.Transform).m44);
                                faceVertexCoordinates.Add(getFaceVertexCoordinates(face));
                                transformations.Add(faceTransform * reverse_trafo);
                            }
                        }


                        var blockGraph = new Kernel.dotnet.SceneGraph.Block(block, faceVertexCoordinates, transformations);

                        // Hydro blocks recompute their shape after the Block graph has been built
                        // and before CreateDimensions runs.
                        if (block is IHydroBlock hydroBlock)
                        {
                            hydroBlock?.ComputeShapeFromW();
                        }

                        block.CreateDimensions();

                        foreach (ParametricObjectDimension dim in block.Dimensions)
                        {
                            // Dimension points are narrowed from double to float for the scene
                            // graph.
                            var start = new vec3(
                                (float)dim.Start.x,
                                (float)dim.Start.y,
                                (float)dim.Start.z
                            );

                            var startRef = new vec3(
                                (float)dim.StartRef.x,
                                (float)dim.StartRef.y,
                                (float)dim.StartRef.z
                            );

                            var end = new vec3(
                                (float)dim.End.x,
                                (float)dim.End.y,
                                (float)dim.End.z
                            );

                            var endRef = new vec3(
                                (float)dim.EndRef.x,
                                (float)dim.EndRef.y,
                                (float)dim.EndRef.z
                            );

                            // Offset from the reference point to the dimension line, passed as
                            // unit direction plus length. For example, startRef (0,0,0) and start
                            // (0,0,300) give direction (0,0,1) and length 300.
                            var diff = start - startRef;

                            var item = new Kernel.dotnet.SceneGraph.Dimension(
                                dim,
                                startRef,
                                endRef,
                                diff.Normalized,
                                diff.Length
                            );

                            // Dimensions are created hidden, black, and with MaxSize 3.
                            item.Visible = false;
                            item.RecursiveColor(rerverse_vec);
                            item.MaxSize = 3f;

                            blockGraph.Children.Add(item);

                            if (dim.IsLockable)
                            {
                                // The closed texture is passed first and the initial state is
                                // dim.IsLocked. On a click the lock is set to the inverse of the
                                // button state and applied to the block, which must be an
                                // AsymmetricParametricBlock or the cast throws. Then the block's
                                // building-block views are invalidated and updated.
                                var toogleButton = new TextureButton(mLockClosedTex, mLockOpenTex, buttState =>
                                {
                                    dim.IsLocked = !buttState;
                                    ((AsymmetricParametricBlock)dim.Object).SetLock(dim.Parameter, dim.IsLocked);
                                    dim.Object.InvalidateViews(RenviRen.Tools.RenviRenViewTypes.BuildingBlock, true);
                                    dim.Object.UpdateViews(RenviRen.Tools.RenviRenViewTypes.BuildingBlock, true);
                                }, dim.IsLocked);
                                // GlmSharp matrices are column-major, so the last four values are
                                // the translation column: the button moves 1 along x and −1 along
                                // z in its own frame.
                                toogleButton.Transform *= new mat4(1, 0, 0, 0,
                                                                   0, 1, 0, 0,
                                                                   0, 0, 1, 0,
                                                                   1, 0, -1, 1);
                                // The button sits in a RelativeScale placed at the midpoint of
                                // start and end, inside a Billboard built from start − end and
                                // that midpoint, hidden like the dimension.
                                var scale = new RelativeScale(0.1f / 7f, 1000f, 1050f * 10f);

                                scale.SetPosition((start + end) / 2);
                                scale.Children.Add(toogleButton);
                                var billboard = new Billboard(start - end, (start + end) * 0.5f);
                                billboard.Children.Add(scale);
                                billboard.Visible = false;
                                blockGraph.Children.Add(billboard);
                            }
                        }

                        // Draws the angle marker for PB023/PB024. p0 is a corner point, p11 lies
                        // 500 units below it in block coordinates, and p1 lies 500 units from p0
                        // along the slanted side. An arc of radius 300 around p0 covers alpha,
                        // starting from baseDir.
                        if (block is PB023 || block is PB024)
                        {
                            Vect3F p0;
                            Vect3F p11;
                            Vect3F p1;
                            Vect3F baseDir;

                            double alpha;
                            ParametricObjectDimension ad;

                            if (block is PB023)
                            {
                                var pb = block as PB023;
                                alpha = pb.Alpha;
                                ad = pb.AngleDimension;

                                p0 = new Vect3F((Vect2F)pb.Transform(new Vect2(-pb.Width, -pb.D1)), 0);
                                p11 = new Vect3F((Vect2F)pb.Transform(new Vect2(-pb.Width, -pb.D1 - 500)), 0);
                                // x is the y-value at x = −(Width+500) on the line through
                                // (0,−Depth) and (−Width,−D1). With Width 1000, D1 200 and Depth
                                // 600: (400/−1000)·(−1500) − 600 = 0.
                                var x = (-pb.D1 + pb.Depth) / -pb.Width * -(pb.Width + 500) - pb.Depth;
                                p1 = new Vect3F((Vect2F)pb.Transform(new Vect2(-pb.Width - 500, x)), 0);

                                // Rescales p1 so it lies exactly 500 units from p0 along the
                                // slanted side.
                                p1 = p0 + 500f * (p1 - p0).Normalized;

                                baseDir = p1 - p0;
                            }
                            else
                            {
                                var pb = block as PB024;

                                alpha = pb.Alpha;
                                ad = pb.AngleDimension;

                                p0 = new Vect3F((Vect2F)pb.Transform(new Vect2(pb.Width, -pb.D1)), 0);
                                p11 = new Vect3F((Vect2F)pb.Transform(new Vect2(pb.Width, -pb.D1 - 500)), 0);
                                // Mirror of the PB023 case: the same line through (0,−Depth) and
                                // (Width,−D1), evaluated at x = Width+500. With the numbers above,
                                // 400/1000·1500 − 600 = 0.
                                var x = (-pb.D1 + pb.Depth) / pb.Width * (pb.Width + 500) - pb.Depth;
                                p1 = new Vect3F((Vect2F)pb.Transform(new Vect2(pb.Width + 500, x)), 0);

                                p1 = p0 + 500f * (p1 - p0).Normalized;
                                // Unlike PB023, the arc's base direction here is the vertical leg
                                // p11 − p0.
                                baseDir = p11 - p0;
                            }
                            var label = new SGLineGroup();
                            var p0New = new vec3(p0.x, p0.y, p0.z);
                            var p11New = new vec3(p11.x, p11.y, p11.z);
                            var p1New = new vec3(p1.x, p1.y, p1.z);
                            var l1 = new Line(p0New, p11New);
                            label.AddLine(l1);
                            // Each line is released right after it is handed to the group; the arc
                            // segments below follow the same pattern.
                            l1.Release();
                            var l2 = new Line(p0New, p1New);
                            label.AddLine(l2);
                            l2.Release();

                            var unitX = new Vect3F(1, 0, 0);
                            // acos of the normalised dot product gives the unsigned angle to the x
                            // axis in [0, π]. The sign comes from the z of unitX × baseDir:
                            // baseDir (0,−1,0) gives π/2 with cross z −1, so −π/2.
                            var angle = Math.Acos(Vect3F.Dot(baseDir, unitX) / (Vect3F.GetLength(baseDir) * Vect3F.GetLength(unitX)));

                            baseDir.Normalize();
                            unitX.Normalize();
                            var crossProduct = unitX.Cross(baseDir);
                            if (crossProduct.z < 0)
                                angle = -angle;
                            // inverse rotation
                            var rotmat = Matrix4x4.CreateRotationZ(angle);

                            // Translation goes in m41..m43, the same layout GetMat4 copies, so the
                            // arc is centred on p0.
                            rotmat.m41 = p0New.x;
                            rotmat.m42 = p0New.y;
                            rotmat.m43 = p0New.z;

                            // Alpha is in degrees. Each loop step draws one chord of radius 300
                            // from angle1−1° to angle1. For alpha 30.4, 30 chords reach 30° and
                            // the last 0.4° is not drawn; an alpha below 1° draws none.
                            float test = (float)(alpha * Math.PI / 180);

                            double angle1;
                            for (angle1 = Math.PI / 180;
                                angle1 <= test;
                                angle1 += Math.PI / 180)
                            {
                                var x1 = 300 * Math.Cos(angle1 - Math.PI / 180);
                                var y1 = 300 * Math.Sin(angle1 - Math.PI / 180);

                                var x2 = 300 * Math.Cos(angle1);
                                var y2 = 300 * Math.Sin(angle1);

                                var l1a = (Vect3F)rotmat.HomogeneTransform((Vect3)new Vect3F(x1, y1, 0));
                                var l2a = (Vect3F)rotmat.HomogeneTransform((Vect3)new Vect3F(x2, y2, 0));

                                var line = new Line(new vec3(l1a.x, l1a.y, l1a.z), new vec3(l2a.x, l2a.y, l2a.z));
                                label.AddLine(line);
                                line.Release();
                            }
                            label.Visible = false;
                            blockGraph.Children.Add(label);

                            // add dimension label for block angle
                            var temp = new AngleDimLabel(Math.Round(alpha).ToString(), ad);
                            var temp2 = new RelativeScale(0.001f, 100f, 20000f);
                            temp2.Children.Add(temp);
                            // The angle label sits midway between p11 and p1 and starts hidden.
                            var temp3 = new VerticalBillboard((p11New + p1New) / 2f);
                            temp3.Children.Add(temp2);

                            temp3.Visible = false;
                            blockGraph.Children.Add(temp3);
                        }

                        RootModel.Children.Add(blockGraph);
                        // Every block graph is attached and invalidated on its own.
                        Invalidate(blockGraph);
                    }
                }
            }
        }

        private bool aboutEqual(float f1, float f2)
        {
            // Uses a tolerance of 0.001.
            return aboutEqual(f1, f2, 0.001f);
        }

        private bool aboutEqual(float f1, float f2, float epsilon)
        {
            // The interval is open: with f2 = 1, 1.0005 matches and 2 does not.
            return f1 < f2 + epsilon && f1 > f2 - epsilon;
        }

        public void UpdateMaterial(WireframeElement element, bool isSelected)
        {
            // Edges switch between selected and default material. Faces without a grid get
            // selected, typeless (no InfillType) or default material, while faces with a grid hand
            // off to the grid group. Vertices use the node materials. Elements without a scene
            // element are skipped, and other element types are ignored.
            if (element is HydroWireframeEdge)
            {
                HydroWireframeEdge e = element as HydroWireframeEdge;
                e.SceneEdge?.SetMaterial(isSelected ? mSelectedMat : mDefaultEdgeMat);
            }
            else if (element is HydroWireframeFace)
            {
                HydroWireframeFace f = element as HydroWireframeFace;
                if (f.InfillGrid.IsEmpty)
                {
                    f.SceneInfill?.SetMaterial(isSelected ? mSelectedMat : f.InfillType == null ? mTypelessMat : mDefaultInfillMat);
                }
                else
                {
                    UpdateMaterial(f.InfillGrid, isSelected);
                }
            }
            else if (element is HydroWireframeVertex)
            {
                HydroWireframeVertex v = element as HydroWireframeVertex;
                v.SceneNode?.SetMaterial(isSelected ? mSelectedNodeMat : mDefaultNodeMat);
            }
        }

        private void UpdateMaterial(WireframeGroup group, bool isSelected)
        {
            // Recolours edges and grid-less faces among the group's extra descendants, then
            // recurses into child groups. Each descendant must be a WireframeElement or the cast
            // throws.
            foreach (ICoreProjectElement element in group.AdditionalDAGDescendants)
            {
                var wireframeElement = (WireframeElement)element;
                if (wireframeElement is HydroWireframeEdge)
                {
                    HydroWireframeEdge e = wireframeElement as HydroWireframeEdge;
                    e.SceneEdge?.SetMaterial(isSelected ? mSelectedMat : mDefaultEdgeMat);
                }
                else if (wireframeElement is HydroWireframeFace)
                {
                    HydroWireframeFace f = wireframeElement as HydroWireframeFace;
                    if (f.InfillGrid.IsEmpty)
                    {
                        // Inside a grid, a selected face takes mSelectedNodeMat.
                        f.SceneInfill?.SetMaterial(isSelected ? mSelectedNodeMat : f.InfillType == null ? mTypelessMat : mDefaultInfillMat);
                    }
                }
            }

            foreach (ICoreProjectElement element in group.Children)
            {
                if (element is WireframeGroup)
                {
                    UpdateMaterial(element as WireframeGroup, isSelected);
                }
            }
        }

        #region infills

        private void removeInfillInfo(HydroWireframeFace face)
        {
            // Does nothing for a face with no entry. Each front/back pair is guarded by its front
            // label only, relying on setInfillInfo always creating both together.
            if (mInfillInfos.ContainsKey(face))
            {
                if (mInfillInfos[face].FrontID != null)
                {
                    mInfillInfos[face].FrontID.Postrender();
                    mInfillInfos[face].BackID.Postrender();
                    mInfillIDRoot.Children.Remove(mInfillInfos[face].FrontID);
                    mInfillIDRoot.Children.Remove(mInfillInfos[face].BackID);
                }
                if (mInfillInfos[face].FrontThickness != null)
                {
                    mInfillInfos[face].FrontThickness.Postrender();
                    mInfillInfos[face].BackThickness.Postrender();
                    mInfillThicknessRoot.Children.Remove(mInfillInfos[face].FrontThickness);
                    mInfillThicknessRoot.Children.Remove(mInfillInfos[face].BackThickness);
                }
                if (mInfillInfos[face].FrontComp != null)
                {
                    mInfillInfos[face].FrontComp.Postrender();
                    mInfillInfos[face].BackComp.Postrender();
                    mInfillCompRoot.Children.Remove(mInfillInfos[face].FrontComp);
                    mInfillCompRoot.Children.Remove(mInfillInfos[face].BackComp);
                }

                mInfillInfos.Remove(face);
            }
        }

        public void setInfillInfoVisibility(HydroWireframeFace face, bool visible)
        {
            // Sets visibility on the face's current label objects only. Labels recreated by a
            // later setInfillInfo do not keep this value, and faces without labels are ignored.
            if (mInfillInfos.ContainsKey(face))
            {
                if (mInfillInfos[face].FrontID != null)
                {
                    mInfillInfos[face].FrontID.Visible = visible;
                    mInfillInfos[face].BackID.Visible = visible;
                }
                if (mInfillInfos[face].FrontThickness != null)
                {
                    mInfillInfos[face].FrontThickness.Visible = visible;
                    mInfillInfos[face].BackThickness.Visible = visible;
                }
                if (mInfillInfos[face].FrontComp != null)
                {
                    mInfillInfos[face].FrontComp.Visible = visible;
                    mInfillInfos[face].BackComp.Visible = visible;
                }
            }
        }

        private void setInfillInfo(HydroWireframeFace face)
        {
            // Old labels are always removed first, so repeated calls never leave duplicates. Faces
            // without a type, or with an infill grid, end with no labels.
            removeInfillInfo(face);
            if (face.InfillType == null || !face.InfillGrid.IsEmpty)
            {
                return;
            }

            // create labels
            var idLabelFront = new Label(face.CodeName);
            // Front and back copies exist so the text reads correctly from both sides of the face.
            var thicknessLabelFront = new Label(face.Thickness);
            var compLabelFront = new Label(face.Composition);
            var idLabelBack = new Label(face.CodeName);
            var thicknessLabelBack = new Label(face.Thickness);
            var compLabelBack = new Label(face.Composition);
            vec3 color = new vec3(0f, 0f, 0f);
            idLabelFront.RecursiveColor(color);
            thicknessLabelFront.RecursiveColor(color);
            compLabelFront.RecursiveColor(color);
            idLabelBack.RecursiveColor(color);
            thicknessLabelBack.RecursiveColor(color);
            compLabelBack.RecursiveColor(color);

            InfillInfo infillInfo = new InfillInfo
            {
                FrontID = idLabelFront,
                BackID = idLabelBack,
                FrontThickness = thicknessLabelFront,
                BackThickness = thicknessLabelBack,
                FrontComp = compLabelFront,
                BackComp = compLabelBack
            };
            // Registered before positioning. Every label transform below is composed with
            // face.SceneInfill.Transform, so SceneInfill must already be set; AddGraphElement
            // guarantees this.
            mInfillInfos.Add(face, infillInfo);
            // add labels
            mInfillIDRoot.Children.Add(idLabelFront);
            mInfillIDRoot.Children.Add(idLabelBack);
            mInfillThicknessRoot.Children.Add(thicknessLabelFront);
            mInfillThicknessRoot.Children.Add(thicknessLabelBack);
            mInfillCompRoot.Children.Add(compLabelFront);
            mInfillCompRoot.Children.Add(compLabelBack);

            //  get information for label positions
            var point = getFaceVertexCoordinates(face);
            var noncolinearCenterPoint =
                    new vec3(getNoncolinearCenter(face), 0);
            var min = new vec3(point[0], 0);
            var max = new vec3(point[0], 0);
            float yMax = point[0].y;
            int count = 1;
            // min moves to a point that is no further right and no higher (within 0.001); max
            // moves to one that is no further left and no higher. Rectangle
            // (0,0),(1000,0),(1000,500),(0,500) gives min (0,0), max (1000,0) and yMax 500.
            for (int i = 1; i < point.Count; i++)
            {
                if (point[i].x <= min.x || aboutEqual(point[i].x, min.x))
                    if (point[i].y <= min.y || aboutEqual(point[i].y, min.y))
                        min = new vec3(point[i], 0);
                if (point[i].x >= max.x || aboutEqual(point[i].x, max.x))
                    if (point[i].y <= max.y || aboutEqual(point[i].y, max.y))
                        max = new vec3(point[i], 0);
                if (yMax < point[i].y)
                    yMax = point[i].y;
                ++count;
            }
            // noncolinearCenterPoint instead of actual center point for positions
            var center = new vec3(noncolinearCenterPoint.x, min.y, 0);
            // For the rectangle above, textWidth is 1000 and textHeight is 500.
            float textWidth = (max - min).x;
            float textHeight = yMax - Math.Min(max.y, min.y);

            // Quarter turn about the x axis, applied to every label before its translation.
            var rot = mat4.Rotate(-(float)Math.PI / 2, new vec3(1, 0, 0));
            // The four margins from GetAbreite are each widened by 2% of the text area; for the
            // 1000×500 rectangle, left and right grow by 20 and top and bottom by 10.
            face.GetAbreite(out double left, out double right, out double top, out double bottom);
            left += textWidth * 0.02;
            right += textWidth * 0.02;
            top += textHeight * 0.02;
            bottom += textHeight * 0.02;
            // Front labels sit at local z equal to the end infill type's thickness plus 3; back
            // labels at z −1.
            float startOffset = (float)face.EndInfillType.GetThickness() + 3;

            // set labels
            // set scale of thickness-label and composition-label
            vec2 thickness = thicknessLabelFront.BoundingRect;
            vec2 comp = compLabelFront.BoundingRect;
            // clamp values, such that no weird things happen
            var thicknessTmp = new vec2(thickness);
            // For example, a label with bounding rect (0.5, 0) is treated as 1×1 when computing
            // its scale.
            if (thicknessTmp.x < 1)
                thicknessTmp.x = 1;
            if (thicknessTmp.y < 1)
                thicknessTmp.y = 1;
            // set thicknessScale according to the values
            float thicknessScale = Math.Min((textWidth - ((float)left + (float)right)) / thicknessTmp.x,
                (textHeight - ((float)top + (float)bottom)) / 4 / thicknessTmp.y);
            thicknessScale = Math.Min(thicknessScale, 2.4f * InfillInfoSize);
            var thicknessScaleMat = mat4.Scale(new vec3(thicknessScale));
            // the thickness and comp shall be centered, get the rectangle anchor points
            var thicknessReverseOffset = new vec3(thickness.x / 2f * thicknessScaleMat[0], 0, 0);
            thicknessLabelFront.Transform = face.SceneInfill.Transform *
                                            mat4.Translate(min + new vec3((float)left, (float)bottom, startOffset) + thicknessReverseOffset) *
                                            rot * thicknessScaleMat;
            thicknessLabelBack.Transform = face.SceneInfill.Transform *
                                           mat4.Translate(max + new vec3(-(float)right, (float)bottom, -1) - thicknessReverseOffset) *
                                           mat4.Rotate((float)Math.PI, new vec3(0, 1, 0)) * rot * thicknessScaleMat;

            // repeat for compLabel
            var compTmp = new vec2(comp);
            // Same scale rule as the thickness label, using the composition label's own bounding
            // rect.
            float compCompScale = Math.Min((textWidth - ((float)left + (float)right)) / compTmp.x,
                (textHeight - ((float)top + (float)bottom)) / 4 / compTmp.y);
            compCompScale = Math.Min(compCompScale, 2.4f * InfillInfoSize);
            var compCompScaleMat = mat4.Scale(new vec3(compCompScale));
            var compReverseOffset = new vec3(comp.x / 2f * compCompScaleMat[0], 0, 0);
            compLabelFront.Transform = face.SceneInfill.Transform *
                                       mat4.Translate(min + new vec3((float)left, (float)bottom, startOffset) + compReverseOffset) *
                                       rot * compCompScaleMat;
            compLabelBack.Transform = face.SceneInfill.Transform *
                                      mat4.Translate(max + new vec3(-(float)right, (float)bottom, -1) - compReverseOffset) *
                                      mat4.Rotate((float)Math.PI, new vec3(0, 1, 0)) * rot * compCompScaleMat;

            // analogous for id label, placed around the center
            vec2 id = idLabelFront.BoundingRect;
            if (id.x < 1)
                id.x = 1;
            if (id.y < 1)
                id.y = 1;
            float idScale = Math.Min((textWidth - ((float)left + (float)right)) / id.x,
                (textHeight - ((float)top + (float)bottom)) / 4 / id.y);
            idScale = Math.Min(idScale, 2.4f * InfillInfoSize);
            var idScaleMat = mat4.Scale(new vec3(idScale));
            // The ID label is centred on the non-collinear centre, shifted by half the left/right
            // margin difference. Its y is the midpoint of the centre and yMax − id.y − top: centre
            // y 250, yMax 500, id.y 10, top 10 give (250 + 480) / 2 = 365.
            var average_location = noncolinearCenterPoint + new vec3((float)left / 2f - (float)right / 2f, 0, 0);
            average_location.y = (noncolinearCenterPoint.y + yMax - id.y - (float)top) / 2;
            average_location.z = startOffset;
            idLabelFront.Transform = face.SceneInfill.Transform *
                                     mat4.Translate(average_location) * rot * idScaleMat;
            average_location.z = -1;
            idLabelBack.Transform = face.SceneInfill.Transform *
                                    mat4.Translate(average_location) *
                                    mat4.Rotate((float)Math.PI, new vec3(0, 1, 0)) * rot * idScaleMat;
        }
        #endregion infills
        #region edge infos

        private void removeEdgeInfo(HydroWireframeEdge edge)
        {
            // Does nothing for an edge that has no label.
            if (mEdgeInfos.ContainsKey(edge))
            {
                mEdgeInfos[edge].Postrender();
                mEdgeIDRoot.Children.Remove(mEdgeInfos[edge]);
                mEdgeInfos.Remove(edge);
            }
        }

        public void setEdgeInfoVisibility(HydroWireframeEdge edge, bool visible)
        {
            // Affects only this edge's billboard. The whole group is switched through
            // DisplayEdgeID.
            if (mEdgeInfos.ContainsKey(edge))
            {
                mEdgeInfos[edge].Visible = visible;
            }
        }

        private void setEdgeInfo(HydroWireframeEdge edge)
        {
            // The old label is dropped first, so a rebuilt edge never keeps two.
            removeEdgeInfo(edge);

            // Do not add an InfoLabel if the edge is DashedLine
            //  or if it does not exist
            if (edge.ComplexContour == null || edge.ComplexContour.Polys.Count == 0)
                return;

            // The edge's local centre is mapped into world space with the same matrix the Edge
            // element is built with, so SceneEdge must already exist.
            vec3 edgeID = (getEdgeMatrix(edge) * new vec4(edge.SceneEdge.Center(), 1)).xyz;
            vec3 direction = new vec3((float)edge.Direction.x, (float)edge.Direction.y,
                (float)edge.Direction.z);

            var label = new Label(edge.CodeName);
            label.Pickable = false;
            label.RecursiveColor(new vec3(0f, 0f, 0f));
            label.SetPosition(new vec3(0, -200, (float)(-(label.Height / 2) - 2)));
            // Size bound for the RelativeScale. For an edge of length 3000 and label width 20,
            // 2940/20·1000 = 147000, capped to 2800; for length 100, 40/20·1000 = 2000. A label of
            // width 0 uses 4000, which is then capped to 2800.
            float max_size = (label.Width > 0 ? ((getEdgeLength(edge) - 60) / label.Width) * 1000 : 4000);
            var scale = new RelativeScale(0.02f / 25, 1000f,
              Math.Min(max_size, 2800));
            var billboard = new Billboard(direction, edgeID);
            mEdgeInfos.Add(edge, billboard);

            scale.Children.Add(label);
            billboard.Children.Add(scale);
            mEdgeIDRoot.Children.Add(billboard);
        }

        #endregion
        #region Add/Remove for Edges, Faces and Vertices

        /// <summary>
        ///   <para>Used to remove graph elements corresponding to an execution error detected edge.</para>
        /// </summary>
        /// <param name="edge">The edge to be removed.</param>
        public void RemoveGraphElement(HydroWireframeEdge edge)
        {
            // Edges without a scene element are left alone, including their label entry. Nulling
            // SceneEdge makes DisplayEdgeDir and UpdateMaterial skip the edge.
            if (edge.SceneEdge != null)
            {
                removeEdgeInfo(edge);
                edge.SceneEdge.Postrender();
                RootModel.Children.Remove(edge.SceneEdge);
                edge.SceneEdge = null;
            }
        }

        /// <summary>
        ///   <para>Used to remove graph elements corresponding to an execution error detected face.</para>
        /// </summary>
        /// <param name="face">The infill to be removed.</param>
        public void RemoveGraphElement(HydroWireframeFace face)
        {
            // Removes the face's labels before the infill itself; nulling SceneInfill makes the
            // next AddGraphElement create a fresh Infill.
            if (face.SceneInfill != null)
            {
                removeInfillInfo(face);

                face.SceneInfill.Postrender();
                RootModel.Children.Remove(face.SceneInfill);
                face.SceneInfill = null;
            }
        }

        /// <summary>
        ///   <para>Used to remove graph elements corresponding to anexecution error detected vertex.</para>
        /// </summary>
        /// <param name="vert">The node to be removed.</param>
        public void RemoveGraphElement(HydroWireframeVertex vert)
        {
            // The node's EdgeIDRoot and its end-edge markers are children of the node and are
            // detached with it.
            if (vert.SceneNode != null)
            {
                vert.SceneNode.Postrender();
                RootModel.Children.Remove(vert.SceneNode);
                vert.SceneNode = null;
            }
        }

        /// <summary>
        ///   <para>Adds graph elements corresponding to an execution error detected edge.</para>
        /// </summary>
        /// <param name="edge">The edge to be regarded.</param>
        public void AddGraphElement(HydroWireframeEdge edge)
        {
            // Unlike faces and vertices, edges always get a new Edge element; any existing one is
            // detached first.
            if (edge.SceneEdge != null)
            {
                edge.SceneEdge.Postrender();
                RootModel.Children.Remove(edge.SceneEdge);
            }

            // The element is built from the cross-section, the local frame, the length, the start
            // and end cut planes, and the flags for whether the edge runs through at each end.
            edge.SceneEdge = new Kernel.dotnet.SceneGraph.Edge(edge, getEdgeCrossSection(edge), getEdgeMatrix(edge),
                    getEdgeLength(edge), getEdgeStartCutPlaneList(edge), getEdgeEndCutPlaneList(edge),
                    edge.IsStartRunningThrough, edge.IsEndRunningThrough);

            RootModel.Children.Add(edge.SceneEdge);

            if (edge.ComplexContour != null && edge.ComplexContour.Polys.Count == 0)
            {
                edge.SceneEdge.SetMaterial(mDefaultEdgeMat);
            }
            else
            {
                edge.SceneEdge.SetMaterial(mDefaultEdgeMat);
            }
            // Edges without contour polygons are drawn in basic form and are not given direction
            // display here, even when mDisplayEdgeDir is set.
            if (edge.ComplexContour == null || edge.ComplexContour.Polys.Count == 0)
            {
                // it is a Dashedline
                edge.SceneEdge.Basic(true);
            }
            else if (mDisplayEdgeDir)
            {
                edge.SceneEdge.DisplayDir(true);
            }

            // Runs after SceneEdge is assigned, since setEdgeInfo reads its centre.
            setEdgeInfo(edge);

            Invalidate(edge.SceneEdge);
        }

        /// <summary>
        ///   <para>Adds graph elements corresponding to an execution error detected face.</para>
        /// </summary>
        /// <param name="face">The face (infill) to be regarded.</param>
        public void AddGraphElement(HydroWireframeFace face)
        {
            // An existing Infill is reused and only its polygon is replaced; otherwise a new one
            // is created and attached.
            List<vec2> pts = getFaceVertexCoordinates(face);

            var sceneMatrix = new mat4((float)face.Transform.m11,
                (float)face.Transform.m12, (float)face.Transform.m13,
                (float)face.Transform.m14, (float)face.Transform.m21,
                (float)face.Transform.m22, (float)face.Transform.m23,
                (float)face.Transform.m24, (float)face.Transform.m31,
                (float)face.Transform.m32, (float)face.Transform.m33,
                (float)face.Transform.m34, (float)face.Transform.m41,
                (float)face.Transform.m42, (float)face.Transform.m43,
                (float)face.Transform.m44);

            if (face.SceneInfill == null)
            {
                face.SceneInfill = new Infill(face, pts);
                RootModel.Children.Add(face.SceneInfill);
            }
            else
            {
                face.SceneInfill.Polygon = pts;
            }

            // Faces with an infill grid get the transparent material; a missing infill type
            // overrides either choice with mTypelessMat.
            face.SceneInfill.SetMaterial(face.InfillGrid.IsEmpty ? mDefaultInfillMat : mTransparentMat);

            if (face.InfillType == null)
            {
                face.SceneInfill.SetMaterial(mTypelessMat);
            }

            // Set before setInfillInfo, whose label transforms are composed with it.
            face.SceneInfill.Transform = sceneMatrix;
            setInfillInfo(face);

            var lines = new List<List<Vect3>>();
            var colors = new List<int>();
            face.GetInfillSymbollLines(lines, colors);

            double left, right, top, bottom;
            face.GetAbreite(out left, out right, out top,
                out bottom);

            // Symbol lines come in model coordinates and are brought into the infill's local frame
            // with the inverse transform.
            mat4 trans = face.SceneInfill.Transform.Inverse;

            var mLines = new List<List<vec2>>();

            for (int i = 0; i < lines.Count; i++)
            {
                mLines.Add(new List<vec2>());
                for (int j = 0; j < lines[i].Count; j++)
                {
                    var abs = new vec4((float)lines[i][j].x, (float)lines[i][j].y, (float)lines[i][j].z, 1);

                    abs = trans * abs;
                    // Each point is shifted by half the left/right and top/bottom margin
                    // differences; with left 40 and right 20, x moves by +10.
                    mLines[i].Add(new vec2(abs.x + ((float)left - (float)right) / 2, abs.y + ((float)top - (float)bottom) / 2));
                }
            }

            face.SceneInfill.SetSymbolLines(mLines, colors);
            // Passes the current display flags on to the infill element as well.
            face.SceneInfill.ThicknessVisible = mDisplayInfillThickness;
            face.SceneInfill.CompositionVisible = mDisplayInfillComposition;
            face.SceneInfill.IDVisible = mDisplayInfillID;

            Invalidate(face.SceneInfill);
        }

        /// <summary>
        ///   <para>Adds graph elements corresponding to an execution error detected vertex.</para>
        /// </summary>
        /// <param name="vertex">The node to be regarded.</param>
        public void AddGraphElement(HydroWireframeVertex vertex)
        {
            // A node is created once, with its material, visibility and its own EdgeIDRoot; later
            // calls only move it.
            if (vertex.SceneNode == null)
            {
                vertex.SceneNode = new Node(vertex,
                    new vec3((float)vertex.Coords.x, (float)vertex.Coords.y, (float)vertex.Coords.z));
                vertex.SceneNode.SetMaterial(mDefaultNodeMat);
                vertex.SceneNode.Visible = mDisplayNodes;
                vertex.SceneNode.EdgeIDRoot = new GraphElement();
                vertex.SceneNode.EdgeIDRoot.Visible = mDisplayNodeNumbers;
                vertex.SceneNode.Children.Add(vertex.SceneNode.EdgeIDRoot);
                RootModel.Children.Add(vertex.SceneNode);
            }
            else
            {
                vertex.SceneNode.SetPosition(new vec3((float)vertex.Coords.x, (float)vertex.Coords.y, (float)vertex.Coords.z));
            }

            Invalidate(vertex.SceneNode);

            // End-edge markers are rebuilt on every call: the old ones are released and cleared
            // first.
            vertex.SceneNode.EdgeIDRoot.Postrender();
            vertex.SceneNode.EdgeIDRoot.Children.Clear();

            foreach (HydroWireframeEndEdge endEdge in vertex.EndEdges.EndEdges)
            {
                HydroWireframeEdge edge = endEdge.Edge;
                // End edges without an edge get no marker. Numbers shown are Number + 1, so end
                // edge 0 is labelled "1".
                if (edge != null)
                {
                    Label l1 = new Label((endEdge.Number + 1).ToString());
                    EndEdge e1 = new EndEdge(endEdge);
                    e1.SetMaterial(mCylinderMat);

                    // Applied right to left: scaled by 3, turned −90° about x, then moved to (0,
                    // −1.5·height, 21) relative to its marker.
                    l1.Transform = mat4.Translate(new vec3(0, (float)(-3 * l1.Height / 2), 21)) * mat4.RotateX(-(float)Math.PI / 2) *
                                   mat4.Scale(3);

                    e1.Transform = ComputeEndEdgeTransform(endEdge, mNodeNumbersSize);
                    e1.Children.Add(l1);
                    vertex.SceneNode.EdgeIDRoot.Children.Add(e1);
                }
            }
        }

        #endregion modification

        #region wireframemethods

        private List<List<vec2>> getEdgeCrossSection(HydroWireframeEdge edge)
        {
            var crossSection = new List<List<vec2>>();

            // The contour's polygons are used only for a typed edge without an execution error
            // that has a non-empty contour.
            if (edge.EdgeType != null && edge.ModelStatus != ModelExecutionStatusEnum.ErrorDuringExecution && edge.ComplexContour != null &&
                edge.ComplexContour.Polys.Count > 0)
            {
                crossSection = edge.ComplexContour.PolysGLM;
            }
            else
            {
                // default-case: add a Dashedline
                double size = 30;
                crossSection = new List<List<vec2>>();
                var leftBottom = new vec2(-(float)size / 2, -(float)size / 2);
                var rightBottom = new vec2((float)size / 2, -(float)size / 2);
                var mid = new vec2(0f, (float)size / 2);

                // triangular 2D-polygon
                var pts = new List<vec2> { leftBottom, rightBottom, mid };
                crossSection.Add(pts);
            }

            return crossSection;
        }

        private mat4 getEdgeMatrix(HydroWireframeEdge edge)
        {
            mat4 edgeMatrix;
            double rotate = 0;

            // The local frame has z along the oriented edge from start to end.
            Vect3 dir = edge.OrientedEndVertex.HCoords - edge.OrientedStartVertex.HCoords;
            var normal = new vec3((float)dir.x, (float)dir.y, (float)dir.z);
            normal = normal.Normalized;

            Vect3 innerOrientation = edge.GetInnerOrientation();
            var v = new vec3((float)innerOrientation.x, (float)innerOrientation.y, (float)innerOrientation.z);
            v = v.Normalized;

            var crossvec = vec3.Cross(normal, v).Normalized;
            // GlmSharp takes columns: x is the inner orientation, y is z × x, z is the edge
            // direction, and the origin is the start vertex.
            var rot = new mat4(v.x, v.y, v.z, 0.0f, crossvec.x, crossvec.y, crossvec.z, 0.0f, normal.x, normal.y, normal.z, 0.0f,
             (float)edge.OrientedStartVertex.HCoords.x, (float)edge.OrientedStartVertex.HCoords.y,
             (float)edge.OrientedStartVertex.HCoords.z, 1.0f);

            if (edge.ComplexContour != null)
            {
                rotate = edge.ComplexContour.Rotation;
            }

            // The contour's rotation turns the cross-section about the edge axis in local space;
            // with no contour it is zero.
            edgeMatrix = rot * mat4.RotateZ((float)rotate);

            return edgeMatrix;
        }

        private float getEdgeLength(HydroWireframeEdge edge)
        {
            // Distance between the oriented start and end vertices.
            return (float)(edge.OrientedEndVertex.HCoords - edge.OrientedStartVertex.HCoords).Length;
        }

        private List<Tuple<vec3, vec3>> getPlaneList(List<EdgeCutPlane> list)
        {
            List<Tuple<vec3, vec3>> tupleList = new List<Tuple<vec3, vec3>>();
            // Each cut plane becomes an (origin, normal) pair in float, keeping the list order.
            foreach (EdgeCutPlane plane in list)
            {
                tupleList.Add(new Tuple<vec3, vec3>(new vec3((float)plane.Origin.x,
                    (float)plane.Origin.y,
                    (float)plane.Origin.z),
                    new vec3((float)plane.Normal.x,
                    (float)plane.Normal.y,
                    (float)plane.Normal.z)));
            }
            return tupleList;
        }

        private List<Tuple<vec3, vec3>> getEdgeStartCutPlaneList(HydroWireframeEdge edge)
        {
            return getPlaneList(edge.BeginEdgeCutPlaneList);
        }

        private List<Tuple<vec3, vec3>> getEdgeEndCutPlaneList(HydroWireframeEdge edge)
        {
            return getPlaneList(edge.EndEdgeCutPlaneList);
        }

        private List<vec2> getFaceVertexCoordinates(WireframeFace face)
        {
            List<vec2> pts = new List<vec2>();
            // The polygon is taken in the face's local frame through InverseTransform, and only
            // its x and y are kept.
            Welnevan.Math.Geometry.SimplePolygon2 poly = face.GetPolygon2D(face.InverseTransform);
            for (int i = 0; i < poly.VertexCountFirstNotRepeated; i++)
            {
                pts.Add(new vec2((float)poly.Vertices[i].x, (float)poly.Vertices[i].y));
            }

            return pts;
        }

        private List<vec2> getFaceNonColinearVertexCoordinates(WireframeFace face)
        {
            var vertexCoordinates = getFaceVertexCoordinates(face);

            int i = 1;
            // Drops a middle vertex when the unit directions into and out of it agree within 0.01.
            // (0,0),(500,0),(1000,0),(1000,500),(0,500) loses (500,0); i stays put after a removal
            // so the new neighbour is checked.
            while (i < (vertexCoordinates.Count - 1))
            {
                if (vec2.ApproxEqual(
                    (vertexCoordinates[i] - vertexCoordinates[i - 1]).Normalized,
                    (vertexCoordinates[i + 1] - vertexCoordinates[i]).Normalized, 0.01f))
                {
                    vertexCoordinates.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            // The wrap-around checks then test the first vertex, using the last one as its
            // predecessor, and the last vertex, using the first as its successor.
            if (vertexCoordinates.Count >= 3)
            {
                if (vec2.ApproxEqual(
                    (vertexCoordinates[0] - vertexCoordinates[vertexCoordinates.Count - 1]).Normalized,
                    (vertexCoordinates[1] - vertexCoordinates[0]).Normalized, 0.01f))
                {
                    vertexCoordinates.RemoveAt(0);
                }
            }

            if (vertexCoordinates.Count >= 3)
            {
                if (vec2.ApproxEqual(
                    (vertexCoordinates[vertexCoordinates.Count - 1] - vertexCoordinates[vertexCoordinates.Count - 2]).Normalized,
                    (vertexCoordinates[0] - vertexCoordinates[vertexCoordinates.Count - 1]).Normalized, 0.01f))
                {
                    vertexCoordinates.RemoveAt(vertexCoordinates.Count - 1);
                }
            }

            return vertexCoordinates;
        }
        private vec2 getNoncolinearCenter(WireframeFace face)
        {
            var result = new vec2(0, 0);
            var vertexCoordinates = getFaceNonColinearVertexCoordinates(face);
            foreach (vec2 point in vertexCoordinates)
            {
                result += point;
            }
            // Plain average of the remaining corners; the rectangle above gives (500,250).
            return result / vertexCoordinates.Count;
        }

        /// <summary>
        /// Matrix type conversion between Welnevan and GlmSharp
        /// </summary>
        /// <param name="mat">The Welnevan Matrix</param>
        /// <returns></returns>
        static mat4 GetMat4(Matrix4x4 mat)
        {
            // Copies element mRC to the same slot in the mat4 constructor, narrowing each double
            // to float.
            return new mat4((float)mat.m11, (float)mat.m12, (float)mat.m13, (float)mat.m14,
                            (float)mat.m21, (float)mat.m22, (float)mat.m23, (float)mat.m24,
                            (float)mat.m31, (float)mat.m32, (float)mat.m33, (float)mat.m34,
                            (float)mat.m41, (float)mat.m42, (float)mat.m43, (float)mat.m44);
        }

        static mat4 ComputeEndEdgeTransform(HydroWireframeEndEdge ee, float scale = 1.0f)
        {
            var n = new NormalizedEdge(ee.Edge, ee.VertexParent);

            var normal = new Vect3(0, 0, 1);
            // The frame's z axis is the edge normal; its x axis is (−normal) × (0,0,1),
            // normalised.
            var current_normal = -ee.Edge.Normal;
            var customCross = current_normal.Cross(normal);
            // When the normal is exactly parallel to z the cross product is zero, so (0,1,0) is
            // used instead.
            if (customCross == new Vect3(0, 0, 0))
            {
                customCross = new Vect3(0, 1, 0);
            }
            customCross.Normalize();
            normal = customCross.Cross(current_normal);
            // The frame is built from the three axes x = customCross, y = normal, z = edge normal.
            var transform = Matrix4x4.CreateTransform(customCross, normal, -current_normal);

            var edgeTranslate = Vect3.Transform(n.m_normalizedEdge * 250, transform.Inverse);
            // Composes a 250-unit offset along the normalised edge, the given scale, and a
            // 100-unit offset along the edge normal with the frame. Both offsets are expressed
            // through the frame's inverse.
            transform = Matrix4x4.CreateTranslation(edgeTranslate) * Matrix4x4.CreateScale(new Vect3(scale)) * Matrix4x4.CreateTranslation(Vect3.Transform(n.m_edge.Normal * 100, transform.Inverse)) * transform;

            return GetMat4(transform);
        }
        
        #endregion
    }
        #endregion
}
