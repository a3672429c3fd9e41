/*
 * Wraps a library single-slope parametric block so its width, depth, eave height and ridge height
 * are read and written through BlockDimension objects and a slope shape, not directly.
 * GetDimensionValue returns the D value held in those objects, and SetDimensionValue writes a new
 * D, then stores the resulting W value in the base class. Depth drives the slope, so a depth
 * change runs BlockUpdater and recomputes the shape before both heights are pushed back.
 * ShapeReference is assigned from outside and is dereferenced by the height cases,
 * ComputeShapeFromW and CreateDimensions, so it must be set before any of them runs.
 */
using System;
using System.Collections.Generic;
using RenviRen;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.ParametricBlocks;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.Geometry.Blocks {
  [Serializable()]
  public class PB001 : Welnevan.ParametricBlocks.PB001, IHydroBlock {
    [Skip]
    public BuildingBlock BlockReference {
      get {
        // Returns the first element of Chain, or null when Chain is empty.
        foreach (BuildingBlock block in Chain) {
          return block;
        }
        return null;
      }
    }
    [Skip]
    public SlopeShape ShapeReference { get; set; }
    /// <summary>
    /// Builds a new SingleSlopeShape on every read, bound to the depth parameter and depth
    /// dimension; it is separate from ShapeReference.
    /// </summary>
    public SlopeShape Shape {
      get { return new SingleSlopeShape(this, ObjectParameter.PB001_D, mDepthDimension); }
    }

    [Skip]
    private BlockDimension mWidthDimension;
    [Skip]
    private BlockDimension mDepthDimension;

    public PB001(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null) : base(pViewContext) {
      // The width dimension gets four cotation entries and the depth dimension gets five, each
      // with two integers and a side parameter, passed as given to BlockDimension.
      mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[4]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 9, eBlockDimentionCotationTypeParameter.Width_MR), new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 4, eBlockDimentionCotationTypeParameter.Width_MR),
      new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 10, eBlockDimentionCotationTypeParameter.Width_ML), new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 6, 6, eBlockDimentionCotationTypeParameter.Width_ML)});

      mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[5]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 5, eBlockDimentionCotationTypeParameter.Width_L), new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 6, 5, eBlockDimentionCotationTypeParameter.Width_R),
      new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 9, eBlockDimentionCotationTypeParameter.Width_ML), new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 10, eBlockDimentionCotationTypeParameter.Width_MR), new PBlockDimentionCotationType(eBlockDimentionCotationType.LUndefined, 4, 7, eBlockDimentionCotationTypeParameter.Width_MR)});
    }

    /// <summary>
    /// Always returns RUndefined, whatever state the block is in.
    /// </summary>
    public eBlockDimentionCotationType getCotationSubType() {
      return eBlockDimentionCotationType.RUndefined;
    }
   
    public override object GetDimensionValue(ObjectParameter paramType) {
      switch (paramType) {
        // Height values come from the shape's eave and ridge data fields, and width and depth come
        // from the block's own dimensions, each as its D value.
        case ObjectParameter.PB001_EveHeight:
          return ShapeReference.mEveHeightData.D;
        case ObjectParameter.PB001_D:
          return mDepthDimension.D;
        case ObjectParameter.PB001_W:
          return mWidthDimension.D;
        case ObjectParameter.PB001_RidgeHeight:
          return ShapeReference.mRidgeHeightData.D;
        default:
          return base.GetDimensionValue(paramType);
      }
    }
    /// <summary>
    /// The casts below throw when value is not a boxed double, for example a boxed int or null.
    /// </summary>
    public override void SetDimensionValue(ObjectParameter pParameter, object value) {
      switch (pParameter) {
        case ObjectParameter.PB001_EveHeight:
          // Setting either height recomputes the whole shape from D, so both eave and ridge W
          // values are written back to keep the base in step.
          ShapeReference.EveHeight.D = (double)value;
          ShapeReference.ComputeShapeFromD();
          base.SetDimensionValue(ObjectParameter.PB001_EveHeight, ShapeReference.EveHeight.W);
          base.SetDimensionValue(ObjectParameter.PB001_RidgeHeight, ShapeReference.RidgeHeight.W);
          break;
        case ObjectParameter.PB001_D:
          // Deltas are refreshed before the new D is assigned.
          mDepthDimension.UpdateDeltas();
          mDepthDimension.D = (double)value;
          base.SetDimensionValue(ObjectParameter.PB001_D, mDepthDimension.W);
          // Depth is the slope's driving dimension here, so the block is updated and the shape is
          // recomputed only after the base holds the new depth W.
          BlockUpdater.Update(this);
          BlockUpdater.UpdateShapeReference(this);
          ShapeReference.ComputeShapeFromD();
          base.SetDimensionValue(ObjectParameter.PB001_EveHeight, ShapeReference.EveHeight.W);
          base.SetDimensionValue(ObjectParameter.PB001_RidgeHeight, ShapeReference.RidgeHeight.W);
          break;
        case ObjectParameter.PB001_W:
          mWidthDimension.UpdateDeltas();
          mWidthDimension.D = (double)value;
          base.SetDimensionValue(pParameter, mWidthDimension.W);
          break;
        case ObjectParameter.PB001_RidgeHeight:
          ShapeReference.RidgeHeight.D = (double)value;
          ShapeReference.ComputeShapeFromD();
          base.SetDimensionValue(ObjectParameter.PB001_EveHeight, ShapeReference.EveHeight.W);
          base.SetDimensionValue(ObjectParameter.PB001_RidgeHeight, ShapeReference.RidgeHeight.W);
          break;
        default:
          base.SetDimensionValue(pParameter, value);
          break;
      }
    }
    public void ReinterpretDimensions() {
      // Copies the base Width and Depth into the D side of each dimension, whereas InitDimensions
      // below copies them into the W side.
      mWidthDimension.D = Width;
      mDepthDimension.D = Depth;
    }

    public void InitDimensions() {
      mWidthDimension.W = Width;
      mDepthDimension.W = Depth;
    }

    public void ComputeShapeFromW() {
      // Width deltas are refreshed with the true flag and depth deltas without it, before the
      // shape is rebuilt from W.
      mWidthDimension.UpdateDeltas(true);
      mDepthDimension.UpdateDeltas();
      ShapeReference.ComputeShapeFromW();
    }
    public override void CreateDimensions() {
      // Rebuilds the annotation list from scratch in local coordinates, mapped through Transform.
      // For example, with Width 4 and Depth 3 the width line runs from (-2,-3) to (2,-3), offset
      // by Spacing toward -y.
      mDimensions.Clear();

      Vect2 begin = Transform(new Vect2(-Width / 2.0, -Depth));
      Vect2 end = Transform(new Vect2(Width / 2.0, -Depth));

      //Width
      mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(begin, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.PB001_W, this));
      //Depth
      if (GetConnection(ConnectionFaces[0]) == null) {
        begin = Transform(new Vect2(-Width / 2.0, 0.0));
        end = Transform(new Vect2(-Width / 2.0, -Depth));
        mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(begin, 0), new Vect3(end, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0.0, 0.0)), ObjectParameter.PB001_D, this));
      }
      else {
        begin = Transform(new Vect2(Width / 2.0, 0.0));
        end = Transform(new Vect2(Width / 2.0, -Depth));
        mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(begin, 0), new Vect3(end, 0), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0, 0.0)), ObjectParameter.PB001_D, this));
      }

      //Eve Height
      begin = Transform(new Vect2(Width / 2.0, -Depth));
      // Height dimensions start and end over the same ground point and rise from z 0 to EveHeight
      // or RidgeHeight.
      end = begin;
      mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(begin, 0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.PB001_EveHeight, this));

      //Ridge Height
      begin = Transform(new Vect2(Width / 2.0, 0.0));
      end = begin;
      mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(begin, 0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.PB001_RidgeHeight, this));

    }

    public Dictionary<ObjectParameter, BlockDimension> BlockDimensions {
      get {
        // Returns a new two-entry dictionary on each call, so changes to the dictionary do not
        // reach the block, but the BlockDimension objects in it are shared.
        Dictionary<ObjectParameter, BlockDimension> res = new Dictionary<ObjectParameter, BlockDimension>();
        res.Add(ObjectParameter.PB001_W, mWidthDimension);
        res.Add(ObjectParameter.PB001_D, mDepthDimension);
        return res;
      }
    }
    #region IHydroBlock Members


    /// <summary>
    /// Reports no values for this block: all outputs are zero and the result is false.
    /// </summary>
    public bool GetTiranVariables(out double length, out double H1, out double H2) {
      length = 0;
      H1 = 0;
      H2 = 0;
      return false;
    }
    #endregion
  }
}
