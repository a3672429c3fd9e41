/*
 * Models a block with a single sloped roof face whose plan is measured by Width, by Depth on the x
 * = 0 side and by D1 on the x = Width side, with Alpha linking those three values. Setting Width,
 * Alpha or Depth1 goes through a three-entry recency stack. The new value is applied, the least
 * recently edited of the three is recomputed by trigonometry, and the edit is rolled back if the
 * result leaves its allowed range. Each length lives in a BlockDimension holding a D and a W
 * value: the base block stores W, while GetDimensionValue reports D. Heights and slope deltas are
 * delegated to ShapeReference, a SingleSlopeShape that derives eave and ridge deltas from the
 * radius and delta of the Ridge and Gutter values.
 */
using Welnevan.Math.LinearAlgebra;
using System;
namespace Framework3D.Geometry.Blocks
{
    [Serializable]
    public class PB024 : Welnevan.ParametricBlocks.PB024, IHydroBlock
    {

        /// <summary>
        /// The dimension helpers for Width, Depth and Depth1 are skipped by serialization, and only
        /// the constructor creates them.
        /// </summary>
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mWidthDimension;
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mDepthDimension;
        [Welnevan.Serialization.Attributes.Skip]
        private BlockDimension mD1Dimension;
        /// <summary>
        /// Holds the order of the three linked edge parameters, least recently edited first, and
        /// its head is the one recomputed from the other two. It always holds exactly Alpha, Depth1
        /// and Width, since every removal below is paired with a re-insertion.
        /// </summary>
        private System.Collections.Generic.List<Welnevan.ParametricBlocks.ObjectParameter> EdgeShapeReferenceStack;

        [Welnevan.Serialization.Attributes.Skip]
        public SlopeShape ShapeReference { get; set; }
        public SlopeShape Shape
        {
            // A new SingleSlopeShape is built on each read, bound to Depth and the depth
            // dimension, so changes made to one instance are not seen by the next read.
            get
            {
                return new SingleSlopeShape(this, Welnevan.ParametricBlocks.ObjectParameter.Depth, mDepthDimension);
            }
        }

        [Welnevan.Serialization.Attributes.Skip]
        public Welnevan.ParametricBlocks.BuildingBlock BlockReference
        {
            get
            {
                // Returns the first block enumerated from Chain, or null when the chain yields
                // none.
                foreach (Welnevan.ParametricBlocks.BuildingBlock b in Chain)
                    return b;
                return null;
            }
        }
        public Welnevan.ParametricBlocks.ObjectParameter getFreeDimensionParameter()
        {
            // Returns the head of the stack, which is the parameter that the next edit of one of
            // the other two will recompute.
            return EdgeShapeReferenceStack[0];
        }
        public Welnevan.ParametricBlocks.ParametricObjectDimension AngleDimension
        {
            // A new AngleDimension is created on each read from the current Alpha.
            get
            {
                return new AngleDimension(Alpha, Welnevan.ParametricBlocks.ObjectParameter.Alpha, this, false, false);
            }
        }
        /// <summary>
        /// This is the upper bound for Alpha returned by GetMaxValue, so derived angles above it
        /// are rejected in EdgeShapeReferenceStackCompute.
        /// </summary>
        readonly double _alphaMax = 160.00;
        public PB024(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null)
            : base(pViewContext)
        {
            mWidthDimension = new BlockDimension(this, new[]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 6, 10, eBlockDimentionCotationTypeParameter.Width_L),
                                                              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 3, 7, eBlockDimentionCotationTypeParameter.Width_MR),
                                                              new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 1, 5, eBlockDimentionCotationTypeParameter.Undefined)});
            mDepthDimension = new BlockDimension(this, new[]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 7, 11, eBlockDimentionCotationTypeParameter.Width_ML),
                                                              new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 9, eBlockDimentionCotationTypeParameter.Width_L),
                                                              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 5, eBlockDimentionCotationTypeParameter.Width_MR) });
            mD1Dimension = new BlockDimension(this, new[]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 7, 11, eBlockDimentionCotationTypeParameter.Width_ML),
                                                              new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 3, 7, eBlockDimentionCotationTypeParameter.Width_ML) });
            // The initial order makes Alpha the derived parameter until Width or Depth1 has been
            // edited.
            EdgeShapeReferenceStack = new System.Collections.Generic.List<Welnevan.ParametricBlocks.ObjectParameter>();
            EdgeShapeReferenceStack.Add(Welnevan.ParametricBlocks.ObjectParameter.Alpha);
            EdgeShapeReferenceStack.Add(Welnevan.ParametricBlocks.ObjectParameter.Depth1);
            EdgeShapeReferenceStack.Add(Welnevan.ParametricBlocks.ObjectParameter.Width);
        }

        public eBlockDimentionCotationType getCotationSubType()
        {
            // Always reports RUndefined, whatever the block's state.
            return eBlockDimentionCotationType.RUndefined;
        }

        public void ReinterpretDimensions()
        {
            // Copies the block's current Width, Depth and D1 into the D side of each dimension,
            // and InitDimensions below does the same into W.
            mWidthDimension.D = Width;
            mDepthDimension.D = Depth;
            mD1Dimension.D = D1;
        }
        public void InitDimensions()
        {
            mWidthDimension.W = Width;
            mDepthDimension.W = Depth;
            mD1Dimension.W = D1;
        }

        public void ComputeShapeFromW()
        {
            // Width and D1 refresh their deltas with the flag set, and depth refreshes without it,
            // before the shape recomputes its own deltas from W values.
            mWidthDimension.UpdateDeltas(true);
            mD1Dimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas();
            ShapeReference.ComputeShapeFromW();
        }

        public Vect3 AngleCoord()
        {
            // Gives the corner at the end of the Width edge on the D1 side, local point (Width,
            // -D1), placed in the block's frame at z 0.
            return new Vect3(Transform(new Vect2(Width, -D1)), 0);
        }
        public override void CreateDimensions()
        {
            // The list is cleared first so repeated calls never accumulate entries, and with a
            // chain of one block or none it stays empty.
            mDimensions.Clear();
            if (Chain.BlockCount > 1)
            {
                //width
                Vect2 _pMin = Transform(new Vect2(0.0, -Depth));
                // In the local frame x runs along Width and y goes negative into the depth, so
                // Width is measured along the gutter line y = -Depth, with its label pushed
                // outward in -y.
                Vect2 _pMax = Transform(new Vect2(Width, -Depth));
                mDimensions.Add(mWidthDimension.CreateDimension(
                    new Vect3(_pMin, 0.0),
                    new Vect3(_pMax, 0.0),
                    TransformOrientation(new Vect3(0.0, -Welnevan.ParametricBlocks.ParametricObjectDimension.Spacing, 0.0)),
                    Welnevan.ParametricBlocks.ObjectParameter.Width,
                    this));
                //depth
                _pMin = Transform(new Vect2(0.0, 0.0));
                // Depth spans the x = 0 side from the ridge line y = 0 to the gutter line, with
                // its label offset in -x.
                _pMax = Transform(new Vect2(0.0, -Depth));
                mDimensions.Add(mDepthDimension.CreateDimension(
                                    new Vect3(_pMin, 0.0),
                                    new Vect3(_pMax, 0.0),
                                    TransformOrientation(new Vect3(-Welnevan.ParametricBlocks.ParametricObjectDimension.Spacing, 0.0, 0.0)),
                                    Welnevan.ParametricBlocks.ObjectParameter.Depth,
                                    this));
                //D1
                _pMin = Transform(new Vect2(Width, 0.0));
                // D1 spans the x = Width side, with its label offset in +x, opposite the depth
                // label.
                _pMax = Transform(new Vect2(Width, -D1));
                mDimensions.Add(mD1Dimension.CreateDimension(
                                    new Vect3(_pMin, 0.0),
                                    new Vect3(_pMax, 0.0),
                                    TransformOrientation(new Vect3(Welnevan.ParametricBlocks.ParametricObjectDimension.Spacing, 0.0, 0.0)),
                                    Welnevan.ParametricBlocks.ObjectParameter.Depth1,
                                    this));
                //height : gutter
                _pMin = Transform(new Vect2(0.0, -Depth));
                // Start and end share the same plan point and differ only in z, from 0 to
                // EveHeight, which gives a vertical dimension at the gutter corner.
                _pMax = _pMin;
                mDimensions.Add(ShapeReference.EveHeight.CreateDimension(
                                    new Vect3(_pMin, 0.0),
                                    new Vect3(_pMax, EveHeight),
                                    TransformOrientation(new Vect3(0.0, -Welnevan.ParametricBlocks.ParametricObjectDimension.Spacing, 0.0)),
                                    Welnevan.ParametricBlocks.ObjectParameter.EveHeight,
                                    this));
                //height : ridge
                _pMin = Transform(new Vect2(0.0, 0.0));
                // The ridge dimension has the same vertical form, taken at corner (0, 0) with its
                // label offset in +y.
                _pMax = _pMin;
                mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(
                                    new Vect3(_pMin, 0.0),
                                    new Vect3(_pMax, RidgeHeight),
                                    TransformOrientation(new Vect3(0.0, Welnevan.ParametricBlocks.ParametricObjectDimension.Spacing, 0.0)),
                                    Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight,
                                    this));
            }
        }
        public override object GetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter paramType)
        {
            // Lengths come back as the D values of their dimensions, heights as D values from
            // ShapeReference, and Alpha as stored, while any other parameter falls through to the
            // base.
            switch (paramType)
            {
                case Welnevan.ParametricBlocks.ObjectParameter.EveHeight: return ShapeReference.EveHeight.D;
                case Welnevan.ParametricBlocks.ObjectParameter.Depth: return mDepthDimension.D;
                case Welnevan.ParametricBlocks.ObjectParameter.Width: return mWidthDimension.D;
                case Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight: return ShapeReference.RidgeHeight.D;
                case Welnevan.ParametricBlocks.ObjectParameter.Depth1: return mD1Dimension.D;
                case Welnevan.ParametricBlocks.ObjectParameter.Alpha: return Alpha;
                default: return base.GetDimensionValue(paramType);
            }
        }
        public override void SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter pParameter, object value)
        {
            // Every case handled here casts the value to double, so it must be a boxed double.
            // Each length or height is written as D, and the W derived from it is what reaches the
            // base block.
            switch (pParameter)
            {
                case Welnevan.ParametricBlocks.ObjectParameter.EveHeight:
                    // Changing either height changes the slope, so after the shape recompute both
                    // heights' W values are pushed to the base.
                    ShapeReference.EveHeight.D = (double)value; ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                case Welnevan.ParametricBlocks.ObjectParameter.Depth:
                    // Deltas are refreshed before D is assigned, and the W that results is stored
                    // in the base.
                    mDepthDimension.UpdateDeltas();
                    mDepthDimension.D = (double)value;
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.Depth, mDepthDimension.W);
                    // The block and its shape reference are then updated, and the shape is
                    // recomputed from D because SlopeAngle depends on depth, after which both
                    // heights are stored again.
                    BlockUpdater.Update(this);
                    BlockUpdater.UpdateShapeReference(this);
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                case Welnevan.ParametricBlocks.ObjectParameter.Width:
                case Welnevan.ParametricBlocks.ObjectParameter.Alpha:
                case Welnevan.ParametricBlocks.ObjectParameter.Depth1:
                    // These three are tied by Alpha = 90 + atan((Depth - D1) / Width) in degrees,
                    // so setting one makes the stack recompute another.
                    EdgeShapeReferenceStackCompute(pParameter, (double)value);
                    break;
                case Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight:
                    ShapeReference.RidgeHeight.D = (double)value;
                    ShapeReference.ComputeShapeFromD();
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                    base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    break;
                default:
                    base.SetDimensionValue(pParameter, value);
                    break;
            }
        }
        public System.Collections.Generic.Dictionary<Welnevan.ParametricBlocks.ObjectParameter, BlockDimension> BlockDimensions
        {
            get
            {
                // A fresh dictionary is built on each read with the three plan dimensions only,
                // and the heights are not included.
                System.Collections.Generic.Dictionary<Welnevan.ParametricBlocks.ObjectParameter, BlockDimension> dico = new System.Collections.Generic.Dictionary<Welnevan.ParametricBlocks.ObjectParameter, BlockDimension>();
                dico.Add(Welnevan.ParametricBlocks.ObjectParameter.Width, mWidthDimension);
                dico.Add(Welnevan.ParametricBlocks.ObjectParameter.Depth, mDepthDimension);
                dico.Add(Welnevan.ParametricBlocks.ObjectParameter.Depth1, mD1Dimension);
                return dico;
            }
        }

        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            // Always returns false with all three outputs set to zero.
            length = 0;
            H1 = 0;
            H2 = 0;
            return false;
        }

        private void setAlpha(double value)
        {
            // Alpha has no BlockDimension, so it goes to the base directly, unlike setWidth and
            // setD1, which store the W derived from the new D.
            base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.Alpha, value);
        }
        private void setWidth(double value)
        {
            mWidthDimension.UpdateDeltas();
            mWidthDimension.D = (double)value;
            base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.Width, mWidthDimension.W);
        }
        private void setD1(double value)
        {
            mD1Dimension.UpdateDeltas();
            mD1Dimension.D = (double)value;
            base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.Depth1, mD1Dimension.W);
        }
        protected override void BeforeParameterSet()
        {
        }
        protected override void AfterParameterSet()
        {
            // Any parameter change marks the geometry for rebuilding.
            InvalidateGeometry();
        }
        private void EdgeShapeReferenceStackCompute(Welnevan.ParametricBlocks.ObjectParameter Objparams, double value)
        {
            // Moves the edited parameter to the tail and recomputes the head. Example from [Alpha,
            // Depth1, Width]: setting Alpha gives [Depth1, Width, Alpha], so D1 is derived;
            // setting Width next gives [Depth1, Alpha, Width], and D1 is derived again.
            int indexToReset = EdgeShapeReferenceStack.IndexOf(Objparams);
            if (indexToReset == -1)
                return;
            // This is read before the new value is applied so it can be restored. For Width and D1
            // it is the D value, which is what setWidth and setD1 take.
            double previousValue = (double)GetDimensionValue(Objparams);
            SetAngleWithD1Value(Objparams, value);
            EdgeShapeReferenceStack.RemoveAt(indexToReset);
            //To stack Object0 at the end of queue
            EdgeShapeReferenceStack.Add(Objparams);
            //Compute the new Object0 value
            Welnevan.ParametricBlocks.ObjectParameter ObjParamCompute = EdgeShapeReferenceStack[0];
            if (ObjParamCompute == Welnevan.ParametricBlocks.ObjectParameter.Alpha)
            {
                double dblValue = CalculateAlpha();
                // A NaN result fails both comparisons and is rolled back just like an out-of-range
                // one.
                if (dblValue >= (double)GetMinValue(Welnevan.ParametricBlocks.ObjectParameter.Alpha) && dblValue <= (double)GetMaxValue(Welnevan.ParametricBlocks.ObjectParameter.Alpha))
                {
                    setAlpha(dblValue);
                    return;
                }
                else
                {
                    // Only the edited parameter was written, so restoring its old value and its
                    // old stack index leaves the head unchanged.
                    SetAngleWithD1Value(Objparams, previousValue);
                    EdgeShapeReferenceStack.Remove(Objparams);
                    EdgeShapeReferenceStack.Insert(indexToReset, Objparams);
                    return;
                }
            }
            else if (ObjParamCompute == Welnevan.ParametricBlocks.ObjectParameter.Depth1)
            {
                double dblValue = CalculateD1();
                if (dblValue >= (double)GetMinValue(Welnevan.ParametricBlocks.ObjectParameter.Depth1) && dblValue <= (double)GetMaxValue(Welnevan.ParametricBlocks.ObjectParameter.Depth1))
                {
                    setD1(dblValue);
                    return;
                }
                else
                {
                    SetAngleWithD1Value(Objparams, previousValue);
                    EdgeShapeReferenceStack.Remove(Objparams);
                    EdgeShapeReferenceStack.Insert(indexToReset, Objparams);
                    return;
                }
            }
            else
            {
                // Width is derived only when it heads the stack, meaning both Alpha and D1 were
                // edited more recently.
                double dblValue = CalculateWidth();
                if (dblValue >= (double)GetMinValue(Welnevan.ParametricBlocks.ObjectParameter.Width) && dblValue <= (double)GetMaxValue(Welnevan.ParametricBlocks.ObjectParameter.Width))
                {
                    setWidth(dblValue);
                    return;
                }
                else
                {
                    SetAngleWithD1Value(Objparams, previousValue);
                    EdgeShapeReferenceStack.Remove(Objparams);
                    EdgeShapeReferenceStack.Insert(indexToReset, Objparams);
                    return;
                }
            }
        }
        private void SetAngleWithD1Value(Welnevan.ParametricBlocks.ObjectParameter Objparams, double value)
        {
            if (Objparams == Welnevan.ParametricBlocks.ObjectParameter.Alpha)
                setAlpha(value);
            else if (Objparams == Welnevan.ParametricBlocks.ObjectParameter.Depth1)
                setD1(value);
            else
                setWidth(value);
        }
        private double CalculateAlpha()
        {
            // Computes Alpha in degrees. Example: Depth 5, D1 3, Width 2 gives atan(1) = 45
            // degrees, so 135. Equal depths give 90. A Width of 0 makes the ratio infinite and
            // gives 180 or 0, or NaN when Depth also equals D1.
            return 90.0 + 180.0 * Math.Atan((Depth - D1) / Width) / System.Math.PI;
        }
        private double CalculateWidth()
        {
            // Solves the same relation for Width: Depth 5, D1 3 and Alpha 135 give 2 / tan 45
            // degrees = 2. At Alpha 90 the tangent is 0, so the result is infinite, or NaN when
            // Depth equals D1.
            return ((Depth - D1) / Math.Tan(((Alpha - 90.0) * Math.PI) / 180.0));
        }
        private double CalculateD1()
        {
            // Solves the same relation for D1: Depth 5, Width 2 and Alpha 135 give 5 - 2 * 1 = 3.
            return (Depth - Width * Math.Tan(((Alpha - 90.0) * Math.PI) / 180.0));
        }
        public override object GetMaxValue(Welnevan.ParametricBlocks.ObjectParameter paramType)
        {
            // Only Alpha is capped here, at 160, and its minimum still comes from the base.
            if (paramType == Welnevan.ParametricBlocks.ObjectParameter.Alpha)
                return _alphaMax;
            return base.GetMaxValue(paramType);
        }
    }
    /// <summary>
    /// Derives the slope angle and the vertical eave and ridge deltas of a single sloped face from
    /// its depth, its heights, and the radius and delta of Ridge and Gutter.
    /// </summary>
    public class SingleSlopeShape : SlopeShape
    {
        public SingleSlopeShape(IHydroBlock b, Welnevan.ParametricBlocks.ObjectParameter dp, BlockDimension d) : base(b, dp, d) { }
        public SingleSlopeShape(IHydroBlock b, Welnevan.ParametricBlocks.ObjectParameter dp, BlockDimension d, BlockDimension e, BlockDimension r) : base(b, dp, d, e, r) { }

        public override double SlopeAngle()
        {
            // Returns radians: pi/2 plus atan of rise over depth W. Example: ridge W 4, eave W 3
            // and depth W 1 give pi/4 + pi/2 = 3pi/4.
            return System.Math.Atan((mRidgeHeightData.W - mEveHeightData.W) / mDepth.W) + System.Math.PI / 2;
        }

        /// <summary>
        /// For the gutter and then the ridge, the end's radius is stepped along the slope normal
        /// and its delta is subtracted, and the vertical gap from that point to the slope line
        /// becomes DeltaRight.
        /// </summary>
        public override void ComputeShapeFromW()
        {
            Kernel.dotnet.Framework.DoubleVect2 dvA = Ridge;
            Kernel.dotnet.Framework.DoubleVect2 dvB = Gutter;
            Vect2 v = mDepth.UpdateDeltas();
            Vect2Dec vA = new Vect2Dec((decimal)mDepth.W, (decimal)mRidgeHeightData.W - (decimal)mEveHeightData.W);
            vA.Normalize();
            Vect2Dec vNorm = new Vect2Dec(vA.y, -vA.x);
            vNorm *= (decimal)dvB.radius;
            vNorm -= new Vect2Dec(dvB.delta);
            // This slides along the slope to the normal point's x, so after the subtraction d.x is
            // 0 and d is purely vertical. It requires vA.x, and therefore the depth W, to be
            // non-zero.
            Vect2Dec d = vA * vNorm.x / vA.x;
            d -= vNorm;
            // W is saved and written back after DeltaRight so that setting the delta leaves W as
            // it was.
            double save = mEveHeightData.W;
            mEveHeightData.DeltaRight = (double)d.y;
            mEveHeightData.W = save;
            vNorm = new Vect2Dec(vA.y, -vA.x);
            vNorm *= (decimal)dvA.radius;
            vNorm -= new Vect2Dec(dvA.delta);
            d = vA * vNorm.x / vA.x;
            d -= vNorm;
            save = mRidgeHeightData.W;
            mRidgeHeightData.DeltaRight = (double)d.y;
            mRidgeHeightData.W = save;
            // The deltas returned by UpdateDeltas are applied to depth last, again keeping its W
            // unchanged.
            double saveDepth = mDepth.W;
            mDepth.DeltaRight = v.x;
            mDepth.DeltaLeft = v.y;
            mDepth.W = saveDepth;
        }

        public override void ComputeSymetricShapeFromW()
        {
            // Runs the same construction as ComputeShapeFromW, with SymmetricRidge and the
            // symmetric ridge height in place of the ridge.
            Kernel.dotnet.Framework.DoubleVect2 dvA = SymmetricRidge;
            Kernel.dotnet.Framework.DoubleVect2 dvB = Gutter;
            Vect2 v = mDepth.UpdateDeltas();
            Vect2Dec vA = new Vect2Dec((decimal)mDepth.W, (decimal)mSymmetricRidgeHeightData.W - (decimal)mEveHeightData.W);
            vA.Normalize();
            Vect2Dec vNorm = new Vect2Dec(vA.y, -vA.x);
            vNorm *= (decimal)dvB.radius;
            vNorm -= new Vect2Dec(dvB.delta);
            Vect2Dec d = vA * vNorm.x / vA.x;
            d -= vNorm;
            double save = mEveHeightData.W;
            mEveHeightData.DeltaRight = (double)d.y;
            mEveHeightData.W = save;

            vNorm = new Vect2Dec(vA.y, -vA.x);
            vNorm *= (decimal)dvA.radius;
            vNorm -= new Vect2Dec(dvA.delta);
            d = vA * vNorm.x / vA.x;
            d -= vNorm;
            save = mSymmetricRidgeHeightData.W;
            mSymmetricRidgeHeightData.DeltaRight = (double)d.y;
            mSymmetricRidgeHeightData.W = save;

            double saveDepth = mDepth.W;
            mDepth.DeltaRight = v.x;
            mDepth.DeltaLeft = v.y;
            mDepth.W = saveDepth;
        }
        public override void ComputeShapeFromD()
        {
            Kernel.dotnet.Framework.DoubleVect2 dvA = Ridge;
            ComputeShapeFromD(ref dvA, ref mRidgeHeightData);
            // Keeps the symmetric ridge W equal to the ridge W, and the symmetric variant below
            // copies in the other direction.
            mSymmetricRidgeHeightData.W = mRidgeHeightData.W;
        }
        public override void ComputeSymmetricShapeFromD()
        {
            Kernel.dotnet.Framework.DoubleVect2 dvA = SymmetricRidge;
            ComputeShapeFromD(ref dvA, ref mSymmetricRidgeHeightData);
            mRidgeHeightData.W = mSymmetricRidgeHeightData.W;
        }
        /// <summary>
        /// Works from D values. The gutter point is the origin and the ridge point is (depth W,
        /// ridge D - eave D); each is shifted by its delta to give circle centres vA and vB with
        /// the Gutter and Ridge radii. The method finds the common tangent on the side of the left
        /// normal, then sets eave DeltaRight to that line's height at x = 0 and ridge DeltaRight to
        /// its height at the ridge x minus the ridge height.
        /// </summary>
        private void ComputeShapeFromD(ref Kernel.dotnet.Framework.DoubleVect2 dvA, ref BlockDimensionData ridgeHeight)
        {
            Kernel.dotnet.Framework.DoubleVect2 dvB = this.Gutter;
            // Depth W is reset from WireframeDepth before its deltas are refreshed.
            mDepth.W = WireframeDepth;
            Vect2 v = mDepth.UpdateDeltas();
            decimal height = (decimal)ridgeHeight.D - (decimal)EveHeight.D;
            Vect2Dec vA1 = new Vect2Dec(0.0M, 0.0M);
            Vect2Dec vB1 = new Vect2Dec((decimal)mDepth.W, height);
            Vect2Dec vA = vA1 + new Vect2Dec(dvB.delta);
            Vect2Dec vB = vB1 + new Vect2Dec(dvA.delta);

            //compute deltaGouttière (vB - vA avec vaux vB + Delta tq vA + delta + rayonB = pts d'intersection avec vB
            decimal deltaR = (decimal)dvA.radius - (decimal)dvB.radius;
            // With unequal radii, d is the centre distance and g = sqrt(d^2 - deltaR^2) is the
            // tangent length, so f = deltaR*g/d and j = deltaR^2/d. The normal then normalizes to
            // -deltaR/d along the centre line plus g/d across it.
            if (deltaR > 0.0000001M)
            {
                decimal d = (vB - vA).Length;
                decimal g = ExtendMath.Sqrt(d * d - deltaR * deltaR, 0.000000000000000000000001M);
                decimal f = (deltaR * g) / d;
                decimal j = ExtendMath.Sqrt(deltaR * deltaR - f * f, 0.000000000000000000000001M);
                Vect2Dec h = vB - vA;
                h.Normalize();
                Vect2Dec h2 = new Vect2Dec(-h.y, h.x);
                h *= -j;
                h2 *= f;
                Vect2Dec delta = h + h2;
                // If the normal degenerates, no eave, ridge or depth delta is written at all.
                if (ExtendMath.Abs(delta.Length) > 0.0000001M)
                {
                    delta.Normalize();
                    vA += delta * (decimal)dvB.radius;
                    vB += delta * (decimal)dvA.radius;

                    Vect2Dec w = vB - vA;
                    // vT and vG step along the tangent direction w to the x of the gutter and
                    // ridge points, and adding the tangent point's y gives the line's height
                    // there.
                    Vect2Dec vT = w * ((vA1 - vA).x / w.x);
                    Vect2Dec vG = w * ((vB1 - vB).x / w.x);

                    decimal deltaGouttière = vT.y + vA.y;
                    decimal deltaFaitage = vG.y + (vB.y - vB1.y);
                    mEveHeightData.DeltaRight = (double)deltaGouttière;
                    ridgeHeight.DeltaRight = (double)deltaFaitage;

                    mDepth.DeltaRight = v.x;
                    mDepth.DeltaLeft = v.y;
                    return;
                }
            }
            else if (deltaR < -0.0000001M)
            {
                decimal d = (vB - vA).Length;
                decimal g = ExtendMath.Sqrt(d * d - deltaR * deltaR, 0.000000000000000000000001M);
                decimal f = (-deltaR * g) / d;
                decimal j = ExtendMath.Sqrt(deltaR * deltaR - f * f, 0.000000000000000000000001M);
                Vect2Dec h = vB - vA;
                h.Normalize();
                Vect2Dec h2 = new Vect2Dec(-h.y, h.x);
                h *= j;
                h2 *= f;
                Vect2Dec delta = h + h2;
                if (ExtendMath.Abs(delta.Length) > 0.0000001M)
                {
                    delta.Normalize();
                    vA += delta * (decimal)dvB.radius;
                    vB += delta * (decimal)dvA.radius;

                    Vect2Dec w = vB - vA;
                    Vect2Dec vT = w * ((vA1 - vA).x / w.x);
                    Vect2Dec vG = w * ((vB1 - vB).x / w.x);

                    decimal deltaGouttière = vT.y + vA.y;
                    decimal deltaFaitage = vG.y + (vB.y - vB1.y);
                    mEveHeightData.DeltaRight = (double)deltaGouttière;
                    ridgeHeight.DeltaRight = (double)deltaFaitage;

                    mDepth.DeltaRight = v.x;
                    mDepth.DeltaLeft = v.y;
                    return;
                }
            }
            else
            {
                // With equal radii the normal is the left perpendicular of the centre line.
                // Example with zero deltas, both radii 1 and ridge point (4, 3): the normal is
                // (-0.6, 0.8), the tangent points are (-0.6, 0.8) and (3.4, 3.8), and both
                // DeltaRight values come out as 1.25, which is radius / cos of the slope.
                Vect2Dec rayon = vB - vA;
                rayon.Normalize();
                rayon = new Vect2Dec(-rayon.y, rayon.x);
                vA += rayon * (decimal)dvB.radius;
                vB += rayon * (decimal)dvA.radius;

                Vect2Dec w = vB - vA;
                Vect2Dec vT = w * ((vA1 - vA).x / w.x);
                Vect2Dec vG = w * ((vB1 - vB).x / w.x);

                decimal deltaGouttière = vT.y + vA.y;
                decimal deltaFaitage = vG.y + (vB.y - vB1.y);
                mEveHeightData.DeltaRight = (double)deltaGouttière;
                ridgeHeight.DeltaRight = (double)deltaFaitage;

                mDepth.DeltaRight = v.x;
                mDepth.DeltaLeft = v.y;
            }
        }
    }
}
