/*
 * Extends the base parametric block with four BlockDimension objects and a slope shape, with the
 * same D/W handling as PB007. Dimension lines are placed on the block's generated vertices rather
 * than computed from Width and Depth. InitDimensions seeds W and ReinterpretDimensions seeds D
 * from the base properties, and SetDimensionValue writes D and passes the resulting W to the base.
 * ShapeReference must be assigned before CreateDimensions, ComputeShapeFromW, any height get or
 * set, or a side-width set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;

namespace Framework3D.Geometry.Blocks
{
    /// <summary>
    /// Adds the IHydroBlock members to the base block; the stored widths, depth and heights live in
    /// the base class.
    /// </summary>
    [Serializable]
    public class PB008 : Welnevan.ParametricBlocks.PB008,IHydroBlock
    {
        /// <summary>
        /// The four BlockDimension fields are marked Skip, so that serializer leaves them out; the
        /// constructor builds them.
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
        /// Slope shape holding EveHeight and RidgeHeight; it is not assigned here and must be set
        /// before heights are used.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// Returns a new SingleSlopeShape bound to the right-width parameter on every read,
        /// separate from ShapeReference.
        /// </summary>
        public SlopeShape Shape { get {
            return new SingleSlopeShape(this, ObjectParameter.OP_WIDTH_RIGHT, mRightWidthDimension);
        }}

        /// <summary>
        /// First block in Chain, or null when Chain is empty; the loop returns on its first pass.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                foreach (BuildingBlock block in Chain)
                    return block;
                return null;
            }
        }

        /// <summary>
        /// Each BlockDimension gets a fixed table of cotation entries: four for width and depth,
        /// three for each side width.
        /// </summary>
        public PB008(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null) : base(pViewContext)
        {
            mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
                                {new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture,11,10,eBlockDimentionCotationTypeParameter.Width_R),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,5,16,eBlockDimentionCotationTypeParameter.Width_MR),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,0,12,eBlockDimentionCotationTypeParameter.Width_ML),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture,6,6,eBlockDimentionCotationTypeParameter.Width_ML)});
                                 
            mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]
                                {new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture,11,11,eBlockDimentionCotationTypeParameter.Width_L),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,5,16,eBlockDimentionCotationTypeParameter.Width_ML),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,4,15,eBlockDimentionCotationTypeParameter.Width_MR),
                                 new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture,10,9,eBlockDimentionCotationTypeParameter.Width_MR)});

            // Each side-width table holds one Undefined cotation type plus one Toiture and one
            // Dale entry.
            mRightWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.RUndefined,7,7,eBlockDimentionCotationTypeParameter.Width_ML),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture,6,11,eBlockDimentionCotationTypeParameter.Width_R),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale,0,12,eBlockDimentionCotationTypeParameter.Width_MR)});

            mLeftWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[]{
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined,9,8,eBlockDimentionCotationTypeParameter.Width_MR),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture,10,10,eBlockDimentionCotationTypeParameter.Width_L),
                                    new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale,4,15,eBlockDimentionCotationTypeParameter.Width_ML)});
        }

        /// <summary>
        /// Always reports RUndefined.
        /// </summary>
        public eBlockDimentionCotationType getCotationSubType()
        {
            return eBlockDimentionCotationType.RUndefined;
        }

        #region IHydroBlock Members

        /// <summary>
        /// Copies the base properties into each dimension's D value.
        /// </summary>
        public void ReinterpretDimensions()
        {
            mWidthDimension.D = Width;
            mDepthDimension.D = Depth;
            mRightWidthDimension.D = RightWidth;
            mLeftWidthDimension.D = LeftWidth;
        }

        /// <summary>
        /// Seeds each dimension's W value from the base properties.
        /// </summary>
        public void InitDimensions()
        {
            mWidthDimension.W = Width;
            mDepthDimension.W = Depth;
            mRightWidthDimension.W = RightWidth;
            mLeftWidthDimension.W = LeftWidth;
        }

        /// <summary>
        /// Width and depth call UpdateDeltas with true while the side widths use the parameterless
        /// call; all four run before the shape is recomputed from W.
        /// </summary>
        public void ComputeShapeFromW()
        {
            mWidthDimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas(true);
            mRightWidthDimension.UpdateDeltas();
            mLeftWidthDimension.UpdateDeltas();
            // Throws NullReferenceException if ShapeReference is unset.
            ShapeReference.ComputeShapeFromW();
        }

        #endregion

        #region IDimensionedObject Members

        /// <summary>
        /// Rebuilds the six dimensions from the current vertices, in the order width, right width,
        /// depth, left width, eave height, ridge height.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            // Vertices must exist before indices 0 to 5 are read; fewer than six would make the
            // lookups below fail.
            EnsureVerticesGenerated();
            
            // Width spans vertex 5 to vertex 0, the vertices taken as they are with no Transform
            // call.
            Vect2 start = mActVertices[5];
            Vect2 end = mActVertices[0];
            mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_WIDTH, this));

            start = mActVertices[0];
            end = mActVertices[1];
            // Right width spans vertex 0 to vertex 1 and is offset by Spacing along x after
            // TransformOrientation.
            mDimensions.Add(mRightWidthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.OP_WIDTH_RIGHT, this));

            start = mActVertices[4];
            end = mActVertices[5];
            // The offset comes from the edge itself: its direction is normalized and turned a
            // quarter turn, so an edge of (0, 4) gives (0, 1) before turning and the offset is
            // exactly Spacing long.
            Vect2 line = Vect2.Rotate(Vect2.Normalize(start - end), Math.PI / 2);
            mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), new Vect3(line * ParametricObjectDimension.Spacing , 0), ObjectParameter.OP_DEPTH, this));

            // Left width spans vertex 3 to vertex 4 and uses the same quarter-turn offset as
            // depth.
            start = mActVertices[3];
            end = mActVertices[4];
            line = Vect2.Rotate(Vect2.Normalize(start - end), Math.PI / 2);
            mDimensions.Add(mLeftWidthDimension.CreateDimension(new Vect3(start, 0), new Vect3(end, 0), new Vect3(line * ParametricObjectDimension.Spacing, 0), ObjectParameter.OP_WIDTH_LEFT, this));

            // Eave height stands at vertex 0 with equal start and end plan points, so only z
            // changes.
            start = mActVertices[0];
            end = start;

            mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(start, 0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_EVE_HEIGHT, this));
            
            // Ridge height stands at vertex 1, the far end of the right-width edge.
            start = mActVertices[1];
            end = start;
            mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(start, 0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.OP_RIDGE_HEIGHT, this));
        }

        /// <summary>
        /// Returns D for the four planar dimensions and the two shape heights; other parameters go
        /// to the base.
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
        /// Each case stores the value in D and passes W, read afterwards, to the base; value must
        /// be a boxed double or the cast throws InvalidCastException.
        /// </summary>
        public override void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            switch (pParameter)
            {
                case ObjectParameter.OP_EVE_HEIGHT:
                    // Recomputing from D can change both heights, so both are written back to the
                    // base.
                    ShapeReference.EveHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(ObjectParameter.OP_EVE_HEIGHT, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(ObjectParameter.OP_RIDGE_HEIGHT, ShapeReference.RidgeHeight.W);
                    break;
                case ObjectParameter.OP_DEPTH:
                    // Deltas are refreshed from the old values before D is overwritten.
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
                    // A side-width change also runs the block updater and refreshes the shape
                    // reference before the heights are recomputed and written back; the base
                    // already holds the new width at that point.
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
        /// Builds a new dictionary on each read with only the four planar dimensions; the shape
        /// heights are not in it.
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
        /// Always returns false with all three outputs zero, so this block supplies no such values.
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
