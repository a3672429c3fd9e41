/*
 * Models a trapezoid-shaped parametric building block. Its footprint is a rectangle-like part on
 * the right plus a left wall that leans by Alpha about the corner (-LeftWidth, -RightWidth). Two
 * Face01 connection faces are created in a fixed order, left as index 0 and right as index 1, and
 * their origins come from the LeftTrapezoidFaceOrigo and RightTrapezoidFaceOrigo callbacks.
 * Parameter changes arrive through SetParameterImpl or from connected faces, are clamped against
 * GetMinValue and GetMaxValue, and are pushed back to the faces. The derived rotation angle and
 * centre must be recomputed whenever Alpha, LeftWidth or RightWidth change. GenerateVerticesImpl
 * builds six footprint vertices, which CreateWireframe and CreateDimensions then read.
 */
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using Welnevan.Utils;
using System;
using System.Collections.Generic;

namespace Welnevan.ParametricBlocks
{
  /// <summary>
  /// Klasse für den Gebäudebaustein PB008 - ein trapezförmiges Gebäude.
  /// </summary>
  public class PB008 : BuildingBlock
  {
    #region parameter fields

    // Breite -> x
    private double mWidth = 5000.0;
    /// <summary>
    /// Full length of the bottom footprint edge, from vertex 5 to vertex 0. The setter only stores
    /// the value and touches no connection face.
    /// </summary>
    public double Width
    {
      get
      {
        return mWidth;
      }
      set
      {
        mWidth = value;
      }
    }

    // Tiefe -> y
    private double mDepth = 5000.0;
    public double Depth
    {
      get
      {
        return mDepth;
      }
      set
      {
        mDepth = value;
      }
    }

    // farther right (standardborder normal) wall length
    private double mRightWidth = 3000.0;
    /// <summary>
    /// Also the length of the right connection face, the edge from vertex 0 to vertex 1. The setter
    /// does not refresh mSpecRotCenter.y, so callers do that themselves.
    /// </summary>
    public double RightWidth
    {
      get
      {
        return mRightWidth;
      }
      set
      {
        mRightWidth = value;
      }
    }

    // shorter left (connected) wall length
    private double mLeftWidth = 3000.0;
    /// <summary>
    /// Also the length of the left connection face, the edge from vertex 3 to vertex 4. The setter
    /// does not refresh mSpecRotCenter.x.
    /// </summary>
    public double LeftWidth
    {
      get
      {
        return mLeftWidth;
      }
      set
      {
        mLeftWidth = value;
      }
    }

    // rotation of left wall
    private double mAlpha = 90.0;
    /// <summary>
    /// Angle of the left wall in degrees; at 90 the wall is parallel to the local y axis.
    /// </summary>
    public double Alpha
    {
      get
      {
        return mAlpha;
      }
      set
      {
        mAlpha = value;
        // Keeps the derived tilt in step, for example Alpha 120 gives mSpecRotAngle of 30° in
        // radians.
        mSpecRotAngle = (mAlpha - 90) * BaseMath.DEG2RAD;
      }
    }

    /// <summary>
    /// Tilt of the left wall relative to the 90° position, in radians, always (Alpha - 90)
    /// converted with DEG2RAD.
    /// </summary>
    private double mSpecRotAngle;
    /// <summary>
    /// Pivot for that tilt, the footprint corner (-LeftWidth, -RightWidth, 0), which is the same
    /// point as vertex 5.
    /// </summary>
    private Vect3 mSpecRotCenter;

    #endregion

    #region parameter bounds

    /// <summary>
    /// Fixed lower bounds returned by GetMinValue. Keeping Alpha between 60 and 140 also keeps
    /// sin(Alpha) at about 0.64 or more, which GenerateVerticesImpl divides by.
    /// </summary>
    public readonly double leftWidthMinVal = 500.0;
    public readonly double rightWidthMinVal = 500.0;
    public readonly double alphaMinVal = 60.0;
    public readonly double alphaMaxVal = 140.0;

    #endregion

    /// <summary>
    /// Builds the two connection faces from the default field values. Face order matters, because
    /// AfterFullDeserializationImpl and CreateWireframe index them as 0 = left and 1 = right.
    /// </summary>
    public PB008(IViewContext pViewContext = null) : base(pViewContext)
    {
      mSpecRotAngle = (Alpha - 90) * BaseMath.DEG2RAD;
      mSpecRotCenter = new Vect3(-LeftWidth, -RightWidth, 0.0);
      // With the default Alpha of 90 the tilt is zero, so the left face normal stays (0, 1). The
      // block Rotation is not added here, unlike in SetParameterImpl.
      Vect2 tiltedDirection = Vect2.Rotate(new Vect2(0.0, 1.0), mSpecRotAngle);
      Face01 gf1 = new Face01(0, tiltedDirection, ConnectionSide.Left, this);
      Face01 gf2 = new Face01(1, new Vect2(1.0, 0.0), ConnectionSide.Right, this);
      gf1.RidgeHeight = RidgeHeight;
      gf1.EveHeight = EveHeight;
      gf1.Width = LeftWidth;
      gf2.RidgeHeight = RidgeHeight;
      gf2.EveHeight = EveHeight;
      gf2.Width = RightWidth;
      // Each face is paired with a callback, so its origin is recomputed from the current
      // parameters whenever it is asked for.
      AddConnectionFace(gf1, new OffsetCalculator(this.LeftTrapezoidFaceOrigo));
      AddConnectionFace(gf2, new OffsetCalculator(this.RightTrapezoidFaceOrigo));
    }

    /// <summary>
    /// After deserialization the offset calculators are rebuilt against the deserialized face
    /// objects. This relies on the left face being at index 0 and the right face at index 1.
    /// </summary>
    protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
    {
      base.AfterFullDeserializationImpl(deserializationContext);
      mOffsetCalculators.Clear();
      mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
      mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
    }

    /// <summary>
    /// Writes the block's own parameters as attributes on the node produced by the base class. The
    /// derived rotation fields are not written.
    /// </summary>
    public override XmlNode Serialize(XmlDocument pDocument)
    {
      XmlNode bNode = base.Serialize(pDocument);
      XmlHelper.AddAttribute(bNode, "width", mWidth);
      XmlHelper.AddAttribute(bNode, "depth", mDepth);
      XmlHelper.AddAttribute(bNode, "eveHeight", mEveHeight);
      XmlHelper.AddAttribute(bNode, "ridgeHeight", mRidgeHeight);
      XmlHelper.AddAttribute(bNode, "rightWidth", mRightWidth);
      XmlHelper.AddAttribute(bNode, "leftWidth", mLeftWidth);
      XmlHelper.AddAttribute(bNode, "alpha", mAlpha);
      return bNode;
    }

    /// <summary>
    /// Reads back the attributes written by Serialize, using the same names. Face normals are not
    /// touched here.
    /// </summary>
    public override void Deserialize(XmlNode pNode)
    {
      base.Deserialize(pNode);
      mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
      mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
      mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
      mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
      mRightWidth = XmlHelper.GetDoubleAttribute(pNode, "rightWidth");
      mLeftWidth = XmlHelper.GetDoubleAttribute(pNode, "leftWidth");
      mAlpha = XmlHelper.GetDoubleAttribute(pNode, "alpha");
      // Recomputes the derived tilt and pivot because only the raw values are stored.
      mSpecRotAngle = (mAlpha - 90) * BaseMath.DEG2RAD;
      mSpecRotCenter = new Vect3(-mLeftWidth, -mRightWidth, 0.0);
    }

    /// <summary>
    /// ShallowSet facilitates the copy of BuildingBlocks.
    /// It copies all parameters but preserves object graph stability.
    /// </summary>
    public override void ShallowSet(ParametricObject pObject)
    {
      // The cast throws InvalidCastException if the source is not a PB008. Only values are copied,
      // so this block's own faces and offset calculators stay in place.
      base.ShallowSet(pObject);
      PB008 fObject = (PB008)(pObject);
      mWidth = fObject.mWidth;
      mDepth = fObject.mDepth;
      mRidgeHeight = fObject.mRidgeHeight;
      mEveHeight = fObject.mEveHeight;    
      this.mRightWidth = fObject.mRightWidth;
      this.mLeftWidth = fObject.mLeftWidth;
      this.mAlpha = fObject.mAlpha;
      this.mSpecRotAngle = (mAlpha - 90) * BaseMath.DEG2RAD;
      this.mSpecRotCenter = new Vect3(-mLeftWidth, -mRightWidth, 0.0);
    }

    /// <summary>
    /// Creates a fresh block with its own faces in the same view context, then copies the
    /// parameters into it.
    /// </summary>
    public override ParametricObject ShallowCopy()
    {
      PB008 lObject = new PB008(ViewContext);
      lObject.ShallowSet(this);
      return lObject;
    }

    /// <summary>
    /// Origin of the left connection face. At Alpha 90 the point (-LeftWidth/2, Depth - RightWidth)
    /// is the middle of the edge from vertex 4 to vertex 3; with defaults that is (-1500, 2000).
    /// </summary>
    public Vect3 LeftTrapezoidFaceOrigo()
    {
      // necessary to transform it to local coords, rotate back and tranform it back again
      // needed when using specRotAngle instead of Rotation in ConnectionFaceParameters
      Vect3 temp = new Vect3(-LeftWidth/2, Depth - RightWidth, 0.0);
      // Shifts the point so the pivot corner sits at the origin, rotates it by the tilt about Z,
      // and shifts it back. This follows the same lean GenerateVerticesImpl gives the left wall.
      temp -= mSpecRotCenter;
      temp = Vect3.Rotate(temp, mSpecRotAngle, Vect3.UnitZ);
      temp += mSpecRotCenter;
      return Transform(temp);
    }

    /// <summary>
    /// Middle of the right face edge, x = Width - LeftWidth and y = -RightWidth/2; with defaults
    /// that is (2000, -1500).
    /// </summary>
    public Vect3 RightTrapezoidFaceOrigo()
    {
      return Transform(new Vect3(Width - LeftWidth, -RightWidth/2, 0.0));
    }

    /// <summary>
    /// Adopts the values of a connected face without clamping. Faces that are not Face01 are
    /// ignored.
    /// </summary>
    protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
    {
      Face01 face = pConnectionFace as Face01;

      // if cast is no nullreference
      if (face != null) 
      {
        // The incoming face's width goes to the side it is attached to.
        if (face.ConnectionSide == ConnectionSide.Left) LeftWidth = face.Width;
        else RightWidth = face.Width;
        EveHeight = face.EveHeight;
        RidgeHeight = face.RidgeHeight;
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
        // Every own face is synchronized with the incoming face, then given its own side's width
        // as its Depth parameter.
        foreach (Face01 cf in this.ConnectionFaces)
        {
          cf.SynchronizeParameters(face);
          if (cf.ConnectionSide == ConnectionSide.Left) cf.UpdateParameters(ObjectParameter.Depth, LeftWidth);
          else cf.UpdateParameters(ObjectParameter.Depth, RightWidth);
        }
        // Width changes move the pivot corner, so it is rebuilt here. mSpecRotAngle is unchanged
        // because Alpha is not touched.
        mSpecRotCenter = new Vect3(-LeftWidth, -RightWidth, 0.0);
      }
    }

    /// <summary>
    /// Same flow as UpdateParametersImpl, but every value is clamped to its bounds. The method
    /// returns this block if any value had to be clamped, otherwise null.
    /// </summary>
    protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
    {
     BuildingBlock yBuildingBlock = null;
     Face01 face = pConnectionFace as Face01;

     // if cast is no nullreference
     if (face != null) 
     {
        if (face.ConnectionSide == ConnectionSide.Left)
        {
          // Example: with Width 5000 the Left_Width maximum is 4700, so an incoming 5200 becomes
          // 4700 and the block is reported.
          if (face.Width > (double)GetMaxValue(ObjectParameter.Left_Width))
          {
            LeftWidth = (double)(GetMaxValue(ObjectParameter.Left_Width));
            yBuildingBlock = this;
          }
          else if (face.Width < (double)GetMinValue(ObjectParameter.Left_Width))
          {
            LeftWidth = (double)(GetMinValue(ObjectParameter.Left_Width));
            yBuildingBlock = this;
          }
          else LeftWidth = face.Width;
        }
        else
        {
          if (face.Width > (double)GetMaxValue(ObjectParameter.Right_Width))
          {
            RightWidth = (double)(GetMaxValue(ObjectParameter.Right_Width));
            yBuildingBlock = this;
          }
          else if (face.Width < (double)GetMinValue(ObjectParameter.Right_Width))
          {
            RightWidth = (double)(GetMinValue(ObjectParameter.Right_Width));
            yBuildingBlock = this;
          }
          else RightWidth = face.Width;
        }
        // GetMaxValue(EveHeight) reads the current RidgeHeight, so this call runs before the eave
        // check that follows.
        RaiseRidgeTowards(face.RidgeHeight);
        // The eave is set before the ridge check, because the ridge minimum is computed from
        // EveHeight plus RidgeEveMinimumDifference.
        if (face.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
        {
          EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
          yBuildingBlock = this;
        }
        else if (face.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
        {
          EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
          yBuildingBlock = this;
        }
        else EveHeight = face.EveHeight;

        if (face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
        {
          RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
          yBuildingBlock = this;
        }
        else if (face.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
        {
          RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
          yBuildingBlock = this;
        }
        else RidgeHeight = face.RidgeHeight;
        TotalHeight = this.RidgeHeight + GlobalOffsetHeightSerie;
        // Without clamping, synchronizing and setting the depth is enough.
        if (yBuildingBlock == null)
        {
          foreach (Face01 cf in this.ConnectionFaces)
          {
            cf.SynchronizeParameters(face);
            if (cf.ConnectionSide == ConnectionSide.Left) cf.UpdateParameters(ObjectParameter.Depth, LeftWidth);
            else cf.UpdateParameters(ObjectParameter.Depth, RightWidth);
          }
        }
        else
        {
          // After clamping, each face is also handed the clamped eave and ridge heights
          // explicitly, so it carries this block's limited values.
          foreach (Face01 cf in this.ConnectionFaces)
          {
            cf.SynchronizeParameters(face);
            if (cf.ConnectionSide == ConnectionSide.Left)
            {
              cf.UpdateParameters(ObjectParameter.Depth, LeftWidth);
              cf.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
              cf.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
            }
            else
            {
              cf.UpdateParameters(ObjectParameter.Depth, RightWidth); 
              cf.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
              cf.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
            }
          }
        }
        mSpecRotCenter = new Vect3(-LeftWidth, -RightWidth, 0.0);
      }
      return yBuildingBlock;
    }
    
    /// <summary>
    /// Values are returned boxed. Any parameter not listed gives null, which makes a caller's
    /// (double) cast throw.
    /// </summary>
    public override object GetMinValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          // The depth has to exceed the right face length, for example RightWidth 3000 plus
          // MinimumDepth.
          return (RightWidth + BuildingBlockConfiguration.Instance.MinimumDepth);
        case ObjectParameter.Width:
          return (LeftWidth + BuildingBlockConfiguration.Instance.MinimumWidth);
        case ObjectParameter.EveHeight:
          return BuildingBlockConfiguration.Instance.MinimumEveHeight;
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          // The ridge must stay at least RidgeEveMinimumDifference above the current eave.
          return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
        case ObjectParameter.Right_Width:
          return this.rightWidthMinVal;
        case ObjectParameter.Left_Width:
          return this.leftWidthMinVal;
        case ObjectParameter.Alpha:
          return this.alphaMinVal;
        default:
          return null;
      }
    }

    /// <summary>
    /// Like GetMinValue, but Depth and Width ignore the side widths. All other parameters fall
    /// through to GetMinValue.
    /// </summary>
    public override object GetAbsoluteMinValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MinimumDepth;
        case ObjectParameter.Width:
          return BuildingBlockConfiguration.Instance.MinimumWidth;
        default:
          return GetMinValue(paramType);
      }

    }

    /// <summary>
    /// Boxed upper bounds; unknown parameters give null.
    /// </summary>
    public override object GetMaxValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MaximumDepth;
        case ObjectParameter.Width:
          return BuildingBlockConfiguration.Instance.MaximumWidth;
        case ObjectParameter.EveHeight:
        // The eave stays at least RidgeEveMinimumDifference below the current ridge.
        return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
        case ObjectParameter.Right_Width:
          // The right face is bounded by Depth and the left face by Width, each less 300. Depth
          // 5000 gives a RightWidth maximum of 4700.
          return (mDepth - 300);
        case ObjectParameter.Left_Width:
          return (mWidth - 300);
        case ObjectParameter.Alpha:
          return this.alphaMaxVal;
        default:
          return null;
      }
    }

    /// <summary>
    /// Side-width maxima taken from the configured extremes rather than the current Depth and
    /// Width. Everything else falls through to GetMaxValue.
    /// </summary>
    public override object GetAbsoluteMaxValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Right_Width:
          return (BuildingBlockConfiguration.Instance.MaximumDepth - 300);
        case ObjectParameter.Left_Width:
          return (BuildingBlockConfiguration.Instance.MaximumWidth - 300);
        default:
          return GetMaxValue(paramType);
      }
    }

    /// <summary>
    /// Answers the block's own parameters from its fields; heights and other parameters come from
    /// the base class.
    /// </summary>
    public override object GetParameter(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Width:
          return mWidth;
        case ObjectParameter.Depth:
          return mDepth;
        case ObjectParameter.Left_Width:
          return this.mLeftWidth;
        case ObjectParameter.Right_Width:
          return this.mRightWidth;
        case ObjectParameter.Alpha:
          return this.mAlpha;
        default:
          return base.GetParameter(paramType);
      }
    }

    /// <summary>
    /// Snapshot of all eight parameters read through the properties.
    /// </summary>
    public override Dictionary<ObjectParameter, object> GetParameters()
    {
      var dict = new Dictionary<ObjectParameter, object>
           {
             {ObjectParameter.Width, Width},
             {ObjectParameter.Depth, Depth},
             {ObjectParameter.RidgeHeight, RidgeHeight},
             {ObjectParameter.EveHeight, EveHeight},
             {ObjectParameter.Right_Width, RightWidth},
             {ObjectParameter.Left_Width, LeftWidth},
             {ObjectParameter.Alpha, Alpha},
             {ObjectParameter.TotalHeight, TotalHeight}
           };
      return dict;
    }
    
    /// <summary>
    /// Values are unboxed with (double), so a boxed value of any other type throws
    /// InvalidCastException.
    /// </summary>
    protected override void SetParameterImpl(ObjectParameter param, object value)
    {
      Vect2 rotVector;
      switch (param)
      {
        // Width and Depth only store the value; faces and the pivot are left unchanged.
        case ObjectParameter.Width:
        {
          Width = (double)value;
          break;
        }
        case ObjectParameter.Depth:
        {
          Depth = (double)value;
          break;
        }
        case ObjectParameter.RidgeHeight:
        {
          RidgeHeight = (double)value;
          TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
          foreach (ConnectionFace cf in this.ConnectionFaces)
          {
            cf.UpdateParameters(param, (double)value);
          }
          break;
        }
        case ObjectParameter.EveHeight:
        {
          EveHeight = (double)value;
          foreach (ConnectionFace cf in this.ConnectionFaces)
          {
            cf.UpdateParameters(param, (double)value);
          }
          break;
        }
        case ObjectParameter.Right_Width:
        {
          RightWidth = (double)value;
          // Updates only the pivot component that depends on RightWidth, and then resizes only the
          // right face.
          this.mSpecRotCenter.y = -RightWidth;
          foreach (ConnectionFace cf in this.ConnectionFaces)
          {
            if (cf.ConnectionSide == ConnectionSide.Right) cf.UpdateParameters(ObjectParameter.Depth, (double)value);
          }
          break;
        }
        case ObjectParameter.Left_Width:
        {
          LeftWidth = (double)value;
          this.mSpecRotCenter.x = -LeftWidth;
          mSpecRotAngle = (Alpha - 90) * BaseMath.DEG2RAD;
          // The left face normal is (0, 1) rotated by the block Rotation plus the tilt.
          rotVector = Vect2.Rotate(new Vect2(0.0, 1.0), Rotation + mSpecRotAngle);
          foreach (ConnectionFace cf in this.ConnectionFaces)
          {
            if (cf.ConnectionSide == ConnectionSide.Left) 
            {
            cf.UpdateParameters(ObjectParameter.Depth, (double)value);
            cf.Normal = rotVector;
            }
          }
          break;
        }
        case ObjectParameter.Alpha:
        {
          // The Alpha setter already derives mSpecRotAngle; the recomputation gives the same
          // value. Only the left face normal changes, not its width.
          Alpha = (double)value;          
          mSpecRotAngle = (Alpha - 90) * BaseMath.DEG2RAD;
          rotVector = Vect2.Rotate(new Vect2(0.0, 1.0), Rotation + mSpecRotAngle);
          foreach (ConnectionFace cf in this.ConnectionFaces)
          {
            if (cf.ConnectionSide == ConnectionSide.Left) cf.Normal = rotVector;
          }
          break;
        }

        // These parameters are accepted and ignored, as is any other parameter not handled in this
        // switch.
        case ObjectParameter.Delta_Left:
          break;
        case ObjectParameter.Delta_Right:
          break;
        case ObjectParameter.EveHeight_Left:
          break;
        case ObjectParameter.EveHeight_Right:
          break;
      }

    }

    /// <summary>
    /// For Alpha the check uses the proposed value together with the current widths and depth;
    /// every other parameter is passed to the base class.
    /// </summary>
    public override ParameterChangeResult CheckConsistency(ObjectParameter param,
                                                    object value)
    {
      switch (param)
      {
        case ObjectParameter.Alpha:
        {
          double alpha = BaseMath.Deg2Rad((double)value);
          double cos = System.Math.Cos(alpha);
          double sin = System.Math.Sin(alpha);

          // wallVector runs from the pivot corner (vertex 5) to vertex 1. leftWallEndVector runs
          // from that corner to the inner end of the left face (vertex 3) under the proposed
          // angle.
          Vect2 wallVector = new Vect2(mWidth, mRightWidth);
          // Worked example with the defaults at 90°: cos is 0 and sin is 1, so the left end is
          // (3000, 5000) and the wall vector is (5000, 3000).
          Vect2 leftWallEndVector = new Vect2(mDepth * cos + mLeftWidth * sin, mDepth * sin - mLeftWidth * cos);
          var approxComp = new ApproximateComparer(200);
        
         // Accepts the angle only if Vect2.IsLeft holds for the pair and the two end points are
         // not treated as equal by a comparer built with 200. Any failure reports TooLow.
         if (Vect2.IsLeft(leftWallEndVector, wallVector) && !approxComp.IsZero(leftWallEndVector - wallVector)) return ParameterChangeResult.Consistent;
         return ParameterChangeResult.TooLow;
        }

      }
      return base.CheckConsistency(param, value);
    }

    /// <summary>
    /// Rebuilds the six footprint vertices in order: 0 and 1 bound the right face, 2 is the ridge
    /// point, 3 and 4 bound the left face, and 5 is the pivot corner. Each vertex is already
    /// transformed.
    /// </summary>
    protected override void GenerateVerticesImpl()
    {
      mActVertices = new List<Vect2>();
      double alpha = BaseMath.Deg2Rad(Alpha);
      double cos = System.Math.Cos(alpha);
      double sin = System.Math.Sin(alpha);
      double cos2 = System.Math.Cos(alpha - (System.Math.PI)/2);
      double sin2 = System.Math.Sin(alpha - (System.Math.PI)/2);

      Vect2 origo = new Vect2(-LeftWidth, -RightWidth);
      // Bottom end of the left face: the pivot corner plus Depth along the Alpha direction.
      Vect2 faceLeftOrigo = origo + (new Vect2(cos*Depth, sin*Depth));
      // Inner end of the left face: LeftWidth along the direction turned 90° back from Alpha.
      Vect2 faceLeftOrigoUpper = faceLeftOrigo + new Vect2(cos2 * LeftWidth, sin2 * LeftWidth);
      Vect2 directionOfLeftSlope = - Vect2.Normalize(new Vect2(cos*Depth, sin*Depth));
      // Slides from vertex 3 back parallel to the left wall until local y is 0. With defaults at
      // 90°, vertex 3 is (0, 2000), the step is 2000 and the ridge point is (0, 0).
      Vect2 ridgeVertex = faceLeftOrigoUpper + directionOfLeftSlope*(-faceLeftOrigoUpper.y/directionOfLeftSlope.y);
      mActVertices.Add(Transform(new Vect2(Width - LeftWidth, -RightWidth)));
      mActVertices.Add(Transform(new Vect2(Width - LeftWidth, 0.0)));
      mActVertices.Add(Transform(ridgeVertex));
      mActVertices.Add(Transform(faceLeftOrigoUpper));
      mActVertices.Add(Transform(faceLeftOrigo));
      mActVertices.Add(Transform(new Vect2(-LeftWidth, -RightWidth)));
    }

    /// <summary>
    /// Produces ground and eave-level rings, edges and faces. Vertices 0 to 5 lie at z = 0, and
    /// vertices 6 to 11 lie above them in the same order.
    /// </summary>
    public override void CreateWireframe(BuildingBlockWireframeModel wireframe,
                                         WireframeGroup group)
    {
      var vertices = new List<WireframeVertex>();
      wireframe.BeginOperation(group);
      // Makes sure mActVertices is current before it is read.
      EnsureVerticesGenerated();
      WireframeVertex GFVertex;
      foreach (Vect2 vertex in mActVertices)
      {
        GFVertex = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, 0.0));
        vertices.Add(GFVertex);
      }

      // Upper vertices 7, 8 and 9, above footprint points 1 to 3, sit at RidgeHeight; the others
      // sit at EveHeight.
      for (int i = 0; i < mActVertices.Count; i++)
      {
        if (i > 0 & i < 4) GFVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight));
        else GFVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight));
        vertices.Add(GFVertex);
      }

      // Face 0 is the left face and face 1 the right. Edges of the right face, 0-1 and 6-7, get
      // topConnection, and edges of the left face, 3-4 and 9-10, get bottomConnection.
      Connection bottomConnection = GetConnection(mConnectionFaces[0]);
      Connection topConnection = GetConnection(mConnectionFaces[1]);

      AddEdge(vertices[0], vertices[1], ConnectionFaceEdgeType.GroundEdge, topConnection, wireframe);     
      AddEdge(vertices[1], vertices[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      AddEdge(vertices[2], vertices[3], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      AddEdge(vertices[3], vertices[4], ConnectionFaceEdgeType.GroundEdge, bottomConnection, wireframe);
      AddEdge(vertices[4], vertices[5], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      AddEdge(vertices[5], vertices[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

      AddEdge(vertices[6], vertices[7], ConnectionFaceEdgeType.RoofEdge, topConnection, wireframe);
      AddEdge(vertices[7], vertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      AddEdge(vertices[8], vertices[9], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      AddEdge(vertices[9], vertices[10], ConnectionFaceEdgeType.RoofEdge, bottomConnection, wireframe);
      AddEdge(vertices[10], vertices[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      AddEdge(vertices[11], vertices[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

      AddEdge(vertices[0], vertices[6], ConnectionFaceEdgeType.WallEdge, topConnection, wireframe);
      AddEdge(vertices[1], vertices[7], ConnectionFaceEdgeType.BackEdge, topConnection, wireframe);
      AddEdge(vertices[3], vertices[9], ConnectionFaceEdgeType.BackEdge, bottomConnection, wireframe);
      AddEdge(vertices[4], vertices[10], ConnectionFaceEdgeType.WallEdge, bottomConnection, wireframe);
      AddEdge(vertices[5], vertices[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

      // Roof diagonal from the upper pivot corner to the upper ridge point, which splits the roof
      // into the two faces created below.
      AddEdge(vertices[11], vertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
      // Vertical edge at the ridge point where faces 1-2-8-7 and 2-3-9-8 meet; it is hidden in the
      // display.
      var innerEdge = AddEdge(vertices[2], vertices[8], wireframe);

      wireframe.HideEdge(innerEdge, true);

      // A connection face gets a wall only while nothing is attached to it.
      if (mConnectionFaces[1].ConnectedBuildingBlock == null)
        CreateFace(wireframe, vertices, new int[] { 0, 1, 7, 6 });
      if (mConnectionFaces[0].ConnectedBuildingBlock == null)
        CreateFace(wireframe, vertices, new int[] { 3, 4, 10, 9 });

      CreateFace(wireframe, vertices, new int[] { 4, 5, 11, 10 });
      CreateFace(wireframe, vertices, new int[] { 5, 0, 6, 11 });
      CreateFace(wireframe, vertices, new int[] { 10, 11, 8, 9 });
      CreateFace(wireframe, vertices, new int[] { 11, 6, 7, 8 });
      // Footprint polygon at ground level, with its vertices listed in reverse order.
      CreateFace(wireframe, vertices, new int[] {5, 4, 3, 2, 1, 0});
      CreateFace(wireframe, vertices, new int[] {2, 3, 9, 8});
      CreateFace(wireframe, vertices, new int[] {1, 2, 8, 7});

      wireframe.EndOperation(EndOperationTasks.JoinLines);
    }

    /// <summary>
    /// Rebuilds all six dimension lines from the current vertices and heights.
    /// </summary>
    public override void CreateDimensions()
    {
      mDimensions.Clear();
      EnsureVerticesGenerated();
      // The vertices are already in world coordinates, so only the fixed offset directions need
      // TransformOrientation.
      Vect2 lVector1 = mActVertices[5];
      Vect2 lVector2 = mActVertices[0];
      mDimensions.Add(new ParametricObjectDimension(new Vect3(lVector1, 0.0),
                                                    new Vect3(lVector2, 0.0),
                                                    TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                                                    ObjectParameter.Width,
                                                    this));

      lVector1 = mActVertices[0];
      lVector2 = mActVertices[1];

      mDimensions.Add(new ParametricObjectDimension(new Vect3(lVector1, 0.0),
                                                    new Vect3(lVector2, 0.0),
                                                    TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0, 0.0)),
                                                    ObjectParameter.Right_Width,
                                                    this));

      lVector1 = mActVertices[4];
      lVector2 = mActVertices[5];
      // For the slanted edges the offset is the edge direction turned 90°, which is already in
      // world coordinates.
      Vect2 rotVector = Vect2.Rotate(Vect2.Normalize(lVector1-lVector2), BaseMath.RAD90);

      mDimensions.Add(new ParametricObjectDimension(new Vect3(lVector1, 0.0),
                                                    new Vect3(lVector2, 0.0),
                                                    new Vect3(rotVector*ParametricObjectDimension.Spacing, 0.0),
                                                    ObjectParameter.Depth,
                                                    this));


      lVector1 = mActVertices[3];
      lVector2 = mActVertices[4];
      rotVector = Vect2.Rotate(Vect2.Normalize(lVector1 - lVector2), BaseMath.RAD90);
      mDimensions.Add(new ParametricObjectDimension(new Vect3(lVector1, 0.0),
                                                    new Vect3(lVector2, 0.0),
                                                    new Vect3(rotVector*ParametricObjectDimension.Spacing, 0.0),
                                                    ObjectParameter.Left_Width,
                                                    this));


      // Both end points share the footprint position, so the dimension measures only the height,
      // here the eave at vertex 0 and below the ridge at vertex 1.
      lVector1 = mActVertices[0];
      lVector2 = lVector1;
      mDimensions.Add(new ParametricObjectDimension(new Vect3(lVector1, 0.0),
                                                    new Vect3(lVector2, EveHeight),
                                                    TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                                                    ObjectParameter.EveHeight,
                                                    this));


      lVector1 = mActVertices[1];
      lVector2 = lVector1;
      mDimensions.Add(new ParametricObjectDimension(new Vect3(lVector1, 0.0),
                                                    new Vect3(lVector2, RidgeHeight),
                                                    TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)),
                                                    ObjectParameter.RidgeHeight,
                                                    this));
    }

    public override ParametricObjectType GetObjectType()
    {
      return ParametricObjectType.PB008;
    }
  }
}
