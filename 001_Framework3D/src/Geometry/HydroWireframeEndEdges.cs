/*
 * Keeps the numbered end-edge slots of one vertex, with at least eight slots or one per edge of
 * the parent, whichever is more. The indexer reads and writes the edge held in a slot. Clone
 * deep-copies each slot, and EdgeNumberEquals compares slots position by position.
 */
namespace Framework3D.Geometry
{
  using Welnevan.Serialization.Attributes;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  [Serializable]
  public class HydroWireframeEndEdges
  {
    protected List<HydroWireframeEndEdge> mEndEdges;

    public bool AutomaticMode { get; set; } = true;

    public HydroWireframeEndEdges()
    {
      mEndEdges = new List<HydroWireframeEndEdge>();
    }
    public HydroWireframeEndEdges(HydroWireframeVertex parent)
    {
      mEndEdges = new List<HydroWireframeEndEdge>();
      // A parent with 5 edges gets slots 0..7, and one with 11 edges gets slots 0..10.
      for (int i = 0; i < Math.Max(8, parent.AllEdges.Count()); ++i)
      {
        mEndEdges.Add(new HydroWireframeEndEdge(parent, i));
      }
    }

    public void init(HydroWireframeVertex parent)
    {
      // The list is only filled when it holds fewer than eight slots. It then appends Max(8, edge
      // count) more slots, numbered from the current count, so 3 existing slots and 4 edges become
      // 11 slots numbered 0..10.
      if (mEndEdges.Count < 8)
      {
        for (int i = 0; i < Math.Max(8, parent.AllEdges.Count()); ++i)
        {
          mEndEdges.Add(new HydroWireframeEndEdge(parent, mEndEdges.Count));
        }
      }
    }

    public HydroWireframeEdge this[int index]
    {
      get
      {
        return mEndEdges[index].Edge;
      }
      set
      {
        mEndEdges[index].Edge = value;
      }
    }
    public List<HydroWireframeEndEdge> EndEdges
    {
      get
      {
        return mEndEdges;
      }
    }
    public int Count
    {
      get
      {
        return mEndEdges.Count;
      }
    }

    public bool Equals(List<HydroWireframeEndEdge> endEdges)
    {
      // List<T> does not override Equals, so this is true only when the argument is this same list
      // object, whatever the contents.
      return mEndEdges.Equals(endEdges);
    }

    public HydroWireframeEndEdges Clone(HydroWireframeVertex vertParent = null)
    {
      HydroWireframeEndEdges endEdges = new HydroWireframeEndEdges();
      endEdges.AutomaticMode = AutomaticMode;

      foreach (HydroWireframeEndEdge ee in EndEdges)
      {
        // A null vertParent lets each slot keep its own parent.
        endEdges.EndEdges.Add(ee.Clone(vertParent));
      }

      return endEdges;
    }

    public bool EdgeNumberEquals(HydroWireframeEndEdges eeList)
    {
      // The loop runs over the argument's count, so this list needs at least as many slots, and
      // any extra slots here are ignored.
      for (int i = 0; i < eeList.EndEdges.Count; ++i)
      {
        if (!eeList.EndEdges[i].EdgeNumberEqual(EndEdges[i]))
        {
          return false;
        }
      }

      return true;
    }
  }
}
