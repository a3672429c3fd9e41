/*
 * Models a rectangular building block with two connection faces on adjacent sides and a roof that
 * rises to a ridge point at the corner where those sides meet. Width and Depth, plus the inherited
 * eave and ridge heights, drive the footprint vertices, the wireframe, the dimension lines and the
 * two Face01 faces. The left face carries Depth and the right face carries Width. Values come in
 * two ways. A direct edit arrives through SetParameterImpl, which pushes it out to the faces. A
 * connected face's values are pulled in through UpdateParametersImpl, or through
 * UpdateCheckedParametersImpl, which also clamps them to GetMinValue/GetMaxValue. The
 * deserialization and wireframe code address the faces by index, 0 for left and 1 for right.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
  public class PB012 : BuildingBlock
  {
    #region PB012 Properties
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

    /// <summary>
    /// Always false, whatever the block's state.
    /// </summary>
    public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
    {
      get
      {
        return false;
      }
    }
    #endregion

    /// <summary>
    /// Kept alongside the base face list so each side can be reached directly; the left face's
    /// width mirrors Depth and the right face's width mirrors Width.
    /// </summary>
    [Ref]
    private Face01 _leftTrapezoidFace;
    [Ref]
    private Face01 _rightTrapezoidFace;

    /// <summary>
    /// A new block starts 4000 wide and 3000 deep, and these are also the widths the constructor
    /// hands to the two faces.
    /// </summary>
    private double mWidth = 4000;
    private double mDepth = 3000;

    #region Constructors
    public PB012(IViewContext pViewContext = null)
      : base(pViewContext)
    {
      // Left face: its direction (-1, 0) points away from the x = 0 side of the footprint, and its
      // width starts as Depth (3000 by default).
      _leftTrapezoidFace = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
      _leftTrapezoidFace.RidgeHeight = RidgeHeight;
      _leftTrapezoidFace.EveHeight = EveHeight;
      _leftTrapezoidFace.Width = Depth;
      // The left face is added before the right one, and the mConnectionFaces[0]/[1] lookups in
      // AfterFullDeserializationImpl and CreateWireframe are written against that order.
      AddConnectionFace(_leftTrapezoidFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));

      // Right face: its direction (0, 1) points away from the y = 0 side, and its width starts as
      // Width (4000 by default).
      _rightTrapezoidFace = new Face01(0, new Vect2(0, 1), ConnectionSide.Right, this);
      _rightTrapezoidFace.RidgeHeight = RidgeHeight;
      _rightTrapezoidFace.EveHeight = EveHeight;
      _rightTrapezoidFace.Width = Width;
      AddConnectionFace(_rightTrapezoidFace, new OffsetCalculator(RightTrapezoidFaceOrigo));
    }
    #endregion

    #region Serialization
    /// <summary>
    /// Rebinds the offset calculators to this instance's origin methods after loading, with face 0
    /// mapped to the left origin and face 1 to the right. Clear runs first so the Add calls meet no
    /// leftover entries.
    /// </summary>
    protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
    {
      base.AfterFullDeserializationImpl(deserializationContext);
      mOffsetCalculators.Clear();
      mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
      mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
    }

    public override XmlNode Serialize(XmlDocument pDocument)
    {
      // The four size fields become attributes on the base node; the attribute names must match
      // the ones Deserialize reads back.
      XmlNode node = base.Serialize(pDocument);
      XmlHelper.AddAttribute(node, "width", mWidth);
      XmlHelper.AddAttribute(node, "depth", mDepth);
      XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
      XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
      return node;
    }

    public override void Deserialize(XmlNode pNode)
    {
      base.Deserialize(pNode);
      // Restores the four fields from the attributes written by Serialize.
      mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
      mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
      mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
      mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
    }
    #endregion

    public override void ShallowSet(ParametricObject pObject)
    {
      base.ShallowSet(pObject);

      // The cast throws InvalidCastException unless pObject is a PB012. Only the four size fields
      // are copied, and the faces keep their own values.
      PB012 blockPB012 = (PB012)pObject;
      mWidth = blockPB012.mWidth;
      mDepth = blockPB012.mDepth;
      mEveHeight = blockPB012.mEveHeight;
      mRidgeHeight = blockPB012.mRidgeHeight;
    }

    public override ParametricObject ShallowCopy()
    {
      // The copy builds its own faces in its constructor, then takes this block's size fields
      // through ShallowSet.
      PB012 pb028 = new PB012(ViewContext);
      pb028.ShallowSet(this);

      return pb028;
    }

    /// <summary>
    /// Midpoint of the x = 0 side, between vertices 0 and 1 of GenerateVerticesImpl, passed through
    /// Transform; with Depth 3000 the local point is (0, -1500, 0).
    /// </summary>
    public Vect3 LeftTrapezoidFaceOrigo()
    {
      return Transform(new Vect3(0, -Depth / 2, 0));
    }

    /// <summary>
    /// Midpoint of the y = 0 side, between vertices 3 and 0; with Width 4000 the local point is
    /// (2000, 0, 0).
    /// </summary>
    public Vect3 RightTrapezoidFaceOrigo()
    {
      return Transform(new Vect3(Width / 2, 0, 0));
    }

    /// <summary>
    /// Copies values from a connected face without range checks. A left face sets Depth and any
    /// other Face01 sets Width. Both heights are copied, TotalHeight is recomputed, and the heights
    /// are mirrored onto the opposite face so the two sides agree. Faces that are not Face01 are
    /// ignored.
    /// </summary>
    protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
    {
      var face = pConnectionFace as Face01;
      if (face != null)
      {
        if (face.ConnectionSide == ConnectionSide.Left)
          Depth = face.Width;
        else
          Width = face.Width;
        EveHeight = face.EveHeight;
        RidgeHeight = face.RidgeHeight;
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        Face01 updFace;
        updFace = face.ConnectionSide == ConnectionSide.Left ? _rightTrapezoidFace : _leftTrapezoidFace;

        updFace.EveHeight = face.EveHeight;
        updFace.RidgeHeight = face.RidgeHeight;
      }
    }

    /// <summary>
    /// Same flow as UpdateParametersImpl, but each value is clamped to its bounds. Returns this
    /// when any value had to be clamped and null when all were taken as given. For example, if
    /// MaximumDepth were 6000, a left face of width 7000 would set Depth to 6000 and return this.
    /// </summary>
    protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
    {
      BuildingBlock adjustedBlock = null;
      var face = pConnectionFace as Face01;
      if (face != null)
      {
        if (face.ConnectionSide == ConnectionSide.Left)
        {
          if (face.Width > (double)GetMaxValue(ObjectParameter.Depth))
          {
            Depth = (double)GetMaxValue(ObjectParameter.Depth);
            adjustedBlock = this;
          }
          else if (face.Width < (double)GetMinValue(ObjectParameter.Depth))
          {
            Depth = (double)GetMinValue(ObjectParameter.Depth);
            adjustedBlock = this;
          }
          else
            Depth = face.Width;
        }
        else
        {
          if (face.Width > (double)GetMaxValue(ObjectParameter.Width))
          {
            Width = (double)GetMaxValue(ObjectParameter.Width);
            adjustedBlock = this;
          }
          else if (face.Width < (double)GetMinValue(ObjectParameter.Width))
          {
            Width = (double)GetMinValue(ObjectParameter.Width);
            adjustedBlock = this;
          }
          else
            Width = face.Width;
        }

        // Order matters here. The eave maximum is derived from RidgeHeight and the ridge minimum
        // from EveHeight, so RaiseRidgeTowards runs first, then the eave is clamped, then the
        // ridge is clamped against the new eave. With RidgeHeight 5000 and a minimum difference of
        // 500, an incoming eave of 4800 is cut to min(MaximumEveHeight, 4500).
        RaiseRidgeTowards(face.RidgeHeight);
        if (face.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
        {
          EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
          adjustedBlock = this;
        }
        else if (face.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
        {
          EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
          adjustedBlock = this;
        }
        else
          EveHeight = face.EveHeight;

        if (face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
        {
          RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
          adjustedBlock = this;
        }
        else if (face.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
        {
          RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
          adjustedBlock = this;
        }
        else
          RidgeHeight = face.RidgeHeight;

        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        // Writes the final, possibly clamped values back to both faces, including the face they
        // came from, so every face matches the block.
        _leftTrapezoidFace.Width = Depth;
        _leftTrapezoidFace.EveHeight = EveHeight;
        _leftTrapezoidFace.RidgeHeight = RidgeHeight;
        _rightTrapezoidFace.Width = Width;
        _rightTrapezoidFace.EveHeight = EveHeight;
        _rightTrapezoidFace.RidgeHeight = RidgeHeight;
      }
      return adjustedBlock;
    }

    /// <summary>
    /// Ridge and total height share one lower bound: the larger of the configured minimum and
    /// EveHeight + RidgeEveMinimumDifference, which keeps the ridge above the eave. Any parameter
    /// not listed yields null.
    /// </summary>
    public override object GetMinValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MinimumDepth;
        case ObjectParameter.Width:
          return BuildingBlockConfiguration.Instance.MinimumWidth;
        case ObjectParameter.EveHeight:
          return BuildingBlockConfiguration.Instance.MinimumEveHeight;
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
      }
      return null;
    }

    /// <summary>
    /// Mirrors GetMinValue. The eave's upper bound is the smaller of the configured maximum and
    /// RidgeHeight - RidgeEveMinimumDifference, so the height bounds move with the current heights.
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
          return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
      }
      return null;
    }

    /// <summary>
    /// Width and Depth come from this class's fields; every other parameter falls through to the
    /// base.
    /// </summary>
    public override object GetParameter(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Width:
          return mWidth;
        case ObjectParameter.Depth:
          return mDepth;
      }
      return base.GetParameter(paramType);
    }

    public override Dictionary<ObjectParameter, object> GetParameters()
    {
      // A new dictionary is built on each call, holding the five editable values.
      Dictionary<ObjectParameter, object> param = new Dictionary<ObjectParameter, object>();
      param.Add(ObjectParameter.Depth, Depth);
      param.Add(ObjectParameter.Width, Width);
      param.Add(ObjectParameter.RidgeHeight, RidgeHeight);
      param.Add(ObjectParameter.EveHeight, EveHeight);
      param.Add(ObjectParameter.TotalHeight, TotalHeight);
      return param;
    }

    /// <summary>
    /// Applies a direct edit and pushes it to the faces. Depth goes only to the left face, Width to
    /// every face but the left one, and both heights to all faces; RidgeHeight also recomputes
    /// TotalHeight. Parameters not listed are ignored.
    /// </summary>
    protected override void SetParameterImpl(ObjectParameter param, object value)
    {
      switch (param)
      {
        case ObjectParameter.Depth:
          {
            Depth = (double)value;
            _leftTrapezoidFace.UpdateParameters(param, (double)value);
            break;
          }
        case ObjectParameter.Width:
          {
            Width = (double)value;
            _rightTrapezoidFace.UpdateParameters(param, (double)value);
            // Width is also pushed to every face except the left one, whose width follows Depth.
            // This comes after the right face has already been updated.
            foreach (ConnectionFace face in ConnectionFaces)
            {
              if (face != _leftTrapezoidFace)
                face.UpdateParameters(param, (double)value);
            }
            break;
          }
        //Controller
        case ObjectParameter.RidgeHeight:
          {
            RidgeHeight = (double)value;
            TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

            foreach (ConnectionFace face in ConnectionFaces)
              face.UpdateParameters(param, (double)value);
            break;
          }
        //Controller
        case ObjectParameter.EveHeight:
          {
            EveHeight = (double)value;
            foreach (ConnectionFace face in ConnectionFaces)
              face.UpdateParameters(param, (double)value);
            break;
          }
      }
    }

    protected override void GenerateVerticesImpl()
    {
      // Local corners in the order (0,0), (0,-Depth), (Width,-Depth), (Width,0), each passed
      // through Transform; CreateWireframe indexes into this order.
      mActVertices = new List<Vect2>();
      mActVertices.Add(Transform(new Vect2(0, 0)));
      mActVertices.Add(Transform(new Vect2(0, -Depth)));
      mActVertices.Add(Transform(new Vect2(Width, -Depth)));
      mActVertices.Add(Transform(new Vect2(Width, 0)));
    }

    #region Wireframe
    public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
    {
      // vList[0..3] will be the ground corners and vList[4..7] the same corners raised, with index
      // i+4 sitting above corner i.
      List<WireframeVertex> vList = new List<WireframeVertex>();

      wireframe.BeginOperation(group);
      EnsureVerticesGenerated();
      WireframeVertex v;
      foreach (Vect2 v2 in mActVertices)
      {
        v = wireframe.AddVertex(new Vect3(v2.x, v2.y, 0), null);
        vList.Add(v);
      }

      for (int i = 0; i < mActVertices.Count; i++)
      {
        // Only corner 0, the local origin where both connection sides meet, rises to RidgeHeight;
        // the other three sit at EveHeight, so the roof slopes down from that corner.
        if (i == 0)
          v = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
        else
          v = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
        vList.Add(v);
      }

      // Edges on the x = 0 side (0-1, 4-5, 1-5) are tagged with the left connection and edges on
      // the y = 0 side (3-0, 7-4, 3-7) with the right. The back edges get no connection.
      Connection conLeft = GetConnection(mConnectionFaces[0]);
      Connection conRight = GetConnection(mConnectionFaces[1]);
      // The vertical edge 0-4 at the ridge corner belongs to both sides, so it takes the left
      // connection when there is one and otherwise the right.
      Connection con = (conLeft != null ? conLeft : conRight);

      //ground
      AddEdge(vList[0], vList[1], ConnectionFaceEdgeType.GroundEdge, conLeft, wireframe);
      AddEdge(vList[1], vList[2], wireframe);
      AddEdge(vList[2], vList[3], wireframe);
      AddEdge(vList[3], vList[0], ConnectionFaceEdgeType.GroundEdge, conRight, wireframe);

      //roof
      AddEdge(vList[4], vList[5], ConnectionFaceEdgeType.RoofEdge, conLeft, wireframe);
      AddEdge(vList[5], vList[6], wireframe);
      AddEdge(vList[6], vList[7], wireframe);
      AddEdge(vList[7], vList[4], ConnectionFaceEdgeType.RoofEdge, conRight, wireframe);
      // The diagonal from the eave corner 6 to the ridge 4 splits the roof into the two triangles
      // built below.
      AddEdge(vList[6], vList[4], wireframe); // connect bricks

      AddEdge(vList[0], vList[4], ConnectionFaceEdgeType.BackEdge, con, wireframe); // connect bricks
      AddEdge(vList[1], vList[5], ConnectionFaceEdgeType.WallEdge, conLeft, wireframe);
      AddEdge(vList[2], vList[6], wireframe);
      AddEdge(vList[3], vList[7], ConnectionFaceEdgeType.WallEdge, conRight, wireframe);

      // Faces are built for the two walls away from the connections, the two roof triangles and
      // the floor; no face is built here on the sides facing the connection faces.
      CreateFace(wireframe, vList, new int[] { 1, 2, 6, 5 });
      CreateFace(wireframe, vList, new int[] { 2, 3, 7, 6 });
      CreateFace(wireframe, vList, new int[] { 5, 6, 4 });
      CreateFace(wireframe, vList, new int[] { 6, 7, 4 });
      CreateFace(wireframe, vList, new int[] { 3, 2, 1, 0 });

      wireframe.EndOperation(EndOperationTasks.Redraw);
    }
    #endregion

    #region Dimensions
    /// <summary>
    /// Clears first so repeated calls do not stack dimensions. Four are added: Width along the y =
    /// -Depth edge offset by Spacing in -y, Depth along the x = 0 edge offset in -x, EveHeight
    /// upright at corner (Width, -Depth), and RidgeHeight upright at the origin corner.
    /// </summary>
    public override void CreateDimensions()
    {
      mDimensions.Clear();

      Vect2 v3 = Transform(new Vect2(0, -Depth));
      Vect2 v4 = Transform(new Vect2(Width, -Depth));

      mDimensions.Add(new ParametricObjectDimension(
        new Vect3(v3, 0), new Vect3(v4, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
        ObjectParameter.Width, this, false, false));

      v3 = Transform(new Vect2(0, 0));
      v4 = Transform(new Vect2(0, -Depth));

      mDimensions.Add(new ParametricObjectDimension(
        new Vect3(v3, 0), new Vect3(v4, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
        ObjectParameter.Depth, this, false, false));

      // Start and end share one plan point, and only the z values 0 and EveHeight differ, which
      // gives a vertical measure.
      v3 = Transform(new Vect2(Width, -Depth));
      v4 = v3;

      mDimensions.Add(new ParametricObjectDimension(
        new Vect3(v3, 0), new Vect3(v4, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
        ObjectParameter.EveHeight, this, false, false));

      v3 = Transform(new Vect2(0, 0));
      v4 = v3;

      mDimensions.Add(new ParametricObjectDimension(
        new Vect3(v3, 0), new Vect3(v4, RidgeHeight), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
        ObjectParameter.RidgeHeight, this, false, false));
    }
    #endregion

    public override ParametricObjectType GetObjectType()
    {
      return ParametricObjectType.PB012;
    }
  }
}
