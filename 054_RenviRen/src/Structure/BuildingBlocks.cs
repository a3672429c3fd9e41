/*
 * Owns the structure's building-block chains and registers each chain and each block as a child
 * component. New blocks either start a chain, with a wireframe group made by ChainFactory and
 * added to _model's root group, or join the chain of the block they snap to. Snapping matches
 * connection faces whose origins coincide within ApproximateComparer tolerance, and it connects
 * the new block to every block in that chain that shares such a face. Add, remove, selection and
 * chain changes raise the matching events. Around serialization, chain references on wireframe
 * groups removed in the last session are cleared and then put back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;
using Welnevan.ProductModeling;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    public class BuildingBlocks : StructureComponent
    {
        /// <summary>
        /// Wireframe model that receives the group of each new chain and is passed along with chain
        /// events; the parameterless constructor leaves it null, so creating a chain,
        /// RemoveChainModel and the serialization hooks need it set.
        /// </summary>
        [Ref]
        protected RenviRenWireframeModel _model;

        [Skip]
        public BuildingBlockChainFactory ChainFactory { get; set; }

        public int ChainCount { get { return _chains.Count; } }

        public IEnumerable<BuildingBlockChain> Chains { get { return _chains; } }

        /// <summary>
        /// Null when no chain has been added.
        /// </summary>
        public BuildingBlockChain FirstChain { get { return _chains.Count > 0 ? _chains[0] : null; } }

        protected List<BuildingBlockChain> _chains = new List<BuildingBlockChain>();

        /// <summary>
        /// Holds the references cleared in BeforeSerializationImpl so that AfterSerializationImpl
        /// can restore them; it is not serialized.
        /// </summary>
        [Skip]
        private Dictionary<BuildingBlockWireframeObject, BuildingBlockChain> __chainRefs =
            new Dictionary<BuildingBlockWireframeObject, BuildingBlockChain>();

        #region Events
        public event BuildingBlockDelegate BuildingBlockAdded;
        public event BuildingBlockDelegate BuildingBlockRemoved;

        public event BuildingBlockDelegate BuildingBlockSelected;
        public event BuildingBlockDelegate BuildingBlockDeselected;

        public event BuildingBlockChainDelegate BuildingBlockChainAdded;
        public event BuildingBlockChainDelegate BuildingBlockChainRemoved;
        public event BuildingBlockChainDelegate BuildingBlockChainChanged;

        public delegate void BuildingBlockChainDelegate(BuildingBlockChain chain, BuildingBlockWireframeModel model);
        public delegate void BuildingBlockDelegate(BuildingBlock block);

        #endregion

        protected internal BuildingBlocks()
            : this(null, null)
        {
        }

        protected internal BuildingBlocks(RenviRenWireframeModel model, 
            Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null)
            : base(pViewContext)
        {
            _model = model;
            ChainFactory = new BuildingBlockChainFactory();
        }

        #region Deserialization

        /// <summary>
        /// Replaces the chain list with copies made through the duplication context, after the base
        /// component has been copied.
        /// </summary>
        protected sealed override void DeepCopyFrom(StructureComponent other, DuplicationContext context)
        {
            // Important to deep copy first.
            base.DeepCopyFrom(other, context);

            var otherBlocks = ((BuildingBlocks)other);
            _chains = context.Duplicate<BuildingBlockChain>(otherBlocks._chains);
        }
        #endregion

        #region Data

        /// <summary>
        /// Keeps _chains and the child list in step; overrides must preserve both.
        /// </summary>
        protected virtual void AddChainCore(BuildingBlockChain chain)
        {
            _chains.Add(chain);
            AddChild(chain);
        }
        protected virtual void RemoveChainCore(BuildingBlockChain chain)
        {
            _chains.Remove(chain);
            RemoveChild(chain);
        }
        protected virtual void ClearCore()
        {
            // Iterates a copy because RemoveChainCore changes _chains; the chains' blocks stay
            // registered as children and no events are raised.
            foreach (BuildingBlockChain chain in _chains.ToArray())
                RemoveChainCore(chain);
        }

        #region AddBlock

        /// <summary>
        /// With a snapped block, the new block is connected to it through the given connection,
        /// which may be null, and then to each other block of the snapped chain that has a face at
        /// the same origin. For example, if a face of the new block sits where a face of a third
        /// block in that chain sits, the two are also connected, with a null connection. With no
        /// snapped block, the chain stays null and the overload below creates a new one.
        /// </summary>
        public BuildingBlockChain AddBlock(BuildingBlock block, BuildingBlock snappedBlock,
            Connection connection = null)
        {
            BuildingBlockChain chain = null;
            if (snappedBlock != null)
            {

                // set the new block's active connection face to the snapped block's connection face
                SetActiveConnectionFaces(block, snappedBlock);
                block.ConnectTo(snappedBlock, connection);

                // attach to adjacent blocks
                foreach (BuildingBlock b in snappedBlock.Chain.Blocks)
                {
                    if (b != snappedBlock)
                    {
                        foreach (ConnectionFace f in block.ConnectionFaces)
                            foreach (ConnectionFace f2 in b.ConnectionFaces)
                                if (ApproximateComparer.Default.IsZero(f.Origo - f2.Origo))
                                {
                                    // Each coinciding face pair overwrites the active faces, so
                                    // the last match wins.
                                    SetActiveConnectionFaces(block, b);
                                    block.ConnectTo(b, null);
                                }
                    }
                }

                chain = snappedBlock.Chain;
            }

            return AddBlock(block, chain);
        }
        /// <summary>
        /// A null chain gets a fresh wireframe object, which is added to the model, and a new chain
        /// built by ChainFactory; a given chain is reused.
        /// </summary>
        public BuildingBlockChain AddBlock(BuildingBlock block, BuildingBlockChain chain = null)
        {
            // If we didn't get any chain, create a new one
            if (chain == null)
            {
                // Create a wireframe object for the new chain
                BuildingBlockWireframeObject wfObject = ChainFactory.CreateWireframeObject();

                // inform the model of the new wireframe object.
                _model.RootGroup.AddGroup(wfObject);
                
                // Create the chain.
                chain = ChainFactory.CreateChain(wfObject, ViewContext);
            }

            // Re-registers a chain that was dropped after becoming empty; unlike AddChain, this
            // path raises no BuildingBlockChainAdded.
            if (!Chains.Contains(chain))
                AddChainCore(chain);

            chain.AddBlock(block);
            AddChild(block);

            if (BuildingBlockAdded != null)
                BuildingBlockAdded(block);

            // Returns the chain the block belongs to after chain.AddBlock, not necessarily the one
            // passed in.
            return block.Chain;
        }

        #endregion

        #region RemoveBlock

        /// <summary>
        /// Only the link to snappedBlock is detached here.
        /// </summary>
        public void RemoveBlock(BuildingBlock block, BuildingBlock snappedBlock = null)
        {
            // detach from any adjacent blocks
            if (snappedBlock != null)
                block.DetachFrom(snappedBlock);

            // remove the block from the chain
            BuildingBlockChain chain = block.Chain;
            // When the chain reports the block was not removed, nothing else happens. An emptied
            // chain leaves the collection, but its wireframe group stays in the model;
            // RemoveChainModel removes that separately.
            if (chain.RemoveBlock(block))
            {
                // If there are no blocks in the chain, remove the chain from the structure
                if (chain.BlockCount == 0)
                    RemoveChainCore(chain);

                RemoveChild(block);

                if (BuildingBlockRemoved != null)
                    BuildingBlockRemoved(block);
            }
        }

        #endregion

        #region GetChain

        /// <summary>
        /// Linear search by id; returns null if no chain matches.
        /// </summary>
        public BuildingBlockChain GetChain(Guid id)
        {
            foreach (BuildingBlockChain chain in Chains)
            {
                if (chain.Id == id)
                    return chain;
            }

            return null;
        }
        /// <summary>
        /// Returns the first chain containing the block, or null.
        /// </summary>
        public BuildingBlockChain GetChain(BuildingBlock block)
        {
            foreach (BuildingBlockChain chain in Chains)
            {
                if (chain.Contains(block))
                    return chain;
            }

            return null;
        }

        #endregion

        #region SetActiveConnectionFaces

        /// <summary>
        /// Compares every face pair; each pair whose origins coincide sets both active faces, so
        /// the last such pair wins, and with no match both blocks keep their current active faces.
        /// </summary>
        public void SetActiveConnectionFaces(BuildingBlock block, BuildingBlock snappedBlock)
        {
            foreach (ConnectionFace f in block.ConnectionFaces)
            {
                foreach (ConnectionFace f2 in snappedBlock.ConnectionFaces)
                {
                    if (ApproximateComparer.Default.IsZero(f.Origo - f2.Origo))
                    {
                        block.ActiveConnectionFace = f;
                        snappedBlock.ActiveConnectionFace = f2;
                    }
                }
            }
        }

        #endregion

        #region ChainModel

        /// <summary>
        /// Does nothing for a chain not held by this collection.
        /// </summary>
        public void CreateModelFromChain(BuildingBlockChain chain)
        {
            if (Chains.Contains(chain))
            {
                chain.RecreateWireframe();
                chain.InvalidateViews();

                if (BuildingBlockChainChanged != null)
                    BuildingBlockChainChanged(chain, _model);
            }
        }

        #endregion

        #region RemoveChainModel

        /// <summary>
        /// Removes the chain's group only when it belongs to this collection's model.
        /// </summary>
        public void RemoveChainModel(BuildingBlockChain chain)
        {
            if (chain.WireframeObject != null && chain.WireframeObject.Wireframe == _model)
                _model.RemoveGroup(chain.WireframeObject);
        }

        #endregion

        #region AddChain

        /// <summary>
        /// Throws on a duplicate or an empty chain; registers every block as a child but raises
        /// only the chain event, not BuildingBlockAdded per block.
        /// </summary>
        public void AddChain(BuildingBlockChain chain)
        {
            if (Chains.Contains(chain))
                throw new ArgumentException("Chain is already added.");

            if (chain.BlockCount == 0)
                throw new ArgumentException("Chain doesn't contain any blocks.");

            AddChainCore(chain);

            foreach (BuildingBlock block in chain)
                AddChild(block);

            if (BuildingBlockChainAdded != null)
                BuildingBlockChainAdded(chain, _model);
        }

        #endregion

        #region RemoveChain

        /// <summary>
        /// Does not check that the chain is present; its blocks stay in the chain and only stop
        /// being children here.
        /// </summary>
        public void RemoveChain(BuildingBlockChain chain)
        {
            // Remove chain
            RemoveChainCore(chain);

            // Remove blocks
            foreach (BuildingBlock block in chain)
                RemoveChild(block);

            if (BuildingBlockChainRemoved != null)
                BuildingBlockChainRemoved(chain, _model);
        }

        #endregion

        #endregion

        #region Selection

        /// <summary>
        /// Sets the block's own state first, then raises exactly one of the two events.
        /// </summary>
        public void SetSelection(BuildingBlock block, bool value)
        {
            block.SetSelection(value);

            if (value)
            {
                if (BuildingBlockSelected != null)
                    BuildingBlockSelected(block);
            }
            else if (!value)
            {
                if (BuildingBlockDeselected != null)
                    BuildingBlockDeselected(block);
            }
        }

        public void SetSelection(List<BuildingBlock> blocks, bool value)
        {
            foreach (BuildingBlock block in blocks)
                SetSelection(block, value);
        }

        /// <summary>
        /// Chains are also children, so only BuildingBlock children are taken; every one gets a
        /// deselect event whether or not it was selected.
        /// </summary>
        public void DeselectAll()
        {
            IEnumerable<BuildingBlock> blocks =
                Children.Where(child => child is BuildingBlock).Cast<BuildingBlock>();

            foreach (BuildingBlock block in blocks)
                SetSelection(block, false);
        }

        #endregion

        #region Serialization

        protected override bool BeforeSerializationImpl(SerializationContext context)
        {
            // Cleared first so that entries from an earlier pass are not restored.
            __chainRefs.Clear();
            foreach (var obj in _model.GetGroupsRemovedInLastSession())
            {
                if (obj is BuildingBlockWireframeObject)
                {
                    var block = obj as BuildingBlockWireframeObject;
                    __chainRefs.Add(block, block.BuildingBlockChain);
                    // The chain reference is removed from the wireframe object while it is
                    // serialized and put back afterwards.
                    block.BuildingBlockChain = null;
                }
            }

            return base.BeforeSerializationImpl(context);
        }

        /// <summary>
        /// Restores every chain reference taken out in BeforeSerializationImpl.
        /// </summary>
        protected override bool AfterSerializationImpl(SerializationContext context)
        {
            foreach (var pair in __chainRefs)
            {
                pair.Key.BuildingBlockChain = pair.Value;
            }

            return base.AfterSerializationImpl(context);
        }
        #endregion
    }
}
