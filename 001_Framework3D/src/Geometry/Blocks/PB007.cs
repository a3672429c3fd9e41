/*
 * Extends the base parametric block with four BlockDimension objects (width, depth, right width,
 * left width) and a slope shape, and sends dimension reads and writes through them. Each
 * BlockDimension holds a D value and a W value. InitDimensions fills W from the base properties,
 * ReinterpretDimensions fills D from them, and SetDimensionValue writes D and hands the W read
 * back afterwards to the base. Heights go through ShapeReference, which must be assigned before
 * CreateDimensions, ComputeShapeFromW, any height get or set, or a side-width set, or those calls
 * throw NullReferenceException. CreateDimensions lays out six dimension lines, with depth and left
 * width placed on an axis turned by Alpha.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;

namespace Framework3D.Geometry.Blocks
{
    /// <summary>
    /// Adds the IHydroBlock members to the base block; the base class keeps the stored Width,
    /// Depth, RightWidth, LeftWidth and height values.
    /// </summary>
    [Serializable]
    public class PB007 : Welnevan.ParametricBlocks.PB007,IHydroBlock
    {
        /// <summary>
        /// The four BlockDimension fields are marked Skip, so that serializer leaves them out; the
        /// constructor builds them, and their D and W values come from InitDimensions,
        /// ReinterpretDimensions and SetDimensionValue.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mWidthDimension;
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mDepthDimension;
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mRightWidthDimension;
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mLeftWidthDimension;
        /// <summary>
        /// Slope shape that owns the EveHeight and RidgeHeight dimensions; nothing here assigns it,
        /// so callers must set it before any height is read or written.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// Builds a new SingleSlopeShape on every read, bound to the right-width parameter and its
        /// BlockDimension, so two reads never return the same instance and it is not the object
        /// stored in ShapeReference.
        /// </summary>
        public SlopeShape Shape { get {
            return new SingleSlopeShape(this, ObjectParameter.OP_WIDTH_RIGHT, mRightWidthDimension);
        }}

        /// <summary>
        /// First block in Chain, or null when Chain has no elements.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                // The loop returns on its first pass, so only the first element is ever looked at.
                foreach (BuildingBlock block in Chain)
                    return block;
                return null;
            }
        }

        /// <summary>
        /// The view context defaults to null and goes straight to the base constructor.
        /// </summary>
        public PB007(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null) : base(pViewContext)
        {
            // Each BlockDimension gets a fixed table of PBlockDimentionCotationType entries (a
            // cotation type, two integers and a width parameter); the width and depth tables have
            // five entries each.
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
                                {new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,11,10,eBlockDimentionCotationTypeParameter.Width_MR),
                                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture,11,10,eBlockDimentionCotationTypeParameter.Width_MR), 
                                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,0,12,eBlockDimentionCotationTypeParameter.Width_ML), 
                                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,1,13,eBlockDimentionCotationTypeParameter.Width_MR),
                                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture,6,6,eBlockDimentionCotationTypeParameter.Width_ML)});
                                 
            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
                                {new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,11,11,eBlockDimentionCotationTypeParameter.Width_ML),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture,11,11,eBlockDimentionCotationTypeParameter.Width_ML), 
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,4,16,eBlockDimentionCotationTypeParameter.Width_MR), 
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture,10,9,eBlockDimentionCotationTypeParameter.Width_MR), 
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,3,15,eBlockDimentionCotationTypeParameter.Width_ML)});

            // The side-width tables have three entries each, and each includes one Undefined
            // cotation type.
            mRightWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined,6,11,eBlockDimentionCotationTypeParameter.Width_MR),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture,7,7,eBlockDimentionCotationTypeParameter.Width_L),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,1,13,eBlockDimentionCotationTypeParameter.Width_ML)});

            mLeftWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.RUndefined,10,10,eBlockDimentionCotationTypeParameter.Width_ML),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture,9,8,eBlockDimentionCotationTypeParameter.Width_R),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,3,15,eBlockDimentionCotationTypeParameter.Width_MR)});
        }

        /// <summary>
        /// Always reports RUndefined, whatever the block's state.
        /// </summary>
        public eBlockDimentionCotationType getCotationSubType()
        {
            return eBlockDimentionCotationType.RUndefined;
        }

        #region IHydroBlock Members

        /// <summary>
        /// Copies the base properties into each dimension's D value; compare InitDimensions, which
        /// fills W.
        /// </summary>
        public void ReinterpretDimensions()
        {
            mWidthDimension.D = Width;
            mDepthDimension.D = Depth;
            mRightWidthDimension.D = RightWidth;
            mLeftWidthDimension.D = LeftWidth;
        }

        /// <summary>
        /// Seeds each dimension's W value from the base properties, the counterpart of
        /// ReinterpretDimensions.
        /// </summary>
        public void InitDimensions()
        {
            mWidthDimension.W = Width;
            mDepthDimension.W = Depth;
            mRightWidthDimension.W = RightWidth;
            mLeftWidthDimension.W = LeftWidth;
        }

        /// <summary>
        /// Refreshes the deltas of all four planar dimensions before the shape is recomputed, so
        /// the shape sees current width values.
        /// </summary>
        public void ComputeShapeFromW()
        {
            mWidthDimension.UpdateDeltas();
            mDepthDimension.UpdateDeltas();
            mRightWidthDimension.UpdateDeltas();
            mLeftWidthDimension.UpdateDeltas();
            // Throws NullReferenceException if ShapeReference has not been assigned.
            ShapeReference.ComputeShapeFromW();
        }

        #endregion

        #region IDimensionedObject Members

        /// <summary>
        /// Rebuilds the dimension list in a fixed order: width, right width, depth, left width,
        /// eave height, ridge height.
        /// </summary>
        public override void CreateDimensions()
        {
            // Turns Alpha from degrees into a radian offset from a right angle; Alpha = 90 gives
            // 0, and Alpha = 120 gives (120 - 90) * π/180 ≈ 0.5236.
            double alpha = (Alpha - 90) * (Math.PI / 180.0);

            // Clearing first stops repeated calls from adding the six entries again.
            mDimensions.Clear();
            Vect2 start = Transform(new Vect2(-Width, 0));
            Vect2 end = Transform(new Vect2(0, 0));
            // The width line runs along the local x axis from (-Width, 0) to the origin and is
            // offset by Spacing along y.
            mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_WIDTH, this));

            start = Transform(new Vect2(-Width, 0));
            end = Transform(new Vect2(-Width, -RightWidth));
            mDimensions.Add(mRightWidthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.OP_WIDTH_RIGHT, this));

            // Depth is not placed with Transform: the local points are turned by Rotation plus the
            // Alpha offset and then moved by Origo.XY, so with Alpha = 90 the line runs straight
            // down the local -y axis.
            start = Vect2.Rotate(new Vect2(0, 0), Rotation + alpha) + Origo.XY;
            end = Vect2.Rotate(new Vect2(0, -Depth), Rotation + alpha) + Origo.XY;
            mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.OP_DEPTH, this));

            // Left width runs along the far edge at y = -Depth, on the same Alpha-turned axis as
            // depth.
            start = Vect2.Rotate(new Vect2(-LeftWidth, -Depth), Rotation + alpha) + Origo.XY;
            end = Vect2.Rotate(new Vect2(0, -Depth), Rotation + alpha) + Origo.XY;
            mDimensions.Add(mLeftWidthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_WIDTH_LEFT, this));

            // Start and end share the same plan point at the right-width corner; only the z values
            // differ, so the line is vertical.
            start = Transform(new Vect2(-Width, -RightWidth));
            end = start;

            // The eave height line rises from z = 0 to EveHeight and belongs to the shape's
            // EveHeight dimension, not to one of this block's fields.
            mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(start, 0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_EVE_HEIGHT, this));
            
            start = Transform(new Vect2(-Width, 0));
            end = start;
            // The ridge height line stands at (-Width, 0), the shared end of the width and
            // right-width lines.
            mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(start, 0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_RIDGE_HEIGHT, this));
        }

        /// <summary>
        /// Returns D for the four planar dimensions and the two shape heights; any other parameter
        /// falls through to the base.
        /// </summary>
        public override object GetDimensionValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.OP_EVE_HEIGHT:
                    return ShapeReference.EveHeight.D;
                case ObjectParameter.OP_DEPTH:
                    return mDepthDimension.D;
                case ObjectParameter.OP_WIDTH:
                    return mWidthDimension.D;
                case ObjectParameter.OP_RIDGE_HEIGHT:
                    return ShapeReference.RidgeHeight.D;
                case ObjectParameter.OP_WIDTH_RIGHT:
                    return mRightWidthDimension.D;
                case ObjectParameter.OP_WIDTH_LEFT:
                    return mLeftWidthDimension.D;
                default:
                    return base.GetDimensionValue (paramType);
            }
        }

        /// <summary>
        /// Each case writes the given value into D and passes W, read afterwards, to the base, so
        /// the base stores W and not the value given. value must be a boxed double: a boxed int
        /// makes the (double) cast throw InvalidCastException.
        /// </summary>
        public override void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            switch (pParameter)
            {
                case ObjectParameter.OP_EVE_HEIGHT:
                    // After a height change the whole shape is recomputed from D, and both heights
                    // are written back so the base holds whichever of the pair the recompute
                    // changed.
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.OP_EVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.OP_RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.OP_DEPTH:
                    // Deltas are refreshed before D is replaced, so they are computed from the
                    // values as they stood before the edit.
                    mDepthDimension.UpdateDeltas();
                    mDepthDimension.D = (double)value;
                    base.SetDimensionValue(ObjectParameter.OP_DEPTH, mDepthDimension.W);
                    break;
                case ObjectParameter.OP_WIDTH:
                    mWidthDimension.UpdateDeltas();
                    mWidthDimension.D = (double)value;
                    base.SetDimensionValue(pParameter, mWidthDimension.W);
                    break;
                case ObjectParameter.OP_WIDTH_RIGHT:
                    mRightWidthDimension.UpdateDeltas();
                    mRightWidthDimension.D = (double)value;
                    base.SetDimensionValue(ObjectParameter.OP_WIDTH_RIGHT, mRightWidthDimension.W);
                    // The side-width cases also run the block updater and refresh the shape
                    // reference, then recompute the heights; the base already holds the new width
                    // when these run.
                    BlockUpdater.Update (this);
                    BlockUpdater.UpdateShapeReference (this);
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.OP_EVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.OP_RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.OP_WIDTH_LEFT:
                    mLeftWidthDimension.UpdateDeltas();
                    mLeftWidthDimension.D = (double)value;
                    base.SetDimensionValue(ObjectParameter.OP_WIDTH_LEFT, mLeftWidthDimension.W);
                    BlockUpdater.Update (this);
                    BlockUpdater.UpdateShapeReference (this);
                    ShapeReference.ComputeShapeFromD(); 
                    base.SetDimensionValue(ObjectParameter.OP_EVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.OP_RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.OP_RIDGE_HEIGHT:
                    ShapeReference.RidgeHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.OP_EVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.OP_RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                default:
                    base.SetDimensionValue (pParameter, value);
                    break;
            }
        }

        #endregion

        #region IHydroBlock Members

        /// <summary>
        /// Builds a new dictionary on every read holding the four planar dimensions; the heights
        /// are not in it, and the four keys are distinct, so Add never finds a duplicate.
        /// </summary>
        public Dictionary<ObjectParameter, BlockDimension> BlockDimensions {
            get {
                Dictionary<ObjectParameter, BlockDimension> list = new Dictionary<ObjectParameter, BlockDimension>();

                list.Add(ObjectParameter.OP_WIDTH, mWidthDimension);
                list.Add(ObjectParameter.OP_DEPTH, mDepthDimension);
                list.Add(ObjectParameter.OP_WIDTH_RIGHT, mRightWidthDimension);
                list.Add(ObjectParameter.OP_WIDTH_LEFT, mLeftWidthDimension);

                return list;
            }
        }

        #endregion

        #region IHydroBlock Members


        /// <summary>
        /// Returns false with length, H1 and H2 all zero, so callers get no values from this block.
        /// </summary>
        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            length = 0;
            H1 = 0;
            H2 = 0;
            return false;
        }
        #endregion
    }
}
