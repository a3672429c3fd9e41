/*
 * Undoable command that sets one parameter of a building block and spreads the change to connected
 * blocks. It then rebuilds the chain's wireframe and carries covering plane IDs, data and grid
 * divisions from the old planes over to matching rebuilt planes. The first execution records the
 * parameter action, rebuilds under this command as processor, and matches planes. It then copies
 * and applies grid polygons, ends the resource snapshot and validates resources.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;

using Welnevan.GridManager.Commands;

using Welnevan.Math.LinearAlgebra;

using Welnevan.ParametricBlocks;

using Welnevan.Wireframe;

using Presentation.Winforms.Framework.Tools.GridManager;
using Presentation.Winforms.Framework.Tools.GridManager.ResourcePreservation;

using RenviRen.Structure;
using RenviRen.Structure.GridManager;

using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan;

namespace Presentation.Winforms.Framework.Tools
{
    public class UpdateBuildingBlockParametersCommand : DynamicBatchCommand
    {

        #region Private Members

        Structure mStructure;
        BuildingBlock mBlock;
        ObjectParameter mParamName;
        object mParamValue;

        /// <summary>
        /// Captured in DoUpdate before the new value is set, so UndoUpdate can restore it.
        /// </summary>
        object mParamOldValue;

        /// <summary>
        /// Holds the last non-null block returned by SynchronizeChanges during a propagation pass.
        /// CheckModification starts a further pass from it.
        /// </summary>
        BuildingBlock mExtrValueBlock;
        private readonly IWireframeResourceValidator mResourceValidator;

        #endregion

        public BuildingBlock Block { get { return mBlock; } }
        public ObjectParameter ParamName { get { return mParamName; } }
        public object ParamValue { get { return mParamValue; } }
        #region Constructors

        public UpdateBuildingBlockParametersCommand(Structure pStructure, BuildingBlock pBuildingBlock, ObjectParameter pParamName, object pParamValue, IWireframeResourceValidator pResourceValidator)
        {
            mStructure = pStructure;
            mBlock = pBuildingBlock;
            mParamName = pParamName;
            mParamValue = pParamValue;
            mResourceValidator = pResourceValidator;
        }

        #endregion

        #region Override Methods

        protected override bool FirstExecuteCore()
        {
            ProcessAction(DoUpdate, UndoUpdate);

            // Grid groups are built from the planes as they are before the model is recreated. The
            // keys also serve as the original plane set for the matcher.
            var originalGridPolyGroups = mBlock.Chain.WireframeObject.CoveringPlanes.ToDictionary(cp => cp, cp => CPEditingGridPolygonGroup.Create(cp));
            var resourceSnapshot = new WireframeGroupResourceSnapshot(mBlock.Chain.WireframeObject, CoveringPlaneIdentificationMode.ByInitialId);
            
            resourceSnapshot.BeginFirstExecOn(this);
            // Rebuilding runs between PushCommandProcessor and PopCommandProcessor with this
            // command as processor, so the two calls must stay paired.
            mStructure.Wireframe.PushCommandProcessor(this);
            mStructure.Blocks.CreateModelFromChain(mBlock.Chain);

            mStructure.Wireframe.PopCommandProcessor();

            BasicCoveringPlaneMatcher cpMatcher = new BasicCoveringPlaneMatcher(mBlock.Chain.WireframeObject, originalGridPolyGroups.Keys);
            var matchingCPs = cpMatcher.GetMatchingCoveringPlanes();

            foreach (var updatedOriginal in matchingCPs)
            {
                var updatedCp = updatedOriginal.Key;
                var origCp = updatedOriginal.Value;

                // The rebuilt plane takes the original's InitialFaceId, which the ByInitialId
                // snapshot uses to identify it.
                updatedCp.InitialFaceId = origCp.InitialFaceId;
                origCp.Data.CopyTo(updatedCp.Data);
            }

            List<CPEditingGridPolygonGroup> updatedGridPolyGrps = new List<CPEditingGridPolygonGroup>();

            // Runs only after every matched plane has its ID and data, and pairs each original
            // grid group with a freshly created one.
            foreach (var updatedOriginal in matchingCPs)
            {
                var updatedCp = updatedOriginal.Key;
                var origCp = updatedOriginal.Value;

                var origGridGroup = originalGridPolyGroups[origCp];

                var updatedGridGroup = CPEditingGridPolygonGroup.Create(updatedCp);
                updatedGridPolyGrps.Add(updatedGridGroup);

                // Copies the single grid polygon with zero offset, also targeting mirroring
                // planes.
                ProcessCommand(new CopyGridPolygonCommand(origGridGroup.SingleGridPolygon, updatedGridGroup.SingleGridPolygon,
                    Vect2.Zero, CopyGridPolygonCommand.CopyTargets.MirroringPlanes, true));
            }

            // Each group is applied as its own command, only after all copies have been queued.
            foreach (var cpGrpToUpdate in updatedGridPolyGrps)
            {
                ProcessCommand(new ApplyGridManagerChangesToWireframeCommand(new[] { cpGrpToUpdate }));
            }

            // Any exception from ending the snapshot is discarded and execution continues to
            // resource validation.
            try
            {
                resourceSnapshot.EndFirstExecOn(this, matchingCPs);
            }
            catch (Exception)
            {
            }
            mStructure.Wireframe.PushCommandProcessor(this);
            mBlock.Chain.WireframeObject.ValidateResources(mResourceValidator);
            mStructure.Wireframe.PopCommandProcessor();
            

            // First execution always reports success.
            return true;
        }
        #endregion

        private void DoUpdate()
        {
            mParamOldValue = mBlock.GetParameter(mParamName);
            
            // Only for the ground adaption parameter on an asymmetric block are its parameters
            // refreshed, and this happens before the new value is set.
            if (mParamName == ObjectParameter.General_Ground_Adaption && mBlock is AsymmetricParametricBlock)
                (mBlock as AsymmetricParametricBlock).RefreshParameters();             
            mBlock.SetDimensionValue(mParamName, mParamValue);

            // Propagation runs first, then a possible second pass from mExtrValueBlock, then the
            // whole chain is invalidated. UndoUpdate repeats this order.
            ParalellBlockSearch(this.mBlock);
            
            CheckModification();
            
            InvalidateChain();
        }

        private void UndoUpdate()
        {
            mBlock.SetParameter(mParamName, mParamOldValue);

            ParalellBlockSearch(this.mBlock);
            
            CheckModification();
            
            InvalidateChain();
        }

        #region Other Methods

        /// <summary>
        /// Breadth-first walk over connection faces from pStartBlock that visits each block once.
        /// For a chain A-B-C started at B, B is updated with no parent, then A and C are
        /// synchronized from B. Every chain block is pre-entered with a null parent.
        /// </summary>
        private void ParalellBlockSearch(BuildingBlock pStartBlock)
        {
            
            mExtrValueBlock = null;
            int numberOfBlocksInChain = (pStartBlock.Chain.Blocks).Count();

            List<BuildingBlock> alreadyUpdatedBlocks = new List<BuildingBlock>();
            Dictionary<BuildingBlock, BuildingBlock> parentList = new Dictionary<BuildingBlock, BuildingBlock>();

            for (int i = 0; i < numberOfBlocksInChain; i++)
            {
                BuildingBlock chainBlock = (pStartBlock.Chain.Blocks).ElementAt(i);
                parentList.Add(chainBlock, null);
            }

            alreadyUpdatedBlocks.Add(pStartBlock);

            Queue<BuildingBlock> blocksToUpdate = new Queue<BuildingBlock>();
            blocksToUpdate.Enqueue(pStartBlock);

            while (blocksToUpdate.Count != 0)
            {
                BuildingBlock blockToUpdate = blocksToUpdate.Dequeue();
                
                UpdateBlock(blockToUpdate, parentList);
                
                Queue<BuildingBlock> blocksToAdd = this.GetConnectedBlocks(blockToUpdate);

                // GetConnectedBlocks never enqueues null, so the null marks the end of the
                // connected blocks.
                blocksToAdd.Enqueue(null);

                BuildingBlock queueBlock = blocksToAdd.Dequeue();
                
                while (queueBlock != null)
                {
                    
                    if (!alreadyUpdatedBlocks.Contains(queueBlock))
                    {
                        alreadyUpdatedBlocks.Add(queueBlock);
                        parentList[queueBlock] = blockToUpdate;
                        blocksToUpdate.Enqueue(queueBlock);
                    }
                    queueBlock = blocksToAdd.Dequeue();
                }
            }
        }

        private void UpdateBlock(BuildingBlock block, Dictionary<BuildingBlock, BuildingBlock> parentList)
        {
            // The local variable shadows the field. The field is overwritten only when the result
            // is non-null, so the last non-null result of the pass is kept.
            BuildingBlock mExtrValueBlock = null;
            if (parentList[block] != null)
            {
                mExtrValueBlock = block.SynchronizeChanges(parentList[block]);
            }
            if (mExtrValueBlock != null)
            {
                this.mExtrValueBlock = mExtrValueBlock;
            }
        }

        private Queue<BuildingBlock> GetConnectedBlocks(BuildingBlock block)
        {
            Queue<BuildingBlock> allConnectedBlocks = new Queue<BuildingBlock>();
            foreach (ConnectionFace connection in block.ConnectionFaces)
            {
                if (connection.ConnectedBuildingBlock != null)
                {
                    allConnectedBlocks.Enqueue(connection.ConnectedBuildingBlock);
                }
            }
            return allConnectedBlocks;
        }

        /// <summary>
        /// Runs at most one extra pass. That pass resets mExtrValueBlock and may set it again, but
        /// it is not checked a second time.
        /// </summary>
        private void CheckModification()
        {
            if (mExtrValueBlock != null)
            {
                this.ParalellBlockSearch(mExtrValueBlock);
            }
        }

        private void InvalidateChain()
        {
            foreach (BuildingBlock blk in mBlock.Chain.Blocks)
            {
                blk.InvalidateGeometry();
                blk.InvalidateViews();
            }
        }

        #endregion
    }
}
