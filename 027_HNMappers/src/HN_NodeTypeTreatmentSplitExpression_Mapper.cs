/*
 * Maps a native split treatment to one "Split plane" composite, which wraps the composite for the
 * plane that expr's pointer slot refers to, and writes it back. GetObject first passes the node's
 * object pointer, through Module1.foh, to Module1.gfa. It then re-reads the slot and lets the
 * plane mapper fill that plane from the node's child.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_NodeTypeTreatmentSplitExpression_Mapper
	{
		public HN_NodeTypeTreatmentSplitExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_NodeTypeTreatmentSplitExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[1];
			HMerge.Base.INode[] children2 = new HMerge.Base.INode[1];
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
			HMerge.Base.INode[] children3 = new HMerge.Base.INode[1];
			unsafe
			{
				H_NodeTypePlane3Expression** pointer = Module1.fzu(expr);
				// *(long*) reads the pointer slot as a 64-bit integer, and the plane mapper
				// receives that integer in place of a typed pointer.
				children3[0] = mapper.GetComposite(*(long*)pointer, key + "HN_NodeTypeTreatmentSplitExpression_Mapper" + "SplitPlaneP");
			}
			children2[0] = new HMerge.Base.CompositeNode(key + "HN_NodeTypeTreatmentSplitExpression_Mapper" + "SplitPlaneP", "Split plane", children3);
			children[0] = children2[0];
			return children;
		}

		public unsafe void GetObject(H_NodeTypeTreatmentSplitExpression* expr, ICompositeNode node)
		{
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
			unsafe
			{
				H_NodeTypePlane3Expression** pointer2;
				IntPtr pointer = ((ICompositeNode)node.FindNode("SplitPlaneP")).Children[0].ObjectPointer;
				Module1.gfa(expr, Module1.foh((H_NodeTypePlane3Expression*)(void*)pointer));
				// The slot is read only after Module1.gfa, so the mapper fills whichever plane
				// expr refers to once that call has run.
				pointer2 = Module1.fzu(expr);
				mapper.GetObject(*(long*)pointer2, (ICompositeNode)((ICompositeNode)node.FindNode("SplitPlaneP")).Children[0]);
			}
		}

	}
}
