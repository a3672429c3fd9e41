using System;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    /// <summary>
    /// Every key gets ".SurfaceGroup", for example "X.SurfaceGroup.Total". Leaves show invariant
    /// text converted with the current culture and keep the field addresses.
    /// </summary>
    internal static unsafe ICompositeNode __ToNodes(HN_LengthArticle_Mapper* @this, H_Surface* surface, string key)
    {
      key += ".SurfaceGroup";
      INode[] source = new INode[5];
      IntPtr data1 = new IntPtr((void*) __Surface_Get_Total(surface));
      double num1 = *__Surface_Get_Total(surface);
      source[0] = (INode) new LeafNode(key + ".Total", "Total[mm]", (object) num1.ToString(), data1);
      IntPtr data2 = new IntPtr((void*) __Surface_Get_Mechanical(surface));
      double num2 = *__Surface_Get_Mechanical(surface);
      source[1] = (INode) new LeafNode(key + ".Mechanical", "Mechanical[mm]", (object) num2.ToString(), data2);
      IntPtr data3 = new IntPtr((void*) __Surface_Get_Inside(surface));
      double num3 = *__Surface_Get_Inside(surface);
      source[2] = (INode) new LeafNode(key + ".Inside", "Inside[mm]", (object) num3.ToString(), data3);
      IntPtr data4 = new IntPtr((void*) __Surface_Get_Outside(surface));
      double num4 = *__Surface_Get_Outside(surface);
      source[3] = (INode) new LeafNode(key + ".Outside", "Outside[mm]", (object) num4.ToString(), data4);
      IntPtr data5 = new IntPtr((void*) __Surface_Get_CutSurface(surface));
      double num5 = *__Surface_Get_CutSurface(surface);
      source[4] = (INode) new LeafNode(key + ".CutSurface", "Cut surface[cm^2]", (object) num5.ToString(), data5);
      IntPtr data6 = new IntPtr((void*) surface);
      return (ICompositeNode) new CompositeNode(key, "Surface", data6, source);
    }

    /// <summary>
    /// Nodes are looked up by key suffix and written back through their stored addresses.
    /// </summary>
    internal static unsafe void __ToObject(HN_LengthArticle_Mapper* @this, ICompositeNode topNode, H_Surface* surface)
    {
      void* objectPointer1 = topNode.FindNode(".Total").ObjectPointer.ToPointer();
      *__Surface_Get_Total(surface) = *(double*) objectPointer1;
      void* objectPointer2 = topNode.FindNode(".Mechanical").ObjectPointer.ToPointer();
      *__Surface_Get_Mechanical(surface) = *(double*) objectPointer2;
      void* objectPointer3 = topNode.FindNode(".Inside").ObjectPointer.ToPointer();
      *__Surface_Get_Inside(surface) = *(double*) objectPointer3;
      void* objectPointer4 = topNode.FindNode(".Outside").ObjectPointer.ToPointer();
      *__Surface_Get_Outside(surface) = *(double*) objectPointer4;
      void* objectPointer5 = topNode.FindNode(".CutSurface").ObjectPointer.ToPointer();
      *__Surface_Get_CutSurface(surface) = *(double*) objectPointer5;
    }

    /// <summary>
    /// Child 0 fills the second reference point; child 1 is written through the clamping direction
    /// itself, treated as a reference point. The method comes from child 2's class id, narrowed to
    /// a byte.
    /// </summary>
    internal static unsafe void __ToObject(HN_LengthArticle_Mapper* @this, H_ClampingDirection* clampingDir, ICompositeNode node)
    {
      HN_ReferencePoint2_Mapper referencePoint2Mapper = new HN_ReferencePoint2_Mapper();
      H_ReferencePoint2* referencePoint2 = __ClampingDirection_Get_ReferencePoint2(clampingDir);
      referencePoint2Mapper.GetObject(referencePoint2, (ICompositeNode) node.Children[0]);
      referencePoint2Mapper.GetObject((H_ReferencePoint2*) clampingDir, (ICompositeNode) node.Children[1]);
      __ClampingDirection_Set_CalculationMethod(clampingDir, (byte) ((LeafNode)node.Children[2]).ContainedObjectClassId);
    }
}
