using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization.Attributes;

namespace Framework3D.Geometry.Blocks
{
    /// <summary>
    /// Parametric Block B18 - Mono pente rampante ou sur corniche
    /// Implementation in C# 
    /// Optimised version for general comprenhension and flexible interface with application
    /// </summary>
    [Serializable]
    public class PB018 : Welnevan.ParametricBlocks.PB018, IHydroBlock
    {
        [Skip]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// PlaneShape and SingleSlopeShape maintain mutual reference.
        /// so the shape is filled here at each request with little overhead to prevent deserialization loop
        /// </summary>
        public SlopeShape Shape
        {
            get
            {
                // Each read builds a new SingleSlopeShape keyed on Depth with the depth dimension;
                // the width dimension is not passed in.
                return new SingleSlopeShape(this, ObjectParameter.Depth, mDepthDimension);
            }
        }

        [Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                // Returns the first block of the chain, or null when the chain is empty.
                foreach (BuildingBlock lBlock in Chain)
                {
                    return lBlock;
                }
                return null;
            }
        }

        [Skip]
        BlockDimension mDepthDimension;

        [Skip]
        BlockDimension mWidthDimension;


        #region cloning and copying
        /// <summary>
        /// set of construction functions that comply to the various ways to instantiate a building block
        /// </summary>
        /// <param name="pViewContext">
        /// view context mently for windows managment : popup window etc...
        /// </param>
        public PB018(IViewContext pViewContext = null) : base(pViewContext)
        {
            mDepthDimension = new BlockDimension(this);
            mWidthDimension = new BlockDimension(this);
        }
        #endregion
        #region Dimensions

        public double Depth
        {
            // Depth is read from the left face and Width from the right face, so the two faces
            // carry separate values.
            get { return this.LeftFace.Width; }
            set { this.LeftFace.Width = value; } // (width or length) in case the face knows
        }

        public double Width
        {
            get { return this.RightFace.Width; }
            set { this.RightFace.Width = value; } // (width or length) in case the face knows
        }

        /// <summary>
        /// Get the sub type specialising the general type of the block type for classification
        /// </summary>
        /// <returns>the subtype otherwise:An ObjectParameter defines the basic type for an entity being interfaced with SmartME</returns>
        public eBlockDimentionCotationType getCotationSubType()
        {
            // Three segments gives R3Undefined; four and every other count, zero included, give
            // R4Undefined.
            switch (NoOfSegments)
            {
                case 3: return eBlockDimentionCotationType.R3Undefined;
                    
                case 4:
                default: return eBlockDimentionCotationType.R4Undefined;
            }    
        }


        public void ReinterpretDimensions()
        {
            // Both faces are copied into their displayed D values, the reverse of InitDimensions,
            // which writes W.
            mDepthDimension.D = Depth;
            mWidthDimension.D = Width;
        }
        /// <summary>
        /// The building block was created  in code or changed and has to homogenise its dimensions, shaped by dimensions lengths and angles.
        /// </summary>
        public void InitDimensions()
        {
            mDepthDimension.W = Depth;
            mWidthDimension.W = Width;
        }

        /// <summary>
        /// The shape of the building block is created in an initial aproach by knowing its width
        /// </summary>
        public void ComputeShapeFromW()
        {
            // Both dimensions take UpdateDeltas without an argument, unlike the symmetric block,
            // which passes true.
            mDepthDimension.UpdateDeltas();
            mWidthDimension.UpdateDeltas();
            // ShapeReference is skipped on serialization and must be assigned beforehand or this
            // call throws.
            ShapeReference.ComputeShapeFromW();
        }
        #endregion Dimensions

        #region ParametricObject interface methods
        public override void CreateDimensions()
        {
            // The list is cleared on every call; with one block or none in the chain no dimension
            // is drawn.
            mDimensions.Clear();
            if (Chain.BlockCount > 1)
            {
                base.CreateDimensionsCore();
                // The eave line sits at the full side length, the low end of the single slope; a
                // side of 10 puts it at 10 along the local x axis, offset one spacing.
                Vect2 v0 = Transform(new Vect2(calculator.GetSideLength(ObjectParameter.Length), 0.0));
                Vect2 v1 = v0;
                ParametricObjectDimension dimension;
                dimension = ShapeReference.EveHeight.CreateDimension(new Vect3(v0, 0.0), new Vect3(v1, this.EveHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.EveHeight, this); // recalculate startpoints and end points
                mDimensions.Add(dimension);

                v0 = Transform(new Vect2(0.0, 0.0));
                v1 = v0;
                // The ridge line stands at the local origin, the opposite end from the eave line,
                // running from 0 up to RidgeHeight.
                dimension = ShapeReference.RidgeHeight.CreateDimension(new Vect3(v0, 0.0), new Vect3(v1, this.RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.RidgeHeight, this); // recalculate startpoints and end points
                mDimensions.Add(dimension);
            }
        }

        public override object  GetDimensionValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.EveHeight: return ShapeReference.EveHeight.D;
                // Depth and Length map to separate dimensions; Length reads the width dimension
                // that belongs to the right face.
                case ObjectParameter.Depth: return mDepthDimension.D;
                case ObjectParameter.Length: return mWidthDimension.D;
                case ObjectParameter.RidgeHeight: return ShapeReference.RidgeHeight.D;
                default: return base.GetDimensionValue(paramType);
            }
        }

        /// <summary>
        /// The building block was created or changed and waits for dimension update (param update UI etc.) 
        /// </summary>
        /// <param name="pParameter">parameter type dimension</param>
        /// <param name="value">value to be set taken as is</param> 
        public override void SetDimensionValue(ObjectParameter pParameter, object value)
        {
            switch (pParameter)
            {
                case ObjectParameter.EveHeight:
                    {
                        // Throws InvalidCastException unless value is a boxed double.
                        ShapeReference.EveHeight.D = (double)value;
                        ShapeReference.ComputeShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
                case ObjectParameter.Depth:
                    {
                        // Deltas are refreshed before D is overwritten, then the chain and the
                        // shape reference are updated before the recompute, the same order as the
                        // Length case.
                        mDepthDimension.UpdateDeltas();
                        mDepthDimension.D = (double)value;
                        base.SetDimensionValue(ObjectParameter.Depth, mDepthDimension.W);
                        BlockUpdater.Update(this);
                        BlockUpdater.UpdateShapeReference(this);
                        ShapeReference.ComputeShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
                case ObjectParameter.Length:
                    {
                        mWidthDimension.UpdateDeltas();
                        mWidthDimension.D = (double)value;
                        base.SetDimensionValue(ObjectParameter.Length, mWidthDimension.W);
                        BlockUpdater.Update(this);
                        BlockUpdater.UpdateShapeReference(this);
                        ShapeReference.ComputeShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
                case ObjectParameter.RidgeHeight:
                    {
                        // Unlike the symmetric block, the ridge here uses the plain RidgeHeight
                        // and the general recompute.
                        ShapeReference.RidgeHeight.D = (double)value;
                        ShapeReference.ComputeShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
                default:
                    {
                        base.SetDimensionValue(pParameter, value);
                        BlockUpdater.Update(this);
                        BlockUpdater.UpdateShapeReference(this);
                        ShapeReference.ComputeShapeFromD(); // each time dimensions chage
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
            }
        }

        public Dictionary<ObjectParameter, BlockDimension> BlockDimensions
        {
            get 
            {
                // Only Depth is listed; the width dimension is left out, so callers using this map
                // never see Length.
                Dictionary<ObjectParameter, BlockDimension> lLengths = new Dictionary<ObjectParameter, BlockDimension>();
                lLengths.Add(ObjectParameter.Depth, mDepthDimension);
                return lLengths;
            }
        }

        #endregion

        #region IHydroBlock Members

        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            // Out parameters are always zero and the method always returns false.
            length = H1 = H2 = 0.0;
            return false;
        }

        #endregion
    }
}
