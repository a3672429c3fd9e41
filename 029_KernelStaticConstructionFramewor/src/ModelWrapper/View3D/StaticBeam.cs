/*
 * Models one beam of a 3D static framework as a chain of edges between a begin node and an end
 * node, with the point loads, line loads and supports attached to it. Constructors build a beam in
 * several ways: empty, as a copy, between two positions, by merging two beams that share a node,
 * or by splitting edges off an existing beam and shifting them by an offset. Beams built from
 * positions reuse framework nodes lying within 0.1 of a position, and they ask the framework for
 * fresh beam, node and edge IDs. UpdateEdges rebuilds the edge chain from whichever framework
 * nodes lie on the segment. ApplyRemove detaches the beam from its nodes and from the framework
 * lists, and the geometric tests use a tolerance of 0.1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    using Framework = Static3DFramework;

    public partial class StaticBeam
    {
        private int _id;

        /// <summary>
        /// Edges in chain order: UpdateEdges builds them from the begin node outward, and
        /// GetEdgeByDistance walks them in list order.
        /// </summary>
        private List<StaticEdge> _edges;

        private List<StaticPointLoad> _pointLoads;

        private List<StaticLineLoad> _lineLoads;

        private List<StaticSupport> _supports;

        private bool _canBeDivided;


        /// <summary>
        /// Copied unchanged into every beam derived from this one; defaults to 0.
        /// </summary>
        internal int _panelID;

        internal bool deletable;

        /// <summary>
        /// Set true when the edge list is replaced through the Edges setter or built by merging two
        /// beams; Initialize and CreateFromBeam reset it to false, and Copy carries it over.
        /// </summary>
        internal bool _edgesModified;

        internal bool _dislocationEnabled;

        /// <summary>
        /// _begin and _end are shared StaticNode objects, not copies; a beam built from positions
        /// adds itself to their ConnectedBeams, and ApplyRemove takes it out again.
        /// </summary>
        internal StaticNode _begin;

        internal StaticNode _end;

        internal H_StaticBeam.BeamType _beamType;

        internal double _turnAngle;

        /// <summary>
        /// The four limit IDs and _limitType are carried over unchanged into every beam derived
        /// from this one; only _limitType is exposed publicly.
        /// </summary>
        internal int _limitAbsoluteXId;

        internal int _limitRelativeXId;

        internal int _limitAbsoluteYId;

        internal int _limitRelativeYId;

        internal int _limitType;


        /// <summary>
        /// Splits removedEdges off originBeam into a new beam shifted by offset, moving along the
        /// supports and point loads that belong to those edges.
        /// </summary>
        public StaticBeam(StaticBeam originBeam, List<StaticEdge> removedEdges, Vect3 offset, Framework framework)
        {
            this.CreateFromBeamAndEdges(originBeam, removedEdges, offset, framework);
        }

        /// <summary>
        /// Single-edge form of the constructor above.
        /// </summary>
        public StaticBeam(StaticBeam originBeam, StaticEdge removedEdge, Vect3 offset, Framework framework)
        {
            List<StaticEdge> list = new List<StaticEdge>();
            list.Add(removedEdge);
            this.CreateFromBeamAndEdges(originBeam, list, offset, framework);
        }

        /// <summary>
        /// Builds a beam with a new ID between two positions, taking the other properties from
        /// originBeam.
        /// </summary>
        public StaticBeam(StaticBeam originBeam, Vect3 begin, Vect3 end, Framework framework)
        {
            this.CreateFromBeam(originBeam, begin, end, framework);
        }

        /// <summary>
        /// Merges originBeam with connectedBeam, which must share an end node, into one beam
        /// running from originBeam's far end to connectedBeam's far end. The ID and all properties
        /// come from originBeam; the load and support lists start empty.
        /// </summary>
        public StaticBeam(StaticBeam originBeam, StaticBeam connectedBeam)
        {
            this.Initialize();
            this._id = originBeam._id;
            this._panelID = originBeam._panelID;
            this._beamType = originBeam._beamType;
            this._turnAngle = originBeam._turnAngle;
            this._limitAbsoluteXId = originBeam._limitAbsoluteXId;
            this._limitRelativeXId = originBeam._limitRelativeXId;
            this._limitAbsoluteYId = originBeam._limitAbsoluteYId;
            this._limitRelativeYId = originBeam._limitRelativeYId;
            this._limitType = originBeam._limitType;
            this.deletable = originBeam.deletable;
            this._dislocationEnabled = originBeam._dislocationEnabled;
            this._canBeDivided = originBeam._canBeDivided;
            this._edgesModified = true;
            StaticNode outerNode = null;
            StaticNode sharedNode = null;
            StaticNode farNode = null;
            // The four cases cover each pairing of ends; e.g. origin A–B and connected B–C (origin
            // end equals connected begin) gives outer A, shared B, far C.
            if (originBeam._begin.ID == connectedBeam._begin.ID)
            {
                outerNode = originBeam._end;
                sharedNode = originBeam._begin;
                farNode = connectedBeam._end;
            }
            else
            {
                if (originBeam._begin.ID == connectedBeam._end.ID)
                {
                    outerNode = originBeam._end;
                    sharedNode = originBeam._begin;
                    farNode = connectedBeam._begin;
                }
                else
                {
                    if (originBeam._end.ID == connectedBeam._begin.ID)
                    {
                        outerNode = originBeam._begin;
                        sharedNode = originBeam._end;
                        farNode = connectedBeam._end;
                    }
                    else
                    {
                        if (originBeam._end.ID == connectedBeam._end.ID)
                        {
                            outerNode = originBeam._begin;
                            sharedNode = originBeam._end;
                            farNode = connectedBeam._begin;
                        }
                    }
                }
            }
            this._begin = outerNode;
            this._end = farNode;
            // The bridging edge replaces the edges on both sides that touch the shared node,
            // running from the node beside it on the origin side to the node beside it on the
            // connected side. With single-edge beams A–B and B–C the lookups return A and C, so
            // the edge is A–C.
            StaticEdge staticEdge = new StaticEdge(this, this.GetNodeNextToShared(originBeam._edges, sharedNode, outerNode), this.GetNodeNextToShared(connectedBeam._edges, sharedNode, farNode));
            staticEdge.ID = 0;
            // Two single-edge beams need nothing more: the bridge is the whole beam and keeps the
            // origin edge's ID.
            if (originBeam._edges.Count == 1 && connectedBeam._edges.Count == 1)
            {
                this._begin = outerNode;
                staticEdge.ID = originBeam._edges[0].ID;
                this._edges.Add(staticEdge);
                return;
            }
            List<StaticEdge> originEdges = originBeam._edges;
            List<StaticEdge> connectedEdges = connectedBeam._edges;
            // Capacity is only a size hint; the result holds one edge fewer than the sum when each
            // side has exactly one edge touching the shared node.
            this._edges.Capacity = connectedEdges.Count + originEdges.Count;
            foreach (StaticEdge current in originBeam._edges)
            {
                // Edges that touch the shared node are not copied. The single new edge between the
                // nodes next to the shared node stands in for them and takes the ID of the last such
                // origin edge.
                if (current.BeginNode.ID != sharedNode.ID && current.EndNode.ID != sharedNode.ID)
                {
                    StaticEdge copiedEdge = new StaticEdge(this, current.BeginNode, current.EndNode);
                    copiedEdge.ID = current.ID;
                    this._edges.Add(copiedEdge);
                }
                else
                {
                    staticEdge.ID = current.ID;
                }
            }
            // Order of the result: the remaining origin edges in their original order, then the
            // bridge, then the remaining connected edges.
            this._edges.Add(staticEdge);
            foreach (StaticEdge current in connectedBeam._edges)
            {
                if (current.BeginNode.ID != sharedNode.ID && current.EndNode.ID != sharedNode.ID)
                {
                    StaticEdge copiedEdge = new StaticEdge(this, current.BeginNode, current.EndNode);
                    copiedEdge.ID = current.ID;
                    this._edges.Add(copiedEdge);
                }
                else
                {
                    // The connected side supplies the bridge ID only when no origin edge touched
                    // the shared node, which leaves the ID at 0.
                    if (staticEdge.ID == 0)
                    {
                        staticEdge.ID = current.ID;
                    }
                }
            }
        }

        /// <summary>
        /// Shallow copy: the lists are new, but their edges, loads and supports, and the end nodes,
        /// are the same objects as in copy.
        /// </summary>
        public StaticBeam(StaticBeam copy)
        {
            this.Copy(copy);
        }

        /// <summary>
        /// Creates a beam with the given ID and default properties; the end nodes stay null and the
        /// lists stay empty.
        /// </summary>
        public StaticBeam(int id)
        {
            this._id = id;
            this.Initialize();
        }

        /// <summary>
        /// Resets every field except _id to its default, so constructors that copy properties must
        /// call it first, as CreateFromBeam and the merge constructor do.
        /// </summary>
        private void Initialize()
        {
            this._edgesModified = false;
            this._edges = new List<StaticEdge>();
            this._pointLoads = new List<StaticPointLoad>();
            this._lineLoads = new List<StaticLineLoad>();
            this._supports = new List<StaticSupport>();
            this._begin = null;
            this._end = null;
            this.deletable = true;
            this._dislocationEnabled = true;
            this._canBeDivided = true;
            this._panelID = 0;
            this._beamType = H_StaticBeam.BeamType.RegularBeam;
            this._turnAngle = 0.0;
            this._limitAbsoluteXId = 0;
            this._limitRelativeXId = 0;
            this._limitAbsoluteYId = 0;
            this._limitRelativeYId = 0;
            this._limitType = 0;
        }

        private void Copy(StaticBeam copy)
        {
            this._id = copy._id;
            this._panelID = copy._panelID;
            this._edges = new List<StaticEdge>(copy._edges);
            this._pointLoads = new List<StaticPointLoad>(copy._pointLoads);
            this._lineLoads = new List<StaticLineLoad>(copy._lineLoads);
            this._supports = new List<StaticSupport>(copy._supports);
            this._beamType = copy._beamType;
            this._turnAngle = copy._turnAngle;
            this._limitAbsoluteXId = copy._limitAbsoluteXId;
            this._limitRelativeXId = copy._limitRelativeXId;
            this._limitAbsoluteYId = copy._limitAbsoluteYId;
            this._limitRelativeYId = copy._limitRelativeYId;
            this._limitType = copy._limitType;
            this.deletable = copy.deletable;
            this._dislocationEnabled = copy._dislocationEnabled;
            this._edgesModified = copy._edgesModified;
            this._begin = copy._begin;
            this._end = copy._end;
            this._canBeDivided = copy._canBeDivided;
        }

        /// <summary>
        /// Gives the beam a fresh framework ID, copies originBeam's properties, attaches the beam
        /// to nodes within 0.1 of begin and end, and rebuilds its edges.
        /// </summary>
        private void CreateFromBeam(StaticBeam originBeam, Vect3 begin, Vect3 end, Framework framework)
        {
            this.Initialize();
            this._id = framework.GetNextBeamId();
            this._panelID = originBeam._panelID;
            this._beamType = originBeam._beamType;
            this._turnAngle = originBeam._turnAngle;
            this._limitAbsoluteXId = originBeam._limitAbsoluteXId;
            this._limitRelativeXId = originBeam._limitRelativeXId;
            this._limitAbsoluteYId = originBeam._limitAbsoluteYId;
            this._limitRelativeYId = originBeam._limitRelativeYId;
            this._limitType = originBeam._limitType;
            this.deletable = originBeam.deletable;
            this._dislocationEnabled = originBeam._dislocationEnabled;
            this._canBeDivided = originBeam._canBeDivided;
            this._edgesModified = false;
            this._begin = this.GetOrCreateNode(begin, framework);
            this._end = this.GetOrCreateNode(end, framework);
            // The beam must be in both nodes' ConnectedBeams before UpdateEdges runs, because
            // UpdateEdges ignores nodes with no connected beam and would otherwise leave the end
            // nodes out of the chain.
            this._begin.ConnectedBeams.Add(this);
            this._end.ConnectedBeams.Add(this);
            this.UpdateEdges(framework);
        }

        /// <summary>
        /// Each removed edge contributes its begin and end node. The begin node nearest
        /// originBeam's begin and the end node nearest originBeam's end become the new beam's
        /// endpoints after shifting by offset.
        /// </summary>
        private void CreateFromBeamAndEdges(StaticBeam originBeam, List<StaticEdge> removedEdges, Vect3 offset, Framework framework)
        {
            if (removedEdges.Count == 0)
            {
                throw new Exception("StaticBeam::CreateFromBeamAndEdges : trying to create beam from none edges");
            }
            // The first edge always replaces these zero positions, since any finite distance is
            // below double.MaxValue; on ties the earlier node stays, because the test is strict.
            Vect3 beginPosition = Vect3.Zero;
            Vect3 endPosition = Vect3.Zero;
            double minBeginDistance = double.MaxValue;
            double minEndDistance = double.MaxValue;
            List<StaticNode> list = new List<StaticNode>();
            foreach (StaticEdge current in removedEdges)
            {
                double beginDistance = this.GetDistance(originBeam._begin.GetPosition(), current.BeginNode.GetPosition());
                double endDistance = this.GetDistance(originBeam._end.GetPosition(), current.EndNode.GetPosition());
                if (minBeginDistance > beginDistance)
                {
                    beginPosition = current.BeginNode.GetPosition();
                    minBeginDistance = beginDistance;
                }
                if (minEndDistance > endDistance)
                {
                    endPosition = current.EndNode.GetPosition();
                    minEndDistance = endDistance;
                }
                list.Add(current.BeginNode);
                list.Add(current.EndNode);
            }
            // Keeps one copy of each node that occurs in two or more removed edges and drops nodes
            // seen once; e.g. edges A–B and B–C give A, B, B, C and leave only B, the inner node
            // of the run.
            for (int i = 0; i < list.Count; i++)
            {
                StaticNode candidate = list[i];
                bool duplicateFound = false;
                for (int j = i + 1; j < list.Count; j++)
                {
                    StaticNode node = list[j];
                    if (node == candidate)
                    {
                        list.RemoveAt(j);
                        duplicateFound = true;
                        break;
                    }
                }
                if (!duplicateFound)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
            // Only these inner nodes are moved, and they move before CreateFromBeam so that
            // UpdateEdges can find them on the shifted segment. The outer endpoints stay put: the
            // new beam attaches to whatever node sits at their shifted positions, creating one if
            // none lies within 0.1.
            for (int k = 0; k < list.Count; k++)
            {
                Vect3 position = list[k].GetPosition();
                Vect3 vect = new Vect3(position.x + offset.x, position.y + offset.y, position.z + offset.z);
                list[k].SetPosition(vect);
            }
            Vect3 begin = new Vect3(beginPosition.x + offset.x, beginPosition.y + offset.y, beginPosition.z + offset.z);
            Vect3 end = new Vect3(endPosition.x + offset.x, endPosition.y + offset.y, endPosition.z + offset.z);
            this.CreateFromBeam(originBeam, begin, end, framework);
            int l = 0;
            // After a support is taken from originBeam, l-- and the l++ at the bottom cancel out,
            // so the next support, which slides into the same index, is not skipped.
            while (l < originBeam._supports.Count)
            {
                StaticSupport staticSupport = originBeam._supports[l];
                // A support on an inner node uses that node's already shifted position. Any other
                // support is tested at its node's position plus offset, without moving that node
                // yet.
                Vect3 supportPosition = list.Contains(staticSupport.Node) ? staticSupport.Node.GetPosition() : new Vect3(staticSupport.Node.x + offset.x, staticSupport.Node.y + offset.y, staticSupport.Node.z + offset.z);
                Vect3 beamEnd = this._end.GetPosition();
                Vect3 beamBegin = this._begin.GetPosition();
                // Only supports lying on the new segment within the 0.1 tolerance move to the new
                // beam.
                if (this.IsPointOnLine(supportPosition, beamBegin, beamEnd))
                {
                    originBeam._supports.Remove(staticSupport);
                    l--;
                    this._supports.Add(staticSupport);
                    // ConnectedToBeam is redirected only when it was set; a null stays null.
                    if (staticSupport.ConnectedToBeam != null)
                    {
                        staticSupport.ConnectedToBeam = this;
                    }
                    // A support within 0.1 of the new begin or end is rehung onto that node, which
                    // updates the ConnectedSupports lists of both the old and the new node.
                    Vect3 difference = new Vect3(this._begin.x - supportPosition.x, this._begin.y - supportPosition.y, this._begin.z - supportPosition.z);
                    if (difference.Length < 0.1)
                    {
                        staticSupport.Node.ConnectedSupports.Remove(staticSupport);
                        this._begin.ConnectedSupports.Add(staticSupport);
                        staticSupport.Node = this._begin;
                    }
                    else
                    {
                        difference = new Vect3(this._end.x - supportPosition.x, this._end.y - supportPosition.y, this._end.z - supportPosition.z);
                        if (difference.Length < 0.1)
                        {
                            staticSupport.Node.ConnectedSupports.Remove(staticSupport);
                            this._end.ConnectedSupports.Add(staticSupport);
                            staticSupport.Node = this._end;
                        }
                        else
                        {
                            // For a support in the middle of the segment, look for another beam on
                            // its node besides originBeam. If there is none, the node is moved to
                            // the shifted position; otherwise the support goes to the first such
                            // beam instead of this one.
                            StaticBeam staticBeam = null;
                            foreach (StaticBeam beam in staticSupport.Node.ConnectedBeams)
                            {
                                if (beam == originBeam)
                                {
                                    continue;
                                }
                                staticBeam = beam;
                                break;
                            }
                            if (staticBeam == null)
                            {
                                staticSupport.Node.SetPosition(supportPosition);
                            }
                            else
                            {
                                this._supports.Remove(staticSupport);
                                staticBeam._supports.Add(staticSupport);
                                if (staticSupport.ConnectedToBeam != null)
                                {
                                    staticSupport.ConnectedToBeam = staticBeam;
                                }
                            }
                        }
                    }
                }
                l++;
            }
            // Point loads on any removed edge move to the new beam, are reassigned to its first
            // edge and have their saved position shifted; m-- keeps the loop from skipping the
            // load that slides into index m.
            for (int m = 0; m < originBeam._pointLoads.Count; m++)
            {
                StaticPointLoad staticPointLoad = originBeam._pointLoads[m];
                for (int n = 0; n < removedEdges.Count; n++)
                {
                    StaticEdge staticEdge = removedEdges[n];
                    if (staticPointLoad.EdgeId == staticEdge.ID)
                    {
                        originBeam._pointLoads.RemoveAt(m);
                        m--;
                        this._pointLoads.Add(staticPointLoad);
                        staticPointLoad._parent = this;
                        staticPointLoad.EdgeId = this._edges[0].ID;
                        Vect3 savedPosition = staticPointLoad._savedPosition;
                        staticPointLoad._savedPosition = new Vect3(savedPosition.x + offset.x, savedPosition.y + offset.y, savedPosition.z + offset.z);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the beam's registration: removes it from its end nodes' beam lists, its edges
        /// from those two nodes' edge lists, its point loads and supports from the framework lists,
        /// and finally the beam itself from framework.Beams. Only the two end nodes are visited.
        /// </summary>
        private void ApplyRemove(Framework framework)
        {
            if (this._begin.ConnectedBeams.Contains(this))
            {
                this._begin.ConnectedBeams.Remove(this);
            }
            if (this._end.ConnectedBeams.Contains(this))
            {
                this._end.ConnectedBeams.Remove(this);
            }
            foreach (StaticEdge current in this._edges)
            {
                if (this._begin.ConnectedEdges.Contains(current))
                {
                    this._begin.ConnectedEdges.Remove(current);
                }
                if (this._end.ConnectedEdges.Contains(current))
                {
                    this._end.ConnectedEdges.Remove(current);
                }
            }
            foreach (StaticPointLoad pointLoad in this._pointLoads)
            {
                if (framework.PointLoads.Contains(pointLoad))
                {
                    framework.PointLoads.Remove(pointLoad);
                }
            }
            foreach (StaticSupport support in this._supports)
            {
                if (framework.Supports.Contains(support))
                {
                    framework.Supports.Remove(support);
                }
            }
            framework.Beams.Remove(this);
        }

        /// <summary>
        /// Rebuilds the edge chain from scratch. Every framework node that has a connected beam and
        /// lies on this beam is sorted by distance from the begin node, and consecutive nodes are
        /// joined by new edges with fresh IDs. E.g. begin at 0, nodes at 2 and 5 and end at 8 give
        /// edges begin–2, 2–5 and 5–end.
        /// </summary>
        internal void UpdateEdges(Framework framework)
        {
            this._edges.Clear();
            SortedList<double, StaticNode> sortedList = new SortedList<double, StaticNode>();
            foreach (StaticNode current in framework.Nodes)
            {
                if (current.ConnectedBeams.Count != 0 && this.IsNodeOnBeam(current, this))
                {
                    double distanceFromBegin = new Vect3(current.x - this._begin.x, current.y - this._begin.y, current.z - this._begin.z).Length;
                    // SortedList rejects duplicate keys, so a node at the same distance as one
                    // already listed is pushed back in 0.1 steps; two nodes both at 4.0 are keyed
                    // 4.0 and 4.1, and the later one follows in the chain.
                    if (sortedList.ContainsKey(distanceFromBegin))
                    {
                        do
                        {
                            distanceFromBegin += 0.1;
                        }
                        while (sortedList.ContainsKey(distanceFromBegin));
                    }
                    sortedList.Add(distanceFromBegin, current);
                }
            }
            StaticNode beginNode = this._begin;
            foreach (StaticNode node in sortedList.Values)
            {
                // The begin node is keyed at distance 0 and only starts the chain; every other
                // node ends one edge and begins the next.
                if (node != this._begin)
                {
                    StaticEdge staticEdge = new StaticEdge(this, beginNode, node);
                    staticEdge.ID = framework.GetNextEdgeId();
                    this._edges.Add(staticEdge);
                    beginNode = node;
                }
            }
        }

        /// <summary>
        /// Adds one wireframe edge per beam edge, named "edge" plus the edge ID. allNodes must hold
        /// a vertex for every node ID the edges use, or the dictionary lookup throws
        /// KeyNotFoundException.
        /// </summary>
        internal void ToWireframe(Welnevan.Wireframe.WireframeModel wireFrame, Dictionary<int, Welnevan.Wireframe.WireframeVertex> allNodes)
        {
            foreach (StaticEdge current in this._edges)
            {
                int edgeId = current.ID;
                wireFrame.AddEdge(allNodes[current.BeginNode.ID], allNodes[current.EndNode.ID], string.Concat("edge", edgeId.ToString()));
            }
        }

        /// <summary>
        /// Walks the edges in list order, adding up their sizes, and returns the first edge whose
        /// running end reaches distance. With sizes 3 and 4, distance 5 gives the second edge (3
        /// &lt; 5, 7 ≥ 5). A distance of 0 or less gives the first edge, and anything past 7 gives
        /// null, as does an empty list.
        /// </summary>
        public StaticEdge GetEdgeByDistance(double distance)
        {
            double coveredLength = 0.0;
            foreach (StaticEdge current in this._edges)
            {
                double size = current.Size;
                double total = size + coveredLength;
                if (total >= distance)
                {
                    return current;
                }
                coveredLength = total;
            }
            return null;
        }

        public int ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Replacing the list marks the edges as modified; changing the returned list in place does
        /// not.
        /// </summary>
        public List<StaticEdge> Edges
        {
            get
            {
                return this._edges;
            }
            set
            {
                this._edgesModified = true;
                this._edges = value;
            }
        }

        public List<StaticPointLoad> PointLoads
        {
            get
            {
                return this._pointLoads;
            }
            set
            {
                this._pointLoads = value;
            }
        }

        public List<StaticLineLoad> LineLoads
        {
            get
            {
                return this._lineLoads;
            }
            set
            {
                this._lineLoads = value;
            }
        }

        public List<StaticSupport> Supports
        {
            get
            {
                return this._supports;
            }
            set
            {
                this._supports = value;
            }
        }

        public bool IsDeletable
        {
            get
            {
                return this.deletable;
            }
        }

        public bool DislocationEnabled
        {
            get
            {
                return this._dislocationEnabled;
            }
        }

        public bool CanBeDivided
        {
            get
            {
                return this._canBeDivided;
            }
        }

        public StaticNode BeginNode
        {
            get
            {
                return this._begin;
            }
        }

        public StaticNode EndNode
        {
            get
            {
                return this._end;
            }
        }

        public int PanelID
        {
            get
            {
                return this._panelID;
            }
        }

        public int LimitType
        {
            get
            {
                return this._limitType;
            }
        }

        /// <summary>
        /// A node counts as on the beam if it is one of the end node objects or lies within
        /// tolerance of the segment between them.
        /// </summary>
        private bool IsNodeOnBeam(StaticNode node, StaticBeam beam)
        {
            return beam._begin == node || (beam._end == node || this.IsPointOnLine(node.GetPosition(), beam._begin.GetPosition(), beam._end.GetPosition()));
        }

        /// <summary>
        /// The point is on the segment when its distances to both ends add up to the segment length
        /// within 0.1. For ends (0,0,0) and (10,0,0), the point (5,0.5,0) gives 5.025 + 5.025 =
        /// 10.05 and passes, while (5,1,0) gives 10.198 and fails. Points up to about 0.05 beyond
        /// either end also pass.
        /// </summary>
        private bool IsPointOnLine(Vect3 point, Vect3 linePoint1, Vect3 linePoint2)
        {
            Vect3 toLinePoint1 = new Vect3(linePoint1.x - point.x, linePoint1.y - point.y, linePoint1.z - point.z);
            Vect3 toLinePoint2 = new Vect3(linePoint2.x - point.x, linePoint2.y - point.y, linePoint2.z - point.z);
            Vect3 lineSegment = new Vect3(linePoint1.x - linePoint2.x, linePoint1.y - linePoint2.y, linePoint1.z - linePoint2.z);
            double distanceSum = toLinePoint2.Length + toLinePoint1.Length;
            return System.Math.Abs(distanceSum - lineSegment.Length) < 0.1;
        }

        /// <summary>
        /// True when the two positions lie less than 0.1 apart.
        /// </summary>
        private bool ApproximateEquals(Vect3 v1, Vect3 v2)
        {
            return new Vect3(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z).Length < 0.1;
        }

        private double GetDistance(Vect3 v1, Vect3 v2)
        {
            return new Vect3(v1.x - v2.x, v1.y - v2.y, v1.z - v2.z).Length;
        }

        private double GetDistance(StaticNode n1, StaticNode n2)
        {
            return this.GetDistance(n1.GetPosition(), n2.GetPosition());
        }

        /// <summary>
        /// Returns the other end of the first edge in the list that touches sharedNode, matched by
        /// ID. fallback is returned when sharedNode is null or when no edge touches it.
        /// </summary>
        private StaticNode GetNodeNextToShared(List<StaticEdge> edges, StaticNode sharedNode, StaticNode fallback)
        {
            if (sharedNode == null)
            {
                return fallback;
            }
            foreach (StaticEdge edge in edges)
            {
                if (edge.BeginNode.ID == sharedNode.ID)
                {
                    return edge.EndNode;
                }
                if (edge.EndNode.ID == sharedNode.ID)
                {
                    return edge.BeginNode;
                }
            }
            return fallback;
        }

        /// <summary>
        /// Reuses the first node in framework.Nodes that lies within 0.1 of position. Otherwise it
        /// creates a node with the next node ID at exactly that position and adds it to the
        /// framework.
        /// </summary>
        private StaticNode GetOrCreateNode(Vect3 position, Framework framework)
        {
            foreach (StaticNode current in framework.Nodes)
            {
                Vect3 nodePosition = current.GetPosition();
                if (this.ApproximateEquals(nodePosition, position))
                {
                    return current;
                }
            }
            StaticNode staticNode = new StaticNode(framework.GetNextNodeId());
            staticNode.SetPosition(position);
            framework.Nodes.Add(staticNode);
            return staticNode;
        }
    }
}
