/*
 * Tracks a block dimension as a total width W split into an inner length D and two end offsets,
 * and the setters keep W = D + DeltaLeft + DeltaRight. BlockDimension adds a left and a right
 * cotation type and a dictionary of cotation records grouped by type. UpdateDeltas looks up the
 * records for the current Left and Right types and asks a ResourceFinder built on the block for
 * each offset. It then rederives D so that W stays fixed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization.Attributes;

namespace Framework3D.Geometry.Blocks
{
   [Serializable]
    public class BlockDimensionData
    {
        protected double d;
        protected double deltaLeft;
        protected double deltaRight;
        protected double w;

        /// <summary>
        /// Copies the raw fields without going through the setters, so W, D and the deltas are
        /// taken exactly as they are in the source.
        /// </summary>
        public void CopyFrom(BlockDimensionData data)
        {
            d = data.d;
            deltaLeft = data.deltaLeft;
            deltaRight = data.deltaRight;
            w = data.w;
        }

        public double W
        {
            get { return w; }
            // Setting W keeps both deltas and moves D: with deltas 1 and 2, W = 10 gives D = 7.
            set
            {
                w = value;
                d = w - (deltaRight + deltaLeft);
            }
        }

        public double DeltaLeft
        {
            get { return deltaLeft; }
            // Changing a delta or D keeps D fixed and moves W: with D = 7 and DeltaRight = 2,
            // setting DeltaLeft to 1.5 gives W = 10.5.
            set
            {
                deltaLeft = value;
                w = d + deltaRight + deltaLeft;
            }
        }

        public double DeltaRight
        {
            get { return deltaRight; }
            set
            {
                deltaRight = value;
                w = d + deltaRight + deltaLeft;
            }
        }

        public double D
        {
            get { return d; }
            set
            {
                d = value;
                w = d + deltaRight + deltaLeft;
            }
        }

        /// <summary>
        /// The dimension runs from start moved forward by deltaLeft to end moved back by deltaRight
        /// along the unit direction: start (0,0,0), end (10,0,0) and deltas 1 and 2 give (1,0,0) to
        /// (8,0,0).
        /// </summary>
        public ParametricObjectDimension CreateDimension(Vect3 start, Vect3 end, Vect3 offset, ObjectParameter param, ParametricObject o)
        {
            Vect3 dir = end - start;
            dir.Normalize();
            return new ParametricObjectDimension(start+deltaLeft*dir,end-deltaRight*dir,offset, param,o);
        }
    }

   [Serializable]
    public class BlockDimension : BlockDimensionData
    {
        private eBlockDimentionCotationType right;
        private eBlockDimentionCotationType left;

        [RefAttribute]
        protected BuildingBlock block;

        private Dictionary<eBlockDimentionCotationType, List<BlockDimentionCotationType>> blockDimentionCotationType
            = new Dictionary<eBlockDimentionCotationType, List<BlockDimentionCotationType>>();

        public BlockDimension()
        {
        }

        /// <summary>
        /// Each parameter is copied as a plain BlockDimentionCotationType and appended to the list
        /// under its Type, so several parameters of one type share a list; with no parameters the
        /// dictionary stays empty.
        /// </summary>
        public BlockDimension(BuildingBlock b, params PBlockDimentionCotationType[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                BlockDimentionCotationType bdct = new BlockDimentionCotationType(parameters[i]);

                if (!this.BlockDimentionCotationType.Keys.Contains(parameters[i].Type))
                    this.BlockDimentionCotationType[parameters[i].Type] = new List<BlockDimentionCotationType>();
                this.BlockDimentionCotationType[parameters[i].Type].Add(bdct);
            }
            block = b;
        }

        public void CopyFrom(BlockDimension data)
        {
            base.CopyFrom(data);
            block = data.block;
            right = data.right;
            left = data.left;
            // The dictionary is assigned by reference, so after this call both dimensions share
            // one dictionary and changes through either are seen by both.
            blockDimentionCotationType = data.blockDimentionCotationType;
        }

        // --------------------------------------------------------
        // Getters & Setters
        // --------------------------------------------------------
        public BuildingBlock Block { get { return block; } }
        public Dictionary<eBlockDimentionCotationType, List<BlockDimentionCotationType>> BlockDimentionCotationType
        {
            get { return blockDimentionCotationType; }
        }
        public eBlockDimentionCotationType Left
        {
            get { return left; }
            set { left = value; }
        }
        public eBlockDimentionCotationType Right
        {
            get { return right; }
            set { right = value; }
        }

        // --------------------------------------------------------
        // UPDATE FUNCTIONS
        // --------------------------------------------------------

        // met a jour deltaLeft et deltaRight
        // (x, y) = (deltaRight, deltaLeft)
        public Vect2 UpdateDeltas()
        {
            return UpdateDeltas(false);
        }
        public Vect2 UpdateDeltas(bool only90)
        {
            // A new ResourceFinder on the current block is made on each call; only90 is passed
            // unchanged to both findOffset calls.
            ResourceFinder resourceFinder = new ResourceFinder(block);
            eBlockDimentionCotationType l = Left;

            // Si la gauche n'a pas de cotation,
            // on utilise LUndefined par défaut
            if (!this.BlockDimentionCotationType.Keys.Contains(l))
                l = eBlockDimentionCotationType.LUndefined;

            // If neither the Left type nor LUndefined has records, the left offset becomes 0; the
            // right side below follows the same rule with RUndefined.
            if (this.BlockDimentionCotationType.Keys.Contains(l))
                deltaLeft = resourceFinder.findOffset(this.BlockDimentionCotationType[l], only90);
            else
                deltaLeft = 0.0;

            // ------------------------------------

            eBlockDimentionCotationType r = right;

            // Si la droite n'a pas de cotation,
            // on utilise RUndefined par défaut
            if (!this.BlockDimentionCotationType.Keys.Contains(r))
                r = eBlockDimentionCotationType.RUndefined;

            if (this.BlockDimentionCotationType.Keys.Contains(r))
                deltaRight = resourceFinder.findOffset(this.BlockDimentionCotationType[r], only90);
            else
                deltaRight = 0.0;

            // ------------------------------------

            // W ne change pas
            // D est recalculé à partir de W
            d = w - (deltaRight + deltaLeft);

            // Fields are written directly, bypassing the setters: with W = 10 and new offsets 2 on
            // the right and 1 on the left, D becomes 7.
            return new Vect2(deltaRight, deltaLeft);
        }
    }
}
