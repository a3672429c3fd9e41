/*
 * Holds one numbered slot at a wireframe vertex, which can point to an edge and carries a manual
 * flag, a cut type and a Guid that is set at construction. Clone copies every field, including the
 * Guid, so a copy keeps the identity of its source, and it can give the copy a different parent
 * vertex. EdgeNumberEqual compares only the edge, the manual flag, the number and the parent.
 */
namespace Framework3D.Geometry
{
  using Welnevan.Serialization.Attributes;
  using System;

  [Serializable]
  public class HydroWireframeEndEdge
  {
    [Ref]
    protected HydroWireframeEdge mEdge;
    protected bool mManual;
    protected int mNumber;
    [Ref]
    protected HydroWireframeVertex mVertexParent;
    protected Guid mId;
    public EdgeCutTypeEnum EdgeCuts;

    public HydroWireframeEndEdge()
    {
      mEdge = null;
      mManual = false;
      // The number starts at -1 and the parent at null; Clone builds on this constructor and then
      // overwrites both.
      mNumber = -1;
      mVertexParent = null;
      mId = Guid.NewGuid();
    }
    public HydroWireframeEndEdge(HydroWireframeVertex parent, int number)
    {
      mEdge = null;
      mManual = false;
      mVertexParent = parent;
      mNumber = number;
      mId = Guid.NewGuid();
    }
    public Guid Id
    {
      get
      {
        return mId;
      }
    }
    public int Number
    {
      get
      {
        return mNumber;
      }
      set
      {
        mNumber = value;
      }
    }
    public HydroWireframeVertex VertexParent
    {
      get
      {
        return mVertexParent;
      }
    }
    public HydroWireframeEdge Edge
    {
      get
      {
        return mEdge;
      }
      set
      {
        mEdge = value;
      }
    }
    public bool Manual
    {
      get
      {
        return mManual;
      }
      set
      {
        mManual = value;
      }
    }
    public HydroWireframeEndEdge Clone(HydroWireframeVertex vertParent = null)
    {
      HydroWireframeEndEdge endEdge = new HydroWireframeEndEdge();
      endEdge.mEdge = Edge;
      // The Guid is copied, not regenerated, so the clone and its source report the same Id.
      endEdge.mId = Id;
      endEdge.mManual = Manual;
      endEdge.mNumber = Number;
      endEdge.EdgeCuts = EdgeCuts;

      // A null argument keeps the source's parent, so a clone cannot be given a null parent this
      // way.
      if (vertParent != null)
      {
        endEdge.mVertexParent = vertParent;
      }
      else
      {
        endEdge.mVertexParent = VertexParent;
      }

      return endEdge;
    }

    public bool EdgeNumberEqual(HydroWireframeEndEdge e)
    {
      // Id and EdgeCuts are not compared, and e must not be null.
      return e.mEdge == Edge &&
             e.mManual == Manual &&
             e.mNumber == Number &&
             e.mVertexParent == VertexParent;
    }
  }
}
