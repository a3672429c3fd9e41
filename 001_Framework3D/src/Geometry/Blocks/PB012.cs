/*
 * Extends the library single-slope block with dimension bookkeeping. Width and depth are kept in
 * two BlockDimension objects, and the eave and ridge heights are kept in ShapeReference.
 * GetDimensionValue and SetDimensionValue route values through these objects: reads return D
 * values, and writes push the matching W values into the base parameters. Changing depth runs
 * BlockUpdater and then recomputes the shape from D. ShapeReference must therefore be assigned
 * before any depth or height edit, before ComputeShapeFromW, and before CreateDimensions on a
 * chain with more than one block.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization.Attributes;
using System;
using System.Collections.Generic;

/////////////////////////////////////////////////
///	PB12 : Pied de corniche gousset
///		width : profondeur de la corniche
///	depth : retombée de la toiture
///	height : hauteur de mur

namespace Framework3D.Geometry.Blocks {
    [Serializable]
    public class PB012 : Welnevan.ParametricBlocks.PB012, IHydroBlock {
        /// <summary>
        /// Shape reference is the computation of slope drops.
        /// </summary>
        [SkipAttribute]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// Width dimension, built in the constructor from four cotation entries; it backs the WIDTH
        /// value in Get/SetDimensionValue and the width annotation.
        /// </summary>
        [SkipAttribute]
        BlockDimension mWidthDimension;
        [SkipAttribute]
        BlockDimension mDepthDimension;

        /// <summary>
        /// Builds a new SingleSlopeShape on every get, bound to DEPTH and the depth dimension; it
        /// is a separate object from ShapeReference, which is what the rest of this class reads and
        /// updates.
        /// </summary>
        public SlopeShape Shape {
            get {
                return new SingleSlopeShape(this, ObjectParameter.DEPTH, mDepthDimension);
            }
        }

        [SkipAttribute]
        public BuildingBlock BlockReference {
            get {
                foreach (BuildingBlock b in Chain) {
                    return b;
                }
                return null;
            }
        }

        /// <summary>
        /// Each dimension receives one cotation entry for each of LDale, LToiture, RDale and
        /// RToiture; the numeric pairs and parameter kinds are passed through as given.
        /// </summary>
        public PB012(IViewContext pViewContext = null) : base(pViewContext) {
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 10, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 4, eBlockDimentionCotationTypeParameter.Width_MR),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 11, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 6, 6, eBlockDimentionCotationTypeParameter.Width_L)
            });

            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 7, 7, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 3, 12, eBlockDimentionCotationTypeParameter.Width_ML),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 5, eBlockDimentionCotationTypeParameter.Width_L),
                new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 11, eBlockDimentionCotationTypeParameter.Width_MR)
            });
        }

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
            // Width deltas are refreshed with the true flag and depth deltas with the default
            // before ShapeReference recomputes from W, so the shape works from fresh deltas.
            mWidthDimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas();
            ShapeReference.ComputeShapeFromW();
        }

        public override void CreateDimensions() {
            // Clearing first keeps annotations from piling up; with one block or fewer in the
            // chain the list stays empty.
            mDimensions.Clear();
            if (Chain.BlockCount > 1) {
                // Width runs along the far edge: with Width 4 and Depth 2 it goes from local
                // (0,-2) to (4,-2), offset by -Spacing in Y.
                Vect2 origin = Transform(new Vect2(0.0, -Depth));
                Vect2 end = Transform(new Vect2(Width, -Depth));
                mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, 0.0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.WIDTH, this));

                // Depth runs down the left edge from (0,0) to (0,-Depth), offset by -Spacing in X.
                origin = Transform(new Vect2(0.0, 0.0));
                end = Transform(new Vect2(0.0, -Depth));
                mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, 0.0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.DEPTH, this));

                // Height annotations are vertical: start and end share one plan point and only z
                // differs, from 0 to EveHeight at the far right corner here and from 0 to
                // RidgeHeight at the origin below.
                origin = Transform(new Vect2(Width, -Depth));
                end = origin;
                mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.EAVE_HEIGHT, this));

                origin = Transform(new Vect2(0.0,0.0));
                end = origin;
                mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(origin, 0.0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.RIDGE_HEIGHT, this));
            }
        }

        /// <summary>
        /// Returns D values: heights from ShapeReference, width and depth from this block's
        /// dimensions; any other parameter is left to the base.
        /// </summary>
        public override object GetDimensionValue(ObjectParameter paramType) {
            switch (paramType) {
                case ObjectParameter.EAVE_HEIGHT:
                    return ShapeReference.EveHeight.D;
                case ObjectParameter.DEPTH:
                    return mDepthDimension.D;
                case ObjectParameter.WIDTH:
                    return mWidthDimension.D;
                case ObjectParameter.RIDGE_HEIGHT:
                    return ShapeReference.RidgeHeight.D;
                default:
                    return base.GetDimensionValue(paramType);
            }
        }

        public override void SetDimensionValue(ObjectParameter pParameter, object value) {
            // Every handled case casts value to double, so a boxed value of another type throws
            // InvalidCastException; the D value is stored, and the W value is what reaches the
            // base parameter.
            switch (pParameter) {
                case ObjectParameter.EAVE_HEIGHT:
                    // After recomputing from the new D, both heights' W values are written to the
                    // base, because the recomputation may change either one.
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EAVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.DEPTH:
                    // Deltas are refreshed before the new D is assigned; once the W depth is
                    // stored, the chain update and the shape-reference update run before the shape
                    // is recomputed from D.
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
                    ShapeReference.RidgeHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.EAVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                default:
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }

        #region ICotationsBlock Membres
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
