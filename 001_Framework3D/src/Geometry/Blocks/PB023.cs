/*
 * Models a single-slope block on top of the library's PB023. It keeps Width, Depth and D1 in
 * BlockDimension objects and reads eave and ridge heights from its ShapeReference. It draws five
 * dimensions when its chain holds more than one block. SetDimensionValue stores Depth and the two
 * heights in the base class and then recomputes the shape, while Width, Alpha and D1 are linked by
 * Alpha = 90 + atan((Depth - D1) / Width) in degrees, so editing one of them recomputes another.
 * EdgeShapeReferenceStack orders those three by how recently each was set: its first entry is the
 * one recalculated, and an out-of-range result rolls the edit back. ShapeReference must be
 * assigned before CreateDimensions, ComputeShapeFromW or any height or Depth edit, because they
 * use it without a check.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using System.Windows.Forms;
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;


namespace Framework3D.Geometry.Blocks
{
    [Serializable]
    public class PB023 : Welnevan.ParametricBlocks.PB023, IHydroBlock
    {
        #region ChampsPrivés

        [Skip]
        private BlockDimension mWidthDimension;
        [Skip]
        private BlockDimension mDepthDimension;
        [Skip]
        private BlockDimension mD1Dimension;

        #endregion
        /// <summary>
        /// Starts as Alpha, D1, Width. Each accepted edit of one of them moves it to the end, so
        /// index 0 holds the least recently set parameter, which is the one derived from the other
        /// two.
        /// </summary>
        private List<ObjectParameter> EdgeShapeReferenceStack;
        #region Propriétés

        [Skip]
        public SlopeShape ShapeReference { get; set; }

        public SlopeShape Shape
        {
            get
            {
               // Builds a new SingleSlopeShape on every read, tied to Depth and its dimension, so
               // two reads never return the same object.
               return new SingleSlopeShape(this, ObjectParameter.Depth, mDepthDimension);
            }
        }

        [Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                // Returns the first block the chain enumerates, or null when the chain yields
                // none.
                foreach (BuildingBlock b in Chain)
                {
                    return b;
                }
                return null;
            }
        }

        public ObjectParameter getFreeDimensionParameter()
        {
            // This is the parameter that the next edit of one of the other two will recompute.
            return EdgeShapeReferenceStack[0];
        }

        public ParametricObjectDimension AngleDimension
        {
            get
            {
                // A new AngleDimension is created on each read from the current Alpha.
                return new AngleDimension(Alpha, ObjectParameter.Alpha, this, false, false);
            }
        }

        #endregion


        #region Constructeurs

        public PB023(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Each cotation entry pairs a type with two fixed numbers and a width parameter: Width
            // and Depth get three entries each, D1 gets two.
            mWidthDimension = new BlockDimension(this,
                        new PBlockDimentionCotationType[]{
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 9,eBlockDimentionCotationTypeParameter.Width_L),
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 5,eBlockDimentionCotationTypeParameter.Width_ML),
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.RUndefined, 3, 7,eBlockDimentionCotationTypeParameter.Undefined)});
            
            mDepthDimension = new BlockDimension(this,
                        new PBlockDimentionCotationType[]{
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.RUndefined, 5, 8,eBlockDimentionCotationTypeParameter.Width_MR),
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 7, 10,eBlockDimentionCotationTypeParameter.Width_R),
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 3, 7,eBlockDimentionCotationTypeParameter.Width_ML)
                                    });
            
            mD1Dimension = new BlockDimension(this,
                new PBlockDimentionCotationType[]{
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 8,eBlockDimentionCotationTypeParameter.Width_MR),
                            new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 5,eBlockDimentionCotationTypeParameter.Width_MR)
                                    });
            // With this initial order, a first edit of Width leaves Alpha, D1, Width, so Alpha is
            // the value derived.
            EdgeShapeReferenceStack = new List<ObjectParameter>();
            EdgeShapeReferenceStack.Add(ObjectParameter.Alpha);
            EdgeShapeReferenceStack.Add(ObjectParameter.D1);
            EdgeShapeReferenceStack.Add(ObjectParameter.Width);
        }

        #endregion

        #region Methodes

        public eBlockDimentionCotationType getCotationSubType()
        {
            // Returns RUndefined whatever the block's state.
            return eBlockDimentionCotationType.RUndefined;
        }

        public void ReinterpretDimensions()
        {
            // Copies the block's current values into D of each matching dimension; InitDimensions
            // does the same into W.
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
            // Width and D1 refresh their deltas with true and Depth with no argument, all before
            // the shape recomputes, so the shape reads updated dimensions.
            mWidthDimension.UpdateDeltas(true);
            mD1Dimension.UpdateDeltas(true);
            mDepthDimension.UpdateDeltas();
            ShapeReference.ComputeShapeFromW();
        }

        /// <summary>
        /// Retourne les coordonnees du point supportant la valeur de l'angle
        /// </summary>
        /// <returns>Point 3d</returns>
        public Vect3 AngleCoord()
        {
            // Local point (-Width, -D1) is the corner where the D1 dimension ends, placed at z = 0
            // after the block transform.
            return new Vect3(this.Transform(new Vect2(-Width, -D1)), 0);
        }


        public override void CreateDimensions()
        {
            // Clears first so each call rebuilds the list; with a chain of one block the list
            // stays empty.
            mDimensions.Clear();
            if (Chain.BlockCount > 1)
            {
                // Width runs along the edge y = -Depth from x = -Width to 0, offset by Spacing
                // toward -y.
                Vect2 point1 = this.Transform(new Vect2(-Width, -Depth));
                Vect2 point2 = this.Transform(new Vect2(0, -Depth));

                mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(point1, 0),
                                                                    new Vect3(point2, 0),
                                                                    this.TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                                                                    ObjectParameter.Width,
                                                                    this));

                // Depth runs along x = 0 from the origin to y = -Depth, offset by Spacing toward
                // +x.
                point1 = this.Transform(new Vect2(0, 0));
                point2 = this.Transform(new Vect2(0, -Depth));

                mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(point1, 0),
                                                                    new Vect3(point2, 0),
                                                                    this.TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
                                                                    ObjectParameter.Depth,
                                                                    this));

                // D1 runs down the x = -Width edge from y = 0 to y = -D1, offset toward -x.
                point1 = this.Transform(new Vect2(-Width, 0));
                point2 = this.Transform(new Vect2(-Width, -D1));

                mDimensions.Add(mD1Dimension.CreateDimension(new Vect3(point1, 0),
                                                                    new Vect3(point2, 0),
                                                                    this.TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                                                                    ObjectParameter.D1,
                                                                    this));

                // Both points coincide and only the z of the second differs, so the eave height is
                // a vertical dimension at the (0, -Depth) corner.
                point1 = this.Transform(new Vect2(0, -Depth));
                point2 = point1;

                mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(point1, 0),
                                                                        new Vect3(point2, EveHeight),
                                                                        this.TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                                                                        ObjectParameter.EveHeight,
                                                                        this));

                // The ridge height is vertical in the same way, standing at the local origin.
                point1 = this.Transform(new Vect2(0, 0));
                point2 = point1;

                mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(point1, 0),
                                                                        new Vect3(point2, RidgeHeight),
                                                                        this.TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
                                                                        ObjectParameter.RidgeHeight,
                                                                        this));
            }
        }

        /// <summary>
        /// Retourne la valeur suplemenatire associee au type d'objet dimension
        /// </summary>
        /// <param name="paramType"></param>
        /// <returns></returns>
        public override object GetDimensionValue(ObjectParameter paramType)
        {
            // Width, Depth and D1 are read from D of their dimension objects, the heights from
            // ShapeReference, and Alpha from the block itself; any other parameter goes to the
            // base.
            switch (paramType)
            {
                case ObjectParameter.Alpha:
                    {
                        return Alpha;
                    }
                case ObjectParameter.EveHeight:
                    {
                        return ShapeReference.EveHeight.D;
                    }
                case ObjectParameter.Depth:
                    {
                        return mDepthDimension.D;
                    }
                case ObjectParameter.Width:
                    {
                        return mWidthDimension.D;
                    }
                case ObjectParameter.RidgeHeight:
                    {
                        return ShapeReference.RidgeHeight.D;
                    }
                case ObjectParameter.D1:
                    {
                        return mD1Dimension.D;
                    }
            }
            return base.GetDimensionValue(paramType);
        }

        /// <summary>
        /// Défini la valeur d'un paramètre
        /// </summary>
        /// <param name="pParameter">Paramètre à modifier</param>
        /// <param name="value">Nouvelle valeur du paramètre</param>
        public override void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            switch (pParameter)
            {
                case ObjectParameter.EveHeight:
                    {
                        // The entered value becomes D, the shape is recomputed from D, and then
                        // both heights' W values are written to the base.
                        ShapeReference.EveHeight.D = (double)value;
                        ShapeReference.ComputeShapeFromD();

                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);

                        break;
                    }
                case ObjectParameter.Depth:
                    {
                        // UpdateDeltas runs before D is assigned, as in setWidth and setD1; the
                        // base receives W, not the entered value.
                        mDepthDimension.UpdateDeltas();
                        mDepthDimension.D = (double)value;
                        base.SetDimensionValue(ObjectParameter.Depth, mDepthDimension.W);

                        // The block and its shape reference are updated after the new Depth is
                        // stored, and only then are the heights recomputed and pushed, so they
                        // follow the new depth.
                        BlockUpdater.Update(this);
                        BlockUpdater.UpdateShapeReference(this);

                        ShapeReference.ComputeShapeFromD();

                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);

                        break;
                    }
                // These three are tied by the slope relation, so they go through the stack and the
                // least recently set one absorbs the change.
                case ObjectParameter.Width:
                case ObjectParameter.Alpha:
                case ObjectParameter.D1:
                    {
                        EdgeShapeReferenceStackCompute(pParameter,(double)value);
                        break;
                    }
                case ObjectParameter.RidgeHeight:
                    {
                        ShapeReference.RidgeHeight.D = (double)value;
                        ShapeReference.ComputeShapeFromD();

                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);

                        break;
                    }
                default:
                    {
                        base.SetDimensionValue(pParameter, value);
                        break;
                    }
            }
        }

        private void setAlpha(double value)
        {
            // Alpha has no BlockDimension, so the value goes straight to the base.
            base.SetDimensionValue(ObjectParameter.Alpha, value);
        }
        private void setWidth(double value)
        {
            // Same order as the Depth case: deltas first, then D, then W to the base.
            mWidthDimension.UpdateDeltas();
            mWidthDimension.D = (double)value;
            base.SetDimensionValue(ObjectParameter.Width, mWidthDimension.W);
        }
        private void setD1(double value)
        {
            mD1Dimension.UpdateDeltas();
            mD1Dimension.D = (double)value;
            base.SetDimensionValue(ObjectParameter.D1, mD1Dimension.W);
        }

        public Dictionary<ObjectParameter, BlockDimension> BlockDimensions
        {
            get
            {
                // A new dictionary on every read, but its values are this block's own
                // BlockDimension instances, so changes made through it act on the block.
                Dictionary<ObjectParameter, BlockDimension> dims = new Dictionary<ObjectParameter, BlockDimension>();

                dims.Add(ObjectParameter.Width, mWidthDimension);
                dims.Add(ObjectParameter.Depth, mDepthDimension);
                dims.Add(ObjectParameter.D1, mD1Dimension);

                return dims;
            }
        }

        /// <summary>
        /// Tirants ne sont pas possibles sur les appentis.
        /// </summary>
        /// <param name="length"></param>
        /// <param name="H1"></param>
        /// <param name="H2"></param>
        /// <returns></returns>
        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            // Outputs are zero and the result is false in every case; callers must test the result
            // before using the outputs.
            length = 0;
            H1 = 0;
            H2 = 0;
            return false;
        }

        private void swap()
        {

        }

        /// <summary>
        /// Processus à appliquer avant la définition des paramètres
        /// </summary>
        protected override void BeforeParameterSet()
        {
        }

        /// <summary>
        /// Processus à appliquer après la définition des paramètres.
        /// </summary>
        protected override void AfterParameterSet()
        {
            // Runs after parameters are set, so every parameter change leads to a call to
            // InvalidateGeometry.
            InvalidateGeometry();
        }

        private void EdgeShapeReferenceStackCompute(ObjectParameter Objparams,double value)
        {
            // Only Alpha, D1 and Width are in the stack; any other parameter returns here
            // unchanged.
            int previousIndex = EdgeShapeReferenceStack.IndexOf(Objparams);
            if(previousIndex==-1)
                return;

            // Kept so the edit can be undone if the derived value falls outside its limits.
            double previousValue = (double)GetDimensionValue(Objparams);

            // The new value is applied first because the Calculate methods read the block's
            // current Alpha, Width and D1.
            SetAngleWithD1Value(Objparams, value);
            // Example: with the stack Alpha, D1, Width, an Alpha edit gives D1, Width, Alpha, so
            // D1 is recomputed.
            EdgeShapeReferenceStack.RemoveAt(previousIndex);
            EdgeShapeReferenceStack.Add(Objparams);

            ObjectParameter shapeValue = EdgeShapeReferenceStack[0];

            if(shapeValue==ObjectParameter.Alpha)
            {
                double calculateAlpha = CalculateAlpha();

                // Worked case: Depth 5, D1 3, Width 2 gives atan(2 / 2) = 45 degrees, so Alpha is
                // 135, within the 160 maximum, and is set. The minimum comes from the base.
                if (calculateAlpha >= (double)GetMinValue(ObjectParameter.Alpha) && calculateAlpha <= (double)GetMaxValue(ObjectParameter.Alpha))
                { setAlpha(calculateAlpha);  
                }
                else
                {
                    // Rollback restores the previous value and puts the parameter back at its old
                    // index, so both the block and the stack order match their state before the
                    // call.
                    SetAngleWithD1Value(Objparams, previousValue);
                    EdgeShapeReferenceStack.Remove(Objparams);
                    EdgeShapeReferenceStack.Insert(previousIndex, Objparams);
                }
            }
            else if (shapeValue == ObjectParameter.D1)
            {
                // Same pattern with D1 derived from Width and Alpha.
                double calculateD1 = CalculateD1();

                if (calculateD1 >= (double)GetMinValue(ObjectParameter.D1) && calculateD1 <= (double)GetMaxValue(ObjectParameter.D1))
                {
                    setD1(calculateD1);
                }
                else
                {
                    SetAngleWithD1Value(Objparams, previousValue);
                    EdgeShapeReferenceStack.Remove(Objparams);
                    EdgeShapeReferenceStack.Insert(previousIndex, Objparams);
                }
            }
            else
            {
                // Remaining case: Width is derived from Alpha and D1.
                double calculateWidth = CalculateWidth();

                if (calculateWidth >= (double)GetMinValue(ObjectParameter.Width) && calculateWidth <= (double)GetMaxValue(ObjectParameter.Width))
                {
                    setWidth(calculateWidth);
                }
                else
                {
                    SetAngleWithD1Value(Objparams, previousValue);
                    EdgeShapeReferenceStack.Remove(Objparams);
                    EdgeShapeReferenceStack.Insert(previousIndex, Objparams);
                }
            }
        }
        /// <summary>
        /// Sends a value to the setter matching the parameter; anything other than Alpha or D1 is
        /// treated as Width.
        /// </summary>
        private void SetAngleWithD1Value(ObjectParameter Objparams, double value)
        {
            if (Objparams == ObjectParameter.Alpha)
            {
                setAlpha(value);
            }
            else if (Objparams == ObjectParameter.D1)
            {
                setD1(value);
            }
            else
            {
                setWidth(value);
            }
        }
        private double CalculateAlpha()
        {
            // Result is in degrees. With Width 0 the double division gives infinity when Depth
            // exceeds D1, and atan returns 90, so Alpha is 180, which the 160 maximum rejects.
            return (90 + (180 * (System.Math.Atan((Depth - D1) / Width)) / System.Math.PI));
        }
        private double CalculateWidth()
        {
            // Inverse of CalculateAlpha: Alpha 135 gives tan(45) = 1, so Width equals Depth - D1,
            // for example 5 - 3 = 2.
            return (Depth - D1) / System.Math.Tan(((Alpha - 90) * System.Math.PI) / 180);
        }
        private double CalculateD1()
        {
            // Example: Depth 5, Width 2, Alpha 135 gives 5 - 2 * 1 = 3.
            return Depth - (Width * System.Math.Tan(((Alpha - 90) * System.Math.PI) / 180));
        }
        public override object GetMaxValue(ObjectParameter paramType)
        {
            // The 160 cap applies both to entered angles and to angles derived in
            // EdgeShapeReferenceStackCompute; all other limits come from the base.
            if (paramType == ObjectParameter.Alpha)
            {
                return 160D;
            }
            return base.GetMaxValue(paramType);
        }
        #endregion

    }
}
