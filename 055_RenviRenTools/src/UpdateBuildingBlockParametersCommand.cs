/*
 * Changes one parameter of a building block inside a batch command, then rebuilds the chain's
 * wireframe while carrying data over from the old covering planes. FirstExecuteCore registers
 * DoUpdate and UndoUpdate as an action. It captures grid polygon groups and a resource snapshot of
 * the current planes, then regenerates the model from the chain. BasicCoveringPlaneMatcher pairs
 * each new plane with an old one, and matched planes get the old id, data and grid polygon copied
 * in. Both DoUpdate and UndoUpdate spread the change breadth first through connected blocks and
 * invalidate every block of the chain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Welnevan;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using RenviRen.Structure;
using RenviRen.Tools.GridManager;
using RenviRen.Tools.GridManager.ResourcePreservation;
using ObjectParameter=Welnevan.ParametricBlocks.ObjectParameter;

namespace RenviRen.Tools
{
	public class UpdateBuildingBlockParametersCommand : DynamicBatchCommand
	{
		private readonly Structure.Structure mStructure;
		private readonly BuildingBlock mBlock;
		private readonly ObjectParameter mParamName;
		private readonly object mParamValue;
		/// <summary>
		/// DoUpdate reads this before setting the new value, so UndoUpdate can restore it.
		/// </summary>
		private object mParamOldValue;
		/// <summary>
		/// Holds the last block returned by SynchronizeChanges during a propagation pass; when it
		/// is set, CheckModification starts one more pass from that block.
		/// </summary>
		private BuildingBlock mExtrValueBlock;
		private readonly IWireframeResourceValidator mResourceValidator;

		public BuildingBlock Block
		{
			get { return mBlock; }
		}

		public ObjectParameter ParamName
		{
			get { return mParamName; }
		}

		public object ParamValue
		{
			get { return mParamValue; }
		}


		public UpdateBuildingBlockParametersCommand( Structure.Structure pStructure, BuildingBlock pBuildingBlock,
			ObjectParameter pParamName, object pParamValue, IWireframeResourceValidator pResourceValidator )
		{
			mStructure = pStructure;
			mBlock = pBuildingBlock;
			mParamName = pParamName;
			mParamValue = pParamValue;
			mResourceValidator = pResourceValidator;
		}

		protected override bool FirstExecuteCore()
		{
			ProcessAction(DoUpdate, UndoUpdate);

			// Built from the planes that exist before CreateModelFromChain runs; these old planes
			// are the dictionary keys and the source of the grid copy below.
			var dicCPsAndGridPolygons =
				mBlock.Chain.WireframeObject.CoveringPlanes
				.ToDictionary(
					cp => cp,
					cp => CPEditingGridPolygonGroup.Create(cp, true)
				);

			var resourceSnapshot = new WireframeGroupResourceSnapshot(mBlock.Chain.WireframeObject, CoveringPlaneIdentificationMode.ByInitialId);
			resourceSnapshot.BeginFirstExecOn(this);

			// Wireframe changes made while regenerating go to this command as processor; the Pop
			// right after restores the previous processor.
			mStructure.Wireframe.PushCommandProcessor(this);
			mStructure.Blocks.CreateModelFromChain(mBlock.Chain);
			mStructure.Wireframe.PopCommandProcessor();

			// Keys of the result are new planes and values are old planes. The pairing is by equal
			// InitialFaceId, and a pair is dropped when the normals differ by more than 5 degrees,
			// unless the neighbour filter clears that plane.
			var cpMatcher = new BasicCoveringPlaneMatcher(mBlock.Chain.WireframeObject, dicCPsAndGridPolygons.Keys);
			var cpOldNewDictionary = cpMatcher.GetMatchingCoveringPlanes();

			foreach (var oldNewKeyValue in cpOldNewDictionary)
			{
				var newCP = oldNewKeyValue.Key;
				var oldCP = oldNewKeyValue.Value;

				newCP.InitialFaceId = oldCP.InitialFaceId;
				oldCP.Data.CopyTo(newCP.Data);
			}


			var newCPWithOldGridManagersList = new List<CPEditingGridPolygonGroup>();

			foreach (var oldNewKeyValue in cpOldNewDictionary)
			{
				var newCP = oldNewKeyValue.Key;
				var oldCP = oldNewKeyValue.Value;

				// The matcher's values are the old planes passed in as keys here, so this lookup
				// finds each of them.
				var oldCPGridManager = dicCPsAndGridPolygons[oldCP];

				// A fresh group for the new plane receives the old group's single polygon, copied
				// at zero offset.
				var newCPWithOldGridManager = CPEditingGridPolygonGroup.Create(newCP, true, null, false);
				newCPWithOldGridManagersList.Add(newCPWithOldGridManager);


				ProcessCommand(
					new CopyGridPolygonCommand(
						oldCPGridManager.SingleGridPolygon,
						newCPWithOldGridManager.SingleGridPolygon,
						Vect2.Zero));
			}

			// Applied only after every copy command has been processed, with one group per
			// command.
			foreach (var newCPWithOldGridManager in newCPWithOldGridManagersList)
			{
				ProcessCommand(new ApplyGridManagerChangesToWireframeCommand(new []{ newCPWithOldGridManager }));
			}

			// Exceptions from ending the resource snapshot are caught and ignored, so the command
			// still returns true.
			try
			{
				resourceSnapshot.EndFirstExecOn(this, cpOldNewDictionary);
			}
			catch(Exception)
			{
			}

			mStructure.Wireframe.PushCommandProcessor(this);
			mBlock.Chain.WireframeObject.ValidateResources(mResourceValidator);
			mStructure.Wireframe.PopCommandProcessor();

			return true;
		}

		private void DoUpdate()
		{
			mParamOldValue = mBlock.GetParameter(mParamName);

			// Only for SofHorOverhang on an asymmetric block, the parameters are refreshed before
			// the new value is applied.
			if (mParamName == ObjectParameter.SofHorOverhang)
				if (mBlock is AsymmetricParametricBlock) {
					AsymmetricParametricBlock abl = mBlock as AsymmetricParametricBlock;
					abl.RefreshParameters();
				}

			mBlock.SetDimensionValue(mParamName, mParamValue);
			ParalellBlockSearch(mBlock);
			CheckModification();
			InvalidateChain();
		}

		private void UndoUpdate()
		{
			// Undo restores the saved value with SetParameter, not SetDimensionValue.
			mBlock.SetParameter(mParamName, mParamOldValue);
			ParalellBlockSearch(mBlock);
			CheckModification();
			InvalidateChain();
		}

		///<summary>
		///Let the Blocks that need to be extrapolated update their values(the structure will validate itself).
		///</summary>
		private void ParalellBlockSearch( BuildingBlock pStartBlock )
		{
			// Reset so that only this pass's result drives CheckModification.
			mExtrValueBlock = null;

			//store number of BBs
			int nrBuildingBlocks = pStartBlock.Chain.Blocks.Count();
			List<BuildingBlock> validatedBBList = new List<BuildingBlock>();

			// Maps each chain block to the block it was reached from. The start block keeps null,
			// so UpdateBlock does not synchronize it.
			Dictionary<BuildingBlock, BuildingBlock> parentList = new Dictionary<BuildingBlock, BuildingBlock>();

			for (int i = 0; i < nrBuildingBlocks; i++) {
				BuildingBlock dummyBlock = pStartBlock.Chain.Blocks.ElementAt(i);
				parentList.Add(dummyBlock, null);
			}

			validatedBBList.Add(pStartBlock);

			Queue<BuildingBlock> processedBBQueue = new Queue<BuildingBlock>();
			processedBBQueue.Enqueue(pStartBlock);
			// This is a breadth-first walk: each dequeued block is synchronized with its parent,
			// then its unvisited neighbours are queued with it as parent. For a chain A-B-C
			// started at B, B is not synced, and then A and C are synced to B.
			while (processedBBQueue.Count != 0) {
				BuildingBlock dummy = processedBBQueue.Dequeue();
				UpdateBlock(dummy, parentList);
				Queue<BuildingBlock> connectedBlocksQueue = GetConnectedBlocks(dummy);
				// A null sentinel ends the inner loop once every connected block has been
				// dequeued.
				connectedBlocksQueue.Enqueue(null);
				BuildingBlock nextBlock = connectedBlocksQueue.Dequeue();
				while (nextBlock != null) {
					if (!validatedBBList.Contains(nextBlock)) {
						validatedBBList.Add(nextBlock);
						parentList[nextBlock] = dummy;
						processedBBQueue.Enqueue(nextBlock);
					}
					nextBlock = connectedBlocksQueue.Dequeue();
				}
			}
		}

		private void UpdateBlock( BuildingBlock block, Dictionary<BuildingBlock, BuildingBlock> parentList )
		{
			BuildingBlock invalidBlock = null;
			if (parentList[block] != null)
				invalidBlock = block.SynchronizeChanges(parentList[block]);
			// A later invalid block overwrites an earlier one, so only the last one found is kept.
			if (invalidBlock != null) mExtrValueBlock = invalidBlock;
		}

		private Queue<BuildingBlock> GetConnectedBlocks( BuildingBlock block )
		{
			Queue<BuildingBlock> returnData = new Queue<BuildingBlock>();
			foreach (ConnectionFace connectionFace in block.ConnectionFaces) {
				// Faces with no connected block are skipped, so the queue never holds null before
				// the sentinel.
				if (connectionFace.ConnectedBuildingBlock != null)
					returnData.Enqueue(connectionFace.ConnectedBuildingBlock);
			}
			return returnData;
		}
		private void CheckModification()
		{
			// This runs at most one extra pass, because CheckModification is not called again
			// after it.
			if (mExtrValueBlock != null) ParalellBlockSearch(mExtrValueBlock);
		}

		private void InvalidateChain()
		{
			// Every block in the chain is invalidated, not only the blocks the walk reached.
			foreach (BuildingBlock block in mBlock.Chain.Blocks) {
				block.InvalidateGeometry();
				block.InvalidateViews();
			}
		}
	}
}
