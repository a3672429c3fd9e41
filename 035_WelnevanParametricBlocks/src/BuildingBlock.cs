/*
 * Base class for blocks that snap together through connection faces and belong to a
 * BuildingBlockChain. Each face is registered together with an offset calculator. Joining two
 * blocks syncs face parameters and lets the subclass resize, then turns this block so the faces
 * point at each other and moves it so their origins meet. Connections are stored on both blocks
 * and in the chain, and copying, re-mapping and detaching update those places together. Heights
 * start from BuildingBlockConfiguration, and the connection faces are saved as child elements of
 * the block's XML node and read back into faces the block already holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;

namespace Welnevan.ParametricBlocks
{
    /// <summary>
    /// Subclasses must implement the two update hooks used during synchronization and register
    /// their faces through AddConnectionFace, so that each face has an offset calculator.
    /// </summary>
    public abstract class BuildingBlock : ParametricObject
    {
        protected const int ConnectionDrawingPriority = 10;

        /// <summary>
        /// Order matters here, because ShallowSet and DeserializeConnectionFaces match faces by
        /// position.
        /// </summary>
        protected List<ConnectionFace> mConnectionFaces = new List<ConnectionFace>();

        #region OffsetCalculators

        /// <summary>
        /// Filled only by AddConnectionFace, in step with mConnectionFaces; GetConnectionFaceOffset
        /// throws KeyNotFoundException for a face not added that way.
        /// </summary>
        [Skip]
        protected Dictionary<ConnectionFace, OffsetCalculator> mOffsetCalculators = new Dictionary<ConnectionFace, OffsetCalculator>();

        #endregion OffsetCalculators
        #region ConnectionFaces

        [Ref]
        protected ConnectionFace mActiveConnectionFace;

        public List<ConnectionFace> ConnectionFaces
        {
            get { return mConnectionFaces; }
        }

        public ConnectionFace ActiveConnectionFace
        {
            get { return mActiveConnectionFace; }
            set { mActiveConnectionFace = value; }
        }

        #endregion ConnectionFaces
        #region ConnectionTracking

        [WeakCollection(WeaknessMode.OwnerOnly)]
        protected List<Connection> mConnections = new List<Connection>();

        public List<Connection> Connections
        {
            get { return mConnections; }
        }

        [Ref]
        protected BuildingBlockChain mChain;

        public BuildingBlockChain Chain
        {
            get { return mChain; }
            set { mChain = value; }
        }
        #endregion ConnectionTracking
        #region Heights

        /// <summary>
        /// These defaults are read from the configuration singleton each time a block is created.
        /// </summary>
        protected double mTotalHeight = BuildingBlockConfiguration.Instance.TotalHeight;

        protected double mEveHeight = BuildingBlockConfiguration.Instance.EveHeight;

        protected double mRidgeHeight = BuildingBlockConfiguration.Instance.RidgeHeight;

        public double EveHeight
        {
            get { return mEveHeight; }
            set { mEveHeight = value; }
        }

        public double RidgeHeight
        {
            get { return mRidgeHeight; }
            set { mRidgeHeight = value; }
        }

        /// <summary>
        /// Raises the ridge towards the ridge height a neighbour hands over, within this block's
        /// maximum, so that an eave raised together with the ridge is not clamped against the old
        /// ridge.
        /// </summary>
        protected void RaiseRidgeTowards(double incomingRidgeHeight)
        {
            // This only raises the ridge and never lowers it: a ridge of 3000 with an incoming
            // 4000 and a maximum of 3500 becomes 3500, while an incoming 2800 leaves it at 3000.
            RidgeHeight = System.Math.Max(RidgeHeight, System.Math.Min(incomingRidgeHeight, (double)GetMaxValue(ObjectParameter.RidgeHeight)));
        }

        public double TotalHeight
        {
            get { return mTotalHeight; }
            set { mTotalHeight = value; }
        }

        #endregion Heights
        #region VirtualProperties

        public virtual bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get { return true; }
        }

        public virtual bool IsCoveringPlaneBreaking
        {
            get { return false; }
        }

        internal virtual bool HideFacesWithHiddenEdges
        {
            get { return true; }
        }

        #endregion VirtualProperties
        #region constructors

        protected BuildingBlock(IViewContext pViewContext = null)
            : this(Guid.NewGuid(), pViewContext)
        {
        }

        protected BuildingBlock(Guid pId, IViewContext pViewContext) : base(pId, pViewContext) { }

        #endregion constructors
        #region serialization

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode returnValue = base.Serialize(pDocument);
            // Each face serializes into a child of one ConnectionFaces element, in list order,
            // which DeserializeConnectionFaces relies on.
            XmlNode connectionFaces = pDocument.CreateElement("ConnectionFaces");
            returnValue.AppendChild(connectionFaces);
            foreach (ConnectionFace face in mConnectionFaces)
            {
                connectionFaces.AppendChild(face.Serialize(pDocument));
            }
            return returnValue;
        }

        public void DeserializeConnectionFaces(XmlNode pNode)
        {
            // Each child element's name picks the face class through the factory, and the result
            // is copied onto the existing face at the same index, so this block must already hold
            // at least as many faces as the XML lists.
            XmlNodeList connectionfaces = pNode.SelectNodes("ConnectionFaces/*");
            int i = 0;
            foreach (XmlNode item in connectionfaces)
            {
                ConnectionFace connectionFace = (ConnectionFace)ParametricBlocksFactory.Instance.CreateClassInstance(item.Name, ViewContext);
                connectionFace.Deserialize(item, this);
                mConnectionFaces[i].ShallowSet(connectionFace);
                i++;
            }
        }

        #endregion serialization
        #region Copy

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            BuildingBlock sourceBlock = (BuildingBlock)pObject;
            // Faces are matched by index and copied without object links, so this block needs at
            // least as many faces as the source.
            for (int i = 0; i < sourceBlock.mConnectionFaces.Count; i++)
            {
                var cf = mConnectionFaces[i];
                var sourcecf = sourceBlock.mConnectionFaces[i];
                cf.ShallowSetWoObjectLinks(sourcecf);
            }
            // Creates a new list holding the same Connection objects, while the chain reference is
            // shared outright; eave and ridge heights are left to subclasses.
            mConnections = new List<Connection>(sourceBlock.mConnections);
            mChain = sourceBlock.mChain;
            mTotalHeight = sourceBlock.mTotalHeight;
        }

        public BuildingBlock CleanCopy()
        {
            // The type is looked up by its short class name, and only parameter values carry over,
            // through GetParameters and SetParameters.
            var clonedBlock = (BuildingBlock)ParametricBlocksFactory.Instance.CreateClassInstance(GetType().Name, ViewContext);
            clonedBlock.SetParameters(this.GetParameters());
            return clonedBlock;
        }

        public BuildingBlock CleanCopy(Func<string, IViewContext, object> getBuildingBlockFunc)
        {
            // Works the same as CleanCopy, except that the caller supplies the creator, which is
            // called with the type's short name and this view context.
            var clonedBlock = (BuildingBlock)getBuildingBlockFunc.Invoke(GetType().Name, ViewContext);
            clonedBlock.SetParameters(this.GetParameters());
            return clonedBlock;
        }

        public void ReplaceReferences(Dictionary<BuildingBlock, BuildingBlock> pBlockMap, Dictionary<BuildingBlock, List<Connection>> pNewConnections)
        {
            // Rebuilds connections for a copied group: pBlockMap redirects old blocks to new ones,
            // and pNewConnections collects the connections already made per block, so both ends of
            // a link can share one object.
            List<Connection> newConnectionsOfThis = new List<Connection>();
            foreach (Connection item in mConnections)
            {
                Connection newConnection = item.ShallowCopy();
                newConnection.ReplaceReferences(pBlockMap);
                BuildingBlock neighbour = newConnection.AnotherBlock(this);
                bool toAdd = false;
                // If the neighbour was processed earlier and already holds a connection that
                // Connects matches for these two blocks, that object is reused and is not added to
                // the chain again.
                if (pNewConnections.ContainsKey(neighbour))
                {
                    var existingConnections = pNewConnections[neighbour];
                    foreach (Connection c in existingConnections)
                    {
                        if (c.Connects(this, neighbour))
                        {
                            newConnection = c;
                            toAdd = true;
                            break;
                        }
                    }
                }
                if (!toAdd)
                {
                    if (!pNewConnections.ContainsKey(this)) pNewConnections.Add(this, new List<Connection>());
                    pNewConnections[this].Add(newConnection);
                    // Only connections made for the first time go into the chain, so a reused
                    // connection is not registered twice.
                    Chain.AddConnection(newConnection);
                }
                newConnectionsOfThis.Add(newConnection);
            }
            mConnections = newConnectionsOfThis;
        }

        #endregion Copy
        #region Connections

        public virtual void ConnectTo(BuildingBlock pBuildingBlock, Connection connection = null)
        {
            if (!pBuildingBlock.ActiveConnectionFace.Origo.ApproximateEquals(ActiveConnectionFace.Origo)) { }
            // The order matters: this block is moved into place first, then both faces register
            // each other, then the connection is stored in the neighbour's chain and in both
            // blocks' lists.
            Synchronize(pBuildingBlock);
            ActiveConnectionFace.RegisterBuildingBlockConnection(pBuildingBlock);
            pBuildingBlock.ActiveConnectionFace.RegisterBuildingBlockConnection(this);
            if (connection == null) connection = CreateConnection(pBuildingBlock);
            pBuildingBlock.Chain.AddConnection(connection);
            pBuildingBlock.mConnections.Add(connection);
            mConnections.Add(connection);
        }

        protected virtual Connection CreateConnection(BuildingBlock pBuildingBlock)
        {
            // The neighbour is passed first and this block second.
            return new Connection(pBuildingBlock, this);
        }

        public void DetachFrom(BuildingBlock pBuildingBlock)
        {
            // Clears the faces on both sides first, then removes the shared connection from both
            // blocks and from the neighbour's chain.
            DetachFacesFrom(pBuildingBlock);
            DetachConnectionsFrom(pBuildingBlock);
        }

        public void DetachFacesFrom(BuildingBlock pBuildingBlock)
        {
            foreach (ConnectionFace item in mConnectionFaces)
            {
                // Only the first face linked to the other block is released on each side.
                if (item.ConnectedBuildingBlock == pBuildingBlock)
                {
                    item.UnregisterBuildingBlockConnection(pBuildingBlock);
                    break;
                }
            }

            foreach (ConnectionFace item in pBuildingBlock.mConnectionFaces)
            {
                if (item.ConnectedBuildingBlock == this)
                {
                    item.UnregisterBuildingBlockConnection(this);
                    break;
                }
            }
        }

        public void DetachConnectionsFrom(BuildingBlock pBuildingBlock)
        {
            foreach (Connection item in mConnections)
            {
                // The list is changed inside the loop, so the immediate break stops enumeration
                // before the enumerator sees the change; only the first matching connection is
                // removed.
                if (item.Connects(this, pBuildingBlock))
                {
                    mConnections.Remove(item);
                    pBuildingBlock.mConnections.Remove(item);
                    pBuildingBlock.Chain.RemoveConnection(item);
                    break;
                }
            }
        }

        #endregion Connections
        #region PropertyOverride

        public override object GetParameter(ObjectParameter paramType)
        {
            // Answers only the two heights and yields null for everything else, which lets
            // subclasses fall back here.
            switch (paramType)
            {
                case ObjectParameter.EveHeight:
                    return mEveHeight;

                case ObjectParameter.RidgeHeight:
                    return mRidgeHeight;
            }
            return null;
        }

        #endregion PropertyOverride
        #region Transformation
        private void Synchronize(BuildingBlock pBuildingBlock)
        {
            // Takes the neighbour's face values, lets the subclass resize, then turns this block
            // so its face normal points opposite the neighbour's: with both normals at angle 0,
            // the turn is π.
            ActiveConnectionFace.SynchronizeParameters(pBuildingBlock.ActiveConnectionFace);
            UpdateParameters(ActiveConnectionFace);
            double angleRad = pBuildingBlock.ActiveConnectionFace.Normal.Angle - ActiveConnectionFace.Normal.Angle + System.Math.PI;
            Rotate(angleRad);
            // The shift is taken after rotating, from the face origins as they then stand, so the
            // two origins coincide.
            Origo += pBuildingBlock.ActiveConnectionFace.Origo - ActiveConnectionFace.Origo;
        }

        public BuildingBlock SynchronizeChanges(BuildingBlock parentBlock)
        {
            // Re-aligns this block to parentBlock through the pair of faces linked to each other,
            // and returns what UpdateCheckedParametersImpl reports for the last matching pair, or
            // null if no pair is found.
            BuildingBlock returnValue = null;
            foreach (var cf1 in ConnectionFaces)
            {
                if (cf1.ConnectedBuildingBlock == parentBlock)
                {
                    foreach (var cf2 in parentBlock.ConnectionFaces)
                    {
                        if (cf2.ConnectedBuildingBlock == this)
                        {
                            cf1.SynchronizeParameters(cf2);
                            returnValue = UpdateChangedParameters(cf1);
                            double angleRad = cf2.Normal.Angle - cf1.Normal.Angle + System.Math.PI;
                            // Rotating about cf1.Origo keeps that face origin fixed, so the shift
                            // that follows only needs the difference between the two origins.
                            Rotate(angleRad, cf1.Origo);
                            Origo += cf2.Origo - cf1.Origo;
                        }
                    }
                }
            }
            return returnValue;
        }

        private void UpdateParameters(ConnectionFace pConnectionFace)
        {
            // Faces that belong to another block are ignored; in that case UpdateChangedParameters
            // returns null.
            if (ConnectionFaces.Contains(pConnectionFace))
            {
                UpdateParametersImpl(pConnectionFace);
            }
        }

        private BuildingBlock UpdateChangedParameters(ConnectionFace pConnectionFace)
        {
            BuildingBlock returnValue = null;
            if (ConnectionFaces.Contains(pConnectionFace))
            {
                returnValue = UpdateCheckedParametersImpl(pConnectionFace);
            }
            return returnValue;
        }

        public Vect3 GetConnectionFaceOffset(ConnectionFace pFace)
        {
            // The offset is computed fresh on each call by invoking the calculator registered for
            // that face.
            return mOffsetCalculators[pFace]();
        }

        public override void Rotate(double pAngle)
        {
            base.Rotate(pAngle);
            // Face normals are turned by the same angle as the block.
            foreach (ConnectionFace item in ConnectionFaces)
                item.Normal = Vect2.Rotate(item.Normal, pAngle);
        }

        public Connection GetConnection(Guid pId)
        {
            Connection returnValue = null;
            // Searches the list in order and returns the first connection with that id, or null if
            // none matches.
            foreach (Connection item in mConnections)
            {
                if (item.Id == pId)
                {
                    returnValue = item;
                    break;
                }
            }
            return returnValue;
        }

        protected Connection GetConnection(ConnectionFace pConnectionFace)
        {
            foreach (Connection item in mConnections)
            {
                // Returns the first connection whose other end is the face's connected block, or
                // null if none matches.
                if (item.AnotherBlock(this) == pConnectionFace.ConnectedBuildingBlock)
                    return item;
            }
            return null;
        }
        #endregion Transformations
        #region VirtualFunctions

        protected abstract void UpdateParametersImpl(ConnectionFace pConnectionFace);

        protected abstract BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace);

        #endregion VirtualFunctions
        #region GLOBALPARAMS
        /// <summary>
        /// This value is shared by all blocks and can be changed at run time; it is added to the
        /// ridge height to give the total height.
        /// </summary>
        public static double GlobalOffsetHeightSerie = 135;
        #endregion PARAMS
        #region HELPER

        protected void AddConnectionFace(ConnectionFace pFace, OffsetCalculator pOffsetCalculator)
        {
            mConnectionFaces.Add(pFace);
            // Both collections change together, so every face added here has an offset calculator.
            mOffsetCalculators.Add(pFace, pOffsetCalculator);
        }

        /// <summary>
        /// The minimum gap between ridge and eave, used by the minimum and maximum height limits.
        /// </summary>
        public static double RidgeEveMinimumDifference = 10;
        /// <summary>
        /// Adds this part of the read key to the given secure string.
        /// </summary>
        /// <param name="sReadKey">The s read key.</param>
        public static void AddReadKeyPart(SecureString sReadKey)
        {
            // Characters are appended one at a time and in order, because SecureString takes a
            // single character per AppendChar call.
            foreach (char keyChar in "READ_KEY_PART_PLACEHOLDER")
            {
                sReadKey.AppendChar(keyChar);
            }
        }
        #endregion
    }
}
