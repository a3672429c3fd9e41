/*
 * Records a link between two BuildingBlock objects, with flags for whether their walls, roofs and
 * backs are drawn merged. Serialize stores the two blocks by Id, and Deserialize looks them up in
 * a BuildingBlockChain, so the blocks must already be in that chain when connections are read.
 * Deserialize also adds the connection to each block's Connections list. Copying takes two steps:
 * ShallowCopy keeps the original blocks, then ReplaceReferences swaps them for their copies
 * through an original-to-copy map.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Welnevan.Utils;
using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
    public class Connection : VerandaObject
    {
        /// <summary>
        /// One end of the link. It stays null after the parameterless constructor until ShallowSet
        /// or Deserialize fills it.
        /// </summary>
        [Ref]
        private BuildingBlock mBlockA;

        [Ref]
        private BuildingBlock mBlockB;

        public BuildingBlock BlockA
        {
            get
            {
                return mBlockA;
            }
        }

        public BuildingBlock BlockB
        {
            get
            {
                return mBlockB;
            }
        }

        /// <summary>
        /// Ha ez true, akkor összekapcsolja a két épülettömeg falát, egyébként külön rajzolja ki őket
        /// </summary>
        public bool MergeWall
        {
            get
            {
                return mMergeWall;
            }
            set
            {
                mMergeWall = value;
            }
        }
        private bool mMergeWall = true;

        /// <summary>
        /// Ha ez true, akkor összekapcsolja a két épülettömeg fedését, egyébként külön rajzolja ki őket
        /// </summary>
        public bool MergeRoof
        {
            get
            {
                return mMergeRoof;
            }
            set
            {
                mMergeRoof = value;
            }
        }
        private bool mMergeRoof = true;

        public bool MergeBack
        {
            get
            {
                return mMergeBack;
            }
            set
            {
                mMergeBack = value;
            }
        }
        private bool mMergeBack = true;

        /// <summary>
        /// True when either end block reports a breaking covering plane. It reads both blocks, so
        /// both must be set first.
        /// </summary>
        public bool IsCoveringPlaneBreaking
        {
            get
            {

                return BlockA.IsCoveringPlaneBreaking || BlockB.IsCoveringPlaneBreaking;
            
            }
        }

        /// <summary>
        /// Leaves both blocks null. ShallowCopy uses it and then fills the blocks through
        /// ShallowSet.
        /// </summary>
        public Connection()
            : base(Guid.NewGuid(), null)
        {
        }
        /// <summary>
        /// Validator.Check rejects a missing block before anything is stored. Unlike Deserialize,
        /// this constructor does not add the connection to either block's Connections list.
        /// </summary>
        public Connection(BuildingBlock pBlockA, BuildingBlock pBlockB)
            : base(Guid.NewGuid(), null)
        {
            Validator.Check(pBlockA, "pBlockA");
            Validator.Check(pBlockB, "pBlockB");

            mBlockA = pBlockA;
            mBlockB = pBlockB;
        }
       
        
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode result = base.Serialize(pDocument);
            XmlHelper.AddAttribute(result, "blockA", mBlockA.Id);
            XmlHelper.AddAttribute(result, "blockB", mBlockB.Id);
            XmlHelper.AddAttribute(result, "mergeWall", mMergeWall);
            XmlHelper.AddAttribute(result, "mergeRoof", mMergeRoof);
            return result;
        }
        
        public virtual void Deserialize(XmlNode pNode, BuildingBlockChain pChain)
        {
            base.Deserialize(pNode);

            // Each Id is resolved through the chain's indexer, and the connection registers with
            // the block at once. Each call therefore adds this connection to the lists again.
            mBlockA = pChain[XmlHelper.GetGuidAttribute(pNode, "blockA")];
            mBlockA.Connections.Add(this);
            mBlockB = pChain[XmlHelper.GetGuidAttribute(pNode, "blockB")];
            mBlockB.Connections.Add(this);
            mMergeWall = XmlHelper.GetBoolAttribute(pNode, "mergeWall");
            mMergeRoof = XmlHelper.GetBoolAttribute(pNode, "mergeRoof");
        }

        
        /// <summary>
        /// Copies the block references, not the blocks, so both connections point at the same
        /// BuildingBlock objects until ReplaceReferences runs.
        /// </summary>
        public virtual void ShallowSet(Connection pConnection)
        {
            mBlockA = pConnection.mBlockA;
            mBlockB = pConnection.mBlockB;
            mMergeWall = pConnection.mMergeWall;
            mMergeRoof = pConnection.mMergeRoof;
        }
        
        public Connection ShallowCopy()
        {
            Connection result = new Connection();
            result.ShallowSet(this);
            return result;
        }
        /// <summary>
        /// Both current blocks must be keys in the map, or the Dictionary indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void ReplaceReferences(Dictionary<BuildingBlock, BuildingBlock> pOriginalCopyMap)
        {
            mBlockA = pOriginalCopyMap[mBlockA];
            mBlockB = pOriginalCopyMap[mBlockB];
        }
        /// <summary>
        /// The order of the arguments does not matter: a connection from X to Y also connects Y to
        /// X.
        /// </summary>
        public bool Connects(BuildingBlock pBlockA, BuildingBlock pBlockB)
        {
            Validator.Check(pBlockA, "pBlockA");
            Validator.Check(pBlockB, "pBlockB");
            return
                (mBlockA == pBlockA && mBlockB == pBlockB) ||
                (mBlockA == pBlockB && mBlockB == pBlockA);
        }
        /// <summary>
        /// Returns BlockB only when pBlock is BlockA. Any other argument, including a block outside
        /// this connection, yields BlockA.
        /// </summary>
        public BuildingBlock AnotherBlock(BuildingBlock pBlock)
        {
            return pBlock == mBlockA
                ? mBlockB
                : mBlockA;
        }
    }
}
