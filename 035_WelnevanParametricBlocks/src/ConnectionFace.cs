/*
 * Models a face of a building block where another block can attach, holding a 2D normal, a side
 * tag, the owning block and the block currently attached to it. Serialize writes these values as
 * XML attributes, storing both blocks by Id, and Deserialize reads them back, resolving the Ids
 * through the parent block's Chain. Register and Unregister set and clear the attached block, and
 * Connectable decides from type, free state and side tags whether two faces may pair. ShallowSet
 * copies values between faces, and ReplaceReferences then redirects the attached block through an
 * old-to-new block map.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization.Deserialization;
using Welnevan.Utils;
using Welnevan.AppFwExt.ProjectFramework;



namespace Welnevan.ParametricBlocks
{
    public abstract class ConnectionFace : AmadeusObject
    {
        //
        // Instance fields
        //
        protected Vect2				mNormal;
        /// <summary>
        /// Side tag that Connectable matches against the other face's tag to decide whether the two
        /// faces pair.
        /// </summary>
        protected ConnectionSide	mConnectionSide;
        
        // object ref fields
        [RefAttribute]
        protected
        BuildingBlock mOwnerBuildingBlock;

        /// <summary>
        /// Null means the face is free; RegisterBuildingBlockConnection sets it and
        /// UnregisterBuildingBlockConnection clears it.
        /// </summary>
        [RefAttribute]
        protected BuildingBlock mConnectedBuildingBlock;

        //
        // Instance properties
        //
        public ConnectionSide ConnectionSide
        {
            get { return mConnectionSide; }
            set { mConnectionSide = value; }
        }

        public Vect2 Normal
        {
            get { return mNormal; }
            set { mNormal = value; }
        }

        public Vect3 Origo
        {
            get
            {
                // Not stored: the owner computes the position on every read, so this needs an
                // owner, which the parameterless constructors leave unset until Deserialize runs.
                return mOwnerBuildingBlock.GetConnectionFaceOffset(this);
            }
        }

        public BuildingBlock OwnerBuildingBlock
        {
            get { return mOwnerBuildingBlock; }
        }

        public BuildingBlock ConnectedBuildingBlock
        {
            get { return mConnectedBuildingBlock; }
        }


        public abstract ConnectionFace ShallowCopy();

        public abstract void SynchronizeParameters(ConnectionFace pConnectionFace);

        public abstract void UpdateParameters(ObjectParameter paramName, object paramValue);

        //
        // Constructors
        //

        protected ConnectionFace()
            : base(null)
        {}

        protected ConnectionFace(int pNumericId)
            : base(pNumericId, null)
        {}

        /// <summary>
        /// The only constructor that sets the owner; the shorter ones leave it null.
        /// </summary>
        protected ConnectionFace(
            int				pNumericId,
            Vect2			pNormal,
            ConnectionSide  pConnectionSide,
            BuildingBlock	pOwnerBuildingBlock
            )
            : this(pNumericId)
        {
            mNormal = pNormal;
            mConnectionSide = pConnectionSide;
            mOwnerBuildingBlock = pOwnerBuildingBlock;
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            // The base class creates the node, and the face values are added to it as attributes.
            XmlNode lNode = base.Serialize(pDocument);

            lNode.AddAttribute("normalX", mNormal.x);
            lNode.AddAttribute("normalY", mNormal.y);
            lNode.AddAttribute("connectionSide", mConnectionSide.ToString());

            // The owner is dereferenced without a check, so it must be set before saving. An
            // absent connectedBlockId attribute marks a free face.
            lNode.AddAttribute("ownerBlockId", mOwnerBuildingBlock.Id);

            if (mConnectedBuildingBlock != null)
                lNode.AddAttribute("connectedBlockId", mConnectedBuildingBlock.Id);

            return lNode;
        }

        public virtual void Deserialize(XmlNode pNode, BuildingBlock pParentBlock)
        {
			base.Deserialize(pNode);

			mNormal.x = pNode.GetDoubleAttribute("normalX");
			mNormal.y = pNode.GetDoubleAttribute("normalY");

			// Enum.Parse throws if the stored text is not a ConnectionSide name.
			mConnectionSide = (ConnectionSide) Enum.Parse(typeof(ConnectionSide), pNode.GetAttribute("connectionSide"));

			// Linking object
			if (pNode.HasAttribute("ownerBlockId"))
			{
				Guid lOwnerGuid = pNode.GetGuidAttribute("ownerBlockId");
				// Both links are looked up by Guid in the parent block's Chain, so the referenced
				// blocks must be reachable there when this runs.
				mOwnerBuildingBlock = pParentBlock.Chain[lOwnerGuid];
			}

			if (pNode.HasAttribute("connectedBlockId"))
			{
				Guid lConnectedGuid = pNode.GetGuidAttribute("connectedBlockId");
				mConnectedBuildingBlock = pParentBlock.Chain[lConnectedGuid];
			}
        }

        /// <summary>
        /// Copies only the normal and side tag, leaving both block links of this face unchanged.
        /// </summary>
        public void ShallowSetWoObjectLinks(ConnectionFace pFace)
        {
            mNormal = pFace.mNormal;
            mConnectionSide	= pFace.mConnectionSide;
        }

        public virtual void ShallowSet(ConnectionFace pFace)
        {
            ShallowSetWoObjectLinks(pFace);
            // The owner is never copied, so the face stays with its own block while taking over
            // the other face's attachment.
            mConnectedBuildingBlock = pFace.mConnectedBuildingBlock;
        }

        public void ReplaceReferences(Dictionary<BuildingBlock, BuildingBlock> pBlockMap)
        {
            // Only the attached block is remapped; the owner is left as it is. A Dictionary
            // indexer throws KeyNotFoundException if the attached block is not a key in the map.
            if (mConnectedBuildingBlock != null)
            {
                mConnectedBuildingBlock = pBlockMap[mConnectedBuildingBlock];
            }
        }

        public void RegisterBuildingBlockConnection(BuildingBlock pBuildingBlock)
        {
            mConnectedBuildingBlock = pBuildingBlock;
        }

        public void UnregisterBuildingBlockConnection(BuildingBlock pBuildingBlock)
        {
            // Clears the link only when the given block is the one attached, so a call naming some
            // other block leaves the current link intact.
            if (pBuildingBlock == mConnectedBuildingBlock)
                mConnectedBuildingBlock = null;
        }

        public bool Connectable(ConnectionFace pConnectionFace)
        {
            // Faces of different concrete subclasses never connect.
            if (GetType() != pConnectionFace.GetType())
                return false;

            // Only this face's own link is checked; an occupied face refuses any partner.
            if (mConnectedBuildingBlock != null)
                return false;

            // Neutral pairs only with Neutral, and each other tag needs its opposite: Left with
            // Right, PergolaFront with PergolaBack. So Left with Left returns false.
            if (this.ConnectionSide == ConnectionSide.Neutral && pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
                return true;

            if (this.ConnectionSide == ConnectionSide.Left && pConnectionFace.ConnectionSide == ConnectionSide.Right)
                return true;

            if (this.ConnectionSide == ConnectionSide.Right && pConnectionFace.ConnectionSide == ConnectionSide.Left)
                return true;

            if (this.ConnectionSide == ConnectionSide.PergolaLeft && pConnectionFace.ConnectionSide == ConnectionSide.PergolaRight)
                return true;

            if (this.ConnectionSide == ConnectionSide.PergolaRight && pConnectionFace.ConnectionSide == ConnectionSide.PergolaLeft)
                return true;

            if (this.ConnectionSide == ConnectionSide.PergolaFront && pConnectionFace.ConnectionSide == ConnectionSide.PergolaBack)
                return true;

            if (this.ConnectionSide == ConnectionSide.PergolaBack && pConnectionFace.ConnectionSide == ConnectionSide.PergolaFront)
                return true;

            return false;
        }
    }
}
