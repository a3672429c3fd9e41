// HN_NodeTypeEndDimension22mExpression_Mapper.cs
using System;
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Passes an edited H_NodeTypeEndDimension22mExpression back from its node tree: two straight
	/// lines under "main" and "line", and a side value.
	/// </summary>
	public class HN_NodeTypeEndDimension22mExpression_Mapper
	{
		public HN_NodeTypeEndDimension22mExpression_Mapper()
		{
		}
		public unsafe void GetObject(H_NodeTypeEndDimension22mExpression* expr, ICompositeNode node)
		{
			HN_NodeTypeStraightLine3Expression_Mapper hn_NodeTypeStraightLine3Expression_Mapper;
			H_NodeTypeStraightLine3Expression** lineField, mainLineField;
			IntPtr mainLinePointer, linePointer;
			hn_NodeTypeStraightLine3Expression_Mapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			// Each line pointer is the object pointer of the first child under its node, and both
			// go through H.fsv before either line's values are handled.
			mainLinePointer = ((ICompositeNode)node.FindNode("main")).Children[0].ObjectPointer;
			H.gdl(expr, H.fsv((H_NodeTypeStraightLine3Expression*)mainLinePointer.ToPointer()));
			linePointer = ((ICompositeNode)node.FindNode("line")).Children[0].ObjectPointer;
			H.gdm(expr, H.fsv((H_NodeTypeStraightLine3Expression*)linePointer.ToPointer()));

			// The pointers are read after those calls, so each child mapper works on the line the
			// record now refers to.
			mainLineField = H.fxy(expr);
			hn_NodeTypeStraightLine3Expression_Mapper.GetObject((long)(*mainLineField), (ICompositeNode)((ICompositeNode)node.FindNode("main")).Children[0]);

			lineField = H.fxz(expr);
			hn_NodeTypeStraightLine3Expression_Mapper.GetObject((long)(*lineField), (ICompositeNode)((ICompositeNode)node.FindNode("line")).Children[0]);

			// The side is the "side" node's ContainedObjectClassId cast to lrside_type.
			H.fmh(H.fya(expr), (lrside_type)node.FindNode("side").ContainedObjectClassId);
		}
	}
}
