/*
 * Models a building block whose footprint is a right trapezoid, with a sloped roof, joined to
 * neighbours through a single connection face on its right edge. Width, Depth and D1 fix the four
 * footprint corners, and Alpha is an angle derived from them. The parameter-set cycle
 * (BeforeParameterSet, SetParameterImpl, AfterParameterSet) decides whether Alpha is recomputed
 * from D1 or D1 from Alpha. Values arriving through the connection face come in via
 * UpdateParametersImpl or the clamping UpdateCheckedParametersImpl and are passed back out to the
 * faces. GenerateVerticesImpl supplies the footprint that CreateWireframe extrudes to eave and
 * ridge height and that CreateDimensions annotates, while XML serialization and ShallowSet carry
 * the same six stored values.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks {
  public class PB023 : BuildingBlock {

    /// <summary>
    /// Extent along local x: the footprint runs from x=0 to x=-Width. The setter does not update
    /// Alpha; that happens in AfterParameterSet.
    /// </summary>
    private double mWidth = 2000.0;
    public double Width {
      get { return mWidth; }
      set { mWidth = value; }
    }


    /// <summary>
    /// Length of the edge at x=0, which is also the Width of the connection face; D1 is held at or
    /// below it.
    /// </summary>
    private double mDepth = 3000.0;
    public double Depth {
      get { return mDepth; }
      set { mDepth = value; }
    }

    /// <summary>
    /// Length of the edge at x=-Width, measured from y=0; the slanted back edge runs from
    /// (-Width,-D1) to (0,-Depth).
    /// </summary>
    private double mD1 = 1000.0;
    public double D1 {
      get { return mD1; }
      set { mD1 = value; }
    }

    /// <summary>
    /// Equals the interior angle in degrees at corner (-Width,-D1): 90 when D1 equals Depth,
    /// growing as D1 shrinks.
    /// </summary>
    private double mAlpha = 0.0;
    public double Alpha {
      get { return mAlpha; }
      set { mAlpha = value; }
    }

    /// <summary>
    /// d1MinVal and alphaMinVal are what GetMinValue reports, and alphaMaxVal is the ceiling from
    /// GetAbsoluteMaxValue; GetMaxValue instead reports Depth for D1 and a shape-dependent angle
    /// for Alpha.
    /// </summary>
    public readonly double d1MinVal = 300.0;
    public readonly double d1MaxVal = 10000.0;
    public readonly double alphaMinVal = 90.0;
    public readonly double alphaMaxVal = 175.0;


    /// <summary>
    /// Registers one connection face facing +x on the right side, as wide as Depth, with
    /// RightTrapezoidFaceOrigo as its position function. calculateAlpha runs last so Alpha matches
    /// the defaults: Depth 3000, D1 1000 and Width 2000 give 90 + atan(1) = 135 degrees.
    /// </summary>
    public PB023(IViewContext pViewContext = null)
      : base(pViewContext) {
      Face01 tmpFaceControl = new Face01(0, new Vect2(1.0, 0.0), ConnectionSide.Right, this);
      tmpFaceControl.RidgeHeight = RidgeHeight;
      tmpFaceControl.EveHeight = EveHeight;
      tmpFaceControl.Width = Depth;
      AddConnectionFace(tmpFaceControl, RightTrapezoidFaceOrigo);

      calculateAlpha();
    }

    /// <summary>
    /// After loading, replaces all offset calculators with a single mapping from the first
    /// connection face to RightTrapezoidFaceOrigo, the same function the constructor registers;
    /// mConnectionFaces must hold at least one face.
    /// </summary>
    protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext) {
      base.AfterFullDeserializationImpl(deserializationContext);

      mOffsetCalculators.Clear();
      mOffsetCalculators.Add(mConnectionFaces[0], RightTrapezoidFaceOrigo);
    }

    // Calculate Alpha from D1 e.t.c.
    // attention: parameter values need to be set first...
    void calculateAlpha() {
      // Converts the slope of the back edge to degrees and adds 90. With Depth 3000, D1 1000 and
      // Width 2000 the ratio is 1, atan gives 45, so Alpha is 135. A Width of zero makes the ratio
      // infinite (Alpha 180) or, with D1 equal to Depth, NaN.
      mAlpha = 180.0 * System.Math.Atan((Depth - D1) / Width) / System.Math.PI + 90.0;
    }

    void calculateD1() {
      // Inverse of calculateAlpha: Alpha 135 with Depth 3000 and Width 2000 gives tan(45) = 1, so
      // D1 = 3000 - 2000 = 1000. An Alpha below 90 yields D1 above Depth, and nothing here clamps
      // it.
      mD1 = Depth - System.Math.Tan((mAlpha - 90.0) / 180.0 * System.Math.PI) * Width;
    }

    /// <summary>
    /// Writes the six stored values as attributes on the base node. Alpha is stored, not
    /// recomputed, so these attribute names must match Deserialize.
    /// </summary>
    public override XmlNode Serialize(XmlDocument pDocument) {
      XmlNode blocknode = base.Serialize(pDocument);
      XmlHelper.AddAttribute(blocknode, "depth", mDepth);
      XmlHelper.AddAttribute(blocknode, "width", mWidth);
      XmlHelper.AddAttribute(blocknode, "d1", mD1);
      XmlHelper.AddAttribute(blocknode, "alpha", mAlpha);
      XmlHelper.AddAttribute(blocknode, "eveHeight", mEveHeight);
      XmlHelper.AddAttribute(blocknode, "ridgeHeight", mRidgeHeight);

      return blocknode;
    }

    /// <summary>
    /// Reads the attributes straight into the fields, bypassing the property setters and the
    /// parameter-set cycle, so Alpha and D1 are taken as stored without being reconciled.
    /// </summary>
    public override void Deserialize(XmlNode pNode) {
      base.Deserialize(pNode);

      mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
      mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
      mD1 = XmlHelper.GetDoubleAttribute(pNode, "d1");
      mAlpha = XmlHelper.GetDoubleAttribute(pNode, "alpha");
      mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
      mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
    }

    /// <summary>
    /// Copies the six stored values after the base copy. The cast throws InvalidCastException when
    /// pObject is not a PB023.
    /// </summary>
    public override void ShallowSet(ParametricObject pObject) {
      base.ShallowSet(pObject);
      PB023 tmpOther = (PB023)pObject;

      mDepth = tmpOther.mDepth;
      mWidth = tmpOther.mWidth;
      mD1 = tmpOther.mD1;
      mAlpha = tmpOther.mAlpha;
      mRidgeHeight = tmpOther.mRidgeHeight;
      mEveHeight = tmpOther.mEveHeight;
    }

    public override ParametricObject ShallowCopy() {
      // The new instance gets its own connection face from the constructor; only parameter values
      // are copied across.
      PB023 tmpObject = new PB023(ViewContext);
      tmpObject.ShallowSet(this);
      return tmpObject;
    }

    /// <summary>
    /// Midpoint of the edge x=0 from (0,0) to (0,-Depth), that is, the middle of the connection
    /// face. With Depth 3000 it is (0,-1500) before Transform.
    /// </summary>
    public Vect3 RightTrapezoidFaceOrigo() {
      return Transform(new Vect3(0.0, -Depth / 2.0, 0.0));
    }


    /// <summary>
    /// Takes Depth and both heights from a Face01 without range checks, then synchronizes every
    /// connection face with it. Other face types leave the block unchanged.
    /// </summary>
    protected override void UpdateParametersImpl(ConnectionFace pConnectionFace) {
      Face01 tmpFaceControl = pConnectionFace as Face01;
      if (tmpFaceControl != null) {
        Depth = tmpFaceControl.Width;
        EveHeight = tmpFaceControl.EveHeight;
        RidgeHeight = tmpFaceControl.RidgeHeight;
        // TotalHeight is kept as RidgeHeight plus GlobalOffsetHeightSerie here and in the other
        // height paths.
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        foreach (ConnectionFace cp in ConnectionFaces) {
          cp.SynchronizeParameters(tmpFaceControl);
        }
      }
    }

    /// <summary>
    /// Same flow as UpdateParametersImpl, but clamps each incoming value to
    /// GetMinValue/GetMaxValue. Returns this block when any value had to be clamped, otherwise
    /// null.
    /// </summary>
    protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace) {
      var tmpBlock = (BuildingBlock)null;

      Face01 tmpFaceControl = pConnectionFace as Face01;
      if (tmpFaceControl != null) {
        // check Depth 
        if (tmpFaceControl.Width > (double)GetMaxValue(ObjectParameter.Depth)) {
          Depth = (double)GetMaxValue(ObjectParameter.Depth);
          tmpBlock = this;
        } else if (tmpFaceControl.Width < (double)GetMinValue(ObjectParameter.Depth)) {
          Depth = (double)GetMinValue(ObjectParameter.Depth);
          tmpBlock = this;
        } else {
          Depth = tmpFaceControl.Width;
        }

        // Depth wurde gesetzt, prüfe ob d1 noch kleiner gleich Depth ist
        // wenn nein, setze d1 = Depth
        if (Depth < D1) {
          D1 = Depth;
        }

        // check EveHeight
        RaiseRidgeTowards(tmpFaceControl.RidgeHeight);
        // RaiseRidgeTowards runs before this check because the eave maximum is derived from
        // RidgeHeight minus RidgeEveMinimumDifference. The eave is settled before the ridge
        // because the ridge minimum depends on EveHeight.
        if (tmpFaceControl.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight)) {
          EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
          tmpBlock = this;
        } else if (tmpFaceControl.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight)) {
          EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
          tmpBlock = this;
        } else {
          EveHeight = tmpFaceControl.EveHeight;
        }

        // check RidgeHeight
        if (tmpFaceControl.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight)) {
          RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
          tmpBlock = this;
        } else if (tmpFaceControl.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight)) {
          RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
          tmpBlock = this;
        } else {
          RidgeHeight = tmpFaceControl.RidgeHeight;
        }

        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        // With nothing clamped, every face is synchronized with the source face. Otherwise each
        // face receives the clamped Depth, EveHeight and RidgeHeight one by one, so neighbours
        // follow the corrected values.
        if (tmpBlock == null) {
          foreach (ConnectionFace cp in ConnectionFaces) {
            cp.SynchronizeParameters(tmpFaceControl);
          }
        } else {
          foreach (ConnectionFace cp in ConnectionFaces) {
            cp.UpdateParameters(ObjectParameter.Depth, Depth);
            cp.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
            cp.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
          }
        }
      }
      return tmpBlock;
    }


    /// <summary>
    /// Parameters not listed return null.
    /// </summary>
    public override object GetMinValue(ObjectParameter paramType) {
      switch (paramType) {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MinimumDepth;

        case ObjectParameter.Width:
          return BuildingBlockConfiguration.Instance.MinimumWidth;

        case ObjectParameter.D1:
          return d1MinVal;

        case ObjectParameter.Alpha:
          return alphaMinVal;

        case ObjectParameter.EveHeight:
          return BuildingBlockConfiguration.Instance.MinimumEveHeight;

        case ObjectParameter.TotalHeight:
        // For example, with EveHeight 2500 and a RidgeEveMinimumDifference of 300, the result is
        // at least 2800 even if the configured minimum is lower.
        case ObjectParameter.RidgeHeight:
          // The ridge must be higher than the eve in all cases
          return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
      }

      return null;
    }

    public override object GetMaxValue(ObjectParameter paramType) {
      switch (paramType) {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MaximumDepth;

        case ObjectParameter.Width:
          return BuildingBlockConfiguration.Instance.MaximumWidth;

        case ObjectParameter.D1:
          return Depth;

        case ObjectParameter.Alpha:
          // Angle at which D1 would reach zero, minus 3 degrees. With Depth 3000 and Width 2000,
          // atan(1.5) is about 56.31, so the limit is about 143.31.
          return 180.0 * System.Math.Atan(Depth / Width) / System.Math.PI + 87;

        case ObjectParameter.EveHeight:
          // Keeps the eave at least RidgeEveMinimumDifference below the current ridge.
          return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);

        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
      }

      return null;
    }

    /// <summary>
    /// Differs from GetMaxValue only for Alpha, reporting the fixed alphaMaxVal instead of the
    /// shape-dependent limit.
    /// </summary>
    public override object GetAbsoluteMaxValue(ObjectParameter paramType) {
      switch (paramType) {
        case ObjectParameter.Alpha:
          return alphaMaxVal;

        default:
          return GetMaxValue(paramType);
      }
    }

    /// <summary>
    /// Depth, Width and D1 come from the fields; every other parameter, Alpha and the heights
    /// included, is answered by the base class.
    /// </summary>
    public override object GetParameter(ObjectParameter paramType) {
      switch (paramType) {
        case ObjectParameter.Depth:
          return mDepth;

        case ObjectParameter.Width:
          return mWidth;

        case ObjectParameter.D1:
          return mD1;

        default:
          return base.GetParameter(paramType);
      }
    }

    /// <summary>
    /// Builds a new dictionary of the seven exposed values, read through the properties.
    /// </summary>
    public override Dictionary<ObjectParameter, object> GetParameters() {
      Dictionary<ObjectParameter, object> dic = new Dictionary<ObjectParameter, object>();
      dic.Add(ObjectParameter.Depth, Depth);
      dic.Add(ObjectParameter.Width, Width);
      dic.Add(ObjectParameter.D1, D1);
      dic.Add(ObjectParameter.Alpha, Alpha);
      dic.Add(ObjectParameter.RidgeHeight, RidgeHeight);
      dic.Add(ObjectParameter.EveHeight, EveHeight);
      dic.Add(ObjectParameter.TotalHeight, TotalHeight);
      return dic;
    }


    /// <summary>
    /// Depth and the two heights are forwarded to every connection face; Width and D1 only change
    /// this block. Parameters matched by no case are ignored.
    /// </summary>
    protected override void SetParameterImpl(ObjectParameter param, object value) {
      switch (param) {
        case ObjectParameter.Depth:
          Depth = (double)value;
          foreach (ConnectionFace cp in ConnectionFaces) {
            cp.UpdateParameters(param, (double)value);
          }
          break;

        case ObjectParameter.Width:
          Width = (double)value;
          break;

        case ObjectParameter.D1:
          D1 = (double)value;
          break;

        case ObjectParameter.Alpha:
          // Only a real change clears __calcalpha, so AfterParameterSet derives D1 from the new
          // angle. Re-sending the current Alpha leaves D1 as the driver.
          if (ApproximateComparer.Default.Equals(Alpha, (double)value) == false) {
            Alpha = (double)value;
            __calcalpha = false;
          }
          break;

        case ObjectParameter.RidgeHeight:
          RidgeHeight = (double)value;
          TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
          foreach (ConnectionFace cp in ConnectionFaces) {
            cp.UpdateParameters(param, (double)value);
          }
          break;

        case ObjectParameter.EveHeight:
          EveHeight = (double)value;
          foreach (ConnectionFace cp in ConnectionFaces) {
            cp.UpdateParameters(param, (double)value);
          }
          break;


        // Accepted, but they have no effect on this shape.
        case ObjectParameter.EveHeight_Left:
        case ObjectParameter.EveHeight_Right:
        case ObjectParameter.Depth1:
          break;
      }
    }

    /// <summary>
    /// True makes AfterParameterSet recompute Alpha from D1, false recompute D1 from Alpha.
    /// BeforeParameterSet resets it to true for each parameter set.
    /// </summary>
    private bool __calcalpha = false;



    protected override void BeforeParameterSet() {
      base.BeforeParameterSet();
      __calcalpha = true;
    }
    /// <summary>
    /// Clamps D1 to Depth first, then reconciles the pair. When __calcalpha is false, calculateD1
    /// then overwrites D1 from Alpha.
    /// </summary>
    protected override void AfterParameterSet() {
      base.AfterParameterSet();

      if (Depth < D1)
        D1 = Depth;

      if (__calcalpha) {
        calculateAlpha();
      } else {
        calculateD1();
      }
    }



    /// <summary>
    /// Corners go in the order (0,0), (-Width,0), (-Width,-D1), (0,-Depth), each through Transform,
    /// and CreateWireframe depends on this order. The defaults give (0,0), (-2000,0),
    /// (-2000,-1000), (0,-3000) before the transform.
    /// </summary>
    protected override void GenerateVerticesImpl() {
      // This generates 2D points
      mActVertices = new List<Vect2>();

      mActVertices.Add(Transform(new Vect2(0.0, 0.0)));
      mActVertices.Add(Transform(new Vect2(-Width, 0.0)));
      mActVertices.Add(Transform(new Vect2(-Width, -D1)));
      mActVertices.Add(Transform(new Vect2(0.0, -Depth)));
    }

    /// <summary>
    /// Indices 0-3 are the ground corners and 4-7 the top corners above them. Corner 4 sits at
    /// RidgeHeight and the rest at EveHeight, so the roof slopes down away from corner 0.
    /// </summary>
    public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group) {
      List<WireframeVertex> tmpVertices = new List<WireframeVertex>();

      wireframe.BeginOperation(group);
      EnsureVerticesGenerated();

      int tmpVertexCount = mActVertices.Count;

      // Generate bottom vertices
      foreach (Vect2 vert in mActVertices) {
        WireframeVertex tmpVert = wireframe.AddVertex(new Vect3(vert.x, vert.y, 0.0));
        tmpVertices.Add(tmpVert);
      }

      // Generate top vertices
      for (int i = 0; i < tmpVertexCount; ++i) {
        WireframeVertex tmpVert;
        if (i == 0)
          tmpVert = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight));
        else
          tmpVert = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight));
        tmpVertices.Add(tmpVert);
      }

      // The edges lying in the connection face (ground 3-0, verticals 0-4 and 3-7, roof 7-4) are
      // tagged with this connection and an edge type.
      Connection tmpConnection = GetConnection(mConnectionFaces[0]);


      // Generate edges
      // bottom lines
      AddEdge(tmpVertices[0], tmpVertices[1], wireframe);
      AddEdge(tmpVertices[1], tmpVertices[2], wireframe);
      AddEdge(tmpVertices[2], tmpVertices[3], wireframe);
      AddEdge(tmpVertices[3], tmpVertices[0], ConnectionFaceEdgeType.GroundEdge, tmpConnection, wireframe);

      // side lines
      AddEdge(tmpVertices[0], tmpVertices[4], ConnectionFaceEdgeType.BackEdge, tmpConnection, wireframe);
      AddEdge(tmpVertices[1], tmpVertices[5], wireframe);
      AddEdge(tmpVertices[2], tmpVertices[6], wireframe);
      AddEdge(tmpVertices[3], tmpVertices[7], ConnectionFaceEdgeType.WallEdge, tmpConnection, wireframe);

      // top lines
      AddEdge(tmpVertices[4], tmpVertices[5], wireframe);
      AddEdge(tmpVertices[5], tmpVertices[6], wireframe);
      AddEdge(tmpVertices[6], tmpVertices[7], wireframe);
      AddEdge(tmpVertices[7], tmpVertices[4], ConnectionFaceEdgeType.RoofEdge, tmpConnection, wireframe);

      // slanted roof lines
      AddEdge(tmpVertices[4], tmpVertices[6], wireframe);

      // The wall on the connection side is built only when no block is attached there. Corner 4
      // sits higher than 5, 6 and 7, so the four top corners are not coplanar; the roof is
      // therefore split along diagonal 4-6 into two triangles.
      if (mConnectionFaces[0].ConnectedBuildingBlock == null)
        CreateFace(wireframe, tmpVertices, new int[]{ 3, 0, 4, 7 });   // link  -- Wand vorne
      CreateFace(wireframe, tmpVertices, new int[]{ 1, 2, 6, 5 });   // rechts -- Wand hinten
      CreateFace(wireframe, tmpVertices, new int[]{ 2, 3, 7, 6 });
      CreateFace(wireframe, tmpVertices, new int[]{ 5, 6, 4 });
      CreateFace(wireframe, tmpVertices, new int[]{ 6, 7, 4 });
      CreateFace(wireframe, tmpVertices, new int[]{ 3, 2, 1, 0 });

      wireframe.EndOperation(EndOperationTasks.Unite);
    }

    /// <summary>
    /// Clears and rebuilds five dimension lines: Width along y=-Depth, Depth along x=0, D1 along
    /// x=-Width, and vertical EveHeight and RidgeHeight lines at corners 3 and 0. Each line is
    /// offset by Spacing away from the footprint through TransformOrientation.
    /// </summary>
    public override void CreateDimensions() {
      mDimensions.Clear();

      // Width direction
      Vect2 dim_s = Transform(new Vect2(-Width, -Depth));
      Vect2 dim_e = Transform(new Vect2(0.0, -Depth));
      mDimensions.Add(new ParametricObjectDimension(new Vect3(dim_s, 0.0), new Vect3(dim_e, 0.0),
        TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.Width, this, false, false));

      // Depth direction
      dim_s = Transform(new Vect2(0.0, 0.0));
      dim_e = Transform(new Vect2(0.0, -Depth));
      mDimensions.Add(new ParametricObjectDimension(new Vect3(dim_s, 0.0), new Vect3(dim_e, 0.0),
        TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0, 0.0)), ObjectParameter.Depth, this, false, false));

      // D1 dimension
      dim_s = Transform(new Vect2(-Width, 0.0));
      dim_e = Transform(new Vect2(-Width, -D1));
      mDimensions.Add(new ParametricObjectDimension(new Vect3(dim_s, 0.0), new Vect3(dim_e, 0.0),
        TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0.0, 0.0)), ObjectParameter.D1, this, false, false));

      // Eve height
      dim_s = Transform(new Vect2(0.0, -Depth));
      dim_e = dim_s;
      mDimensions.Add(new ParametricObjectDimension(new Vect3(dim_s, 0.0), new Vect3(dim_e, EveHeight),
        TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.EveHeight, this, false, false));

      // Ridge height
      dim_s = Transform(new Vect2(0.0, 0.0));
      dim_e = dim_s;
      mDimensions.Add(new ParametricObjectDimension(new Vect3(dim_s, 0.0), new Vect3(dim_e, RidgeHeight),
       TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.RidgeHeight, this, false, false));
    }

    public override ParametricObjectType GetObjectType() {
      return ParametricObjectType.PB023;
    }
  }
}
