/*
 * Wraps a parametric block whose only plan measurement, Width, is mirrored by a BlockDimension
 * holding W and D. The eave and ridge heights live on a shared SlopeShape, with the ridge read and
 * written through its symmetric variant. InitDimensions and ReinterpretDimensions copy the base
 * width into W or D, and ComputeShapeFromW refreshes the width deltas before rebuilding a
 * symmetric shape. SetDimensionValue stores the D side and pushes W back to the base block;
 * CreateDimensions shows three annotations, but only when the chain holds more than one block.
 */
using Framework3D.Geometry.Blocks;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using System;
using System.Collections.Generic;
using PBlock = Welnevan.ParametricBlocks;

namespace Framework3D.Geometry.Blocks {
    [Serializable]
    public class PB010 : PBlock.PB010, IHydroBlock {
        [Skip]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// Get Shape from Widths and Depths of blocks
        /// </summary>
        public SlopeShape Shape => new DoubleSlopeShape(this, PBlock.ObjectParameter.Width, mWidthDimension);

        /// <summary>
        /// Returns the first block enumerated from Chain, or null when the chain yields nothing.
        /// </summary>
        [Skip]
        public BuildingBlock BlockReference {
            get {
                foreach (BuildingBlock block in this.Chain)
                    return block;
                return null;
            }
        }


        /// <summary>
        /// ShapeReference, like in the other block types, must be assigned before any shape or
        /// height operation here, as it is used without a null check.
        /// </summary>
        [Skip]
        BlockDimension mWidthDimension;



        /// <summary>
        /// The width table holds eighteen rows in six groups of three, one group each for the left
        /// and right 5, 6 and 7 cotation types, matching the segment counts handled by
        /// getCotationSubType.
        /// </summary>
        public PB010(IViewContext pViewContext = null) : base(pViewContext) {
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
            {
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L5Dale, 0,1, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L5Dale, 1,9, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L5Toiture, 8,6, eBlockDimentionCotationTypeParameter.Width_R),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.R5Dale, 5,2, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.R5Dale, 4,21, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.R5Toiture, 11, 20, eBlockDimentionCotationTypeParameter.Width_L),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.L6Dale, 0,1, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L6Dale, 1,9, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L6Toiture, 9,6, eBlockDimentionCotationTypeParameter.Width_R),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.R6Dale, 6,2, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.R6Dale, 5,25, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.R6Toiture, 13, 24, eBlockDimentionCotationTypeParameter.Width_L),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.L7Dale, 0,1, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L7Dale, 1,9, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.L7Toiture, 10,6, eBlockDimentionCotationTypeParameter.Width_R),

              new PBlockDimentionCotationType(eBlockDimentionCotationType.R7Dale, 7,2, eBlockDimentionCotationTypeParameter.Width_MR),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.R7Dale, 6,29, eBlockDimentionCotationTypeParameter.Width_ML),
              new PBlockDimentionCotationType(eBlockDimentionCotationType.R7Toiture, 15, 28, eBlockDimentionCotationTypeParameter.Width_L)
            });
        }

        /// <summary>
        /// Maps NoOfSegments 5, 6 and 7 to the matching R…Undefined type; any other count,
        /// including 0 or 8, also yields R7Undefined.
        /// </summary>
        public eBlockDimentionCotationType getCotationSubType() {
            switch (base.NoOfSegments) {
                case 5:
                    return eBlockDimentionCotationType.R5Undefined;
                case 6:
                    return eBlockDimentionCotationType.R6Undefined;
                case 7:
                    return eBlockDimentionCotationType.R7Undefined;
            }
            return eBlockDimentionCotationType.R7Undefined;
        }

        /// <summary>
        /// Copies the base width into D only; W is untouched.
        /// </summary>
        public void ReinterpretDimensions() {
            mWidthDimension.D = base.Width;
        }

        /// <summary>
        /// Copies the base width into W only; D is untouched.
        /// </summary>
        public void InitDimensions() {
            mWidthDimension.W = base.Width;
        }

        /// <summary>
        /// The width deltas are refreshed with the flag false before the shape is rebuilt with the
        /// symmetric computation.
        /// </summary>
        public void ComputeShapeFromW() {
            mWidthDimension.UpdateDeltas(false);
            ShapeReference.ComputeSymetricShapeFromW();
        }

        /// <summary>
        /// With one block or none in the chain the list is left empty after Clear. Otherwise it
        /// receives Width, EveHeight and RidgeHeight, in that order.
        /// </summary>
        public override void CreateDimensions() {
            mDimensions.Clear();
            if (base.Chain.BlockCount > 1) {
                // Example: Width 8 gives a = (-4, -4) and b = (4, -4) before Transform; both the
                // width and eave annotations are offset one spacing toward -y.
                Vect2 a = Transform(new Vect2(-Width / 2, -Width / 2));
                Vect2 b = Transform(new Vect2(Width / 2, -Width / 2));
                Vect3 dim = TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0));
                mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(a, 0), new Vect3(b, 0), dim, PBlock.ObjectParameter.Width, this));

                a = Transform(new Vect2(Width / 2, -Width / 2));
                b = a;
                dim = TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0));
                mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(a, 0), new Vect3(b, this.EveHeight), dim, PBlock.ObjectParameter.EveHeight, this));

                a = Transform(new Vect2(Width / 2, 0));
                b = a;
                // The ridge annotation shows SymmetricRidgeHeight, the value GetDimensionValue
                // returns.
                dim = TransformOrientation(new Vect3(0, +ParametricObjectDimension.Spacing, 0));
                mDimensions.Add(ShapeReference.SymmetricRidgeHeight.CreateDimension(new Vect3(a, 0), new Vect3(b, this.RidgeHeight), dim, PBlock.ObjectParameter.RidgeHeight, this));
            }
        }

        /// <summary>
        /// Width and eave come from their D values, while RidgeHeight reports the symmetric ridge's
        /// D; other parameters fall through to the base.
        /// </summary>
        public override object GetDimensionValue(PBlock.ObjectParameter paramType) {
            switch (paramType) {
                case PBlock.ObjectParameter.EveHeight:
                    return ShapeReference.EveHeight.D;
                case PBlock.ObjectParameter.Width:
                    return mWidthDimension.D;
                case PBlock.ObjectParameter.RidgeHeight:
                    return ShapeReference.SymmetricRidgeHeight.D;
            }

            return base.GetDimensionValue(paramType);
        }

        /// <summary>
        /// This sets the value AND updates geometry
        /// </summary>
        public override void SetDimensionValue(PBlock.ObjectParameter pParameter, object value) {
            // Every handled case unboxes value as double, so a boxed value of any other type
            // throws InvalidCastException.
            switch (pParameter) {
                case PBlock.ObjectParameter.EveHeight:
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(PBlock.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(PBlock.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                // Refreshes deltas before storing the new D, pushes W to the base, runs both
                // BlockUpdater calls, then rebuilds the shape from D and writes both heights back
                // to the base.
                case PBlock.ObjectParameter.Width:
                    mWidthDimension.UpdateDeltas();
                    mWidthDimension.D = (double)value;
                    base.SetDimensionValue(pParameter, mWidthDimension.W);
                    BlockUpdater.Update(this);
                    BlockUpdater.UpdateShapeReference(this);
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(PBlock.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(PBlock.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                // The new ridge value goes to SymmetricRidgeHeight and the symmetric computation,
                // and the base receives the symmetric ridge's W; EveHeight instead uses the
                // regular ComputeShapeFromD and RidgeHeight.W.
                case PBlock.ObjectParameter.RidgeHeight:
                    ShapeReference.SymmetricRidgeHeight.D = (double)value;
                    ShapeReference.ComputeSymmetricShapeFromD();
                    base.SetDimensionValue(PBlock.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(PBlock.ObjectParameter.RidgeHeight, ShapeReference.SymmetricRidgeHeight.W);
                    break;
                default:
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }

        /// <summary>
        /// A new dictionary on each call, holding the block's own width dimension instance.
        /// </summary>
        public Dictionary<ObjectParameter, BlockDimension> BlockDimensions {
            get {
                return new Dictionary<ObjectParameter, BlockDimension> { { ObjectParameter.Width, mWidthDimension } };
            }
        }

        /// <summary>
        /// Reports no values: all three outputs are zero and the result is always false.
        /// </summary>
        public bool GetTiranVariables(out double length, out double H1, out double H2) {
            length = 0;
            H1 = 0;
            H2 = 0;
            return false;
        }
    }
}
