/*
 * Models a building block with a single connection face on its x = 0 side. Its rectangular
 * footprint extends toward negative x, and its roof peaks at the origin corner on that side. Depth
 * is the only size shared with a connected face: the face's width follows Depth, while Width
 * changes only through direct edits, and SetParameterImpl never passes it to the face. Values come
 * in through UpdateParametersImpl or the clamped UpdateCheckedParametersImpl and go out through
 * SynchronizeParameters or UpdateParameters. The wall on the connection side is drawn only while
 * no block is attached there.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
  public class PB013 : BuildingBlock
  {
    #region PB013 Properties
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
    #endregion

    /// <summary>
    /// A new block starts 4000 wide and 3000 deep, and the face starts with width 3000 taken from
    /// Depth.
    /// </summary>
    private double mWidth = 4000;
    private double mDepth = 3000;

    #region Constructors
    public PB013(IViewContext pViewContext = null)
      : base(pViewContext)
    {
      // The single face gets direction (1, 0), pointing away from the x = 0 side, and Depth as its
      // width. It is the mConnectionFaces[0] that deserialization and the wireframe code look up.
      Face01 face = new Face01(0, new Vect2(1, 0), ConnectionSide.Right, this);
      face.RidgeHeight = RidgeHeight;
      face.EveHeight = EveHeight;
      face.Width = Depth;
      AddConnectionFace(face, new OffsetCalculator(RightTrapezoidFaceOrigo));
    }
    #endregion

    #region Serialization
    /// <summary>
    /// After loading, rebinds the one offset calculator, keyed by face 0, to this instance's origin
    /// method. Clear runs first so Add meets no leftover entry.
    /// </summary>
    protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
    {
      base.AfterFullDeserializationImpl(deserializationContext);
      mOffsetCalculators.Clear();
      mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(RightTrapezoidFaceOrigo));
    }

    public override XmlNode Serialize(XmlDocument pDocument)
    {
      // Attribute names must match those read in Deserialize. Width is saved too, even though no
      // face carries it.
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

      // Throws InvalidCastException unless pObject is a PB013, and copies only the four size
      // fields.
      PB013 blockPB013 = (PB013)pObject;
      mWidth = blockPB013.mWidth;
      mDepth = blockPB013.mDepth;
      mEveHeight = blockPB013.mEveHeight;
      mRidgeHeight = blockPB013.mRidgeHeight;
    }

    public override ParametricObject ShallowCopy()
    {
      // The copy gets a fresh face from its constructor, and its sizes are copied through
      // ShallowSet.
      PB013 pb013 = new PB013(ViewContext);
      pb013.ShallowSet(this);

      return pb013;
    }

    /// <summary>
    /// Midpoint of the x = 0 side, between vertices 2 (0, -Depth) and 3 (0, 0). With Depth 3000
    /// this is local (0, -1500, 0) before Transform.
    /// </summary>
    public Vect3 RightTrapezoidFaceOrigo()
    {
      return Transform(new Vect3(0, -Depth / 2, 0));
    }

    /// <summary>
    /// Unchecked pull from the connected face. Its width becomes Depth, the heights are copied,
    /// TotalHeight is recomputed, and each face of this block is synchronised from the source face.
    /// Width is left unchanged.
    /// </summary>
    protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
    {
      Face01 face = pConnectionFace as Face01;
      if (face != null)
      {
        Depth = face.Width;
        EveHeight = face.EveHeight;
        RidgeHeight = face.RidgeHeight;
        TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

        foreach (ConnectionFace blockFace in ConnectionFaces)
        {
          blockFace.SynchronizeParameters(face);
        }
      }
    }

    /// <summary>
    /// Clamps the incoming depth and heights in the same order as the sibling block:
    /// RaiseRidgeTowards first, then the eave against RidgeHeight, then the ridge against the new
    /// EveHeight. Returns this if anything was clamped, otherwise null.
    /// </summary>
    protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
    {
      BuildingBlock adjustedBlock = null;

      Face01 face = pConnectionFace as Face01;
      if (face != null)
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

        // When nothing was clamped, the faces copy the source face directly. Otherwise they get
        // the block's clamped values one parameter at a time, so out-of-range incoming values do
        // not reach them.
        if (adjustedBlock == null)
        {
          foreach (ConnectionFace blockFace in ConnectionFaces)
          {
            blockFace.SynchronizeParameters(face);
          }
        }
        else
        {
          foreach (ConnectionFace blockFace in ConnectionFaces)
          {
            blockFace.UpdateParameters(ObjectParameter.Depth, Depth);
            blockFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
            blockFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
          }
        }
      }

      return adjustedBlock;
    }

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
          // Ridge and total height share one minimum, max(configured minimum, EveHeight +
          // RidgeEveMinimumDifference), which keeps the ridge above the eave. Unlisted parameters
          // yield null.
          return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
      }
      return null;
    }

    public override object GetMaxValue(ObjectParameter paramType)
    {
      switch (paramType)
      {
        case ObjectParameter.Depth:
          return BuildingBlockConfiguration.Instance.MaximumDepth;
        case ObjectParameter.Width:
          return BuildingBlockConfiguration.Instance.MaximumWidth;
        case ObjectParameter.EveHeight:
          // The eave maximum is min(configured maximum, RidgeHeight - RidgeEveMinimumDifference).
          // For example, RidgeHeight 5000 with a difference of 500 caps the eave at 4500 or lower.
          return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
        case ObjectParameter.RidgeHeight:
        case ObjectParameter.TotalHeight:
          return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
      }
      return null;
    }

    /// <summary>
    /// Width and Depth come from the fields; every other parameter goes to the base.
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
      Dictionary<ObjectParameter, object> param = new Dictionary<ObjectParameter, object>();
      param.Add(ObjectParameter.Depth, Depth);
      param.Add(ObjectParameter.Width, Width);
      param.Add(ObjectParameter.RidgeHeight, RidgeHeight);
      param.Add(ObjectParameter.EveHeight, EveHeight);
      param.Add(ObjectParameter.TotalHeight, TotalHeight);
      return param;
    }

    /// <summary>
    /// Depth and both heights are passed to every face, and RidgeHeight also recomputes
    /// TotalHeight. Width changes only the field, because the face's width follows Depth.
    /// </summary>
    protected override void SetParameterImpl(ObjectParameter param, object value)
    {
      switch (param)
      {
        case ObjectParameter.Depth:
          {
            Depth = (double)value;
            foreach (ConnectionFace face in ConnectionFaces)
            {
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
            {
              face.UpdateParameters(param, (double)value);
            }
            break;
          }
        //Controller
        case ObjectParameter.EveHeight:
          {
            EveHeight = (double)value;
            foreach (ConnectionFace face in ConnectionFaces)
            {
              face.UpdateParameters(param, (double)value);
            }
            break;
          }
        case ObjectParameter.Width:
          {
            Width = (double)value;
            break;
          }
      }
    }

    protected override void GenerateVerticesImpl()
    {
      // The footprint lies at negative x: (-Width,0), (-Width,-Depth), (0,-Depth), (0,0). This
      // makes the x = 0 connection side the edge from vertex 2 to vertex 3.
      mActVertices = new List<Vect2>();
      mActVertices.Add(Transform(new Vect2(-Width, 0)));
      mActVertices.Add(Transform(new Vect2(-Width, -Depth)));
      mActVertices.Add(Transform(new Vect2(0, -Depth)));
      mActVertices.Add(Transform(new Vect2(0, 0)));
    }

    #region Wireframe
    public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
    {
      List<WireframeVertex> vList = new List<WireframeVertex>();

      wireframe.BeginOperation(group);
      EnsureVerticesGenerated();
      WireframeVertex v;
      foreach (Vect2 v2 in mActVertices)
      {
        v = wireframe.AddVertex(new Vect3(v2, 0), null);
        vList.Add(v);
      }

      for (int i = 0; i < mActVertices.Count; i++)
      {
        // Only vertex 3, the origin corner on the connection side, rises to RidgeHeight; the roof
        // slopes down from it to EveHeight at the other corners.
        if (i == 3)
          v = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
        else
          v = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
        vList.Add(v);
      }

      // Edges on the connection side are tagged with this face's connection: 2-3 ground, 6-7 roof,
      // 2-6 wall and 3-7 at the ridge corner.
      Connection connection = GetConnection(mConnectionFaces[0]);

      //Side 1
      AddEdge(vList[0], vList[1], wireframe);
      AddEdge(vList[1], vList[2], wireframe);
      AddEdge(vList[2], vList[3], ConnectionFaceEdgeType.GroundEdge, connection, wireframe);
      AddEdge(vList[3], vList[0], wireframe);
      //Side 2
      AddEdge(vList[4], vList[5], wireframe);
      AddEdge(vList[5], vList[6], wireframe);
      AddEdge(vList[6], vList[7], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);
      AddEdge(vList[7], vList[4], wireframe);

      // The diagonal 5-7 splits the roof into the triangles 4-5-7 and 5-6-7.
      AddEdge(vList[5], vList[7], wireframe); // connect bricks
      AddEdge(vList[0], vList[4], wireframe);
      AddEdge(vList[1], vList[5], wireframe);
      AddEdge(vList[2], vList[6], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
      AddEdge(vList[3], vList[7], ConnectionFaceEdgeType.BackEdge, connection, wireframe);

      CreateFace(wireframe, vList, new int[] { 0, 1, 5, 4 });
      CreateFace(wireframe, vList, new int[] { 1, 2, 6, 5 });
      // The wall on the connection side is closed only while no block is connected to the face.
      if (mConnectionFaces[0].ConnectedBuildingBlock == null)
        CreateFace(wireframe, vList, new int[] { 2, 3, 7, 6});

      CreateFace(wireframe, vList, new int[] { 4, 5, 7 });
      CreateFace(wireframe, vList, new int[] { 5, 6, 7 });
      CreateFace(wireframe, vList, new int[] { 3, 2, 1, 0 });
      wireframe.EndOperation(EndOperationTasks.Redraw);
    }
    #endregion

    public override ParametricObjectType GetObjectType()
    {
      return ParametricObjectType.PB013;
    }
  }
}
