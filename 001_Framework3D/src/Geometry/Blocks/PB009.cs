/*
 * Wraps a parametric block so that each of its five plan measurements (Width, Depth, TWidth,
 * TDepth, TPosition) is mirrored by a BlockDimension holding two values, W and D, alongside the
 * eave and ridge heights kept on a shared SlopeShape. InitDimensions copies the base block's
 * values into W, and ReinterpretDimensions copies them into D. ComputeShapeFromW then refreshes
 * every dimension's deltas before rebuilding the shape. Reads through GetDimensionValue return the
 * D side. Writes through SetDimensionValue set D and push the resulting W back to the base block,
 * and for depth and heights they also rebuild the shape. CreateDimensions turns the current
 * geometry into seven on-screen dimension annotations.
 */
using Framework3D.Geometry.Blocks;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using System;
using System.Collections.Generic;
using PBlock = Welnevan.ParametricBlocks;
using ParametricObjectDimension = Welnevan.ParametricBlocks.ParametricObjectDimension;

namespace Framework3D.Geometry.Blocks {
    [Serializable]
    public class PB009 : PBlock.PB009, IHydroBlock {
        /// <summary>
        /// Assigned from outside this class and dereferenced without a null check by
        /// ComputeShapeFromW, CreateDimensions, GetTiranVariables and the height and depth paths of
        /// Get/SetDimensionValue, so it must be set before any of them run.
        /// </summary>
        [Skip]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// Get Shape from Widths and Depths of blocks
        /// </summary>
        public SlopeShape Shape => new SingleSlopeShape(this, PBlock.ObjectParameter.Depth, mDepthDimension);

        /// <summary>
        /// Returns the first block enumerated from Chain, or null when the chain yields nothing;
        /// the loop exits on its first iteration.
        /// </summary>
        [Skip]
        public PBlock.BuildingBlock BlockReference {
            get {
                foreach (PBlock.BuildingBlock block in this.Chain)
                    return block;
                return null;
            }
        }

        /// <summary>
        /// One BlockDimension per base parameter; each is built in the constructor with a fixed
        /// table of cotation rows and with this block as owner, and the same instances are handed
        /// out by BlockDimensions.
        /// </summary>
        [Skip]
        BlockDimension mWidthDimension;
        [Skip]
        BlockDimension mDepthDimension;

        [Skip]
        BlockDimension mTWidthDimension;
        [Skip]
        BlockDimension mTDepthDimension;
        [Skip]
        BlockDimension mTPositionDimension;

        /// <summary>
        /// Every dimension table is fixed at construction; rows may pass an optional trailing -1
        /// (as in the TDepth and TPosition tables), while the other rows use the constructor's
        /// default for that argument.
        /// </summary>
        public PB009(IViewContext pViewContext = null) : base(pViewContext) {
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
              new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 9, 8, eBlockDimentionCotationTypeParameter.Width_MR),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 19, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 6, 24, eBlockDimentionCotationTypeParameter.Width_ML),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 15, 15, eBlockDimentionCotationTypeParameter.Width_ML)
            });

            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 9, 9, eBlockDimentionCotationTypeParameter.Width_L),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 19, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 8, 17, eBlockDimentionCotationTypeParameter.Width_MR)
            });

            mTWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
              new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 11, 10, eBlockDimentionCotationTypeParameter.Width_R),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 13, 13, eBlockDimentionCotationTypeParameter.Width_L),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 3, 21, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 4, 22, eBlockDimentionCotationTypeParameter.Width_ML)
            });

            mTDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
              new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 9, 9, eBlockDimentionCotationTypeParameter.Width_L, -1),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 11, 11, eBlockDimentionCotationTypeParameter.Width_ML),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 19, eBlockDimentionCotationTypeParameter.Width_ML, -1),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 3, 21, eBlockDimentionCotationTypeParameter.Width_ML)
            });

            mTPositionDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
              new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 9, 8, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 11,10, eBlockDimentionCotationTypeParameter.Width_R, -1),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 19, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 3, 21, eBlockDimentionCotationTypeParameter.Width_MR, -1)
            });
        }

        /// <summary>
        /// Always reports RUndefined for this block type, regardless of its current parameters.
        /// </summary>
        public eBlockDimentionCotationType getCotationSubType() {
            return eBlockDimentionCotationType.RUndefined;
        }

        /// <summary>
        /// Copies the base block's current values into the D side of each dimension, leaving W
        /// untouched.
        /// </summary>
        public void ReinterpretDimensions() {
            mWidthDimension.D = base.Width;
            mDepthDimension.D = base.Depth;
            mTWidthDimension.D = base.TWidth;
            mTDepthDimension.D = base.TDepth;
            mTPositionDimension.D = base.TPosition;
        }

        /// <summary>
        /// Copies the base block's current values into the W side of each dimension, leaving D
        /// untouched.
        /// </summary>
        public void InitDimensions() {
            mWidthDimension.W = base.Width;
            mDepthDimension.W = base.Depth;
            mTWidthDimension.W = base.TWidth;
            mTDepthDimension.W = base.TDepth;
            mTPositionDimension.W = base.TPosition;
        }

        /// <summary>
        /// Width and TDepth refresh their deltas with the flag set to true, the other three with
        /// the default overload.
        /// </summary>
        public void ComputeShapeFromW() {
            mWidthDimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas();
            mTWidthDimension.UpdateDeltas();
            mTDepthDimension.UpdateDeltas(true);
            mTPositionDimension.UpdateDeltas();

            // Runs only after all five dimensions have refreshed, so the shape sees up-to-date
            // deltas.
            ShapeReference.ComputeShapeFromW();
        }


        /// <summary>
        /// Rebuilds the annotation list from scratch, adding, in order, Width, Depth, TDepth,
        /// TPosition, TWidth, EveHeight and RidgeHeight. Local plan coordinates put the block
        /// centred on x = 0, with depth running from y = 0 down to -Depth and the T section below
        /// that down to -Depth - TDepth.
        /// </summary>
        public override void CreateDimensions() {
            mDimensions.Clear();

            // Example: Width 10, Depth 4, TDepth 2 gives a = (-5, -6) and b = (5, -6) before
            // Transform, so the width line runs along the bottom edge of the T section.
            Vect2 a = Transform(new Vect2(-Width / 2, -Depth - TDepth));
            Vect2 b = Transform(new Vect2(Width / 2, -Depth - TDepth));

            // Offset twice the spacing below the edge so the overall width line sits beyond the
            // TPosition and TWidth lines, which use a single spacing on the same edge.
            Vect3 dim = TransformOrientation(new Vect3(0, -2 * ParametricObjectDimension.Spacing, 0));
            mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(a, 0), new Vect3(b, 0), dim, PBlock.ObjectParameter.Width, this));

            a = Transform(new Vect2(-Width / 2, 0));
            b = Transform(new Vect2(-Width / 2, -Depth));

            // Both Depth and TDepth are measured along the left edge at x = -Width/2 and offset
            // one spacing outward to the left.
            dim = TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0));

            mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(a, 0), new Vect3(b, 0), dim, PBlock.ObjectParameter.Depth, this));

            //tweeldepth dimensions
            a = Transform(new Vect2(-Width / 2, -Depth));
            b = Transform(new Vect2(-Width / 2, -Depth - TDepth));
            dim = TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0));
            mDimensions.Add(mTDepthDimension.CreateDimension(new Vect3(a, 0), new Vect3(b, 0), dim, PBlock.ObjectParameter.TDepth, this));


            //tweel position dimension
            a = Transform(new Vect2(-Width / 2, -Depth - TDepth));
            // TPosition is measured from the left edge; with Width 10 and TPosition 3 it spans x =
            // -5 to x = -2 at y = -Depth - TDepth.
            b = Transform(new Vect2(-Width / 2 + TPosition, -Depth - TDepth));

            dim = TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0));

            mDimensions.Add(mTPositionDimension.CreateDimension(new Vect3(a, 0), new Vect3(b, 0), dim, PBlock.ObjectParameter.TPosition, this));

            //tweel width dimension
            a = Transform(new Vect2(-Width / 2 + TPosition, -Depth - TDepth));
            // TWidth starts where TPosition ends; continuing the example with TWidth 2 it spans x
            // = -2 to x = 0.
            b = Transform(new Vect2(-Width / 2 + TPosition + TWidth, -Depth - TDepth));

            dim = TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0));

            mDimensions.Add(mTWidthDimension.CreateDimension(new Vect3(a, 0), new Vect3(b, 0), dim, PBlock.ObjectParameter.TWidth, this));

            // Height annotations share the same plan point for both ends and differ only in z,
            // from 0 up to EveHeight here, at the right edge where the main part meets the T
            // section.
            a = Transform(new Vect2(Width / 2, -Depth));
            b = a;
            dim = TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0));
            mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(a, 0), new Vect3(b, this.EveHeight), dim, PBlock.ObjectParameter.EveHeight, this));

            a = Transform(new Vect2(Width / 2, 0));
            b = a;
            dim = TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0));
            // The ridge annotation is placed at the right edge on y = 0 and offset toward +y, the
            // opposite side from the eave annotation.
            mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(a, 0), new Vect3(b, this.RidgeHeight), dim, PBlock.ObjectParameter.RidgeHeight, this));
        }


        /// <summary>
        /// Every value handled here comes from the D side; heights are read from ShapeReference.
        /// Any other parameter falls through to the base block.
        /// </summary>
        public override object GetDimensionValue(PBlock.ObjectParameter paramType) {
            switch (paramType) {
                case PBlock.ObjectParameter.EveHeight:
                    return ShapeReference.EveHeight.D;
                case PBlock.ObjectParameter.Depth:
                    return mDepthDimension.D;
                case PBlock.ObjectParameter.Width:
                    return mWidthDimension.D;
                case PBlock.ObjectParameter.RidgeHeight:
                    return ShapeReference.RidgeHeight.D;
                case PBlock.ObjectParameter.TWidth:
                    return mTWidthDimension.D;
                case PBlock.ObjectParameter.TDepth:
                    return mTDepthDimension.D;
                case PBlock.ObjectParameter.TPosition:
                    return mTPositionDimension.D;
            }
            return base.GetDimensionValue(paramType);
        }

        /// <summary>
        /// This sets the value AND updates geometry
        /// </summary>
        public override void SetDimensionValue(PBlock.ObjectParameter pParameter, object value) {
            // For each plan parameter, UpdateDeltas runs before the new D is stored, so it works
            // from the values as they stood before this edit. The W that then results is what the
            // base block receives.
            switch (pParameter) {
                case PBlock.ObjectParameter.EveHeight:
                    // The unboxing cast requires a boxed double; a boxed int or other type throws
                    // InvalidCastException here, as in every case below.
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(PBlock.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(PBlock.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                case PBlock.ObjectParameter.Depth:
                    // Depth is the only plan parameter whose change also runs both BlockUpdater
                    // calls and a shape recomputation, after which both heights are written back
                    // to the base.
                    mDepthDimension.UpdateDeltas();
                    mDepthDimension.D = (double)value;
                    base.SetDimensionValue(PBlock.ObjectParameter.Depth, mDepthDimension.W);
                    // The base Depth is already updated at this point, so the updater and
                    // shape-reference refresh see the new value.
                    BlockUpdater.Update(this);
                    BlockUpdater.UpdateShapeReference(this);

                    // Shape must be computed from reference D
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(PBlock.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(PBlock.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                // Width, TDepth, TWidth and TPosition only refresh deltas, store D and push W to
                // the base. They run no updater and no shape computation.
                case PBlock.ObjectParameter.Width:
                    mWidthDimension.UpdateDeltas();
                    mWidthDimension.D = (double)value;
                    base.SetDimensionValue(pParameter, mWidthDimension.W);
                    break;
                case PBlock.ObjectParameter.TDepth:
                    mTDepthDimension.UpdateDeltas();
                    mTDepthDimension.D = (double)value;
                    base.SetDimensionValue(PBlock.ObjectParameter.TDepth, mTDepthDimension.W);
                    break;
                case PBlock.ObjectParameter.TWidth:
                    mTWidthDimension.UpdateDeltas();
                    mTWidthDimension.D = (double)value;
                    base.SetDimensionValue(PBlock.ObjectParameter.TWidth, mTWidthDimension.W);
                    break;
                case PBlock.ObjectParameter.TPosition:
                    mTPositionDimension.UpdateDeltas();
                    mTPositionDimension.D = (double)value;
                    base.SetDimensionValue(PBlock.ObjectParameter.TPosition, mTPositionDimension.W);
                    break;
                // Setting either height drives the shape from its D values, then writes both
                // heights' W values to the base, since changing one can move the other.
                case PBlock.ObjectParameter.RidgeHeight:
                    ShapeReference.RidgeHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(PBlock.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(PBlock.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                // Parameters without a BlockDimension here go straight to the base with the raw
                // value.
                default:
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }

        /// <summary>
        /// Each call builds a new dictionary, but the values are the block's own BlockDimension
        /// instances, so changes made through it affect this block.
        /// </summary>
        public Dictionary<PBlock.ObjectParameter, BlockDimension> BlockDimensions {
            get {
                return new Dictionary<PBlock.ObjectParameter, BlockDimension> { { PBlock.ObjectParameter.Width, mWidthDimension }, { PBlock.ObjectParameter.Depth, mDepthDimension }, { PBlock.ObjectParameter.TWidth, mTWidthDimension }, { PBlock.ObjectParameter.TDepth, mTDepthDimension }, { PBlock.ObjectParameter.TPosition, mTPositionDimension } };
            }
        }

        /// <summary>
        /// Runs ComputeShapeFromW as a side effect before reading, so calling this also refreshes
        /// all deltas and the shape. It returns the TWidth D value as length, the eave D value as
        /// H1 and the symmetric ridge D value as H2, and always returns true.
        /// </summary>
        public bool GetTiranVariables(out double length, out double H1, out double H2) {
            ComputeShapeFromW();
            length = this.mTWidthDimension.D;
            H1 = this.ShapeReference.EveHeight.D;
            H2 = this.ShapeReference.SymmetricRidgeHeight.D;
            return true;
        }
    }
}
