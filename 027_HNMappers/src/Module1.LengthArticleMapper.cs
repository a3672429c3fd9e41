/*
 * Maps a surface's five measurements to leaf nodes and back, and fills a clamping direction from a
 * node tree. Each surface leaf shows the value as text and keeps the address of the field it came
 * from. Applying the tree copies the doubles found at those addresses into the target surface, so
 * the leaf text plays no part.
 */
using System;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe ICompositeNode __ToNodes(HN_LengthArticle_Mapper* @this, H_Surface* surface, string key)
    {
      // Every key shares this suffix: a key "A" yields the group key "A.SurfaceGroup" and leaf
      // keys such as "A.SurfaceGroup.Total".
      key += ".SurfaceGroup";
      INode[] source = new INode[5];
      IntPtr totalPointer = new IntPtr((void*) __Surface_Get_Total(surface));
      double total = *__Surface_Get_Total(surface);
      // ToString uses the current culture, so 12.5 may appear as "12,5".
      source[0] = (INode) new LeafNode(key + ".Total", "Total[mm]", (object) total.ToString(), totalPointer);
      IntPtr mechanicalPointer = new IntPtr((void*) __Surface_Get_Mechanical(surface));
      double mechanical = *__Surface_Get_Mechanical(surface);
      source[1] = (INode) new LeafNode(key + ".Mechanical", "Mechanical[mm]", (object) mechanical.ToString(), mechanicalPointer);
      IntPtr insidePointer = new IntPtr((void*) __Surface_Get_Inside(surface));
      double inside = *__Surface_Get_Inside(surface);
      source[2] = (INode) new LeafNode(key + ".Inside", "Inside[mm]", (object) inside.ToString(), insidePointer);
      IntPtr outsidePointer = new IntPtr((void*) __Surface_Get_Outside(surface));
      double outside = *__Surface_Get_Outside(surface);
      source[3] = (INode) new LeafNode(key + ".Outside", "Outside[mm]", (object) outside.ToString(), outsidePointer);
      IntPtr cutSurfacePointer = new IntPtr((void*) __Surface_Get_CutSurface(surface));
      double cutSurface = *__Surface_Get_CutSurface(surface);
      source[4] = (INode) new LeafNode(key + ".CutSurface", "Cut surface[cm^2]", (object) cutSurface.ToString(), cutSurfacePointer);
      IntPtr surfacePointer = new IntPtr((void*) surface);
      return (ICompositeNode) new CompositeNode(key, "Surface", surfacePointer, source);
    }

    internal static unsafe void __ToObject(HN_LengthArticle_Mapper* @this, ICompositeNode topNode, H_Surface* surface)
    {
      // Leaves are found through FindNode with the key endings used in __ToNodes, not by child
      // position.
      void* totalPointer = topNode.FindNode(".Total").ObjectPointer.ToPointer();
      *__Surface_Get_Total(surface) = *(double*) totalPointer;
      void* mechanicalPointer = topNode.FindNode(".Mechanical").ObjectPointer.ToPointer();
      *__Surface_Get_Mechanical(surface) = *(double*) mechanicalPointer;
      void* insidePointer = topNode.FindNode(".Inside").ObjectPointer.ToPointer();
      *__Surface_Get_Inside(surface) = *(double*) insidePointer;
      void* outsidePointer = topNode.FindNode(".Outside").ObjectPointer.ToPointer();
      *__Surface_Get_Outside(surface) = *(double*) outsidePointer;
      void* cutSurfacePointer = topNode.FindNode(".CutSurface").ObjectPointer.ToPointer();
      *__Surface_Get_CutSurface(surface) = *(double*) cutSurfacePointer;
    }

    internal static unsafe void __ToObject(HN_LengthArticle_Mapper* @this, H_ClampingDirection* clampingDir, ICompositeNode node)
    {
      HN_ReferencePoint2_Mapper referencePoint2Mapper = new HN_ReferencePoint2_Mapper();
      // Child 0 fills the clamping direction's ReferencePoint2 field. Child 1 is written through
      // the clamping direction pointer itself, cast to H_ReferencePoint2*, so it lands at the
      // start of that object.
      H_ReferencePoint2* referencePoint2 = __ClampingDirection_Get_ReferencePoint2(clampingDir);
      referencePoint2Mapper.GetObject(referencePoint2, (ICompositeNode) node.Children[0]);
      referencePoint2Mapper.GetObject((H_ReferencePoint2*) clampingDir, (ICompositeNode) node.Children[1]);
      // The calculation method comes from the leaf's ContainedObjectClassId, not its Value, and
      // keeps only the low byte.
      __ClampingDirection_Set_CalculationMethod(clampingDir, (byte) ((LeafNode)node.Children[2]).ContainedObjectClassId);
    }
}
