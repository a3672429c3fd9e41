/*
 * Keeps an ordered list of building blocks and the connections between them, writes both to XML
 * and reads them back, rebuilds one merged wireframe from the blocks, and offers static 3D
 * geometry helpers. Serialize writes the blocks in list order, then walks the connection graph
 * breadth-first and passes each connection to SerializeConnection, which appends to the document
 * and node that Serialize stored in fields just before the walk. Deserialize rebuilds the blocks
 * in document order, then reads connection faces in a second pass and connections last.
 * RecreateWireframe must run its three steps in order: clear the target, build each block in a
 * scratch model and merge it along a connection to an already merged block, then refresh the
 * covering planes. The static helpers cover segment intersection, collinearity, angles, rotations
 * and plane–line intersection.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using System.Collections.Generic;


namespace Welnevan.ParametricBlocks
{
    using Math = System.Math;

    /// <summary>
    /// The block order in mBlocks matters: index 0 is where wireframe building and connection
    /// collection start, and Deserialize pairs mBlocks[i] with the i-th XML block node. The
    /// non-generic enumerator yields the blocks in insertion order.
    /// </summary>
    public class BuildingBlockChain : AmadeusObject, IEnumerable
    {

        /// <summary>
        /// Data key set to true on a sloped edge (neither vertical nor horizontal, outer enclosing
        /// angle above π) when a vertex has two or more such edges; see CreateNewWireframe.
        /// </summary>
        public static readonly String LightweightProfile = "lightweightProfile";
        /// <summary>
        /// Data key on such a vertex holding the largest angle, in radians, between the XY
        /// projections of those edges, as computed by GetLargestEnclosingAngle.
        /// </summary>
        public static readonly String RadiantAngle = "radiantAngle";

        /// <summary>
        /// Result of Intersection: the point found, plus where that point lies on each segment. The
        /// three flag getters are computed only from FirstLine and SecondLine.
        /// </summary>
        public struct IntersectionBetween2Line
        {
            private bool mExistIntersectionPointLineMode;
            private bool mExistIntersectionPointSectionMode;
            private bool mContinuousLine;
            
            /// <summary>
            /// Stays the zero vector when Intersection finds no common point.
            /// </summary>
            public Vect3 InterserctionPoint;
            public IntersectionOn FirstLine;
            public IntersectionOn SecondLine;
            
            /// <summary>
            /// True when the infinite lines meet, even if the point lies beyond one or both
            /// segments.
            /// </summary>
            public bool ExistIntersectionPointLineMode
            {
                get { return !(FirstLine== IntersectionOn.None || SecondLine== IntersectionOn.None); }
                set { mExistIntersectionPointLineMode = value; }
            }

            /// <summary>
            /// True only when the point lies on both segments, endpoints included, so ExternalPoint
            /// on either side makes it false.
            /// </summary>
            public bool ExistIntersectionPointSectionMode
            {
                get { return !(FirstLine == IntersectionOn.None || FirstLine==IntersectionOn.ExternalPoint || SecondLine == IntersectionOn.None || SecondLine == IntersectionOn.ExternalPoint); }
                set { mExistIntersectionPointSectionMode=value; }
            }

            /// <summary>
            /// True when the point is an endpoint of both segments; e.g. (0,0,0)-(1,0,0) and
            /// (1,0,0)-(1,1,0) give EndPoint and StartPoint, so true.
            /// </summary>
            public bool ContinuousLine
            {
                get { return (FirstLine == IntersectionOn.StartPoint || FirstLine == IntersectionOn.EndPoint)  
                        && (SecondLine == IntersectionOn.StartPoint || SecondLine == IntersectionOn.EndPoint); }
                set { mContinuousLine = value; }
            }
        
        }
        /// <summary>
        /// None means no common point; ExternalPoint means the point is on the extended line but
        /// outside the segment's bounding box.
        /// </summary>
        public enum IntersectionOn
        { None=0,StartPoint=1, EndPoint=2,InternalPoint=3, ExternalPoint=4 }
        
        
        [Skip]
        private XmlDocument mDocument;
        [Skip]
        private XmlNode mConnectionsNode;

        /// <summary>
        /// The wireframe that RecreateWireframe clears and refills; the constructors link it back
        /// to this chain.
        /// </summary>
        [Ref]
        public BuildingBlockWireframeObject WireframeObject { get; protected set; }
        
        // the chain contains a number of building blocks
        // ... the blocks are numbered and refer to previous blocks
        private readonly List<BuildingBlock> mBlocks = new List<BuildingBlock>();

        // ... and a number of connections between the blocks
        private readonly List<Connection> mConnections = new List<Connection>();
        
        /// <summary>
        /// Linear search that returns the first block with a matching Id, or null; Contains(Guid)
        /// relies on this null.
        /// </summary>
        public BuildingBlock this[Guid id]
        {
            get { return mBlocks.FirstOrDefault(block => id == block.Id); }
        }
        public IEnumerable<BuildingBlock> Blocks
        {
            get { return mBlocks; }
        }
        public IEnumerable<Connection> Connections
        {
            get { return mConnections; }
        }
        public int BlockCount
        {
            get { return mBlocks.Count; }
        }
        // read only properties / utility
        public bool Contains(Guid pId)
        {
            return this[pId] != null;
        }
        public bool Contains(BuildingBlock block)
        {
            return mBlocks.Contains(block);
        }
        /// <summary>
        /// True only when every block agrees; for a chain with no blocks All returns true.
        /// </summary>
        internal bool HideFacesWithHiddenEdges
        {
            get { return Blocks.All(b => b.HideFacesWithHiddenEdges); }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return mBlocks.GetEnumerator();
        }


        // constructors
        protected internal BuildingBlockChain()
            : base(null)
        { }
        /// <summary>
        /// Gives the chain a fresh random Guid.
        /// </summary>
        protected internal BuildingBlockChain(BuildingBlockWireframeObject pObject, IViewContext pViewContext)
            : this(Guid.NewGuid(), pObject, pViewContext)
        { }
        /// <summary>
        /// Sets the two-way link, so pObject must not be null, and after this call
        /// pObject.BuildingBlockChain points at this chain.
        /// </summary>
        protected internal BuildingBlockChain(Guid pId, BuildingBlockWireframeObject pObject, IViewContext pViewContext)
            : base(pId, pViewContext)
        {
            WireframeObject = pObject;
            pObject.BuildingBlockChain = this;
        }
        /// <summary>
        /// Returns an empty chain built with the parameterless constructor; no blocks, connections
        /// or wireframe are copied here.
        /// </summary>
        protected override ProjectElement CreateClone(DuplicationContext ctx)
        {
            return new BuildingBlockChain();
        }
        /// <summary>
        /// Without a factory the copy gets the same WireframeObject and ViewContext, and its
        /// constructor points that wireframe's BuildingBlockChain at the copy. Two passes are
        /// needed: the first makes shallow copies and fills the old-to-new map, and the second lets
        /// each copy swap its references to old blocks for new ones, which works only once the map
        /// is complete. The copy's mConnections list is not filled in this method.
        /// </summary>
        public BuildingBlockChain DeepCopy(BuildingBlockChainFactory factory = null) {
            BuildingBlockChain bbChain;

            if (factory != null)
                bbChain = factory.CreateChain(WireframeObject, ViewContext);
            else
                bbChain = new BuildingBlockChain(WireframeObject, ViewContext);
            // Maps each original block to its copy; Add throws if mBlocks holds the same block
            // twice.
            Dictionary<BuildingBlock, BuildingBlock> replacements = new Dictionary<BuildingBlock, BuildingBlock>();
            // Starts empty and is handed to every ReplaceReferences call; it is not read again in
            // this method.
            Dictionary<BuildingBlock, List<Connection>> referenceReplacements = new Dictionary<BuildingBlock, List<Connection>>();
            foreach (BuildingBlock bb in mBlocks)
            {
                BuildingBlock newBb = (BuildingBlock)bb.ShallowCopy();
                newBb.Chain = bbChain;
                bbChain.mBlocks.Add(newBb);
                replacements.Add(bb,newBb);
            }
            foreach (BuildingBlock bb in bbChain.mBlocks) {
                bb.ReplaceReferences(replacements, referenceReplacements);
            }
            return bbChain;
        }
        /// <summary>
        /// Blocks are written in mBlocks order, which Deserialize depends on. Connections are
        /// written from a traversal rather than from mConnections, so only those reachable from the
        /// first block that has any connection are written.
        /// </summary>
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            // attributes: id
            XmlNode lNode = base.Serialize(pDocument);
            
            // first: blocks
            XmlNode lBlocksNode = pDocument.CreateElement("Blocks");
            lNode.AppendChild(lBlocksNode);
            foreach (BuildingBlock lBlock in mBlocks)
            {
                lBlocksNode.AppendChild(lBlock.Serialize(pDocument));
            }

            // second: connections
            XmlNode lConnctionsNode = pDocument.CreateElement("Connections");
            lNode.AppendChild(lConnctionsNode);
            // The SerializeConnection callback gets only the connection, so the target document
            // and node must be stored here before the traversal starts.
            mDocument = pDocument;
            mConnectionsNode = lConnctionsNode;
            IterateOnConnections(SerializeConnection);

            return lNode;
        }
        /// <summary>
        /// Only valid while Serialize is running, since it reads the fields Serialize set; a
        /// subject that is not a Connection makes the cast throw InvalidCastException.
        /// </summary>
        public void SerializeConnection(VerandaObject pConnection)
        {
            Connection lConnection = (Connection)pConnection;
            mConnectionsNode.AppendChild(lConnection.Serialize(mDocument));
        }
        /// <summary>
        /// Each block type is chosen from the XML element name through the factory, and Chain is
        /// set before the block reads itself.
        /// </summary>
        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            XmlNodeList lBlocksNodeList = pNode.SelectNodes("Blocks/*");
            foreach (XmlNode lBlockNode in lBlocksNodeList)
            {
                BuildingBlock lBlock = (BuildingBlock)ParametricBlocksFactory.Instance.CreateClassInstance(lBlockNode.Name, ViewContext);
                lBlock.Chain = this;
                lBlock.Deserialize(lBlockNode);
                mBlocks.Add(lBlock);
            }
            // Runs only after every block exists. Pairing node i with mBlocks[i] assumes mBlocks
            // was empty before this call; if not, earlier blocks get the wrong nodes.
            for (int i = 0; i < lBlocksNodeList.Count; i++)
            {
                mBlocks[i].DeserializeConnectionFaces(lBlocksNodeList[i]);
            }

            // Each connection reads itself against this chain; this loop keeps no reference to the
            // new object.
            XmlNodeList lConnectionsNodeList = pNode.SelectNodes("Connections/Connection");
            foreach (XmlNode lConnectionNode in lConnectionsNodeList)
            {
                Connection lConnection = new Connection();
                lConnection.Deserialize(lConnectionNode, this);
            }
        }

        // ------> Traversal of the connections
        public delegate void IterationCallBack(VerandaObject pSubject);
        /// <summary>
        /// Breadth-first walk over connections: the neighbours of a connection are all connections
        /// of both of its blocks. The callback runs only after the walk ends, in visiting order, so
        /// a callback that changes the blocks' connection lists cannot disturb the walk. With no
        /// connection it returns without calling back.
        /// </summary>
        public void IterateOnConnections (IterationCallBack pCallback)
        {
            Connection lFirstConnection = this.GetFirstConnection();
            if(lFirstConnection==null)
                return;

            List<Connection> lVisitedConnections = new List<Connection>();
            Queue<Connection> lToBeVisitedConnections = new Queue<Connection>();

            lToBeVisitedConnections.Enqueue(lFirstConnection);
            while(lToBeVisitedConnections.Count>0)
            {
                Connection lConnection = lToBeVisitedConnections.Dequeue();
                lVisitedConnections.Add(lConnection);

                foreach(Connection lConnectionA in lConnection.BlockA.Connections)
                {
                    // Checking both the visited list and the queue keeps any connection from being
                    // queued twice. Both checks are linear, so the walk is quadratic in the number
                    // of connections.
                    if(!lVisitedConnections.Contains(lConnectionA) && !lToBeVisitedConnections.Contains(lConnectionA))
                        lToBeVisitedConnections.Enqueue(lConnectionA);
                }
                foreach(Connection lConnectionB in lConnection.BlockB.Connections)
                {
                    if(!lVisitedConnections.Contains(lConnectionB) && !lToBeVisitedConnections.Contains(lConnectionB))
                        lToBeVisitedConnections.Enqueue(lConnectionB);
                }
            }
            foreach(Connection lConnection in lVisitedConnections)
                pCallback(lConnection);
        }
        /// <summary>
        /// Returns the first connection of the first block, in mBlocks order, that has any; null
        /// when no block has a connection.
        /// </summary>
        public Connection GetFirstConnection()
        {
            foreach(BuildingBlock lBlock in mBlocks)
            {
                if(lBlock.Connections.Count>0)
                    return lBlock.Connections[0];
            }
            return null;
        }
        // <------ Traversal of the connections

        // callbacks on adding / removing connections on the different blocks
        internal void AddConnection(Connection c)
        {
            // Ignores duplicates, so each connection appears at most once.
            if (!mConnections.Contains(c))
                mConnections.Add(c);
        }
        internal void RemoveConnection(Connection c)
        {
            if (mConnections.Contains(c))
                mConnections.Remove(c);
        }

        // update the connections list based on the current blocks
        public void __UpdateConnectionsBasedOnBlocks()
        {
            // Only adds connections, starting from block 0. Entries already present are never
            // removed, and blocks not reachable from block 0 add nothing.
            if (mBlocks.Count > 0)
                CollectConnectionsFromBlocks(mBlocks[0]);
        }
        /// <summary>
        /// Depth-first recursion. The Contains check before recursing stops cycles, because a
        /// connection already in the list is not followed again. Recursion depth grows with the
        /// length of the connected path.
        /// </summary>
        private void CollectConnectionsFromBlocks(BuildingBlock block)
        {
            foreach (Connection c in block.Connections)
            {
                if (!mConnections.Contains(c))
                {
                    mConnections.Add(c);
                    CollectConnectionsFromBlocks(c.AnotherBlock(block));
                }
            }
        }

        // modification methods, from here it happens only on the blocks, no change to the connections
        public void AddBlock(BuildingBlock block)
        {
            // Appends the block, which sets its index and so its role as the start block when it
            // is first; connections are not touched.
            mBlocks.Add(block);
            block.Chain = this;
        }
        /// <summary>
        /// Clears the block's Chain even when Remove returns false because the block was not in the
        /// list; its connections stay as they were.
        /// </summary>
        public bool RemoveBlock(BuildingBlock block)
        {
            bool result = mBlocks.Remove(block);
            block.Chain = null;
            return result;
        }



        /// <summary>
        /// Order matters: old elements go first so new groups are not merged onto them, and
        /// covering planes are refreshed only after the new geometry exists.
        /// </summary>
        public void RecreateWireframe()
        {
            RemovePreviousWireframe();
            CreateNewWireframe();
            PostProcessWireframe();
        }
        /// <summary>
        /// Removes the elements grouped under the target wireframe and resets its IdProvider, so
        /// rebuilt elements get ids from a fresh start.
        /// </summary>
        protected virtual void RemovePreviousWireframe()
        {
            WireframeObject targetWireframe = WireframeObject;

            // remove faces from the wireframe
            targetWireframe.Wireframe.RemoveGroupLocalElements(targetWireframe);

            // reset the generator based on the target's content
            targetWireframe.IdProvider.Reset();
        }
        /// <summary>
        /// Each block builds into its own scratch model and group, which is then merged into the
        /// target. With one block this is a plain merge; with more, the blocks are merged in
        /// breadth-first order from mBlocks[0].
        /// </summary>
        protected virtual void CreateNewWireframe()
        {
            WireframeObject targetWireframe = WireframeObject;
            
            // An empty chain builds nothing, but the recompute and edge tagging below still run.
            if (mBlocks.Count == 0)
            {
                // cannot do anything
            }
            else if (mBlocks.Count == 1)
            {
                BuildingBlockWireframeModel blockWireframeModel = new BuildingBlockWireframeModel();
                WireframeGroup block = blockWireframeModel.CreateWireframeGroup();
                blockWireframeModel.RootGroup.AddGroup(block);

                mBlocks[0].CreateWireframe(blockWireframeModel, block);

                targetWireframe.Wireframe.BeginOperation(targetWireframe);
                BuildingBlockWireframeModel.MergeGroup(block, targetWireframe);
                targetWireframe.Wireframe.EndOperation(EndOperationTasks.DoNotBroadCast);
            }
            else
            {
                // 'visited' flags for the blocks
                Dictionary<BuildingBlock, bool> visistedFlag = new Dictionary<BuildingBlock, bool>();
                // Every block needs an entry, because both Visit and the neighbour check below
                // index this dictionary; a connection whose other block is not in mBlocks throws
                // KeyNotFoundException.
                foreach (BuildingBlock bb in mBlocks)
                    visistedFlag.Add(bb, false);


                // traverse the graph of connections using breadth first search
                Queue<BuildingBlock> toBeVisited = new Queue<BuildingBlock>();
                // Blocks not reachable from mBlocks[0] through connections are never built.
                BuildingBlock firstBlock = mBlocks[0];

                toBeVisited.Enqueue(firstBlock);
                while (toBeVisited.Count > 0)
                {
                    BuildingBlock current = toBeVisited.Dequeue();
                    // A block can be queued more than once before its first visit; this flag check
                    // means it is built and merged only once.
                    if(!visistedFlag[current])
                        Visit(current,visistedFlag,targetWireframe);
                
                    foreach (Connection c in current.Connections)
                    {
                        BuildingBlock anotherBlock = c.AnotherBlock(current);
                        if (!visistedFlag[anotherBlock])
                            toBeVisited.Enqueue(anotherBlock);
                    }
                }
            }
            // An empty operation ended with RecomputeValues, placed before the edge categories are
            // read below.
            targetWireframe.Wireframe.BeginOperation(targetWireframe);
            targetWireframe.Wireframe.EndOperation(EndOperationTasks.RecomputeValues);
            // For each vertex, the sloped edges with outer enclosing angle above π are collected.
            // The query is lazy, so Count, the foreach and the Select each run it again.
            foreach (var vx in WireframeObject.Verts)
            {
                var edges = vx.AllEdges.Where(e => !e.IsVertical && !e.IsHorizontal
                && e.Category.OuterEnclosingAngle > Math.PI );
                if (edges.Count() > 1)
                {
                    foreach (var e in edges)
                        if (!e.Data.ContainsKey(LightweightProfile))
                                e.Data.Add(LightweightProfile,true);
                    // Uses the XY parts of the vectors from this vertex to each edge's other end,
                    // so height differences are ignored.
                    vx.Data.Add(RadiantAngle, GetLargestEnclosingAngle(edges.Select(e => e.OppositeVertex(vx).Coords.XY - vx.Coords.XY)));
                }
            }
        }
        /// <summary>
        /// Compares every pair of vectors once and keeps the largest angle difference folded into
        /// [0, π], which treats Angle as radians. Fewer than two vectors give 0. Example: angles
        /// 0.5 and 6.0 differ by 5.5, which is at least π, so it becomes 2π − 5.5 ≈ 0.78.
        /// </summary>
        private double GetLargestEnclosingAngle(IEnumerable<Vect2> vects) {
            double ret = 0.0;
            List<Vect2> vs = new List<Vect2>(vects.Count());
            foreach (Vect2 vt in vects) {
                double vtM = vt.Angle;
                foreach (Vect2 v in vs) {
                    double vM = v.Angle;
                    double tmp = Math.Abs(vM-vtM);
                    if (tmp >= Math.PI)
                        tmp = 2*Math.PI - tmp;
                    if (tmp > ret)
                        ret = tmp;
                }
                vs.Add(vt);
            }
            return ret;
        }
        /// <summary>
        /// Drops the covering planes before updating them, so the update starts from the new
        /// geometry instead of the old planes.
        /// </summary>
        protected virtual void PostProcessWireframe()
        {
            WireframeObject targetWireframe = WireframeObject;

            targetWireframe.ForceDropCoveringPlanes();
            targetWireframe.ForceUpdateCoveringPlanes();
        }

        /// <summary>
        /// Marks the block visited first, then builds it in a scratch model and opens an operation
        /// on the target. It merges along the first connection whose other block is already
        /// visited, so only one connection anchors the block even when several neighbours are done.
        /// Each path closes the operation exactly once: None after a connection merge (successful
        /// or fallback), DoNotBroadCast after a plain merge.
        /// </summary>
        private void Visit(BuildingBlock pBlock,Dictionary<BuildingBlock, bool> pVisited, WireframeObject wo)
        {
            pVisited[pBlock] = true; 
            {
                BuildingBlockWireframeModel blockWireframeModel = new BuildingBlockWireframeModel();
                WireframeGroup block = blockWireframeModel.CreateWireframeGroup();
                blockWireframeModel.RootGroup.AddGroup(block);

                pBlock.CreateWireframe(blockWireframeModel, block);

                // how to merge: based on connection to visited
                wo.Wireframe.BeginOperation(wo);

                // The order of pBlock.Connections decides which visited neighbour the new block is
                // merged against.
                foreach (Connection c in pBlock.Connections)
                {
                    if (pVisited[c.AnotherBlock(pBlock)])
                    {
                        try
                        {
                            (wo.Wireframe as BuildingBlockWireframeModel).MergeGroupOnConnection(block, wo, c);
                        }
                        catch (Exception)
                        {
                            // If the connection merge throws, the flag is cleared and the block is
                            // merged as a plain group inside the same open operation, so it still
                            // appears in the result.
                            wo.Wireframe.CommandExecutionInProgress = false;
                            BuildingBlockWireframeModel.MergeGroup(block, wo);
                        }
                        wo.Wireframe.EndOperation(EndOperationTasks.None);
                        // Returning here skips the unconnected merge below, so the block is merged
                        // only once.
                        return;
                    }
                }
                // no visited block is linked to this one:
                BuildingBlockWireframeModel.MergeGroup(block, wo);
                wo.Wireframe.EndOperation(EndOperationTasks.DoNotBroadCast);
            }
        }



        /// <summary>
        ///   Metszéspont számítása két szakasz között.
        ///   Az osszehasonlitashoz vissza adja a tartomanyok kiterjedeset is.
        /// </summary>
        /// <param name="pFistLineStartPoint">Az egyik szakasz kezdõpontja</param>
        /// <param name="pFistLineEndPoint">Az egyik vonal vegpontja</param>
        /// <param name="pSecondLineStartPoint">A masik vonal kezdõpont</param>
        /// <param name="pSecondLineEndPoint">A masik vonal vegpont</param>
        ///<returns>Egy struktura, amelyben a metszespont koordinatai, ill. hogy mekkorak a tartomanyok</returns>
        public static IntersectionBetween2Line Intersection(Vect3 pFistLineStartPoint, Vect3 pFistLineEndPoint, Vect3 pSecondLineStartPoint, Vect3 pSecondLineEndPoint)
        {
            // Tolerance for the final point-match test and for the bounding-box checks that
            // classify the point.
            float eps = 0.0001f;
            Vect3 lA1 = pFistLineStartPoint, lA2 = pFistLineEndPoint, lB1 = pSecondLineStartPoint, lB2 = pSecondLineEndPoint;
            IntersectionBetween2Line lIntersection = new IntersectionBetween2Line();
            lIntersection.FirstLine = IntersectionOn.None;
            lIntersection.SecondLine = IntersectionOn.None;
            lIntersection.InterserctionPoint = new Vect3();


            // Shared endpoints are tested first, with differences rounded to 3 decimals (below
            // about 0.0005 counts as equal), and return at once without solving. If several pairs
            // match, start–start wins, then start–end, and so on.
            if (Vect3Equal(pFistLineStartPoint, pSecondLineStartPoint, 3))
            {
                lIntersection.FirstLine = IntersectionOn.StartPoint;
                lIntersection.SecondLine = IntersectionOn.StartPoint;
                lIntersection.InterserctionPoint = pFistLineStartPoint;
                return lIntersection;
            }
            if (Vect3Equal(pFistLineStartPoint, pSecondLineEndPoint, 3))
            {
                lIntersection.FirstLine = IntersectionOn.StartPoint;
                lIntersection.SecondLine = IntersectionOn.EndPoint;
                lIntersection.InterserctionPoint = pFistLineStartPoint;
                return lIntersection;
            }
            if (Vect3Equal(pFistLineEndPoint, pSecondLineStartPoint, 3))
            {
                lIntersection.FirstLine = IntersectionOn.EndPoint;
                lIntersection.SecondLine = IntersectionOn.StartPoint;
                lIntersection.InterserctionPoint = pFistLineEndPoint;
                return lIntersection;
            }
            if (Vect3Equal(pFistLineEndPoint, pSecondLineEndPoint, 3))
            {
                lIntersection.FirstLine = IntersectionOn.EndPoint;
                lIntersection.SecondLine = IntersectionOn.EndPoint;
                lIntersection.InterserctionPoint = pFistLineEndPoint;
                return lIntersection;
            }

            // These checks come after the endpoint tests, so a zero-length segment that touches an
            // endpoint of the other segment returns a result instead of throwing.
            if (Vect3Equal(pFistLineStartPoint, pFistLineEndPoint, 3))
            {
                throw new Exception("Wrong paramaters: (" + lA1.ToString() + "," + lA2.ToString() + ") (" + lB1.ToString() + "," + lB2.ToString() + ")"); ;
            }
            if (Vect3Equal(pSecondLineStartPoint, pSecondLineEndPoint, 3))
            {
                throw new Exception("Wrong paramaters: (" + lA1.ToString() + "," + lA2.ToString() + ") (" + lB1.ToString() + "," + lB2.ToString() + ")"); ;
            }

          
            // Both directions point from end to start, and the solution is written as A2 + b·V1 =
            // B2 + a·V2, so b and a are measured from the end points.
            Vect3 lVektor1 = lA1 - lA2;
            Vect3 lVektor2 = lB1 - lB2;

            double a, b;
            // The cascade solves the 2×2 system for the first pair of coordinates that is not
            // singular. Example: A1=(0,0,0), A2=(2,0,0), B1=(1,−1,0), B2=(1,1,0) give V1=(−2,0,0),
            // V2=(0,−2,0); the first branch has a denominator of 2, so a=0.5 and b=(1−2)/(−2)=0.5,
            // and both sides give (1,0,0).
            if (lVektor1.x != 0 && lVektor2.x * lVektor1.y / lVektor1.x - lVektor2.y != 0)
            {
                a = (lB2.y - lA2.y - lB2.x * lVektor1.y / lVektor1.x + lA2.x * lVektor1.y / lVektor1.x) / (lVektor2.x * lVektor1.y / lVektor1.x - lVektor2.y);
                b = (lB2.x + a * lVektor2.x - lA2.x) / lVektor1.x;
            }

            else
                if (lVektor1.x != 0 && lVektor2.x * lVektor1.z / lVektor1.x - lVektor2.z != 0)
                {
                    a = (lB2.z - lA2.z - lB2.x * lVektor1.z / lVektor1.x + lA2.x * lVektor1.z / lVektor1.x) / (lVektor2.x * lVektor1.z / lVektor1.x - lVektor2.z);
                    b = (lB2.x + a * lVektor2.x - lA2.x) / lVektor1.x;
                }
                else
                    if (lVektor1.y != 0 && lVektor2.y * lVektor1.z / lVektor1.y - lVektor2.z != 0)
                    {
                        a = (lB2.z - lA2.z - lB2.y * lVektor1.z / lVektor1.y + lA2.y * lVektor1.z / lVektor1.y) / (lVektor2.y * lVektor1.z / lVektor1.y - lVektor2.z);
                        b = (lB2.y + a * lVektor2.y - lA2.y) / lVektor1.y;
                    }
                    else
                        if (lVektor1.y != 0 && lVektor2.y * lVektor1.x / lVektor1.y - lVektor2.x != 0)
                        {
                            a = (lB2.x - lA2.x - lB2.y * lVektor1.x / lVektor1.y + lA2.y * lVektor1.x / lVektor1.y) / (lVektor2.y * lVektor1.x / lVektor1.y - lVektor2.x);
                            b = (lB2.y + a * lVektor2.y - lA2.y) / lVektor1.y;
                        }
                        else
                            if (lVektor1.z != 0 && lVektor2.z * lVektor1.x / lVektor1.z - lVektor2.x != 0)
                            {
                                a = (lB2.x - lA2.x - lB2.z * lVektor1.x / lVektor1.z + lA2.z * lVektor1.x / lVektor1.z) / (lVektor2.z * lVektor1.x / lVektor1.z - lVektor2.x);
                                b = (lB2.z + a * lVektor2.z - lA2.z) / lVektor1.z;
                            }
                            else
                                if (lVektor1.z != 0 && lVektor2.z * lVektor1.y / lVektor1.z - lVektor2.y != 0)
                                {
                                    a = (lB2.y - lA2.y - lB2.z * lVektor1.y / lVektor1.z + lA2.z * lVektor1.y / lVektor1.z) / (lVektor2.z * lVektor1.y / lVektor1.z - lVektor2.y);
                                    b = (lB2.z + a * lVektor2.z - lA2.z) / lVektor1.z;
                                }
                                else
                                {
                                    // Used when every coordinate pair is singular, as for parallel
                                    // lines: a comes from one nonzero component of V2 and b from
                                    // V1. The distance check below then decides whether the result
                                    // holds.
                                    if (lVektor2.x != 0)
                                    {
                                        a = (lA2.x - lB2.x) / lVektor2.x;
                                        if (lVektor1.y != 0) { b = (lB2.y + ((lA2.x - lB2.x) / lVektor2.x) * lVektor2.y - lA2.y) / lVektor1.y; }
                                        else b = (lB2.z + ((lA2.x - lB2.x) / lVektor2.x) * lVektor2.z - lA2.z) / lVektor1.z;

                                    }
                                    else
                                        if (lVektor2.y != 0)
                                        {
                                            a = (lA2.y - lB2.y) / lVektor2.y;

                                            if (lVektor1.z != 0)
                                            { b = (lB2.z + ((lA2.y - lB2.y) / lVektor2.y) * lVektor2.z - lA2.z) / lVektor1.z; }
                                            else b = (lB2.x + ((lA2.y - lB2.y) / lVektor2.y) * lVektor2.x - lA2.x) / lVektor1.x;

                                        }
                                        else
                                            if (lVektor2.z != 0)
                                            {
                                                a = (lA2.z - lB2.z) / lVektor2.z;
                                                if (lVektor1.y != 0)
                                                { b = (lB2.y + ((lA2.z - lB2.z) / lVektor2.z) * lVektor2.y - lA2.y) / lVektor1.y; }
                                                else b = (lB2.x + ((lA2.z - lB2.z) / lVektor2.z) * lVektor2.x - lA2.x) / lVektor1.x;

                                            }
                                            else
                                                return lIntersection;
                                }

            {
                // Both parametric points are rebuilt, and the result is accepted only if they lie
                // within eps of each other; skew or parallel lines fail here and keep None with a
                // zero point.
                Vect3 lHolEr1 = lA2 + b * lVektor1;
                Vect3 lHolEr2 = lB2 + a * lVektor2;
                if (Math.Abs((lHolEr1 - lHolEr2).Length) < eps)
                {

                    // Endpoint equality is tested before the box test, so a point on A1 gives
                    // StartPoint rather than InternalPoint. Because the point is already on the
                    // line, the eps-widened bounding box decides whether it lies inside the
                    // segment; e.g. (1,0,0) on (0,0,0)-(2,0,0) is InternalPoint.
                    lIntersection.InterserctionPoint = lHolEr1;

                    //Megvizsgalom, hogy az 1. vonalon mekkorak a tartomanyok
                    if (Vect3Equal(lA1, lHolEr1, 3))
                        lIntersection.FirstLine = IntersectionOn.StartPoint;
                    else
                        if (Vect3Equal(lA2, lHolEr1, 3))
                            lIntersection.FirstLine = IntersectionOn.EndPoint;
                        else
                            if ((Math.Min(lA1.x, lA2.x) <= lHolEr1.x + eps && lHolEr1.x <= Math.Max(lA1.x, lA2.x) + eps) &&
                                (Math.Min(lA1.y, lA2.y) <= lHolEr1.y + eps && lHolEr1.y <= Math.Max(lA1.y, lA2.y) + eps) &&
                                (Math.Min(lA1.z, lA2.z) <= lHolEr1.z + eps && lHolEr1.z <= Math.Max(lA1.z, lA2.z) + eps))
                                lIntersection.FirstLine = IntersectionOn.InternalPoint;
                            else
                                lIntersection.FirstLine = IntersectionOn.ExternalPoint;

                    //Megvizsgalom, hogy a 2. vonalon mekkorak a tartomanyok
                    if (Vect3Equal(lB1, lHolEr1, 3))
                        lIntersection.SecondLine = IntersectionOn.StartPoint;
                    else
                        if (Vect3Equal(lB2, lHolEr1, 3))
                            lIntersection.SecondLine = IntersectionOn.EndPoint;
                        else
                            if ((Math.Min(lB1.x, lB2.x) <= lHolEr1.x + eps && lHolEr1.x <= Math.Max(lB1.x, lB2.x) + eps) &&
                                (Math.Min(lB1.y, lB2.y) <= lHolEr1.y + eps && lHolEr1.y <= Math.Max(lB1.y, lB2.y) + eps) &&
                                (Math.Min(lB1.z, lB2.z) <= lHolEr1.z + eps && lHolEr1.z <= Math.Max(lB1.z, lB2.z) + eps))
                                lIntersection.SecondLine = IntersectionOn.InternalPoint;
                            else
                                lIntersection.SecondLine = IntersectionOn.ExternalPoint;
                }
                else
                    lIntersection.InterserctionPoint = new Vect3();
            }
            return lIntersection;
        }

        /// <summary>
        /// Compares each axis difference rounded to pDecimals; with 3 decimals, differences below
        /// about 0.0005 count as zero.
        /// </summary>
        private static bool Vect3Equal(Vect3 pFirstVect3, Vect3 pSecondVect3, int pDecimals)
        {
            bool lIsEqual = true;
            if (Math.Round(pFirstVect3.x - pSecondVect3.x, pDecimals) != 0)
            {
                lIsEqual = false;
            }
            if (Math.Round(pFirstVect3.y - pSecondVect3.y, pDecimals) != 0)
            {
                lIsEqual = false;
            }
            if (Math.Round(pFirstVect3.z - pSecondVect3.z, pDecimals) != 0)
            {
                lIsEqual = false;
            }
            return lIsEqual;
        }


        /// <summary>
        /// Megnezi, hogy a harom vektor egyenesen all-e
        /// </summary>
        /// <param name="pFirstPoint">Az egyik vektor</param>
        /// <param name="pSecondPoint">A masik vektor</param>
        /// <param name="pThirdPoint">A harmadik vektor</param>
        /// <returns>Eggyenesen all-e a harom vektor</returns>
        public static bool ItIsInSameLine(Vect3 pFirstLineStartPoint, Vect3 pFirstLineEndPoint, Vect3 pSecondLineStartPoint, Vect3 pSecondLineEndPoint)
        {
            // Tests whether each endpoint of the second segment lies on the line through the
            // first, by comparing the line parameter t computed separately for x, y and z, rounded
            // to 3 decimals. Endpoints equal to either end of the first segment are skipped. An
            // axis on which the first segment is flat gives NaN (0/0), which is ignored, or
            // ±Infinity, which fails. Example: line (0,0,0)-(2,2,0) with point (1,1,0) gives 0.5,
            // 0.5, NaN, so true; the point (1,1,5) gives z t = Infinity, so false.
            double lT;
            double lT1;
            double lT2;

            if (!Vect3Equal(pSecondLineStartPoint, pFirstLineStartPoint, 5) && !Vect3Equal(pSecondLineStartPoint, pFirstLineEndPoint, 5))
            {
                lT = (pSecondLineStartPoint.x - pFirstLineStartPoint.x) / (pFirstLineEndPoint.x - pFirstLineStartPoint.x);
                lT1 = (pSecondLineStartPoint.y - pFirstLineStartPoint.y) / (pFirstLineEndPoint.y - pFirstLineStartPoint.y);
                lT2 = (pSecondLineStartPoint.z - pFirstLineStartPoint.z) / (pFirstLineEndPoint.z - pFirstLineStartPoint.z);
                if ((Math.Round(lT, 3) != Math.Round(lT1, 3) && !double.IsNaN(lT) && !double.IsNaN(lT1)) || (Math.Round(lT1, 3) != Math.Round(lT2, 3) && !double.IsNaN(lT1) && !double.IsNaN(lT2)) || (Math.Round(lT, 3) != Math.Round(lT2, 3) && !double.IsNaN(lT) && !double.IsNaN(lT2)))
                    return false;
            }
            if (!Vect3Equal(pSecondLineEndPoint, pFirstLineStartPoint, 5) && !Vect3Equal(pSecondLineEndPoint, pFirstLineEndPoint, 5))
            {
                lT = (pSecondLineEndPoint.x - pFirstLineStartPoint.x) / (pFirstLineEndPoint.x - pFirstLineStartPoint.x);
                lT1 = (pSecondLineEndPoint.y - pFirstLineStartPoint.y) / (pFirstLineEndPoint.y - pFirstLineStartPoint.y);
                lT2 = (pSecondLineEndPoint.z - pFirstLineStartPoint.z) / (pFirstLineEndPoint.z - pFirstLineStartPoint.z);

                if ((Math.Round(lT, 3) != Math.Round(lT1, 3)  && !double.IsNaN(lT) && !double.IsNaN(lT1)) || (Math.Round(lT1, 3) != Math.Round(lT2, 3)  && !double.IsNaN(lT1) && !double.IsNaN(lT2)) || (Math.Round(lT, 3) != Math.Round(lT2, 3)  && !double.IsNaN(lT) && !double.IsNaN(lT2)))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Calls the four-point form with the second segment starting at pFirstPoint, which matches
        /// the first segment's start and is skipped, so only pThirdPoint is actually tested.
        /// </summary>
        public static bool ItIsInSameLine(Vect3 pFirstPoint, Vect3 pSecondPoint, Vect3 pThirdPoint)
        {
            
            return ItIsInSameLine(pFirstPoint,pSecondPoint, pFirstPoint,pThirdPoint);
        }

        /// <summary>
        /// Ket vektor skalarszorzata
        /// </summary>
        /// <param name="pFirstVect3"></param>
        /// <param name="pSecondVect3"></param>
        /// <returns>double</returns>
        public static double Skalar(Vect3 p_p1, Vect3 p_p2)
        {
            // Plain dot product of the two vectors.
            return p_p1.x * p_p2.x + p_p1.y * p_p2.y + p_p1.z * p_p2.z;
        }

        /// <summary>
        /// A Ket vektor koze zart szogenek cosinusa
        /// </summary>
        /// <param name="pFirstVect3"></param>
        /// <param name="pSecondVect3"></param>
        /// <returns>float</returns>
        public static float IncludedAngle(Vect3 p1, Vect3 p2)
        {

            // Arccos of the normalized dot product gives the unsigned angle in [0, π], in radians,
            // returned as a float; a zero-length vector gives NaN.
            return (float)Math.Acos((float)(Skalar(p1, p2) / (p2.Length * p1.Length)));
        }

        /// <summary>
        /// Extends the angle to [0, 2π): p1 is rotated by the unsigned angle about the normalized
        /// cross product, and if that does not land on p2 at 4 decimals, 2π minus the angle is
        /// returned. Parameters are value copies, so the normalization does not affect the caller.
        /// </summary>
        public static double IncludedAngle2(Vect3 p1, Vect3 p2)
        { 
            //Normalizalas
            p1/=p1.Length;
            p2/=p2.Length;


            double lfAngle = IncludedAngle(p1, p2);
            // Kivajuk a hajlas tengelyet
            Vect3 lNormal = Normal(p1, p2);
            lNormal /= lNormal.Length;//normalizalas

            if (!Vect3Equal(rotate(p1, (float)lfAngle, lNormal), p2, 4))
            {
                lfAngle = 2 * Math.PI - lfAngle;
            }

            return (double)lfAngle;
        }

        /// <summary>
        /// Két vektor által kifeszített síkra mer?leges vektort továbbít
        /// </summary>
        /// <param name="pFirstVect3"></param>
        /// <param name="pSecondVect3"></param>
        /// <returns></returns>
        /// 
        public static Vect3 Normal(Vect3 p_p1, Vect3 p_p2)
        {

            // Cross product p1 × p2, not normalized; e.g. (1,0,0) and (0,1,0) give (0,0,1).
            return new Vect3(p_p2.z * p_p1.y - p_p2.y * p_p1.z, p_p2.x * p_p1.z - p_p2.z * p_p1.x, p_p2.y * p_p1.x - p_p2.x * p_p1.y);
        }

        /// <summary>
        /// térbeli elforgató fuggveny
        /// </summary>
        /// <param name="v">elforgatandó vektor</param>
        /// <param name="degrees">elforgatás szöge radianban</param>
        /// <param name="omega">elforgatás iránya</param>
        /// <returns>elforgatott vektor</returns>
        public static Vect3 rotate(Vect3 p, float degrees, Vect3 omega)
        {
            // Applies the Rodrigues rotation to p; the angle is in radians despite the parameter
            // name, and omega must have unit length. The three doubles are the result's x, y and
            // z. Example: (1,0,0) rotated by π/2 about (0,0,1) gives (0,1,0).
            float theta = degrees;
            double cosTheta = ((Math.Cos(theta) + Math.Pow(omega.x, 2) * ((1 - Math.Cos(theta))))) * p.x + ((omega.x * omega.y * (1 - Math.Cos(theta))) - (omega.z * Math.Sin(theta))) * p.y + ((omega.y * Math.Sin(theta) + omega.x * omega.z * (1 - Math.Cos(theta)))) * p.z;
            double sinTheta = (omega.z * Math.Sin(theta) + omega.x * omega.y * (1 - Math.Cos(theta))) * p.x + ((Math.Cos(theta) + Math.Pow(omega.y, 2) * (1 - Math.Cos(theta)))) * p.y + (-omega.x * Math.Sin(theta) + omega.y * omega.z * (1 - Math.Cos(theta))) * p.z;
            double tanTheta = (-omega.y * Math.Sin(theta) + omega.x * omega.z * (1 - Math.Cos(theta))) * p.x + ((omega.x * Math.Sin(theta) + omega.y * omega.z * (1 - Math.Cos(theta)))) * p.y + (Math.Cos(theta) + Math.Pow(omega.z, 2) * (1 - Math.Cos(theta))) * p.z;

            Vect3 result = new Vect3((float)cosTheta, (float)sinTheta, (float)tanTheta);
            return result;
        }

        /// <summary>
        /// Returns a new array of rotated points and leaves the input array unchanged.
        /// </summary>
        public static Vect3[] rotate(Vect3[] p_poly, float degrees, Vect3 omega)
        {

            Vect3[] newPoly = new Vect3[p_poly.Length];

            for (int i = 0; i < p_poly.Length; i++)
            {
                newPoly[i] = rotate(p_poly[i], degrees, omega);
            }
            return newPoly;
        }

        /// <summary>
        ///   Visszaadja azt a homogén transzformációt amely a két vektort összeforgatja.
        /// </summary>
        /// <param name="pSourceVector">Ezt forgatja el</param>
        /// <param name="pDestinationVector">Erre forgatja</param>
        /// <returns>Matrix4x4</returns>
        public static Matrix4x4 GetRotationTransformation(Vect3 pSourceVector, Vect3 pDestinationVector)
        {
            // Same approach as IncludedAngle2 but builds a matrix: rotate by the unsigned angle
            // about the cross-product axis, and if the source does not map onto the destination at
            // 3 decimals, use 2π minus the angle instead. The axis is normalized only when it is
            // not zero, so parallel vectors avoid division by zero.
            double lfAngle = IncludedAngle(pSourceVector, pDestinationVector);
            // Kivajuk a hajlas tengelyet
            Vect3 lNormal = Normal(pSourceVector, pDestinationVector);
            if (lNormal.Length > 0)
                lNormal /= lNormal.Length;//normalizalas
            Vect3 lSourceVector = pSourceVector;
            Vect3 lDestinationVector = pDestinationVector;
            // Osszeállítjuk a transzformációt
            Matrix4x4 lRotationTransformation = GetRodriguesRotatinMatrix(lfAngle, lNormal);

            if (!Vect3Equal(pDestinationVector, lRotationTransformation.HomogeneTransform(pSourceVector), 3))
                lRotationTransformation = GetRodriguesRotatinMatrix(2 * Math.PI - lfAngle, lNormal);
            return lRotationTransformation;
        }


        /// <summary>
        ///    Rodrigues - formula alapján visszaadja a megadott szoggel és tengellyel rendelkezõ elforgatást, homogén transzformációban
        /// </summary>
        /// <param name="pAxis">Erre emelkedik merõlegesen az elforgatás</param>
        /// <param name="pTheta">Radián mértékû elforgatási szög</param>
        /// <returns>Matrix4x4</returns>
        public static Matrix4x4 GetRodriguesRotatinMatrix(double pTheta, Vect3 pAxis)
        {
            // Entries [i, j] for i, j below 3 are the same coefficients rotate uses for output
            // component i from input component j; the last row and column are those of the
            // identity, so no translation is added.
            double[,] lRot = new double[4, 4];
            lRot[0, 0] = Math.Cos(pTheta) + pAxis.x * pAxis.x * (1 - Math.Cos(pTheta));
            lRot[1, 0] = pAxis.z * Math.Sin(pTheta) + pAxis.x * pAxis.y * (1 - Math.Cos(pTheta));
            lRot[2, 0] = -pAxis.y * Math.Sin(pTheta) + pAxis.x * pAxis.z * (1 - Math.Cos(pTheta));
            lRot[3, 0] = 0;
            lRot[0, 1] = pAxis.x * pAxis.y * (1 - Math.Cos(pTheta)) - pAxis.z * Math.Sin(pTheta);
            lRot[1, 1] = Math.Cos(pTheta) + pAxis.y * pAxis.y * (1 - Math.Cos(pTheta));
            lRot[2, 1] = pAxis.x * Math.Sin(pTheta) + pAxis.y * pAxis.z * (1 - Math.Cos(pTheta));
            lRot[3, 1] = 0;
            lRot[0, 2] = pAxis.y * Math.Sin(pTheta) + pAxis.x * pAxis.z * (1 - Math.Cos(pTheta));
            lRot[1, 2] = -pAxis.x * Math.Sin(pTheta) + pAxis.y * pAxis.z * (1 - Math.Cos(pTheta));
            lRot[2, 2] = Math.Cos(pTheta) + pAxis.z * pAxis.z * (1 - Math.Cos(pTheta));
            lRot[3, 2] = 0;
            lRot[0, 3] = 0;
            lRot[1, 3] = 0;
            lRot[2, 3] = 0;
            lRot[3, 3] = 1;
            return new Matrix4x4(lRot);
        }

        /// <summary>
        /// Ket, nem parhuzamos sik es az egyenes metszespontjat visszaado fuggveny
        /// </summary>
        /// <param name="pPlaneAPoint">Az egyik sik egyik pontja</param>
        /// <param name="pPlaneBPoint">Az egyik sik masik pontja</param>
        /// <param name="pPlaneCPoint">Az egyik sik harmadik pontja</param>
        /// <param name="pLineStartpoint">Az egyik egyenes kezdopontja</param>
        /// <param name="pLineVector">Az egyenes irany vektora</param>
        /// <returns></returns>
        public static Vect3 PlaneLineIntersection(Vect3 pPlaneAPoint, Vect3 pPlaneBPoint, Vect3 pPlaneCPoint, Vect3 pLineStartpoint, Vect3 pLineVector)
        {
            // Throws when the three points are collinear, because they do not define one plane.
            // The plane is n·X + d = 0, with n the cross product of two in-plane vectors and d
            // taken from pPlaneBPoint, and t = −(n·P0 + d)/(n·v). Example: the plane through
            // (0,0,0), (1,0,0), (0,1,0) has n=(0,0,−1) and d=0; the line from (2,3,5) along
            // (0,0,1) gives t=−5 and the point (2,3,0).
            Vect3 lIntersectionPoint = new Vect3(0, 0, 0);
            if (ItIsInSameLine(pPlaneAPoint, pPlaneBPoint, pPlaneCPoint)) throw new Exception("A sík nem egyértelmû");

            // Meghatározzuk a sík normálvektorát és a egyik pontját
            Vect3 lVector1 = pPlaneBPoint - pPlaneAPoint;
            Vect3 lVector2 = pPlaneBPoint - pPlaneCPoint;
            Vect3 lNormal = Normal(lVector1, lVector2);
            double lTmp = -lNormal.x * pPlaneBPoint.x - lNormal.y * pPlaneBPoint.y - lNormal.z * pPlaneBPoint.z;
            // Exact comparison with zero, with no tolerance: a line that is nearly parallel gets a
            // very large t instead of an exception.
            if ((lNormal.x * pLineVector.x + lNormal.y * pLineVector.y + lNormal.z * pLineVector.z) != 0)
            {
                //Követketzõ kifejezéssel határozzuk meg a paraméteres egyenes t paraméterét amelyre
                //a lLineVector és a lLineStartPoint a síkra illeszkedik
                //http://optics.org.ru/output/files/0302-mph.pdf
                double lParam = -(lNormal.x * pLineStartpoint.x + lNormal.y * pLineStartpoint.y + lNormal.z * pLineStartpoint.z + lTmp) / (lNormal.x * pLineVector.x + lNormal.y * pLineVector.y + lNormal.z * pLineVector.z);
                lIntersectionPoint = pLineStartpoint + pLineVector * lParam;
            }
            else
            {
                // A parallel line always throws. The message only tells apart a line lying in the
                // plane from a line that never meets it.
                if ((lNormal.x * pLineStartpoint.x + lNormal.y * pLineStartpoint.y + lNormal.z * pLineStartpoint.z + lTmp) == 0)
                    throw new Exception(" Az egyenes benne van a síkban, minden pont metszés pont");
                else
                    throw new Exception(" Nincs közös pont( az egyenes párhuzamos a síkkal)");
            }
            return lIntersectionPoint;
        }
    }
}
