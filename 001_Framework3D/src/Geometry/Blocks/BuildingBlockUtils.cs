/*
 * Finds the reference slope shape of a block chain, and builds the parameter values to carry over
 * when a slope shape is replaced by one of another type.
 */
using System;
using System.Collections.Generic;

using Welnevan.ParametricBlocks;

namespace Framework3D.Geometry.Blocks
{
    public static class BuildingBlockUtils
    {
        public static BuildingBlock GetReferenceBlock(BuildingBlockChain chain)
        {
            SlopeShape shape = GetReferenceShape(chain);
            if(shape != null)
                return shape.Block as BuildingBlock;
            return null;
        }

        /// <summary>
        /// Only the first block in chain.Blocks is checked; null is returned for an empty chain or
        /// when that block is not an IHydroBlock.
        /// </summary>
        public static SlopeShape GetReferenceShape(this BuildingBlockChain chain)
        {
            if (chain.BlockCount > 0)
            {
                IEnumerator<BuildingBlock> enumerator = chain.Blocks.GetEnumerator();
                enumerator.MoveNext();
                IHydroBlock hb2 = enumerator.Current as IHydroBlock;
                if (hb2 != null)
                {
                    return hb2.ShapeReference;
                }
            }
            return null;
        }

        public static Tuple<ObjectParameter, double, ObjectParameter, double> GetParameterToReinject(this SlopeShape oldShape, SlopeShape newShape)
        {
            // Returns null when either shape is null or both have the same runtime type. Otherwise
            // it pairs EffectiveEaveHeightOfShape with the old EveHeight.D, and
            // EffectiveRidgeHeightOfShape with the old SymmetricRidgeHeight.D.
            if (oldShape == null || newShape == null || oldShape.GetType() == newShape.GetType()) { return null; }
            return new Tuple<ObjectParameter, double, ObjectParameter, double>(ObjectParameter.EffectiveEaveHeightOfShape, oldShape.EveHeight.D, ObjectParameter.EffectiveRidgeHeightOfShape, oldShape.SymmetricRidgeHeight.D);
        }
    }
}
