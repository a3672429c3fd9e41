/*
 * Double-slope version of the parametric block wrapper: width and depth go through BlockDimension
 * objects, and the heights go through ShapeReference, using a symmetric ridge height. Unlike the
 * single-slope block, width drives the slope here. A width change runs BlockUpdater and recomputes
 * the shape, while a depth change only updates the depth dimension. ShapeReference must be
 * assigned before any height operation, CreateDimensions or GetTiranVariables.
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
  public class PB011 : Welnevan.ParametricBlocks.PB011, IHydroBlock {
    [Skip]
    public SlopeShape ShapeReference { get; set; }
    public SlopeShape Shape {
      // Builds a new DoubleSlopeShape on every read, bound to the width parameter and width
      // dimension.
      get { return new DoubleSlopeShape(this, ObjectParameter.PB011_W, mWidthDimension); }
    }

    [Skip]
    public BuildingBlock BlockReference {
      get {
        // Returns the first block in Chain, or null if Chain is empty.
        foreach (BuildingBlock block in Chain) {
          return block;
        }
        return null;
      }
    }
    [Skip]
    private BlockDimension mWidthDimension;
    [Skip]
    private BlockDimension mDepthDimension;

    public PB011(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null) : base(pViewContext) {
      // Each dimension is given four cotation entries, passed as given to BlockDimension.
      mWidthDimension = new BlockDimension(this, new PBlockDimentionCotationType[4]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 1, 11, eBlockDimentionCotationTypeParameter.Width_MR), new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 5, 4, eBlockDimentionCotationTypeParameter.Width_R),
      new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 2, 12, eBlockDimentionCotationTypeParameter.Width_ML), new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 7, 7, eBlockDimentionCotationTypeParameter.Width_L)});

      mDepthDimension = new BlockDimension(this, new PBlockDimentionCotationType[4]{ new PBlockDimentionCotationType(eBlockDimentionCotationType.LToiture, 4, 9, eBlockDimentionCotationTypeParameter.Width_MR), new PBlockDimentionCotationType(eBlockDimentionCotationType.LDale, 0, 10, eBlockDimentionCotationTypeParameter.Width_MR),
      new PBlockDimentionCotationType(eBlockDimentionCotationType.RToiture, 5, 5, eBlockDimentionCotationTypeParameter.Width_ML), new PBlockDimentionCotationType(eBlockDimentionCotationType.RDale, 1, 11, eBlockDimentionCotationTypeParameter.Width_ML)});
    }

    /// <summary>
    /// Always returns RUndefined.
    /// </summary>
    public eBlockDimentionCotationType getCotationSubType() {
      return eBlockDimentionCotationType.RUndefined;
    }


    public override object GetDimensionValue(ObjectParameter paramType) {
      switch (paramType) {
        case ObjectParameter.PB011_EveHeight:
          // Heights are read through the shape's EveHeight and SymmetricRidgeHeight, each as its D
          // value.
          return ShapeReference.EveHeight.D;
        case ObjectParameter.PB011_D:
          return mDepthDimension.D;
        case ObjectParameter.PB011_W:
          return mWidthDimension.D;
        case ObjectParameter.PB011_RidgeHeight:
          return ShapeReference.SymmetricRidgeHeight.D;
        default:
          return base.GetDimensionValue(paramType);
      }
    }
    public override void SetDimensionValue(ObjectParameter pParameter, object value) {
      switch (pParameter) {
        case ObjectParameter.PB011_EveHeight:
          // Recomputes the shape from D, then writes back the ridge W as well, because the
          // recompute can move it.
          ShapeReference.EveHeight.D = (double)value;
          ShapeReference.ComputeShapeFromD();
          base.SetDimensionValue(ObjectParameter.PB011_EveHeight, ShapeReference.EveHeight.W);
          base.SetDimensionValue(ObjectParameter.PB011_RidgeHeight, ShapeReference.RidgeHeight.W);
          break;
        case ObjectParameter.PB011_D:
          mDepthDimension.UpdateDeltas();
          mDepthDimension.D = (double)value;
          // Depth does not drive the shape here, so only the base value is updated.
          base.SetDimensionValue(pParameter, mDepthDimension.W);

          break;
        case ObjectParameter.PB011_W:
          mWidthDimension.UpdateDeltas();
          mWidthDimension.D = (double)value;
          base.SetDimensionValue(ObjectParameter.PB011_W, mWidthDimension.W);
          // The base must hold the new width W before the block and shape reference are updated
          // and the shape is recomputed; then both heights are written back.
          BlockUpdater.Update(this);
          BlockUpdater.UpdateShapeReference(this);
          ShapeReference.ComputeShapeFromD();
          base.SetDimensionValue(ObjectParameter.PB011_EveHeight, ShapeReference.EveHeight.W);
          base.SetDimensionValue(ObjectParameter.PB011_RidgeHeight, ShapeReference.RidgeHeight.W);
          break;
        case ObjectParameter.PB011_RidgeHeight:
          // The ridge case uses the symmetric ridge height and its own symmetric recompute, and it
          // writes back that symmetric W.
          ShapeReference.SymmetricRidgeHeight.D = (double)value;
          ShapeReference.ComputeSymmetricShapeFromD();
          base.SetDimensionValue(ObjectParameter.PB011_EveHeight, ShapeReference.EveHeight.W);
          base.SetDimensionValue(ObjectParameter.PB011_RidgeHeight, ShapeReference.SymmetricRidgeHeight.W);
          break;
        default:
          base.SetDimensionValue(pParameter, value);
          break;
      }
    }
    public void ReinterpretDimensions() {
      // Copies the base Width and Depth into the D side of each dimension.
      mWidthDimension.D = Width;
      mDepthDimension.D = Depth;
    }

    public void InitDimensions() {
      // Copies the base Width and Depth into the W side of each dimension.
      mWidthDimension.W = Width;
      mDepthDimension.W = Depth;
    }

    public void ComputeShapeFromW() {
      // Width deltas use the true flag and depth deltas do not; then the shape is rebuilt
      // symmetrically from W.
      mWidthDimension.UpdateDeltas(true);
      mDepthDimension.UpdateDeltas();
      ShapeReference.ComputeSymetricShapeFromW();
    }

    public override void CreateDimensions() {
      // Clears and rebuilds every annotation; the depth line always sits on the left edge here,
      // whatever the connections.
      mDimensions.Clear();

      Vect2 begin = Transform(new Vect2(-Width / 2.0, -Depth));
      Vect2 end = Transform(new Vect2(Width / 2.0, -Depth));

      //Width
      mDimensions.Add(mWidthDimension.CreateDimension(new Vect3(begin, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.PB011_W, this));

      //Depth
      begin = Transform(new Vect2(-Width / 2.0, 0.0));
      end = Transform(new Vect2(-Width / 2.0, -Depth));
      mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(begin, 0), new Vect3(end, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0.0, 0.0)), ObjectParameter.PB011_D, this));

      //Eve Height
      begin = Transform(new Vect2(Width / 2.0, -Depth));
      end = begin;
      mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(begin, 0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.PB011_EveHeight, this));

      //Ridge Height
      begin = Transform(new Vect2(0.0, 0.0));
      end = begin;
      mDimensions.Add(ShapeReference.SymmetricRidgeHeight.CreateDimension(new Vect3(begin, 0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.PB011_RidgeHeight, this));

    }

    public Dictionary<ObjectParameter, BlockDimension> BlockDimensions {
      get {
        // Returns a new dictionary on each call, holding the two shared dimension objects.
        Dictionary<ObjectParameter, BlockDimension> res = new Dictionary<ObjectParameter, BlockDimension>();
        res.Add(ObjectParameter.PB011_W, mWidthDimension);
        res.Add(ObjectParameter.PB011_D, mDepthDimension);
        return res;
      }
    }

    #region IHydroBlock Members

    public bool GetTiranVariables(out double length, out double H1, out double H2) {

      // Rebuilds the shape from W first, which also refreshes both dimensions' deltas, so calling
      // this has side effects. It then reports the width D as the length and the eave and
      // symmetric ridge D values as H1 and H2.
      ComputeShapeFromW();
      length = mWidthDimension.D;
      H1 = ShapeReference.EveHeight.D;
      H2 = ShapeReference.SymmetricRidgeHeight.D;
      return true;
    }
    #endregion
  }
}
