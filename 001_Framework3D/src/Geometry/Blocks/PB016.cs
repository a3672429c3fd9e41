/*
 * Specialises the Welnevan PB016 parametric block with the same scheme as PB015: four
 * BlockDimension objects for Width, Depth, TWidth and TDepth, plus the heights held by
 * ShapeReference. D values are reported to callers, while edits set D and then write the resulting
 * W into the base parameter. InitDimensions and ReinterpretDimensions seed W and D from the base
 * values, and ComputeShapeFromW refreshes deltas before recomputing the shape. CreateDimensions
 * places the width, depth, depth-extension and height lines on the positive-X side, with TPosition
 * added to the right end rather than the left.
 */
using System;
using System.Collections.Generic;
using Welnevan.ParametricBlocks;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;

namespace Framework3D.Geometry.Blocks
{
    [Serializable]
    public class PB016 : Welnevan.ParametricBlocks.PB016, IHydroBlock
    {
        #region Protected Fields

        /// <summary>
        /// Holds the Width parameter's D and W values. Like the other three dimension fields, it
        /// carries the Skip attribute and is created only in the constructor.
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
        /// This class never assigns it, yet CreateDimensions, ComputeShapeFromW, GetTiranVariables,
        /// height reads, and height or depth edits all dereference it directly, so it must be set
        /// before any of them.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        public SlopeShape ShapeReference { get; set; }

        public SlopeShape Shape
        {
            // Each read creates a new SingleSlopeShape over Depth and mDepthDimension, separate
            // from ShapeReference.
            get { return new SingleSlopeShape(this, ObjectParameter.Depth, mDepthDimension); }
        }

        [Welnevan.Serialization.Attributes.Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                // Yields the first element of Chain at once, or null if Chain is empty.
                foreach (BuildingBlock block in Chain)
                {
                    return block;
                }
                return null;
            }
        }

        #endregion

        #region Constructor

        public PB016(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // The cotation tables differ from PB015's. Each entry pairs a cotation type with two
            // integers and a width-side parameter.
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 7, 6, eBlockDimentionCotationTypeParameter.Width_R),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 15, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 4, 4, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 19, eBlockDimentionCotationTypeParameter.Width_ML)
            });
            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 11, 10, eBlockDimentionCotationTypeParameter.Width_R),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 4, 18, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 12, 12, eBlockDimentionCotationTypeParameter.Width_ML)
            });
            mTWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 7, 6, eBlockDimentionCotationTypeParameter.Width_R),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 9, 9, eBlockDimentionCotationTypeParameter.Width_L),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 15, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 16, eBlockDimentionCotationTypeParameter.Width_ML)
            });
            // The LToiture and LDale entries carry an extra -1.0 argument that the RToiture and
            // RDale entries do not.
            mTDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 9, 8, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 11, 10, eBlockDimentionCotationTypeParameter.Width_R, -1.0),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 16, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 4, 18, eBlockDimentionCotationTypeParameter.Width_MR, -1.0)
            });
        }

        public eBlockDimentionCotationType getCotationSubType()
        {
            // Always returns RUndefined.
            return eBlockDimentionCotationType.RUndefined;
        }

        #endregion

        #region Rewriting update functions

        public void ReinterpretDimensions()
        {
            // Refreshes D for the four plan dimensions from the base parameters. W and the shape's
            // heights are left as they were.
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
            // Seeds W from the base values. D is not touched.
            mWidthDimension.W = base.Width;
            mDepthDimension.W = base.Depth;
            mTWidthDimension.W = base.TWidth;
            mTDepthDimension.W = base.TDepth;
        }

        public void ComputeShapeFromW()
        {
            // Width and TDepth pass true to UpdateDeltas and the other two do not. ShapeReference
            // is recomputed from W only after all four have been refreshed.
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
            // The list is emptied first, so each call leaves exactly the six lines added below.
            mDimensions.Clear();

            // The overall width runs along y = -(Depth + TDepth) from x = -TWidth/2 to x =
            // TWidth/2 + TPosition. With TWidth 4, TPosition 6, Depth 10 and TDepth 3, it goes
            // from (-2, -13) to (8, -13), length 10.
            Vect2 start = Transform(new Vect2((-TWidth / 2), (-Depth - TDepth)));
            Vect2 end = Transform(new Vect2((TWidth / 2 + TPosition), (-Depth - TDepth)));

            mDimensions.Add(mWidthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(0, -2 * ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.Width,
                this
               ));

            // Depth runs down the right edge at x = TWidth/2 + TPosition, which is (8, 0) to (8,
            // -10) in the example. It is offset +X, opposite to PB015.
            start = Transform(new Vect2((TWidth / 2 + TPosition), 0));
            end = Transform(new Vect2((TWidth / 2 + TPosition), -Depth));

            mDimensions.Add(mDepthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.Depth,
                this));


            // TDepth continues on that right edge from (8, -10) to (8, -13), using the same +X
            // offset as the Depth line.
            start = Transform(new Vect2((TWidth / 2 + TPosition), -Depth));
            end = Transform(new Vect2((TWidth / 2 + TPosition), (-Depth - TDepth)));
            mDimensions.Add(mTDepthDimension.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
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

            // The eave height stands at the right end of the width line, (8, -13) in the example,
            // and rises from z 0 to EveHeight. Unlike PB015, its plan point gets no extra Spacing
            // shift.
            start = Transform(new Vect2((TWidth / 2) + TPosition, -Depth - TDepth));
            end = start;
            mDimensions.Add(ShapeReference.EveHeight.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, EveHeight),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.EveHeight,
                this));

            // The ridge height stands at the corner where Depth starts, (8, 0) in the example. Its
            // offset points +Y, where PB015 offsets the ridge line in -X.
            start = Transform(new Vect2((TWidth / 2 + TPosition), 0));
            end = start;

            mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(
                new Vect3(start, 0),
                new Vect3(end, RidgeHeight),
                TransformOrientation(new Vect3(0, +ParametricObjectDimension.Spacing, 0)),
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
            // The four plan dimensions and the two heights report their D value. Anything else
            // goes to the base implementation.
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
            // The handled cases unbox value as double, so a boxed value of another type throws
            // InvalidCastException and null throws NullReferenceException. The plan-dimension
            // cases have already called UpdateDeltas by then.
            switch (pParameter)
            {
                // Setting a height updates the shape's D and recomputes from D. Both heights' W
                // values are then written to the base, whichever one was edited.
                case ObjectParameter.EveHeight:
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.Depth:
                    // Deltas are refreshed before the new D is assigned, so they reflect the state
                    // prior to this edit. The base then stores the dimension's W rather than the
                    // value passed in.
                    mDepthDimension.UpdateDeltas();
                    mDepthDimension.D = (double)value;

                    base.SetDimensionValue(ObjectParameter.Depth, mDepthDimension.W);

                    // Both updater calls run after the base Depth has been written. The shape is
                    // recomputed from D afterwards, and both heights are copied back.
                    BlockUpdater.Update(this);

                    BlockUpdater.UpdateShapeReference(this);


                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);

                    break;
                case ObjectParameter.Width:
                    // The Width, TDepth and TWidth cases touch only their own base parameter. They
                    // have no updater call and no shape recompute.
                    mWidthDimension.UpdateDeltas();
                    mWidthDimension.D = (double)value;

                    base.SetDimensionValue(pParameter, mWidthDimension.W);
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
                    // Other parameters are forwarded to the base as given, with no cast.
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }

        public Dictionary<ObjectParameter,BlockDimension> BlockDimensions
        {
            get{
                // Returns a fresh dictionary on every read, holding only the four plan dimensions
                // and not the heights.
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
            // Calls ComputeShapeFromW first, so reading these values also mutates the dimensions
            // and the shape. It returns the TWidth D, the eave D and the symmetric ridge D, and
            // reports true unconditionally.
            ComputeShapeFromW();
            length = mTWidthDimension.D;
            H1 = ShapeReference.EveHeight.D;
            H2 = ShapeReference.SymmetricRidgeHeight.D;
            return true;
        }
    }
}
