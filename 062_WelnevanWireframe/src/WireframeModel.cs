using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// The editable wireframe: all vertices, edges, faces and segmented arcs, and the tree of
    /// groups under RootGroup that they are sorted into.
    /// <para>
    /// Every change is an undoable command. Execute hands a command to the innermost command
    /// processor pushed with PushCommandProcessor (a batch command recording its sub-commands), or
    /// runs it at once when none is pushed. The *Impl methods are what the commands call: they
    /// change the model and raise its events, and they are not undoable on their own.
    /// </para>
    /// <para>
    /// Edits are bracketed by BeginOperation and EndOperation. Elements added in between go into
    /// the operation's group. Adding an edge reuses the vertices at its ends, splits the edges it
    /// crosses or ends on, and is itself split at the vertices it runs through, so edges never
    /// cross or overlap. EndOperation runs the requested tasks on the group: face detection
    /// (closed loops of coplanar edges become faces), covering plane and query updates.
    /// </para>
    /// </summary>
    [Serializable]
    public class WireframeModel : WireframeComponent, IWireframeElementSource
    {
        #region Types

        public enum OperationStates
        {
            StandBy,
            ReceivingOperations,
            // Names other tools read the receiving state under.
            InProgress = ReceivingOperations,
            Operation = ReceivingOperations
        }

        public delegate void VertexDelegate(WireframeVertex pVertex);
        public delegate void EdgeDelegate(WireframeEdge pEdge);
        public delegate void FaceDelegate(WireframeFace pFace);
        public delegate void WireframeDelegate();
        public delegate void ObjectMoveDelegate(WireframeObject pObject);

        #endregion

        #region Tolerances

        /// <summary>
        /// The tolerance under which two positions are one vertex.
        /// </summary>
        public static ApproximateComparer Apx = ApproximateComparer.Default;

        /// <summary>
        /// The tolerance of face detection and of the edge and face queries: how far a vertex may
        /// lie off a plane and still belong to it.
        /// </summary>
        public static double FaceDetectionEpsilon { get; set; } = ApproximateComparer.LegacyEpsilonApx.Eps;

        public static ApproximateComparer FaceDetectionApx => new ApproximateComparer(FaceDetectionEpsilon);

        #endregion

        #region Data

        /// <summary>
        /// The model owns its elements: they are written here, and every other list of them
        /// (groups, vertices, edges, covering planes) refers to them.
        /// </summary>
        protected List<WireframeVertex> mVertices = new List<WireframeVertex>();

        protected List<WireframeEdge> mEdges = new List<WireframeEdge>();

        protected List<WireframeFace> mFaces = new List<WireframeFace>();

        protected List<WireframeSegmentedArc> mArcs = new List<WireframeSegmentedArc>();

        protected WireframeGroup mRootGroup;

        protected Enum mViewFilter;

        [Ref]
        protected WireframeGroup mOperationGroup;

        public IdProvider GroupIdProvider = new IdProvider();

        public IdProvider ElementIdProvider = new IdProvider();

        /// <summary>
        /// The model's elements by id; built from the element lists on first use, so a loaded
        /// model has it too.
        /// </summary>
        [Skip]
        private Dictionary<string, WireframeElement> mElementLookup;

        [Skip]
        private readonly Stack<ICommandProcessor> mCommandProcessors = new Stack<ICommandProcessor>();

        [Skip]
        private readonly List<Command> mExecutedCommands = new List<Command>();

        /// <summary>
        /// Per PreOperation: the group to go back to, or null when PreOperation began the
        /// operation itself.
        /// </summary>
        [Skip]
        private readonly Stack<WireframeGroup> mPreOperations = new Stack<WireframeGroup>();

        [Skip]
        private readonly Stack<WireframeGroup> mOperationGroups = new Stack<WireframeGroup>();

        /// <summary>
        /// Edges added since the operation began; face detection looks at their planes.
        /// </summary>
        [Skip]
        private readonly HashSet<WireframeEdge> mChangedEdges = new HashSet<WireframeEdge>();

        #endregion

        #region Events

        public event VertexDelegate VertexAdded;
        public event VertexDelegate VertexChanged;
        public event VertexDelegate VertexRemoved;
        public event EdgeDelegate EdgeAdded;
        public event EdgeDelegate EdgeChanged;
        public event EdgeDelegate EdgeRemoved;
        public event FaceDelegate FaceAdded;
        public event FaceDelegate FaceChanged;
        public event FaceDelegate FaceRemoved;
        public event WireframeDelegate OperationEnded;
        public event ObjectMoveDelegate ObjectMoved;

        #endregion

        #region Construction

        public WireframeModel() : this(null, null)
        {
        }

        public WireframeModel(IViewContext viewContext, Enum viewFilter = null)
            : base(viewContext, viewFilter)
        {
            mViewFilter = viewFilter;
            mRootGroup = CreateWireframeGroup();
            mRootGroup.Wireframe = this;
            mRootGroup.IntID = GroupIdProvider.NewId();
            AddChild(mRootGroup);
        }

        /// <summary>
        /// An empty model of the same kind, as the duplication factory and the merges create it.
        /// </summary>
        public virtual WireframeModel CreateWireframeModel()
        {
            return new WireframeModel(ViewContext, mViewFilter);
        }

        public virtual WireframeGroup CreateWireframeGroup()
        {
            return new WireframeGroup();
        }

        public virtual WireframeObject CreateWireframeObject()
        {
            return new WireframeObject();
        }

        protected internal virtual WireframeVertex CreateVertex(Vect3 pCoords, string pCustomId = null)
        {
            return new WireframeVertex(pCoords, this, ViewContext, pCustomId);
        }

        protected internal virtual WireframeEdge CreateEdge(WireframeVertex pStart, WireframeVertex pEnd, string pCustomId = null)
        {
            return new WireframeEdge(pStart, pEnd, this, ViewContext, pCustomId);
        }

        protected internal virtual WireframeFace CreateFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, string pCustomId = null)
        {
            return new WireframeFace(pVerts, pEdges, this, ViewContext, pCustomId);
        }

        #endregion

        #region Accessors

        public WireframeGroup RootGroup => mRootGroup;

        public IEnumerable<WireframeGroup> AllGroups => mRootGroup.SubGroupsRecursive;

        public IEnumerable<WireframeElement> Elements => mVertices.Cast<WireframeElement>().Concat(mEdges).Concat(mFaces);

        public IEnumerable<WireframeVertex> Verts => mVertices;

        public IEnumerable<WireframeEdge> AllEdges => mEdges;

        public IEnumerable<WireframeEdge> Edges => mEdges.Where(edge => !edge.IsHidden);

        public IEnumerable<WireframeFace> AllFaces => mFaces;

        public IEnumerable<WireframeFace> Faces => mFaces.Where(face => !face.IsHidden);

        public IEnumerable<WireframeSegmentedArc> Arcs => mArcs;

        public IEnumerable<CoveringPlane> AllCoveringPlanes => AllGroups.SelectMany(group => group.CoveringPlanes);

        public int VertCount => mVertices.Count;

        public int EdgeCount => mEdges.Count;

        public int FaceCount => mFaces.Count;

        public bool ContainsVertex(WireframeVertex pVertex) => pVertex.IsAttached && pVertex.Model == this;

        public bool ContainsEdge(WireframeEdge pEdge) => pEdge.IsAttached && pEdge.Model == this;

        public bool ContainsFace(WireframeFace pFace) => pFace.IsAttached && pFace.Model == this;

        public bool Contains(WireframeElement pElement) => pElement.IsAttached && pElement.Model == this;

        #endregion

        #region Commands

        /// <summary>
        /// Set by a WireframeCommand while it runs; another one started then is refused.
        /// </summary>
        public bool CommandExecutionInProgress { get; set; }

        /// <summary>
        /// The commands run since the last operation began, its begin and end included.
        /// </summary>
        public IEnumerable<Command> ExecutedCommands => mExecutedCommands;

        public void PushCommandProcessor(ICommandProcessor pProcessor)
        {
            mCommandProcessors.Push(pProcessor);
        }

        public void PopCommandProcessor()
        {
            mCommandProcessors.Pop();
        }

        public void Execute(Command pCommand)
        {
            if (pCommand is BeginOperationCommand)
                mExecutedCommands.Clear();
            mExecutedCommands.Add(pCommand);
            if (mCommandProcessors.Count > 0)
            {
                mCommandProcessors.Peek().ProcessCommand(pCommand);
            }
            else
            {
                pCommand.Execute();
            }
        }

        /// <summary>
        /// Starts a user action: its first command is a visible one, so the application's undo
        /// stack shows the action as a step.
        /// </summary>
        public void CallActionStarted()
        {
            Execute(new WireframeActionStartedCommand(this));
        }

        #endregion

        #region Operations

        public OperationStates OperationState { get; internal set; }

        /// <summary>
        /// The group that elements of the running operation go into.
        /// </summary>
        public WireframeGroup OperationGroup
        {
            get { return mOperationGroup; }
            internal set { mOperationGroup = value; }
        }

        public WireframeGroup DefaultOperationGroup => mRootGroup;

        /// <summary>
        /// The group new elements go into: the operation's, or the root group outside operations.
        /// </summary>
        protected WireframeGroup CurrentGroup => mOperationGroup ?? DefaultOperationGroup;

        public void BeginOperation()
        {
            BeginOperation(DefaultOperationGroup);
        }

        public void BeginOperation(WireframeGroup pGroup)
        {
            if (OperationState == OperationStates.ReceivingOperations)
                throw new WireframeException("An operation is running already.");
            Execute(new BeginOperationCommand(this, pGroup ?? DefaultOperationGroup));
        }

        public void EndOperation()
        {
            EndOperation(EndOperationTasks.All);
        }

        public void EndOperation(EndOperationTasks pTasks)
        {
            if (OperationState != OperationStates.ReceivingOperations)
                throw new WireframeException("No operation is running.");
            EndOperationPre();
            WireframeGroup group = mOperationGroup;
            if ((pTasks & EndOperationTasks.DetectEdgeIntersections) != 0)
            {
                DetectEdgeIntersections();
            }
            if ((pTasks & (EndOperationTasks.DetectFaces | EndOperationTasks.DetectFacesAlsoOnUnchangedEdges)) != 0)
            {
                DetectFaces(group, (pTasks & EndOperationTasks.DetectFacesAlsoOnUnchangedEdges) != 0);
                EndOperationFacesExt();
            }
            if ((pTasks & EndOperationTasks.UpdateQueryExecutor) != 0)
            {
                Execute(new Commands.InvalidateQueryExecutorCommand(group.QueryExecutor));
                group.QueryExecutor.Update();
            }
            if ((pTasks & EndOperationTasks.UpdateCoveringPlanes) != 0)
            {
                group.InvalidateCoveringPlanes();
                if (!LazyCoveringPlaneEvaluation)
                    group.ForceUpdateCoveringPlanes();
            }
            Execute(new EndOperationCommand(this));
        }

        /// <summary>
        /// Runs first in EndOperation, before any task.
        /// </summary>
        protected virtual void EndOperationPre()
        {
        }

        /// <summary>
        /// Runs in EndOperation after the faces were detected.
        /// </summary>
        protected virtual void EndOperationFacesExt()
        {
        }

        /// <summary>
        /// Opens an operation on the group, or, inside a running one, makes the group the target
        /// until the matching PostOperation.
        /// </summary>
        public void PreOperation(WireframeGroup pGroup)
        {
            if (OperationState == OperationStates.ReceivingOperations)
            {
                mPreOperations.Push(mOperationGroup);
                mOperationGroup = pGroup ?? mOperationGroup;
            }
            else
            {
                mPreOperations.Push(null);
                BeginOperation(pGroup);
            }
        }

        public void PostOperation()
        {
            WireframeGroup previous = mPreOperations.Pop();
            if (previous == null)
            {
                EndOperation();
            }
            else
            {
                mOperationGroup = previous;
            }
        }

        public void PushOperationGroup(WireframeGroup pGroup)
        {
            mOperationGroups.Push(mOperationGroup);
            mOperationGroup = pGroup;
        }

        public void PopOperationGroup()
        {
            mOperationGroup = mOperationGroups.Pop();
        }

        internal void BeginOperationImpl()
        {
            mChangedEdges.Clear();
        }

        internal void EndOperationImpl()
        {
            mChangedEdges.Clear();
            OperationEnded?.Invoke();
        }

        #endregion

        #region Adding elements

        /// <summary>
        /// The vertex at the position in the current group; a new vertex splits the edge it lies
        /// on.
        /// </summary>
        public WireframeVertex AddVertex(Vect3 pCoords, string pCustomId = null)
        {
            WireframeGroup group = CurrentGroup;
            WireframeVertex vertex = FindVertex(pCoords, group);
            if (vertex != null)
                return vertex;

            vertex = CreateVertex(pCoords, pCustomId);
            Execute(new AddVertexCommand(vertex, this));
            vertex.Group = group;

            foreach (WireframeEdge edge in group.AllEdges.Where(e => e.Segment.ContainsPointInside(pCoords, ref Apx)).ToList())
                SplitEdge(edge, vertex);
            return vertex;
        }

        public WireframeEdge AddEdge(LineSegment3 pSegment, string pCustomId = null)
        {
            return AddEdge(pSegment.Start, pSegment.End, pCustomId);
        }

        public WireframeEdge AddEdge(Vect3 pStart, Vect3 pEnd, string pCustomId = null)
        {
            if (Apx.Equals(pStart, pEnd))
                throw new WireframeArgumentException("An edge needs two different positions.");
            WireframeVertex start = AddVertex(pStart);
            WireframeVertex end = AddVertex(pEnd);
            return AddEdge(start, end, pCustomId);
        }

        /// <summary>
        /// Adds the edge in pieces: the edges it crosses are split at the crossing, and it is cut at
        /// every vertex it runs through. Pieces that stand already are reused. Returns the first
        /// piece, from the start vertex.
        /// </summary>
        public WireframeEdge AddEdge(WireframeVertex pStart, WireframeVertex pEnd, string pCustomId = null)
        {
            WireframeGroup group = CurrentGroup;
            var segment = new LineSegment3(pStart.Coords, pEnd.Coords);

            foreach (WireframeEdge edge in group.AllEdges.ToList())
            {
                if (edge.HasVertex(pStart) || edge.HasVertex(pEnd) || !edge.IsAttached)
                    continue;
                Intersection crossing = segment.Intersect(edge.Segment);
                if (crossing.IntersectionType != IntersectionType.Point)
                    continue;
                Vect3 point = crossing.GetVect3();
                if (segment.ContainsPointInside(point, ref Apx) && edge.Segment.ContainsPointInside(point, ref Apx))
                    AddVertex(point);
            }

            var chain = new List<WireframeVertex> { pStart };
            chain.AddRange(group.Verts
                .Where(v => v != pStart && v != pEnd && segment.ContainsPointInside(v.Coords, ref Apx))
                .OrderBy(v => Vect3.Distance(pStart.Coords, v.Coords)));
            chain.Add(pEnd);

            WireframeEdge first = null;
            for (int i = 0; i < chain.Count - 1; i++)
            {
                WireframeEdge piece = FindEdgeUndirected(chain[i], chain[i + 1])
                                      ?? AddNewEdge(chain[i], chain[i + 1], chain.Count == 2 ? pCustomId : null, group);
                first = first ?? piece;
            }
            return first;
        }

        /// <summary>
        /// A face that the new edge cuts across, from corner to corner, is taken out; face
        /// detection makes faces of its parts.
        /// </summary>
        private WireframeEdge AddNewEdge(WireframeVertex pStart, WireframeVertex pEnd, string pCustomId, WireframeGroup pGroup)
        {
            Vect3 middle = (pStart.Coords + pEnd.Coords) * 0.5;
            ApproximateComparer apx = FaceDetectionApx;
            foreach (WireframeFace face in pStart.AllFaces.Where(f => f.HasVertex(pEnd)).ToList())
            {
                if (face.ContainsPointInside(ref middle, ref apx))
                    RemoveFace(face);
            }
            WireframeEdge edge = CreateEdge(pStart, pEnd, pCustomId);
            Execute(new AddEdgeCommand(edge, this));
            edge.Group = pGroup;
            return edge;
        }

        public WireframeFace AddFace(IEnumerable<Vect3> pVertexCoords, string pCustomId = null)
        {
            return AddFace(pVertexCoords.Select(coords => AddVertex(coords)).ToList(), pCustomId);
        }

        /// <summary>
        /// The face through the vertices; missing edges are added, and vertices the edges run
        /// through become vertices of the face. An equal face standing already is returned.
        /// </summary>
        public WireframeFace AddFace(IEnumerable<WireframeVertex> pVertices, string pCustomId = null)
        {
            List<WireframeVertex> corners = pVertices.ToList();
            if (corners.Count < 3)
                throw new WireframeArgumentException("A face should have at least 3 vertices");
            for (int i = 0; i < corners.Count; i++)
                AddEdge(corners[i], corners[(i + 1) % corners.Count]);

            var loop = new List<WireframeVertex>();
            for (int i = 0; i < corners.Count; i++)
            {
                WireframeVertex from = corners[i];
                WireframeVertex to = corners[(i + 1) % corners.Count];
                var side = new LineSegment3(from.Coords, to.Coords);
                loop.Add(from);
                loop.AddRange(from.Group.Verts
                    .Where(v => v != from && v != to && side.ContainsPointInside(v.Coords, ref Apx))
                    .OrderBy(v => Vect3.Distance(from.Coords, v.Coords)));
            }
            return FindFace(loop) ?? AddNewFace(loop, pCustomId, CurrentGroup);
        }

        private WireframeFace AddNewFace(List<WireframeVertex> pLoop, string pCustomId, WireframeGroup pGroup)
        {
            var edges = new List<WireframeEdge>();
            for (int i = 0; i < pLoop.Count; i++)
            {
                WireframeEdge edge = FindEdgeUndirected(pLoop[i], pLoop[(i + 1) % pLoop.Count]);
                if (edge == null)
                    throw new WireframeConsistencyException("The face loop is not closed by edges.");
                edges.Add(edge);
            }
            WireframeFace face = CreateFace(pLoop, edges, pCustomId);
            Execute(new AddFaceCommand(face, this));
            face.Group = pGroup;
            return face;
        }

        public void AddHole(WireframeFace pHole, WireframeFace pContainerFace)
        {
            Execute(new AddHoleCommand(pHole, pContainerFace, this));
        }

        /// <summary>
        /// The edges of the segments, held together as one arc.
        /// </summary>
        public WireframeSegmentedArc AddSegmentedArc(Arc pArc, IEnumerable<LineSegment3> pSegments)
        {
            var edges = new List<WireframeEdge>();
            foreach (LineSegment3 segment in pSegments)
                edges.Add(AddEdge(segment));
            var arc = new WireframeSegmentedArc(pArc, edges);
            Execute(new AddSegmentedArcCommand(arc, this));
            return arc;
        }

        /// <summary>
        /// Splits the edge at a vertex on it; the faces on the edge get the vertex in their loop.
        /// </summary>
        public void SplitEdge(WireframeEdge pEdge, WireframeVertex pVertex)
        {
            WireframeGroup group = pEdge.Group ?? CurrentGroup;
            var faces = pEdge.AllFaces.Select(face => new
            {
                face.IsHidden,
                face.Group,
                Loop = InsertIntoLoop(face.Verts.ToList(), pEdge, pVertex)
            }).ToList();
            bool hidden = pEdge.IsHidden;
            WireframeVertex start = pEdge.StartVertex;
            WireframeVertex end = pEdge.EndVertex;

            RemoveEdge(pEdge);
            foreach (WireframeEdge piece in new[] { AddNewEdge(start, pVertex, null, group), AddNewEdge(pVertex, end, null, group) })
            {
                if (hidden)
                    HideEdge(piece, true);
            }
            foreach (var face in faces)
            {
                WireframeFace newFace = AddNewFace(face.Loop, null, face.Group ?? group);
                if (face.IsHidden)
                    HideFace(newFace, true);
            }
        }

        private static List<WireframeVertex> InsertIntoLoop(List<WireframeVertex> pLoop, WireframeEdge pEdge, WireframeVertex pVertex)
        {
            for (int i = 0; i < pLoop.Count; i++)
            {
                if (pEdge.EqualsUndirected(pLoop[i], pLoop[(i + 1) % pLoop.Count]))
                {
                    pLoop.Insert(i + 1, pVertex);
                    break;
                }
            }
            return pLoop;
        }

        #endregion

        #region Removing elements

        public void Remove(WireframeElement pElement)
        {
            if (!Contains(pElement))
                return;
            var vertex = pElement as WireframeVertex;
            if (vertex != null)
            {
                RemoveVertex(vertex);
                return;
            }
            var edge = pElement as WireframeEdge;
            if (edge != null)
            {
                RemoveEdge(edge);
                return;
            }
            var face = pElement as WireframeFace;
            if (face != null)
                RemoveFace(face);
        }

        public virtual void RemoveFace(WireframeFace pFace)
        {
            foreach (WireframeFace hole in pFace.Holes.ToList())
                Execute(new RemoveHoleCommand(hole, this));
            if (pFace.IsHole)
                Execute(new RemoveHoleCommand(pFace, this));
            pFace.Group = null;
            Execute(new RemoveFaceCommand(pFace, this));
        }

        /// <summary>
        /// Removes the edge with the faces on it; its vertices stay.
        /// </summary>
        public virtual void RemoveEdge(WireframeEdge pEdge)
        {
            foreach (WireframeFace face in pEdge.AllFaces.ToList())
                RemoveFace(face);
            if (pEdge.Arc != null && mArcs.Contains(pEdge.Arc))
                Execute(new RemoveSegmentedArcCommand(pEdge.Arc, this));
            pEdge.Group = null;
            Execute(new RemoveEdgeCommand(pEdge, this));
        }

        /// <summary>
        /// Removes the vertex with its edges and faces.
        /// </summary>
        public virtual void RemoveVertex(WireframeVertex pVertex)
        {
            foreach (WireframeEdge edge in pVertex.AllEdges.ToList())
                RemoveEdge(edge);
            foreach (WireframeFace face in pVertex.AllFaces.ToList())
                RemoveFace(face);
            pVertex.Group = null;
            Execute(new RemoveVertexCommand(pVertex, this));
        }

        /// <summary>
        /// Removes the edge; an end vertex left without edges goes too, and one left between two
        /// collinear edges joins them into one.
        /// </summary>
        public void RemoveEdgeAndTryCollapseVertices(WireframeEdge pEdge)
        {
            WireframeVertex start = pEdge.StartVertex;
            WireframeVertex end = pEdge.EndVertex;
            RemoveEdge(pEdge);
            TryCollapse(start);
            TryCollapse(end);
        }

        /// <summary>
        /// Removes the vertex; a neighbour left without edges goes too, and one left between two
        /// collinear edges joins them into one.
        /// </summary>
        public void RemoveVertexAndTryCollapseNeighbour(WireframeVertex pVertex)
        {
            List<WireframeVertex> neighbours = pVertex.Neighbours.Distinct().ToList();
            RemoveVertex(pVertex);
            foreach (WireframeVertex neighbour in neighbours)
                TryCollapse(neighbour);
        }

        private void TryCollapse(WireframeVertex pVertex)
        {
            if (!ContainsVertex(pVertex))
                return;
            if (pVertex.Degree == 0)
            {
                RemoveVertex(pVertex);
                return;
            }
            if (pVertex.Degree != 2 || pVertex.FaceCount > 0)
                return;
            WireframeEdge first = pVertex.FirstEdge;
            WireframeEdge second = pVertex.AnotherEdge(first);
            WireframeVertex a = first.OppositeVertex(pVertex);
            WireframeVertex b = second.OppositeVertex(pVertex);
            if (a == b || !new LineSegment3(a.Coords, b.Coords).ContainsPointInside(pVertex.Coords, ref Apx))
                return;
            WireframeGroup group = first.Group;
            bool hidden = first.IsHidden && second.IsHidden;
            RemoveVertex(pVertex);
            WireframeEdge joined = FindEdgeUndirected(a, b) ?? AddNewEdge(a, b, null, group ?? CurrentGroup);
            if (hidden)
                HideEdge(joined, true);
        }

        public void RemoveSegmentedArc(WireframeSegmentedArc pArc)
        {
            Execute(new RemoveSegmentedArcCommand(pArc, this));
        }

        /// <summary>
        /// Removes the elements of the group and of all its subgroups; the groups stay, so those
        /// that others hold (a balustrading object's lines and slab body groups) are filled again.
        /// </summary>
        public void ClearGroupHierarchy(WireframeGroup pGroup)
        {
            foreach (WireframeGroup subGroup in pGroup.SubGroups.ToList())
                ClearGroupHierarchy(subGroup);
            RemoveGroupLocalElements(pGroup);
        }

        /// <summary>
        /// Removes the group's own elements; its subgroups keep theirs.
        /// </summary>
        public void RemoveGroupLocalElements(WireframeGroup pGroup)
        {
            foreach (WireframeFace face in pGroup.AllFaces.ToList())
                if (ContainsFace(face))
                    RemoveFace(face);
            foreach (WireframeEdge edge in pGroup.AllEdges.ToList())
                if (ContainsEdge(edge))
                    RemoveEdge(edge);
            foreach (WireframeVertex vertex in pGroup.Verts.ToList())
                if (ContainsVertex(vertex))
                    RemoveVertex(vertex);
        }

        /// <summary>
        /// Removes the group, its subgroups and all their elements.
        /// </summary>
        public void RemoveGroup(WireframeGroup pGroup)
        {
            foreach (WireframeGroup subGroup in pGroup.SubGroups.ToList())
                RemoveGroup(subGroup);
            RemoveGroupLocalElements(pGroup);
            if (pGroup.ParentGroup != null)
                pGroup.ParentGroup.RemoveGroup(pGroup);
        }

        /// <summary>
        /// Removes all elements and groups; the root group stays.
        /// </summary>
        public void Clear()
        {
            foreach (WireframeGroup group in mRootGroup.SubGroups.ToList())
                RemoveGroup(group);
            RemoveGroupLocalElements(mRootGroup);
        }

        #endregion

        #region Changing elements

        public void HideEdge(WireframeEdge pEdge, bool pHide)
        {
            if (pEdge.IsHidden != pHide)
                Execute(new HideEdgeCommand(pEdge, pHide));
        }

        public void HideFace(WireframeFace pFace, bool pHide)
        {
            if (pFace.IsHidden != pHide)
                Execute(new HideFaceCommand(pFace, pHide));
        }

        /// <summary>
        /// Hides every face that lies on the ground (the floors of blocks and templates).
        /// </summary>
        public void HideGroundFaces()
        {
            foreach (WireframeFace face in AllFaces.Where(f => f.LiesOnGround).ToList())
                HideFace(face, true);
        }

        public void ReverseFace(WireframeFace pFace)
        {
            Execute(new ReverseFaceCommand(pFace));
        }

        public void ReplaceEdge(WireframeEdge pEdge, WireframeVertex pNewStart, WireframeVertex pNewEnd)
        {
            Execute(new ReplaceEdgeCommand(pEdge, pNewStart, pNewEnd));
        }

        public void MoveVertex(WireframeVertex pVertex, Vect3 pOffset)
        {
            Execute(new MoveVertexCommand(pVertex, pOffset));
        }

        /// <summary>
        /// Moves every vertex by the same offset.
        /// </summary>
        public void MoveVertices(List<WireframeVertex> pVertices, Vect3 pOffset)
        {
            MoveVertices(pVertices, pVertices.Select(vertex => pOffset).ToList());
        }

        /// <summary>
        /// Moves the vertices by their offsets; faces on them are taken out, and a moved vertex
        /// that lands on another one is merged into it.
        /// </summary>
        public void MoveVertices(List<WireframeVertex> pVertices, List<Vect3> pOffsets)
        {
            Execute(new MoveVerticesCommand(pVertices, pOffsets, this));
        }

        /// <summary>
        /// Moves the vertices by their offsets and keeps the topology as it is.
        /// </summary>
        public void MoveVerticesWithoutCheck(List<WireframeVertex> pVertices, List<Vect3> pOffsets)
        {
            Execute(new MoveVerticesImplCommand(pVertices, pOffsets, this));
        }

        /// <summary>
        /// Turns the vertices about the vertical axis through the center.
        /// </summary>
        public void RotateVertices(IEnumerable<WireframeVertex> pVertices, double pAngle, Vect3 pCenter)
        {
            TransformVertices(pVertices, Matrix4x4.CreateTranslation(-1 * pCenter) * Matrix4x4.CreateRotationZ(pAngle) * Matrix4x4.CreateTranslation(pCenter));
        }

        public void TransformVertices(IEnumerable<WireframeVertex> pVertices, Matrix4x4 pTransform)
        {
            foreach (WireframeVertex vertex in pVertices.ToList())
                Execute(new TransformVertexCommand(vertex, pTransform));
        }

        public void MoveObject(WireframeObject pObject, Vect3 pOffset)
        {
            Execute(new MoveObjectCommand(pObject, pOffset));
        }

        public void TransformObject(WireframeObject pObject, Matrix4x4 pTransform)
        {
            Execute(new TransformObjectCommand(pObject, pTransform));
        }

        /// <summary>
        /// Merges the vertex into another vertex of its group at the same position: the vertex's
        /// edges are moved onto that one (an edge that would join it to itself, or stand twice, is
        /// removed) and the vertex goes.
        /// </summary>
        public void HandleMerge(WireframeVertex pVertex)
        {
            if (!ContainsVertex(pVertex) || pVertex.Group == null)
                return;
            WireframeVertex target = pVertex.Group.Verts.FirstOrDefault(v => v != pVertex && Apx.Equals(v.Coords, pVertex.Coords));
            if (target == null)
                return;
            foreach (WireframeEdge edge in pVertex.AllEdges.ToList())
            {
                WireframeVertex other = edge.OppositeVertex(pVertex);
                if (other == target || FindEdgeUndirected(other, target) != null)
                {
                    RemoveEdge(edge);
                }
                else if (edge.StartVertex == pVertex)
                {
                    ReplaceEdge(edge, target, edge.EndVertex);
                }
                else
                {
                    ReplaceEdge(edge, edge.StartVertex, target);
                }
            }
            RemoveVertex(pVertex);
        }

        #endregion

        /// <summary>
        /// Splits the edges of the current group where they cross, as AddEdge does for a new edge;
        /// edges can come to cross when vertices move.
        /// </summary>
        public void DetectEdgeIntersections()
        {
            List<WireframeEdge> edges = CurrentGroup.AllEdges.ToList();
            var crossings = new List<Vect3>();
            for (int i = 0; i < edges.Count; i++)
            {
                for (int j = i + 1; j < edges.Count; j++)
                {
                    LineSegment3 a = edges[i].Segment, b = edges[j].Segment;
                    Intersection crossing = a.Intersect(b);
                    if (crossing.IntersectionType != IntersectionType.Point)
                        continue;
                    Vect3 point = crossing.GetVect3();
                    if (a.ContainsPointInside(point, ref Apx) || b.ContainsPointInside(point, ref Apx))
                        crossings.Add(point);
                }
            }
            foreach (Vect3 point in crossings)
                AddVertex(point);
        }

        /// <summary>
        /// Joins the collinear edges that meet at a vertex of no other edge and no face in the
        /// current group into one edge.
        /// </summary>
        /// <summary>
        /// Copies the edges and faces of a group of another model into the destination group,
        /// hidden flags included.
        /// </summary>
        public static void MergeGroup(WireframeGroup srcGroup, WireframeGroup dstGroup)
        {
            WireframeModel dst = dstGroup.Wireframe;
            if (dst == srcGroup.Wireframe)
                throw new WireframeConsistencyException("Source and destination groups must be located in different WireframeModels.");
            dst.PreOperation(dstGroup);
            foreach (WireframeEdge srcEdge in srcGroup.AllEdges)
            {
                WireframeEdge dstEdge = dst.AddEdge(srcEdge.StartVertex.Coords, srcEdge.EndVertex.Coords, null);
                if (srcEdge.IsHidden)
                    dst.HideEdge(dstEdge, true);
            }
            foreach (WireframeFace srcFace in srcGroup.AllFaces)
            {
                WireframeFace dstFace = dst.AddFace(srcFace.VertexPositions);
                if (srcFace.IsHidden)
                    dst.HideFace(dstFace, true);
            }
            dst.PostOperation();
        }

        /// <summary>
        /// Copies the whole of another model into the destination group.
        /// </summary>
        public static void MergeIntoGroup(WireframeModel source, WireframeGroup dstGroup)
        {
            MergeGroup(source.RootGroup, dstGroup);
        }

        public void MergeEdgesInCommonLine()
        {
            foreach (WireframeVertex vertex in CurrentGroup.Verts.ToList())
                TryCollapse(vertex);
        }

        /// <summary>
        /// Whether EndOperation leaves covering planes invalid, to be rebuilt on their next use,
        /// or rebuilds them at once.
        /// </summary>
        public bool LazyCoveringPlaneEvaluation { get; set; } = true;

        public void InvalidateAllCoveringPlanes()
        {
            foreach (WireframeGroup group in AllGroups)
                group.InvalidateCoveringPlanes();
        }

        /// <summary>
        /// Takes the views of the group and its elements out of the displays.
        /// </summary>
        public void DisableViewsFor(WireframeGroup pGroup)
        {
            pGroup.DeactivateViews(true);
        }

        /// <summary>
        /// Forgets the state of operations that were left open: the operation stacks and the
        /// edges recorded for face detection.
        /// </summary>
        public void ClearOperationHistory()
        {
            mPreOperations.Clear();
            mOperationGroups.Clear();
            mChangedEdges.Clear();
        }

        #region Finding elements

        /// <summary>
        /// The vertex at the position: in the group when one is given, else anywhere in the model.
        /// </summary>
        public WireframeVertex FindVertex(Vect3 pPosition, WireframeGroup pGroup = null)
        {
            if (pGroup != null)
                return pGroup.QueryExecutor.FindVertex(pPosition);
            return mVertices.FirstOrDefault(v => Apx.Equals(v.Coords, pPosition));
        }

        public WireframeEdge FindEdge(WireframeVertex pStart, WireframeVertex pEnd)
        {
            return pStart.AllEdges.FirstOrDefault(e => e.StartVertex == pStart && e.EndVertex == pEnd);
        }

        public WireframeEdge FindEdgeUndirected(WireframeVertex pA, WireframeVertex pB)
        {
            return pA.AllEdges.FirstOrDefault(e => e.OppositeVertex(pA) == pB);
        }

        public WireframeEdge FindEdgeUndirected(Vect3 pA, Vect3 pB)
        {
            return mEdges.FirstOrDefault(e => e.EqualsUndirected(new LineSegment3(pA, pB)));
        }

        /// <summary>
        /// The face whose loop runs through the vertices, in either direction and from any of
        /// them; in the group when one is given.
        /// </summary>
        public WireframeFace FindFace(IEnumerable<WireframeVertex> pVertices, WireframeGroup pGroup = null)
        {
            List<WireframeVertex> vertices = pVertices.ToList();
            if (vertices.Count == 0)
                return null;
            return vertices[0].AllFaces.FirstOrDefault(face =>
                (pGroup == null || face.Group == pGroup) && IsLoopOf(face, vertices));
        }

        public WireframeFace FindFace(IEnumerable<Vect3> pPositions)
        {
            List<Vect3> positions = pPositions.ToList();
            return mFaces.FirstOrDefault(face => face.Equals(positions));
        }

        private static bool IsLoopOf(WireframeFace pFace, List<WireframeVertex> pVertices)
        {
            List<WireframeVertex> loop = pFace.Verts.ToList();
            if (loop.Count != pVertices.Count)
                return false;
            int offset = loop.IndexOf(pVertices[0]);
            if (offset < 0)
                return false;
            bool forward = true, backward = true;
            for (int i = 0; i < loop.Count; i++)
            {
                forward &= loop[(offset + i) % loop.Count] == pVertices[i];
                backward &= loop[(offset - i + loop.Count) % loop.Count] == pVertices[i];
            }
            return forward || backward;
        }

        #endregion

        #region Face detection

        /// <summary>
        /// Detects the faces in the group of the running operation (else the default group).
        /// </summary>
        public void DetectFaces(bool pAllEdges)
        {
            DetectFaces(CurrentGroup, pAllEdges);
        }

        /// <summary>
        /// Makes faces of the closed loops of coplanar visible edges in the group that no face
        /// covers yet: for every plane spanned by two edges at a vertex, the group's edges in it
        /// are projected onto the plane and its regions become faces. Only planes through edges
        /// added in the running operation are looked at, unless pAllEdges is set.
        /// </summary>
        public void DetectFaces(WireframeGroup pGroup, bool pAllEdges = false)
        {
            ApproximateComparer apx = FaceDetectionApx;
            List<WireframeEdge> edges = pGroup.Edges.ToList();
            IEnumerable<WireframeEdge> seeds = pAllEdges ? edges : edges.Where(mChangedEdges.Contains).ToList();

            var planes = new List<Plane3>();
            foreach (WireframeEdge seed in seeds)
            {
                foreach (WireframeVertex vertex in new[] { seed.StartVertex, seed.EndVertex })
                {
                    foreach (WireframeEdge other in vertex.EdgesVisible)
                    {
                        Vect3 normal = Vect3.Cross(seed.EndVertex.Coords - seed.StartVertex.Coords, other.EndVertex.Coords - other.StartVertex.Coords);
                        if (other == seed || Apx.IsZero(normal.Length / (seed.Length * other.Length)))
                            continue;
                        var plane = new Plane3(vertex.Coords, Vect3.Normalize(normal));
                        if (!planes.Any(p => Apx.IsZero(Vect3.Cross(p.Normal, plane.Normal).Length) && p.ContainsPoint(vertex.Coords, ref apx)))
                            planes.Add(plane);
                    }
                }
            }

            foreach (Plane3 plane in planes)
            {
                List<WireframeEdge> inPlane = edges.Where(e => plane.ContainsPoint(e.StartVertex.Coords, ref apx) && plane.ContainsPoint(e.EndVertex.Coords, ref apx)).ToList();
                if (inPlane.Count < 3)
                    continue;
                foreach (List<WireframeVertex> loop in FindRegions(plane, inPlane))
                {
                    if (loop.Count >= 3 && FindFace(loop, pGroup) == null)
                        AddNewFace(loop, null, pGroup);
                }
            }
        }

        private static IEnumerable<List<WireframeVertex>> FindRegions(Plane3 pPlane, List<WireframeEdge> pEdges)
        {
            Vect3 origin = pEdges[0].StartVertex.Coords;
            Vect3 axisX = pEdges[0].Direction;
            Vect3 axisY = Vect3.Cross(pPlane.Normal, axisX);
            Func<Vect3, Vect2> project = p => new Vect2(Vect3.Dot(p - origin, axisX), Vect3.Dot(p - origin, axisY));

            var graph = new SimplePlanarGraph(Apx);
            var vertices = new Dictionary<SimpleVertex2, WireframeVertex>();
            foreach (WireframeEdge edge in pEdges)
            {
                vertices[graph.FindOrAddVertex(project(edge.StartVertex.Coords))] = edge.StartVertex;
                vertices[graph.FindOrAddVertex(project(edge.EndVertex.Coords))] = edge.EndVertex;
                graph.FindOrAddEdge(project(edge.StartVertex.Coords), project(edge.EndVertex.Coords));
            }
            // Unforced, the detector gives the inner regions clockwise and the outer rim of each
            // connected part counter-clockwise; the rim is no face. A region repeats its first
            // vertex at the end.
            return new RegionDetector2D<SimpleVertex2>(graph).FindRegions(false)
                .Where(region => SignedArea(region) < 0)
                .Select(region => region.Take(region.Length - 1).Reverse().Select(v => vertices[v]).ToList());
        }

        private static double SignedArea(SimpleVertex2[] pRegion)
        {
            double area = 0;
            for (int i = 0; i + 1 < pRegion.Length; i++)
                area += pRegion[i].Position.x * pRegion[i + 1].Position.y - pRegion[i + 1].Position.x * pRegion[i].Position.y;
            return area / 2;
        }

        #endregion

        #region Geometry

        /// <summary>
        /// The pieces of the line where the planes of the two faces meet that lie inside both
        /// faces. Parallel faces give none.
        /// </summary>
        public static List<LineSegment3> Intersect(WireframeFace pFaceA, WireframeFace pFaceB)
        {
            var result = new List<LineSegment3>();
            Vect3 direction = Vect3.Cross(pFaceA.Normal, pFaceB.Normal);
            if (Apx.IsZero(direction.Length))
                return result;
            direction = Vect3.Normalize(direction);

            // A point on both planes: from the first face's origin along the first plane, towards
            // the second.
            Vect3 inA = Vect3.Cross(direction, pFaceA.Normal);
            double step = Vect3.Dot(pFaceB.Origin - pFaceA.Origin, pFaceB.Normal) / Vect3.Dot(inA, pFaceB.Normal);
            Vect3 point = pFaceA.Origin + step * inA;

            List<Interval> inside = InsideIntervals(pFaceA, point, direction);
            List<Interval> insideB = InsideIntervals(pFaceB, point, direction);
            foreach (Interval a in inside)
            {
                foreach (Interval b in insideB)
                {
                    double from = System.Math.Max(a.Min, b.Min);
                    double to = System.Math.Min(a.Max, b.Max);
                    if (Apx.IsLess(from, to))
                        result.Add(new LineSegment3(point + from * direction, point + to * direction));
                }
            }
            return result;
        }

        /// <summary>
        /// The pieces where the plane cuts the faces of the model.
        /// </summary>
        public List<LineSegment3> GetSplittingLines(Plane3 pPlane)
        {
            return mFaces.SelectMany(face => Cut(face, pPlane)).ToList();
        }

        /// <summary>
        /// The pieces where the plane cuts the face; unless limited to the face, also the other
        /// faces: with pConnectedOnly only those whose pieces join the face's through common
        /// end points, otherwise every face of the model.
        /// </summary>
        public List<LineSegment3> GetSplittingLines(Plane3 pPlane, WireframeFace pFace, bool pLimitedToFace, bool pConnectedOnly = false)
        {
            if (pFace == null)
                return GetSplittingLines(pPlane);
            List<LineSegment3> result = Cut(pFace, pPlane);
            if (pLimitedToFace)
                return result;
            if (!pConnectedOnly)
                return result.Concat(mFaces.Where(face => face != pFace).SelectMany(face => Cut(face, pPlane))).ToList();

            var pending = mFaces.Where(face => face != pFace).ToDictionary(face => face, face => Cut(face, pPlane));
            bool grown = true;
            while (grown)
            {
                grown = false;
                foreach (var entry in pending.ToList())
                {
                    bool joins = entry.Value.Any(piece => result.Any(kept =>
                        Apx.Equals(piece.Start, kept.Start) || Apx.Equals(piece.Start, kept.End) ||
                        Apx.Equals(piece.End, kept.Start) || Apx.Equals(piece.End, kept.End)));
                    if (!joins)
                        continue;
                    result.AddRange(entry.Value);
                    pending.Remove(entry.Key);
                    grown = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The pieces of the line where the plane meets the face's plane that lie inside the face.
        /// A face parallel to the plane gives none.
        /// </summary>
        private static List<LineSegment3> Cut(WireframeFace pFace, Plane3 pPlane)
        {
            var result = new List<LineSegment3>();
            Vect3 normal = Vect3.Normalize(pPlane.Normal);
            Vect3 direction = Vect3.Cross(pFace.Normal, normal);
            if (Apx.IsZero(direction.Length))
                return result;
            direction = Vect3.Normalize(direction);

            // A point on both planes: from the face's origin along the face, towards the plane.
            Vect3 inFace = Vect3.Cross(direction, pFace.Normal);
            double planeOffset = pPlane.D / pPlane.Normal.Length;
            double step = -(Vect3.Dot(pFace.Origin, normal) + planeOffset) / Vect3.Dot(inFace, normal);
            Vect3 point = pFace.Origin + step * inFace;

            foreach (Interval inside in InsideIntervals(pFace, point, direction))
            {
                if (Apx.IsLess(inside.Min, inside.Max))
                    result.Add(new LineSegment3(point + inside.Min * direction, point + inside.Max * direction));
            }
            return result;
        }

        /// <summary>
        /// The parameter ranges of the line point + t * direction that lie inside the face: the
        /// crossings with the face's sides, sorted, taken in pairs.
        /// </summary>
        private static List<Interval> InsideIntervals(WireframeFace pFace, Vect3 pPoint, Vect3 pDirection)
        {
            var crossings = new List<double>();
            List<Vect3> loop = pFace.VertexCoordinates;
            Vect3 normal = pFace.Normal;
            Vect3 across = Vect3.Cross(normal, pDirection);
            for (int i = 0; i < loop.Count; i++)
            {
                Vect3 a = loop[i];
                Vect3 b = loop[(i + 1) % loop.Count];
                double da = Vect3.Dot(a - pPoint, across);
                double db = Vect3.Dot(b - pPoint, across);
                if ((da > 0) == (db > 0))
                    continue;
                Vect3 hit = a + (da / (da - db)) * (b - a);
                crossings.Add(Vect3.Dot(hit - pPoint, pDirection));
            }
            crossings.Sort();
            var intervals = new List<Interval>();
            for (int i = 0; i + 1 < crossings.Count; i += 2)
                intervals.Add(new Interval(crossings[i], crossings[i + 1]));
            return intervals;
        }

        #endregion

        #region Implementation of the commands

        protected Dictionary<string, WireframeElement> ElementLookup
        {
            get
            {
                if (mElementLookup == null)
                {
                    mElementLookup = new Dictionary<string, WireframeElement>();
                    foreach (WireframeElement element in mVertices.Concat<WireframeElement>(mEdges).Concat(mFaces))
                        mElementLookup[element.CustomId.Id] = element;
                }
                return mElementLookup;
            }
        }

        /// <summary>
        /// The vertex list under the name the derived models use.
        /// </summary>
        protected List<WireframeVertex> mVerts => mVertices;

        /// <summary>
        /// An element has come into the model's lists: it is attached and the model's event is
        /// raised. A derived model that fills the lists itself calls these too.
        /// </summary>
        protected void DoVertexAdded(WireframeVertex pVertex)
        {
            Attach(pVertex);
            VertexAdded?.Invoke(pVertex);
        }

        protected void DoVertexRemoved(WireframeVertex pVertex)
        {
            Detach(pVertex);
            VertexRemoved?.Invoke(pVertex);
        }

        protected void DoEdgeAdded(WireframeEdge pEdge)
        {
            Attach(pEdge);
            if (OperationState == OperationStates.ReceivingOperations)
                mChangedEdges.Add(pEdge);
            EdgeAdded?.Invoke(pEdge);
        }

        protected void DoEdgeRemoved(WireframeEdge pEdge)
        {
            Detach(pEdge);
            mChangedEdges.Remove(pEdge);
            EdgeRemoved?.Invoke(pEdge);
        }

        protected void DoFaceAdded(WireframeFace pFace)
        {
            Attach(pFace);
            pFace.Group?.InvalidateCoveringPlanes();
            FaceAdded?.Invoke(pFace);
        }

        protected void DoFaceRemoved(WireframeFace pFace)
        {
            Detach(pFace);
            pFace.Group?.InvalidateCoveringPlanes();
            FaceRemoved?.Invoke(pFace);
        }

        private void Attach(WireframeElement pElement)
        {
            if (pElement.IsAttached)
                throw new WireframeConsistencyException("The element is in the model already.");
            pElement.SetAttached(true);
        }

        private void Detach(WireframeElement pElement)
        {
            if (!pElement.IsAttached)
                throw new WireframeConsistencyException("The element is not in the model.");
            pElement.SetAttached(false);
        }

        internal void AddVertexImpl(WireframeVertex pVertex)
        {
            ElementLookup[pVertex.CustomId.Id] = pVertex;
            mVertices.Add(pVertex);
            DoVertexAdded(pVertex);
        }

        internal void RemoveVertexImpl(WireframeVertex pVertex)
        {
            if (pVertex.Degree > 0 || pVertex.FaceCount > 0)
                throw new WireframeConsistencyException("A vertex with edges or faces cannot be removed.");
            mVertices.Remove(pVertex);
            ElementLookup.Remove(pVertex.CustomId.Id);
            DoVertexRemoved(pVertex);
        }

        /// <summary>
        /// Links the edge to its vertices; with pWithVertices, vertices not in the model yet are
        /// added first.
        /// </summary>
        internal void AddEdgeImpl(WireframeEdge pEdge, bool pWithVertices)
        {
            if (pWithVertices)
            {
                foreach (WireframeVertex vertex in new[] { pEdge.StartVertex, pEdge.EndVertex })
                    if (!vertex.IsAttached)
                        AddVertexImpl(vertex);
            }
            ElementLookup[pEdge.CustomId.Id] = pEdge;
            mEdges.Add(pEdge);
            pEdge.StartVertex.AddEdgeLink(pEdge);
            pEdge.EndVertex.AddEdgeLink(pEdge);
            DoEdgeAdded(pEdge);
        }

        /// <summary>
        /// Unlinks the edge from its vertices; with pWithVertices, vertices left without edges
        /// and faces are removed too.
        /// </summary>
        internal void RemoveEdgeImpl(WireframeEdge pEdge, bool pWithVertices)
        {
            if (pEdge.FaceCount > 0)
                throw new WireframeConsistencyException("An edge with faces cannot be removed.");
            pEdge.StartVertex.RemoveEdgeLink(pEdge);
            pEdge.EndVertex.RemoveEdgeLink(pEdge);
            mEdges.Remove(pEdge);
            ElementLookup.Remove(pEdge.CustomId.Id);
            DoEdgeRemoved(pEdge);
            if (pWithVertices)
            {
                foreach (WireframeVertex vertex in new[] { pEdge.StartVertex, pEdge.EndVertex })
                    if (vertex.IsAttached && vertex.Degree == 0 && vertex.FaceCount == 0)
                        RemoveVertexImpl(vertex);
            }
        }

        internal void AddFaceImpl(WireframeFace pFace)
        {
            ElementLookup[pFace.CustomId.Id] = pFace;
            mFaces.Add(pFace);
            foreach (WireframeVertex vertex in pFace.Verts)
                vertex.AddFaceLink(pFace);
            foreach (WireframeEdge edge in pFace.AllEdges)
                edge.AddFaceLink(pFace);
            DoFaceAdded(pFace);
        }

        internal void RemoveFaceImpl(WireframeFace pFace)
        {
            foreach (WireframeVertex vertex in pFace.Verts)
                vertex.RemoveFaceLink(pFace);
            foreach (WireframeEdge edge in pFace.AllEdges)
                edge.RemoveFaceLink(pFace);
            mFaces.Remove(pFace);
            ElementLookup.Remove(pFace.CustomId.Id);
            DoFaceRemoved(pFace);
        }

        internal void AddHoleImpl(WireframeFace pHole, WireframeFace pContainerFace)
        {
            pContainerFace.AddHole(pHole);
            FaceChanged?.Invoke(pContainerFace);
        }

        internal void RemoveHoleImpl(WireframeFace pHole)
        {
            WireframeFace container = pHole.ContainerFace;
            container.RemoveHole(pHole);
            FaceChanged?.Invoke(container);
        }

        internal void AddSegmentedArcImpl(WireframeSegmentedArc pArc)
        {
            mArcs.Add(pArc);
            pArc.Wireframe = this;
            foreach (WireframeEdge edge in pArc.Edges)
                edge.Arc = pArc;
        }

        internal void RemoveSegmentedArcImpl(WireframeSegmentedArc pArc)
        {
            foreach (WireframeEdge edge in pArc.Edges)
                edge.Arc = null;
            pArc.Wireframe = null;
            mArcs.Remove(pArc);
        }

        internal void HideEdgeImpl(WireframeEdge pEdge, bool pHide)
        {
            pEdge.IsHidden = pHide;
            pEdge.Group?.InvalidateCoveringPlanes();
            EdgeChanged?.Invoke(pEdge);
        }

        internal void HideFaceImpl(WireframeFace pFace, bool pHide)
        {
            pFace.IsHidden = pHide;
            pFace.Group?.InvalidateCoveringPlanes();
            FaceChanged?.Invoke(pFace);
        }

        internal void ReverseFaceImpl(WireframeFace pFace)
        {
            pFace.Reverse();
            FaceChanged?.Invoke(pFace);
        }

        /// <summary>
        /// Puts the edge between other vertices; the faces on it keep their loops.
        /// </summary>
        internal void ReplaceEdgeImpl(WireframeEdge pEdge, WireframeVertex pNewStart, WireframeVertex pNewEnd)
        {
            pEdge.StartVertex.RemoveEdgeLink(pEdge);
            pEdge.EndVertex.RemoveEdgeLink(pEdge);
            pEdge.SetVertices(pNewStart, pNewEnd);
            pNewStart.AddEdgeLink(pEdge);
            pNewEnd.AddEdgeLink(pEdge);
            EdgeChanged?.Invoke(pEdge);
        }

        /// <summary>
        /// Moves the element from its group to another one; the model keeps it.
        /// </summary>
        internal void SetGroupImpl(WireframeElement pElement, WireframeGroup pGroup)
        {
            pElement.Group?.RemoveElementImpl(pElement);
            pElement.SetGroupImpl(pGroup);
            pGroup?.AddElementImpl(pElement);
        }

        internal void MoveVertexImpl(WireframeVertex pVertex, Vect3 pOffset)
        {
            pVertex.Coords = pVertex.Coords + pOffset;
            OnVertexMoved(pVertex);
        }

        internal void MoveVerticesFwdImpl(List<WireframeVertex> pVertices, List<Vect3> pOffsets)
        {
            for (int i = 0; i < pVertices.Count; i++)
                MoveVertexImpl(pVertices[i], pOffsets[i]);
        }

        internal void MoveVerticesBwdImpl(List<WireframeVertex> pVertices, List<Vect3> pOffsets)
        {
            for (int i = pVertices.Count - 1; i >= 0; i--)
                MoveVertexImpl(pVertices[i], -1 * pOffsets[i]);
        }

        internal void MoveObjectImpl(WireframeObject pObject, Vect3 pOffset)
        {
            foreach (WireframeVertex vertex in pObject.VerticesRecursive.ToList())
                MoveVertexImpl(vertex, pOffset);
            ObjectMoved?.Invoke(pObject);
        }

        internal void TransformObjectImpl(WireframeObject pObject, Matrix4x4 pTransform)
        {
            foreach (WireframeVertex vertex in pObject.VerticesRecursive.ToList())
            {
                vertex.Coords = pTransform.HomogeneTransform(vertex.Coords);
                OnVertexMoved(vertex);
            }
            pObject.QueryExecutor.Invalidate();
            ObjectMoved?.Invoke(pObject);
        }

        private void OnVertexMoved(WireframeVertex pVertex)
        {
            foreach (WireframeFace face in pVertex.AllFaces)
            {
                face.UpdateDerivedProperties();
                FaceChanged?.Invoke(face);
            }
            foreach (WireframeEdge edge in pVertex.AllEdges)
                EdgeChanged?.Invoke(edge);
            pVertex.Group?.InvalidateCoveringPlanes();
            VertexChanged?.Invoke(pVertex);
        }

        protected internal virtual void OnGroupAdded(WireframeGroup pGroup)
        {
        }

        protected internal virtual void OnGroupRemoved(WireframeGroup pGroup)
        {
        }

        #endregion

        #region Copy

        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            base.DeepCopyFrom(other, context);
            var model = (WireframeModel)other;
            RemoveChild(mRootGroup);
            mViewFilter = model.mViewFilter;
            mRootGroup = context.Duplicate(model.mRootGroup);
            mVertices = context.Duplicate(model.mVertices);
            mEdges = context.Duplicate(model.mEdges);
            mFaces = context.Duplicate(model.mFaces);
            mArcs = context.Duplicate(model.mArcs);
            // The copy draws its ids from the same counters, so they stay unique across both.
            GroupIdProvider = model.GroupIdProvider;
            ElementIdProvider = model.ElementIdProvider;
            if (WireframeDuplicationUtils.GetWireframeDuplicationSettings(context).AddCloneChildren)
                AddChild(mRootGroup);
        }

        #endregion
    }
}
