/*
 * Extends the library double-slope block with the same dimension bookkeeping as the single-slope
 * variant, but the block is centred on its local origin across its width. Width and depth live in
 * two BlockDimension objects, and eave height and the symmetric ridge height come from
 * ShapeReference. Set operations store a D value, recompute where needed, and push W values to the
 * base parameters. A depth edit runs BlockUpdater before the shape recomputation. ShapeReference
 * must be assigned before height or depth edits, ComputeShapeFromW, or CreateDimensions on a
 * multi-block chain.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization.Attributes;
using System;
using System.Collections.Generic;

/////////////////////////////////////////////////
///	PB14 : Toiture portée
///		width	:	largeur
///		depth	:	profondeur
///		heigh	:	hauteur de mur

namespace Framework3D.Geometry.Blocks {
    [Serializable]
    public class PB014 : Welnevan.ParametricBlocks.PB014, IHydroBlock {

        #region Shape Management
        [SkipAttribute]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// Width dimension; it backs the WIDTH value and the width annotation, which spans the
        /// block symmetrically about the origin.
        /// </summary>
        [SkipAttribute]
        BlockDimension mWidthDimension;
        [SkipAttribute]
        BlockDimension mDepthDimension;

        /// <summary>
        /// Builds a new DoubleSlopeShape on every get, bound to DEPTH and the depth dimension; it
        /// is a separate object from ShapeReference.
        /// </summary>
        public SlopeShape Shape {
            get { return new DoubleSlopeShape(this, ObjectParameter.DEPTH, mDepthDimension); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Each dimension receives one cotation entry for each of LToiture, LDale, RToiture and
        /// RDale; the numeric pairs and parameter kinds are passed through as given.
        /// </summary>
        public PB014(IViewContext pViewContext = null)
            : base(pViewContext) {

            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 10, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 4, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 11, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 6, 6, eBlockDimentionCotationTypeParameter.Width_ML)});

            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 4, 8, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 0, 9, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 5, eBlockDimentionCotationTypeParameter.Width_L),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 10, eBlockDimentionCotationTypeParameter.Width_ML)});
        }
        #endregion

        #region ICotationBlock Members
        /// <summary>
        /// Override to Chain Block Method
        /// </summary>
        /// <returns></returns>
        public eBlockDimentionCotationType getCotationSubType() {
            // Always RUndefined, whatever the block's place in the chain.
            return eBlockDimentionCotationType.RUndefined;
        }
        /// <summary>
        /// Copies the current Width and Depth into the D side of each dimension; InitDimensions
        /// does the same for the W side.
        /// </summary>
        public void ReinterpretDimensions() {
            mWidthDimension.D = Width;
            mDepthDimension.D = Depth;
        }

        public void InitDimensions() {
            mWidthDimension.W = Width;
            mDepthDimension.W = Depth;
        }

        /// <summary>
        /// Method to compute shape when using Width dimension.
        /// </summary>
        public void ComputeShapeFromW() {
            // Deltas are refreshed with the same flags as the single-slope block, but the shape is
            // recomputed through the symmetric path, so both slopes follow one width.
            mWidthDimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas();
            ShapeReference.ComputeSymetricShapeFromW();
        }

        public override void CreateDimensions() {
            // Clearing first keeps annotations from piling up; with one block or fewer in the
            // chain the list stays empty.
            mDimensions.Clear();
            if (Chain.BlockCount > 1) {
                // Width is centred on the origin: with Width 6 and Depth 2 it goes from local
                // (-3,-2) to (3,-2), offset by -Spacing in Y.
                Vect2 origin = Transform(new Vect2(-Width / 2.0, -Depth));
                Vect2 end = Transform(new Vect2(Width / 2.0, -Depth));
                mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, 0.0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.WIDTH, this));

                // Depth runs down the left edge at x = -Width/2, from the top edge to -Depth,
                // offset by -Spacing in X.
                origin = Transform(new Vect2(-Width / 2.0, 0.0));
                end = Transform(new Vect2(-Width / 2.0, -Depth));
                mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, 0.0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.DEPTH, this));

                // Eave height stands at the right front corner, vertical from 0 to EveHeight.
                origin = Transform(new Vect2(Width / 2.0, -Depth));
                end = origin;
                mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.EAVE_HEIGHT, this));

                // Ridge height stands at the origin, mid-width on the top edge, and is offset by
                // +Spacing in Y, so it sits on the opposite side from the other annotations.
                origin = Transform(new Vect2(0.0, 0.0));
                end = origin;
                mDimensions.Add(ShapeReference.SymmetricRidgeHeight.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.RIDGE_HEIGHT, this));
            }
        }

        /// <summary>
        /// RIDGE_HEIGHT reads SymmetricRidgeHeight.D, the same value the setter writes.
        /// </summary>
        public override object GetDimensionValue(ObjectParameter paramType) {
            // Width and depth come from this block's dimensions and eave height from
            // ShapeReference; any other parameter is left to the base.
            switch (paramType) {
                case ObjectParameter.EAVE_HEIGHT:
                    return ShapeReference.EveHeight.D;
                case ObjectParameter.DEPTH:
                    return mDepthDimension.D;
                case ObjectParameter.WIDTH:
                    return mWidthDimension.D;
                case ObjectParameter.RIDGE_HEIGHT:
                    return ShapeReference.SymmetricRidgeHeight.D;
                default:
                    return base.GetDimensionValue(paramType);
            }
        }

        public override void SetDimensionValue(ObjectParameter pParameter, object value) {
            // Every handled case casts value to double, so a boxed value of another type throws
            // InvalidCastException; the base always receives W values, not the D value passed in.
            switch (pParameter) {
                case ObjectParameter.EAVE_HEIGHT:
                    // The eave path recomputes through ComputeShapeFromD, and the ridge value it
                    // writes back is taken from RidgeHeight, not SymmetricRidgeHeight.
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EAVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.DEPTH:
                    // Deltas are refreshed before the new D is assigned; after the W depth is
                    // stored, the chain update and shape-reference update run before the shape is
                    // recomputed from D.
                    mDepthDimension.UpdateDeltas();
                    mDepthDimension.D = (double)value;
                    base.SetDimensionValue(ObjectParameter.DEPTH, mDepthDimension.W);
                    BlockUpdater.Update(this);

                    BlockUpdater.UpdateShapeReference(this);
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EAVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.WIDTH:
                    // Width only updates its dimension and the base value; no chain update or
                    // shape recompute runs in this case.
                    mWidthDimension.UpdateDeltas();
                    mWidthDimension.D = (double)value;

                    base.SetDimensionValue(pParameter, mWidthDimension.W);
                    break;
                case ObjectParameter.RIDGE_HEIGHT:
                    // Ridge edits use the symmetric pair: the D value is set on
                    // SymmetricRidgeHeight, the shape is recomputed symmetrically, and its W is
                    // what the base receives as RIDGE_HEIGHT.
                    ShapeReference.SymmetricRidgeHeight.D = (double)value;
                    ShapeReference.ComputeSymmetricShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EAVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RIDGE_HEIGHT, ShapeReference.SymmetricRidgeHeight.W);
                    break;
                default:
                    base.SetDimensionValue(pParameter, value);
                    break;
            }

        }
        #endregion

        #region ICotationsBlock Membres
        [SkipAttribute]
        public BuildingBlock BlockReference {
            // Returns the first block enumerated from Chain, or null when the chain is empty; the
            // loop returns on its first iteration.
            get {
                foreach (BuildingBlock b in Chain) {
                    return b;
                }
                return null;
            }
        }
        /// <summary>
        /// Builds a new dictionary on every get holding only WIDTH and DEPTH; the heights live in
        /// ShapeReference and are not listed.
        /// </summary>
        public Dictionary<ObjectParameter, BlockDimension> BlockDimensions {
            get {
                Dictionary<ObjectParameter, BlockDimension> dims = new Dictionary<ObjectParameter, BlockDimension>();
                dims.Add(ObjectParameter.WIDTH, mWidthDimension);
                dims.Add(ObjectParameter.DEPTH, mDepthDimension);
                return dims;
            }
        }
        #endregion

        #region IHydroBlock Members

        /// <summary>
        /// Reports zero length and heights and returns false for this block.
        /// </summary>
        public bool GetTiranVariables(out double length, out double H1, out double H2) {
            length = 0.0;
            H1 = 0.0;
            H2 = 0.0;
            return false;
        }

        #endregion
    }

}
