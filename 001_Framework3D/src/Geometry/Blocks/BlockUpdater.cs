/*
 * Propagates changes across the blocks of a building-block chain and keeps one shared slope shape
 * reference for the chain. Update walks the connection graph breadth-first from a start block.
 * Each block it reaches is synchronized with the block it was reached from. UpdateShapeReference
 * picks the reference shape among the chain's blocks with GetShapeReference and attaches the chain
 * wireframe's gutter, ridge and symmetric ridge edges to it. It then recomputes that shape from
 * stored D heights or from parameter W heights and assigns the same instance to every block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Framework3D.VirtualDatabase;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Kernel.dotnet.Framework;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using Framework3D.AmadeusInterface;
using ITelterelBlock = Framework3D.Geometry.Blocks.IHydroBlock;
using TelterelWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;

namespace Framework3D.Geometry.Blocks
{
    public static class BlockUpdater
    {
        public static void Update(BuildingBlock pStartBlock)
        {
            int nbBlocks = (from b in pStartBlock.Chain.Blocks select b).Count();
            List<BuildingBlock> blocksList = new List<BuildingBlock>();
            Dictionary<BuildingBlock, BuildingBlock> parentList = new Dictionary<BuildingBlock, BuildingBlock>();

            // Every chain block starts with a null parent, and the start block keeps it, so
            // UpdateBlock skips it; a block listed twice in the chain makes Dictionary.Add throw.
            for (int i =0; i < nbBlocks; i++)
            {
                BuildingBlock block = pStartBlock.Chain.Blocks.ElementAt(i);
                parentList.Add(block, null);
            }

            // blocksList records visited blocks so each is queued once, even when faces connect in
            // both directions or form loops.
            blocksList.Add(pStartBlock);

            Queue<BuildingBlock> blocksToDo = new Queue<BuildingBlock>();
            blocksToDo.Enqueue(pStartBlock);

            while (blocksToDo.Count != 0)
            {
                BuildingBlock currentBlock = blocksToDo.Dequeue();
                UpdateBlock(currentBlock, parentList);

                Queue<BuildingBlock> blocks = GetConnectedBlocks(currentBlock);
                // GetConnectedBlocks never queues null, so the added null marks the end of this
                // block's neighbours. Example: for chain A–B–C started at B, B is not
                // synchronized, then A and C are each synchronized against B; started at A, B
                // syncs from A and C from B.
                blocks.Enqueue(null);
                BuildingBlock block = blocks.Dequeue();
                while (block != null)
                {
                    if (!blocksList.Contains(block))
                    {
                        blocksList.Add(block);
                        // The parent is recorded when the block is first reached, so UpdateBlock
                        // later synchronizes it against that block.
                        parentList[block] = currentBlock;
                        blocksToDo.Enqueue(block);
                    }
                    block = blocks.Dequeue();
                }
            }
        }

        private static Queue<BuildingBlock> GetConnectedBlocks(BuildingBlock block)
        {
            Queue<BuildingBlock> connectedBlocks = new Queue<BuildingBlock>();
            foreach (ConnectionFace cf in block.ConnectionFaces)
            {
                if (cf.ConnectedBuildingBlock != null)
                    connectedBlocks.Enqueue(cf.ConnectedBuildingBlock);
            }
            return connectedBlocks;
        }

        /// <summary>
        /// Blocks without a recorded parent, such as the start block, are left as they are.
        /// </summary>
        private static void UpdateBlock(BuildingBlock block, Dictionary<BuildingBlock, BuildingBlock> parentList)
        {
            BuildingBlock parent = null;
            if (parentList[block] != null)
            {
                parent = block.SynchronizeChanges(parentList[block]);
            }
        }

        public static void UpdateShapeReference(BuildingBlock pStartBlock)
        {
            UpdateShapeReference(pStartBlock.Chain);
        }

        public static SlopeShape GetShapeReference(BuildingBlockChain chain)
        {
            // Heights come from the first block's parameters: Parameter4 for the EveHeight W and
            // Parameter7 for both ridge W values.
            IEnumerator<BuildingBlock> x = chain.Blocks.GetEnumerator();
            x.MoveNext();
            BuildingBlock b = x.Current;
            return GetShapeReference(chain, (double)b.GetParameter(ObjectParameter.Parameter4), (double)b.GetParameter(ObjectParameter.Parameter7), (double)b.GetParameter(ObjectParameter.Parameter7));
        }

        public static SlopeShape GetShapeReference(BuildingBlockChain chain, double e, double r,double sr)
        {
            SlopeShape shapeReference = null;
            // Every ITelterelBlock's shape gets the three W heights written, not only the shape
            // that is returned.
            foreach (BuildingBlock b in chain.Blocks)
            {
                ITelterelBlock h = b as ITelterelBlock;
                if (h != null)
                {
                    SlopeShape shp = h.Shape;
                    shp.EveHeight.W = e;
                    shp.RidgeHeight.W = r;
                    shp.SymmetricRidgeHeight.W = sr;
                    // The first shape seeds the choice. A DoubleSlopeShape reference is replaced
                    // by any SingleSlopeShape or any deeper shape; any other reference is replaced
                    // only by a deeper shape that is not a DoubleSlopeShape, and ties keep the
                    // earlier one. Example: double of depth 5000, single 3000, double 6000, single
                    // 4000 ends with the single of 4000.
                    if (shapeReference == null || ((shapeReference is DoubleSlopeShape) && (shp is SingleSlopeShape || shapeReference.WireframeDepth < shp.WireframeDepth)) ||
                        (shapeReference.WireframeDepth < shp.WireframeDepth && !(shp is DoubleSlopeShape))) // Plus grande profondeur
                        shapeReference = shp;
                }
            }
            return shapeReference;
        }

        public static void UpdateShapeReference(BuildingBlockChain chain)
        {
            ITelterelBlock mainBlock = null;
            SlopeShape sloping = null;

            if (chain.BlockCount > 0)
            {
                IEnumerator<BuildingBlock> x = chain.Blocks.GetEnumerator();
                x.MoveNext();
                ITelterelBlock b = x.Current as ITelterelBlock;

                // When the first block carries a reference, its heights seed the new one;
                // otherwise sloping stays null and the heights come from block parameters.
                if (b == null || b.ShapeReference == null)
                {
                    mainBlock = null;

                }
                else
                {
                    sloping = b.ShapeReference;
                    mainBlock = sloping.Block;
                }
            }

            TelterelWireframeEdge gutter;
            TelterelWireframeEdge ridge;
            TelterelWireframeEdge symmetricRidge;

            GetFirstEdgeRidgeReference(out gutter, out ridge,out symmetricRidge, chain.WireframeObject.AllEdges);

            SlopeShape newShapeReference = null;

            if (sloping != null)
            {
                // W heights are reapplied to all shapes, then the old D values are copied and the
                // shape is rebuilt from D, so heights given as D carry over to the new reference.
                newShapeReference = GetShapeReference(chain, sloping.EveHeight.W, sloping.RidgeHeight.W,sloping.SymmetricRidgeHeight.W);
                if (newShapeReference != null)
                {
                    newShapeReference.edgeGutterReference = gutter;
                    newShapeReference.edgeRidgeReference = ridge;
                    newShapeReference.edgeRidgeSymetricalReference = symmetricRidge;
                    newShapeReference.EveHeight.D = sloping.EveHeight.D;
                    newShapeReference.RidgeHeight.D = sloping.RidgeHeight.D;
                    newShapeReference.SymmetricRidgeHeight.D = sloping.SymmetricRidgeHeight.D;
                    newShapeReference.ComputeShapeFromD();
                }
            }
            else
            {
                // With no earlier reference only the parameter W heights exist, so the shape is
                // computed from W.
                newShapeReference = GetShapeReference(chain);
                if (newShapeReference != null)
                {
                    newShapeReference.edgeGutterReference = gutter;
                    newShapeReference.edgeRidgeReference = ridge;
                    newShapeReference.edgeRidgeSymetricalReference = symmetricRidge;
                    newShapeReference.ComputeShapeFromW();
                }
            }

            // Every block gets the same instance, even when it is null, so a later change made
            // through one block is seen by all of them.
            foreach (BuildingBlock b in chain.Blocks)
            {
                ITelterelBlock h = b as ITelterelBlock;
                if (h != null)
                {
                    h.ShapeReference = newShapeReference;
                }
            }
        }

        /// <summary>
        /// Later matches overwrite earlier ones, so each out value holds the last edge of its
        /// class, or null if there is none; every edge must be a TelterelWireframeEdge, or the
        /// foreach cast throws.
        /// </summary>
        static void GetFirstEdgeRidgeReference(out TelterelWireframeEdge gutter, out TelterelWireframeEdge ridge,out TelterelWireframeEdge symmetricRidge, IEnumerable<WireframeEdge> edges)
        {
            gutter = null;
            ridge = null;
            symmetricRidge = null;
            foreach (TelterelWireframeEdge edge in edges)
            {
                switch (edge.EdgeClass)
                {
                    case EdgeClassEnum.Gutter:
                        gutter = edge;
                        break;
                    case EdgeClassEnum.Ridge:
                        ridge = edge;
                        break;
                    case EdgeClassEnum.SymmetricRidge:
                        symmetricRidge = edge;
                        break;
                }
            }
        }
    }
}
