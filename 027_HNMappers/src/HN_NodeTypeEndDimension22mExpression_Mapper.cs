// HN_NodeTypeEndDimension22mExpression_Mapper.cs
using System;
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Writes back the main line, the second line and the side.
	/// </summary>
	public class HN_NodeTypeEndDimension22mExpression_Mapper
	{
		public HN_NodeTypeEndDimension22mExpression_Mapper()
		{
		}
		public unsafe void GetObject(H_NodeTypeEndDimension22mExpression* expr, ICompositeNode node)
		{
			HN_NodeTypeStraightLine3Expression_Mapper hn_NodeTypeStraightLine3Expression_Mapper;
			H_NodeTypeStraightLine3Expression** ptr, ptr2;
			IntPtr intPtr, intPtr2;
			hn_NodeTypeStraightLine3Expression_Mapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			intPtr = ((ICompositeNode)node.FindNode("main")).Children[0].ObjectPointer;
			// Both lines are stored first; the fields are re-read afterwards so the edits land on
			// the stored objects.
			H.gdl(expr, H.fsv((H_NodeTypeStraightLine3Expression*)intPtr.ToPointer()));
			intPtr2 = ((ICompositeNode)node.FindNode("line")).Children[0].ObjectPointer;
			H.gdm(expr, H.fsv((H_NodeTypeStraightLine3Expression*)intPtr2.ToPointer()));

			ptr2 = H.fxy(expr);
			hn_NodeTypeStraightLine3Expression_Mapper.GetObject((long)(*ptr2), (ICompositeNode)((ICompositeNode)node.FindNode("main")).Children[0]);

			ptr = H.fxz(expr);
			hn_NodeTypeStraightLine3Expression_Mapper.GetObject((long)(*ptr), (ICompositeNode)((ICompositeNode)node.FindNode("line")).Children[0]);

			// The side class id is cast straight to the side enum, so no range check takes place.
			H.fmh(H.fya(expr), (lrside_type)node.FindNode("side").ContainedObjectClassId);
		}
	}
}
