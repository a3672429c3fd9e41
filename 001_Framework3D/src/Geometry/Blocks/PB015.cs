/*
 * Specialises the Welnevan PB015 parametric block. Its Width, Depth, TWidth and TDepth parameters
 * are paired with BlockDimension objects, and its two heights are tied to the heights held by
 * ShapeReference. Each dimension carries a D value, which GetDimensionValue reports, and a W
 * value. SetDimensionValue refreshes deltas, assigns D and then writes W into the base parameter.
 * ReinterpretDimensions fills D and InitDimensions fills W from the base values, and
 * ComputeShapeFromW refreshes all four dimensions before recomputing the shape. CreateDimensions
 * lays out six measurement lines in local plan coordinates, with the width, depth and ridge lines
 * on the negative-X side shifted out by TPosition.
 */
using System;
using System.Collections.Generic;
using Welnevan.ParametricBlocks;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;

namespace Framework3D.Geometry.Blocks
{
    [Serializable]
    public class PB015 : Welnevan.ParametricBlocks.PB015, IHydroBlock
    {
        #region Protected Fields

        /// <summary>
        /// Holds the Width parameter's D and W values. Like the other three dimension fields, it
        /// carries the Skip attribute and is assigned only in the constructor.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mWidthDimension;
            
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mDepthDimension;
            
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mTWidthDimension;

        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mTDepthDimension;
       
        #region Shape functions

        /// <summary>
        /// The shape whose EveHeight, RidgeHeight and SymmetricRidgeHeight this class reads and
        /// edits. Nothing in this class assigns it, so it must be set before CreateDimensions,
        /// ComputeShapeFromW, GetTiranVariables, a height read, or a height or depth edit. Each of
        /// these dereferences it without a null check.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        public SlopeShape ShapeReference { get; set; }

        public SlopeShape Shape
        {
            // Builds a new SingleSlopeShape bound to Depth and mDepthDimension on every read, so
            // each access gives a fresh object that is distinct from ShapeReference.
            get { return new SingleSlopeShape(this, ObjectParameter.Depth, mDepthDimension); }
        }

        [Welnevan.Serialization.Attributes.Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                // Returns the first block that Chain yields and stops there. When Chain yields
                // nothing, the loop body never runs and the result is null.
                foreach (BuildingBlock block in Chain)
                {
                    return block;
                }
                return null;
            }
        }

        #endregion

        #region Constructor

        public PB015(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Each dimension gets a fixed table of PBlockDimentionCotationType entries, each
            // pairing a cotation type with two integers and a width-side parameter. PB016 builds
            // the same four dimensions from different tables.
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 7, 5, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 14, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 4, 17, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 11, 10, eBlockDimentionCotationTypeParameter.Width_ML)
            });
            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 7, 6, eBlockDimentionCotationTypeParameter.Width_L),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 14, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 6, 12, eBlockDimentionCotationTypeParameter.Width_MR)
            });
            mTWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 9, 7, eBlockDimentionCotationTypeParameter.Width_R),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 11, 10, eBlockDimentionCotationTypeParameter.Width_L),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 3, 16, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 4, 17, eBlockDimentionCotationTypeParameter.Width_ML)
            });
            // The LToiture and LDale entries here pass a trailing -1.0 that the other entries in
            // this constructor omit.
            mTDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 7, 6, eBlockDimentionCotationTypeParameter.Width_L, -1.0),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 9, 8, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 14, eBlockDimentionCotationTypeParameter.Width_ML, -1.0),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 3, 16, eBlockDimentionCotationTypeParameter.Width_ML)
            });
        }

        public eBlockDimentionCotationType getCotationSubType()
        {
            // Returns RUndefined whatever the block's state.
            return eBlockDimentionCotationType.RUndefined;
        }

        #endregion

        #region Rewriting update functions

        public void ReinterpretDimensions()
        {
            // Overwrites only the D side of the four plan dimensions from the base parameters,
            // leaving W untouched. The shape's heights are not refreshed here.
            mWidthDimension.D = base.Width;
            mDepthDimension.D = base.Depth;
            mTWidthDimension.D = base.TWidth;  
            mTDepthDimension.D = base.TDepth;
        }

       

        /// <summary>
        /// Définit les valeurs limites en se basant sur les valeurs actuelles.
        /// </summary>
        public void InitDimensions()
        {
            // Copies the base values into W, the side that SetDimensionValue later pushes back
            // into the base, and leaves D unchanged.
            mWidthDimension.W = base.Width;
            mDepthDimension.W = base.Depth;
            mTWidthDimension.W = base.TWidth;
            mTDepthDimension.W = base.TDepth;
        }

        public void ComputeShapeFromW()
        {
            // Width and TDepth refresh their deltas with the true argument, while Depth and TWidth
            // use the default. The shape recompute runs last, after all four refreshes.
            mWidthDimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas();
            mTWidthDimension.UpdateDeltas();
            mTDepthDimension.UpdateDeltas(true);
            ShapeReference.ComputeShapeFromW();
        }

        #endregion

        #endregion

        #region Dimensions

        public override void CreateDimensions()
        {
            // Clearing first means repeated calls replace the six lines rather than appending
            // duplicates.
            mDimensions.Clear();

            // Local plan points before Transform. The overall width runs along y = -(Depth +
            // TDepth) from x = -(TPosition + TWidth/2) to x = TWidth/2. With TWidth 4, TPosition
            // 6, Depth 10 and TDepth 3, it goes from (-8, -13) to (2, -13), a length of 10, which
            // equals TPosition + TWidth.
            Vect2 start = Transform(new Vect2(-(TPosition + TWidth / 2), (-Depth - TDepth)));
            Vect2 end = Transform(new Vect2((TWidth / 2.0), (-Depth - TDepth)));

            mDimensions.Add(mWidthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(0, -2 * ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.Width,
                this
               ));
            
            // Depth runs down the left edge from y 0 to -Depth, which is (-8, 0) to (-8, -10) in
            // the example.
            start = Transform(new Vect2(-(TPosition + TWidth / 2), 0));
            end = Transform(new Vect2(-(TPosition + TWidth / 2), -Depth));

            mDimensions.Add(mDepthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.Depth,
                this));

            // TDepth continues on the same left edge and offset, from (-8, -10) to (-8, -13) in
            // the example, so the two lines stack end to end.
            start = Transform(new Vect2(-(TPosition + TWidth / 2), -Depth));
            end = Transform(new Vect2(-(TPosition + TWidth / 2), (-Depth - TDepth)));
            mDimensions.Add(mTDepthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.TDepth,
                this));
            // TWidth spans the segment centred on x = 0, which is (-2, -13) to (2, -13) in the
            // example.
            start = Transform(new Vect2((-TWidth / 2), (-Depth - TDepth)));
            end = Transform(new Vect2((TWidth / 2), (-Depth - TDepth)));
            mDimensions.Add(mTWidthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.TWidth,
                this));
            // The eave height is a vertical line at the TWidth end, moved one further Spacing in
            // -Y. Its start and end share a plan point and differ only in z, from 0 to EveHeight.
            start = Transform(new Vect2(TWidth / 2, -Depth - TDepth - ParametricObjectDimension.Spacing));
            end = start;
            mDimensions.Add(ShapeReference.EveHeight.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, (EveHeight)),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.EveHeight,
                this));

            // The ridge height rises from z 0 to RidgeHeight at the corner where the Depth line
            // starts, (-8, 0) in the example.
            start = Transform(new Vect2(-(TPosition + TWidth / 2), 0));
            end = start;

            mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, RidgeHeight),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.RidgeHeight,
                this));

        }

        #endregion

        /// <summary>
        /// Get value associated with a cotation (depending on pParamType)
        /// Non Divided by block Count...Can be shown to user
        /// </summary>
        public override object GetDimensionValue(ObjectParameter paramType)
        {
            // The four plan dimensions and the two shape heights report their D value. Any other
            // parameter falls through to the base implementation.
            switch (paramType)
            {
                case ObjectParameter.EveHeight:
                    return ShapeReference.EveHeight.D;
                case ObjectParameter.Depth: //Bulding Depth
                    return mDepthDimension.D;
                case ObjectParameter.Width: //Bulding Width
                    return mWidthDimension.D;
                case ObjectParameter.RidgeHeight:
                    return ShapeReference.RidgeHeight.D;
                case ObjectParameter.TWidth:
                    return mTWidthDimension.D;
                case ObjectParameter.TDepth:
                    return mTDepthDimension.D;
                default:
                    break;
            }

            return base.GetDimensionValue(paramType);
        }

        public override void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            // Each handled case unboxes value with (double), so a boxed int throws
            // InvalidCastException and null throws NullReferenceException. In the plan-dimension
            // cases, UpdateDeltas has already run when that happens.
            switch (pParameter)
            {
                // Height edits go through the shape: D is set and the shape is recomputed from D.
                // Then the W of both heights is pushed into the base, not only the edited one.
                case ObjectParameter.EveHeight:
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.Depth:
                    // UpdateDeltas runs before D is assigned, so it works from the dimension's
                    // state prior to this edit. The base then receives W, not the raw input value.
                    mDepthDimension.UpdateDeltas();
                    mDepthDimension.D = (double)value;
                    
                    base.SetDimensionValue(ObjectParameter.Depth,  mDepthDimension.W);

                    // The updater calls follow the base Depth write, so they run with the new
                    // depth. After them the shape is recomputed from D and both heights are
                    // written back.
                    BlockUpdater.Update(this);

                    BlockUpdater.UpdateShapeReference(this);


                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);

                    break;
                case ObjectParameter.Width:
                    // Width, TDepth and TWidth follow the Depth pattern but touch only their own
                    // base parameter, with no updater call and no shape recompute.
                    mWidthDimension.UpdateDeltas();
                    mWidthDimension.D = (double)value;

                    base.SetDimensionValue(pParameter,mWidthDimension.W);
                    break;
                
                case ObjectParameter.TDepth:
                    mTDepthDimension.UpdateDeltas();
                    mTDepthDimension.D = (double)value;

                    base.SetDimensionValue(pParameter, mTDepthDimension.W);
                    break;

                case ObjectParameter.TWidth:
                    mTWidthDimension.UpdateDeltas();
                    mTWidthDimension.D = (double)value;

                    base.SetDimensionValue(pParameter, mTWidthDimension.W);
                    break;
                case ObjectParameter.RidgeHeight:
                    ShapeReference.RidgeHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                default:
                    // Unhandled parameters reach the base unchanged, with no cast.
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }

        public Dictionary<ObjectParameter,BlockDimension> BlockDimensions
        {
            get{
                // Builds a new dictionary on every read holding the four plan dimensions. The two
                // heights live on ShapeReference and are not included.
                Dictionary<ObjectParameter, BlockDimension> blockDimensions = new Dictionary<ObjectParameter,BlockDimension>();
                blockDimensions.Add(ObjectParameter.Width, mWidthDimension);
                blockDimensions.Add(ObjectParameter.Depth, mDepthDimension);
                blockDimensions.Add(ObjectParameter.TWidth, mTWidthDimension);
                blockDimensions.Add(ObjectParameter.TDepth, mTDepthDimension);

                return blockDimensions;
            }
        }
        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            // Recomputes the shape from W first, which changes state as a side effect. It then
            // reports the TWidth D as length, the eave height D as H1 and the symmetric ridge
            // height D as H2, and it returns true in every case.
            ComputeShapeFromW();
            length = mTWidthDimension.D;
            H1 = ShapeReference.EveHeight.D;
            H2 = ShapeReference.SymmetricRidgeHeight.D;
            return true;
        }
    }
}
