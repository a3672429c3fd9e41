/*
 * Adds six editable dimensions to a block whose height profile is an asymmetric double slope:
 * overall width, right width, depth, left and right eave heights, and ridge height. Each dimension
 * is a BlockDimension that holds a D value and a W value. InitDimensions fills W from the block's
 * current properties, and ReinterpretDimensions fills D from them. An edit through
 * SetDimensionValue stores the new value in that dimension's D and recomputes deltas and the slope
 * shape, then writes the resulting W values back to the base block. CreateDimensions draws the
 * dimension lines in block-local coordinates, and GetDimensionValue reports the D values.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;
using System;
using System.Collections.Generic;
using Welnevan.Serialization.Attributes;
using Framework3D.Geometry;


namespace Framework3D.Geometry.Blocks
{
    /// <summary>
    /// The six BlockDimension fields are the state shared by every method below; the constructor
    /// creates them, so none is null after construction.
    /// </summary>
    [Serializable]
    public class PB022 : Welnevan.ParametricBlocks.PB022, IHydroBlock
    {
        /// <summary>
        /// Each field is tied to one zone throughout GetDimensionValue, SetDimensionValue and
        /// BlockDimensions: width 23, right width 6, depth 24, right eave 20, left eave 19, ridge
        /// 21.
        /// </summary>
        [Skip]
        private BlockDimension mWidthDimension;
        [Skip]
        private BlockDimension mRightWidthDimension;
        [Skip]
        private BlockDimension mDepthDimension;
        [Skip]
        private BlockDimension mRightEveHeightDimension;

        [Skip]
        private BlockDimension mLeftEveHeightDimension;
       
        [Skip]
        private BlockDimension mRidgeHeightDimension;
        [Skip]
        public SlopeShape ShapeReference { get; set; }
        /// <summary>
        /// Returns null whatever ShapeReference holds.
        /// </summary>
        public SlopeShape Shape { get { return null; } }
        /// <summary>
        /// Returns the first block that Chain enumerates, or null when Chain yields nothing.
        /// </summary>
        [Skip]
        public BuildingBlock BlockReference { get { foreach (BuildingBlock b in Chain) return b;return null; } }

        /// <summary>
        /// The two widths and the depth each get four cotation entries. The three heights get two
        /// each, and the second of these is Gutter for the eaves and Ridge for the ridge.
        /// pViewContext may be null and goes straight to the base.
        /// </summary>
        public PB022(IViewContext pViewContext = null) : base(pViewContext)
        {
           
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 11, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 4, eBlockDimentionCotationTypeParameter.Width_R),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 12, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 7, 7, eBlockDimentionCotationTypeParameter.Width_L));
            mRightWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 6, 14),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 6, 14),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 12, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 7, 7, eBlockDimentionCotationTypeParameter.Width_R));

            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 4, 9, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 0, 10, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 5, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 11, eBlockDimentionCotationTypeParameter.Width_ML));

            mRightEveHeightDimension = new BlockDimension(this, new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 2, 2, eBlockDimentionCotationTypeParameter.Width_ML),
               new PBlockDimentionCotationType(eBlockDimentionCotationType.Gutter));
           
            mLeftEveHeightDimension = new BlockDimension(this, new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 0, 0, eBlockDimentionCotationTypeParameter.Width_ML),
                     new PBlockDimentionCotationType(eBlockDimentionCotationType.Gutter));

            mRidgeHeightDimension = new BlockDimension(this, new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 2, 2, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.Ridge));
        }
        /// <summary>
        /// Returns RUndefined on every call, whatever the block's state.
        /// </summary>
        public eBlockDimentionCotationType getCotationSubType()
        {
            return eBlockDimentionCotationType.RUndefined;
        }

        /// <summary>
        /// Counterpart of InitDimensions: it writes the same six properties into the D side and
        /// leaves W unchanged.
        /// </summary>
        public void ReinterpretDimensions()
        {
            mWidthDimension.D = Width;
            mRightWidthDimension.D = WidthRight;
            mDepthDimension.D = Depth;
            mRightEveHeightDimension.D = EveHeightRight;
            mLeftEveHeightDimension.D = EveHeightLeft;
            mRidgeHeightDimension.D = RidgeHeight;
        }

        public void InitDimensions()
        {
            mWidthDimension.W = Width;
            mRightWidthDimension.W = WidthRight;
            mDepthDimension.W = Depth;
            mRightEveHeightDimension.W = EveHeightRight;
            mLeftEveHeightDimension.W = EveHeightLeft;
            mRidgeHeightDimension.W = RidgeHeight;
        }

        /// <summary>
        /// Refreshes deltas on both widths and on the depth, then solves the slope from D. Only the
        /// depth and the three heights are passed to the shape, so a width edit reaches W only
        /// through UpdateDeltas.
        /// </summary>
        private void ComputeShapeFromD()
        {
            mWidthDimension.UpdateDeltas();
            mRightWidthDimension.UpdateDeltas();
            mDepthDimension.UpdateDeltas(true);
            var s = new AsymetricDoubleSlopeShape(mDepthDimension, mLeftEveHeightDimension, mRightEveHeightDimension, mRidgeHeightDimension);
            s.ComputeShapeFromD();
        }

        /// <summary>
        /// Same steps as ComputeShapeFromD, but it solves from W and is public.
        /// </summary>
        public void ComputeShapeFromW()
        {
            mWidthDimension.UpdateDeltas();
            mRightWidthDimension.UpdateDeltas();
            mDepthDimension.UpdateDeltas(true);
            var s = new AsymetricDoubleSlopeShape(mDepthDimension, mLeftEveHeightDimension, mRightEveHeightDimension, mRidgeHeightDimension);
            s.ComputeShapeFromW();
        }

        /// <summary>
        /// Rebuilds mDimensions from empty; when Chain holds one block or fewer, the list stays
        /// empty. Points start in block-local 2D, with x centred on 0 and depth running from y=0 to
        /// y=-Depth. Transform then places them. Offsets pass through TransformOrientation, so they
        /// turn with the block.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            if (Chain.BlockCount > 1)
            {
                //Width
                Vect2 a = Transform(new Vect2(-Width / 2, -Depth));
                // The overall width runs along the far edge y=-Depth and sits twice Spacing out,
                // so it clears the right-width line one Spacing out.
                Vect2 b = Transform(new Vect2(Width / 2, -Depth));
                mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(a), new Vect3(b), TransformOrientation(new Vect3(0, -2 * ParametricObjectDimension.Spacing, 0)), ObjectParameter.Zone23, this));

                //WidthRight
                a = Transform(new Vect2(Width / 2 - WidthRight, -Depth));
                // The right width ends at the right edge and starts WidthRight to its left; with
                // Width 10 and WidthRight 4, it spans x=1 to x=5.
                b = Transform(new Vect2(Width / 2, -Depth));
                mDimensions.Add(mRightWidthDimension.CreateDimension(new Vect3(a), new Vect3(b), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Zone6, this));

                //Depth
                a = Transform(new Vect2(-Width / 2, 0));
                // The depth runs along the left edge x=-Width/2 and is pushed out toward negative
                // x.
                b = Transform(new Vect2(-Width / 2, -Depth));
                mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(a), new Vect3(b), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Zone24, this));

                //Heights Eve Left
                a = Transform(new Vect2(-Width / 2, 0));
                // The two ends share the same plan point, and the far end carries EveHeightLeft as
                // its extra coordinate, so this line stands at the left corner.
                b = a;
                mDimensions.Add(mLeftEveHeightDimension.CreateDimension(new Vect3(a), new Vect3(b,EveHeightLeft), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.Zone19, this));

                //Heights Eve Right
                a = Transform(new Vect2(Width / 2, 0));
                b = a;
                mDimensions.Add(mRightEveHeightDimension.CreateDimension(new Vect3(a), new Vect3(b, EveHeightRight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.Zone20, this));

                //Heights Ridge
                a = Transform(new Vect2(0, 0));
                b = a;
                mDimensions.Add(mRidgeHeightDimension.CreateDimension(new Vect3(a), new Vect3(b, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.Zone21, this));
            }
        }



        /// <summary>
        /// For the six dimension zones, this returns the stored D, which is the last edited or
        /// reinterpreted value and not necessarily the block's current property; other parameters
        /// go to the base.
        /// </summary>
        public override object GetDimensionValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Zone19:
                    return mLeftEveHeightDimension.D;
                case ObjectParameter.Zone20:
                    return mRightEveHeightDimension.D;
                case ObjectParameter.Zone24:
                    return mDepthDimension.D;
                case ObjectParameter.Zone23:
                    return mWidthDimension.D;
                case ObjectParameter.Zone6:
                    return mRightWidthDimension.D;
                case ObjectParameter.Zone21:
                    return mRidgeHeightDimension.D;
                default:
                    return base.GetDimensionValue(paramType);
            }
        }

        /// <summary>
        /// Each dimension case casts value with (double), so value must be a boxed double; a boxed
        /// int or float throws InvalidCastException.
        /// </summary>
        public override void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            AsymetricDoubleSlopeShape s = new AsymetricDoubleSlopeShape(mDepthDimension, mLeftEveHeightDimension, mRightEveHeightDimension, mRidgeHeightDimension);
            switch (pParameter)
            {
                // The slope shape links the depth and the three heights, so an edit to any of the
                // four writes all four W values back to the base, not just the edited one.
                case ObjectParameter.Zone19:
                    mLeftEveHeightDimension.D = (double)value;
                    ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.Zone19, mLeftEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone20, mRightEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone21, mRidgeHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone24, mDepthDimension.W);
                    break;
                case ObjectParameter.Zone20:
                    mRightEveHeightDimension.D = (double)value;
                    ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.Zone19, mLeftEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone20, mRightEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone21, mRidgeHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone24, mDepthDimension.W);
                    break;
                case ObjectParameter.Zone24:
                    mDepthDimension.D = (double)value;
                    ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.Zone19, mLeftEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone20, mRightEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone21, mRidgeHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone24, mDepthDimension.W);
                    break;
                // A width edit writes back only that width's W; the other width, the depth and the
                // heights in the base stay as they were.
                case ObjectParameter.Zone23:
                    mWidthDimension.D = (double)value;
                    this.ComputeShapeFromD();
                    base.SetDimensionValue(pParameter, mWidthDimension.W);
                    break;
                case ObjectParameter.Zone6:
                    mRightWidthDimension.D = (double)value;
                    this.ComputeShapeFromD();
                    base.SetDimensionValue(pParameter, mRightWidthDimension.W);
                    break;
                case ObjectParameter.Zone21:
                    mRidgeHeightDimension.D = (double)value;
                    ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.Zone19, mLeftEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone20, mRightEveHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone21, mRidgeHeightDimension.W);
                    base.SetDimensionValue(ObjectParameter.Zone24, mDepthDimension.W);
                    break;
                // Any other parameter goes to the base unchanged, and no dimension or shape is
                // touched.
                default:
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }
        /// <summary>
        /// Every read builds a new dictionary, so adding or removing entries does not affect the
        /// block, while the BlockDimension objects inside are the block's own fields.
        /// </summary>
        public Dictionary<ObjectParameter, BlockDimension> BlockDimensions
        {
            get
            {
                Dictionary<ObjectParameter, BlockDimension> tmp = new Dictionary<ObjectParameter, BlockDimension>();

                tmp.Add(ObjectParameter.Zone23, mWidthDimension);
                tmp.Add(ObjectParameter.Zone6, mRightWidthDimension);
                tmp.Add(ObjectParameter.Zone24, mDepthDimension);
                tmp.Add(ObjectParameter.Zone20, mRightEveHeightDimension);
                tmp.Add(ObjectParameter.Zone19, mLeftEveHeightDimension);
                tmp.Add(ObjectParameter.Zone21, mRidgeHeightDimension);



                return tmp;
            }
        }

        /// <summary>
        /// Always returns false and sets all three outputs to zero.
        /// </summary>
        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            length = 0;
            H1 = 0;
            H2 = 0;
            return false;
        }
    }
}
