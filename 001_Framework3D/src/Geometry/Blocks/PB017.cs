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
    /// Parametric Block B17 - Astreinte plate ou à l'eau
    /// Implementation in C# 
    /// Optimised version for general comprenhension and flexible interface with application
    /// </summary>
    [Serializable]
    public class PB017 : Welnevan.ParametricBlocks.PB017, IHydroBlock
    {
        [Skip]
        public SlopeShape ShapeReference { get; set; }

        /// <summary>
        /// PlaneShape and DoubleSlopeShape maintain mutual reference.
        /// so the shape is filled here at each request with little overhead to prevent deserialization loop
        /// </summary>
        public SlopeShape Shape
        {
            get
            {
                // Each read builds a new DoubleSlopeShape over the Length parameter and the width
                // dimension, so two reads never return the same instance and nothing set on one is
                // kept.
                return new DoubleSlopeShape(this, ObjectParameter.Length, mWidthDimension);
            }
        }

        [Skip]
        public BuildingBlock BlockReference
        {
            get
            {
                // Returns the first block of the chain, or null when the chain is empty; the loop
                // never runs past its first pass.
                foreach (BuildingBlock lBlock in Chain)
                {
                    return lBlock;
                }
                return null;
            }
        }

        [Skip]
        BlockDimension mWidthDimension;


        #region cloning and copying
        /// <summary>
        /// set of construction functions that comply to the various ways to instantiate a building block
        /// </summary>
        /// <param name="pViewContext">
        /// view context mently for windows managment : popup window etc...
        /// </param>
        public PB017(IViewContext pViewContext = null) : base(pViewContext)
        {
            mWidthDimension = new BlockDimension(this);
        }
        #endregion

        #region Specialised operations
        /// <summary>
        /// Get the sub type specialising the general type of the block type for classification
        /// </summary>
        /// <returns>the subtype otherwise:An ObjectParameter defines the basic type for an entity being interfaced with SmartME</returns>
        public eBlockDimentionCotationType getCotationSubType()
        {
            // Five segments gives R5Undefined; six and every other count, including zero, give
            // R6Undefined.
            switch (NoOfSegments)
            {
                case 5: return eBlockDimentionCotationType.R5Undefined;
                    
                case 6:
                default: return eBlockDimentionCotationType.R6Undefined;
            }    
        }
        #endregion

        #region Dimensions
        public double Width
        {
            get { return this.ConnectionFace.Width; }
            set { this.ConnectionFace.Width = value; } // (width or height) in case the face knows
        }

        public void ReinterpretDimensions()
        {
            // Copies the face width into the displayed value D, the reverse direction of
            // InitDimensions, which writes W.
            mWidthDimension.D = Width;
        }

        /// <summary>
        /// The building block was created  in code or changed and has to homogenise its dimensions, shaped by dimensions lengths and angles.
        /// </summary>
        public void InitDimensions()
        {
            mWidthDimension.W = Width;
        }

        /// <summary>
        /// The shape of the building block is created in an initial aproach by knowing its width
        /// </summary>
        public void ComputeShapeFromW()
        {
            // The width dimension passes true to UpdateDeltas here but no argument in
            // SetDimensionValue, so keep the two call sites apart when changing either.
            mWidthDimension.UpdateDeltas(true);
            // ShapeReference is skipped on serialization and has no setter in this class, so it
            // must be assigned before this runs or the call throws a NullReferenceException.
            ShapeReference.ComputeSymetricShapeFromW();
        }
        #endregion Dimensions

        #region ParametricObject interface methods
        public override void CreateDimensions()
        {
            // The list is cleared on every call, so a chain with one block or none ends with no
            // dimensions at all.
            mDimensions.Clear();
            if (Chain.BlockCount > 1)
            {
                base.CreateDimensionsCore();
                // The eave height line sits at half the side length, the middle of the symmetric
                // roof; a side of 10 puts it at 5 along the local x axis before Transform.
                Vect2 v0 = Transform(new Vect2(calculator.GetSideLength(ObjectParameter.Length) / 2.0, 0.0));
                Vect2 v1 = v0;
                ParametricObjectDimension dimension;
                // Start and end share the same plan point and differ only in height, from 0 up to
                // EveHeight, so the line is vertical; the offset is one and a half spacings.
                dimension = ShapeReference.EveHeight.CreateDimension(new Vect3(v0, 0.0), new Vect3(v1, this.EveHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing * 1.5, 0.0)), ObjectParameter.EveHeight, this); // recalculate startpoints and end points
                mDimensions.Add(dimension);

                v0 = Transform(new Vect2(0.0, 0.0));
                v1 = v0;
                // The ridge line starts at the local origin and uses the symmetric ridge height,
                // the value GetDimensionValue reads.
                dimension = ShapeReference.SymmetricRidgeHeight.CreateDimension(new Vect3(v0, 0.0), new Vect3(v1, this.RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing * 1.5, 0.0)), ObjectParameter.RidgeHeight, this); // recalculate startpoints and end points
                mDimensions.Add(dimension);
            }
        }

        public override object  GetDimensionValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.EveHeight: return ShapeReference.EveHeight.D;
                case ObjectParameter.Length: return mWidthDimension.D;
                case ObjectParameter.RidgeHeight: return ShapeReference.SymmetricRidgeHeight.D;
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
                        // The cast throws InvalidCastException unless value is a boxed double; an
                        // int or a float is not accepted.
                        ShapeReference.EveHeight.D = (double)value;
                        // The shape is recomputed from D first, so the W values written back just
                        // after are the corrected ones and not the raw input.
                        ShapeReference.ComputeShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
                case ObjectParameter.Length:
                    {
                        // Deltas are refreshed before D changes so the width edit is measured
                        // against the previous value.
                        mWidthDimension.UpdateDeltas();
                        mWidthDimension.D = (double)value;
                        base.SetDimensionValue(ObjectParameter.Length, mWidthDimension.W);
                        // The chain is updated and the shape reference rebuilt before the shape is
                        // recomputed, so the new width reaches the roof geometry.
                        BlockUpdater.Update(this);
                        BlockUpdater.UpdateShapeReference(this);
                        ShapeReference.ComputeShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
                    }
                    break;
                case ObjectParameter.RidgeHeight:
                    {
                        // A ridge edit goes through the symmetric ridge dimension and the
                        // symmetric recompute, unlike the eave edit.
                        ShapeReference.SymmetricRidgeHeight.D = (double)value;
                        ShapeReference.ComputeSymmetricShapeFromD();
                        base.SetDimensionValue(ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
                        base.SetDimensionValue(ObjectParameter.RidgeHeight, ShapeReference.SymmetricRidgeHeight.W);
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
                // A new dictionary holding only Length is built on each read, so adding to it
                // changes nothing in the block.
                Dictionary<ObjectParameter, BlockDimension> lLengths = new Dictionary<ObjectParameter, BlockDimension>();
                lLengths.Add(ObjectParameter.Length, mWidthDimension);
                return lLengths;
            }
        }


        #endregion
        #region IHydroBlock Members

        public bool GetTiranVariables(out double length, out double H1, out double H2)
        {
            // Out parameters are always set to zero and the method always returns false.
            length = H1 = H2 = 0.0;
            return false;
        }

        #endregion
    }
}
