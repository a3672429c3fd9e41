/*
 * Maps a native notch level to two composites, notch plane and left plane, and writes both back.
 * Each composite wraps the composite for the plane its pointer slot refers to, and one plane
 * mapper serves both. GetObject works in two passes. First it passes each node's object pointer,
 * through Module1.foh, to Module1.ggq and Module1.ggr. Only then does it re-read both slots and
 * let the mapper fill the planes. The suffixes "notch_plane" and "plane_left" are the keys
 * GetObject looks up.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_NotchLevelExpression_Mapper
	{
		public HN_NotchLevelExpression_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_NotchLevelExpression* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[2];
			HMerge.Base.INode[] children2 = new HMerge.Base.INode[1];
			HMerge.Base.INode[] children3;
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
			children3 = new HMerge.Base.INode[1];
			unsafe
			{
				H_NodeTypePlane3Expression** pointer = Module1.ggo(expr);
				// The slot's 64-bit content is handed to the plane mapper as a raw address.
				children3[0] = mapper.GetComposite(*(long*)pointer, key + "HN_NotchLevelExpression_Mapper" + "notch_plane");
			}
			children2[0] = new HMerge.Base.CompositeNode(key + "HN_NotchLevelExpression_Mapper" + "notch_plane", "Notch plane", children3);
			children[0] = children2[0];
			HMerge.Base.INode[] children4 = new HMerge.Base.INode[1];
			unsafe
			{
				H_NodeTypePlane3Expression** pointer2 = Module1.ggp(expr);
				children4[0] = mapper.GetComposite(*(long*)pointer2, key + "HN_NotchLevelExpression_Mapper" + "plane_left");
			}
			// This composite is stored directly in children[1], whereas the notch plane composite
			// first goes through the one-element children2 array.
			children[1] = new HMerge.Base.CompositeNode(key + "HN_NotchLevelExpression_Mapper" + "plane_left", "Plane left", children4);
			return children;
		}

		public unsafe void GetObject(H_NotchLevelExpression* expr, ICompositeNode node)
		{
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
			unsafe
			{
				H_NodeTypePlane3Expression** pointer2;
				H_NodeTypePlane3Expression** pointer3;
				IntPtr pointer = ((ICompositeNode)node.FindNode("notch_plane")).Children[0].ObjectPointer;
				Module1.ggq(expr, Module1.foh((H_NodeTypePlane3Expression*)(void*)pointer));
				IntPtr pointer4 = ((ICompositeNode)node.FindNode("plane_left")).Children[0].ObjectPointer;
				Module1.ggr(expr, Module1.foh((H_NodeTypePlane3Expression*)(void*)pointer4));
				// Both slots are read only after both Module1 calls above, so each mapper call
				// sees the plane expr holds at that point.
				pointer2 = Module1.ggo(expr);
				mapper.GetObject(*(long*)pointer2, (ICompositeNode)((ICompositeNode)node.FindNode("notch_plane")).Children[0]);
				pointer3 = Module1.ggp(expr);
				mapper.GetObject(*(long*)pointer3, (ICompositeNode)((ICompositeNode)node.FindNode("plane_left")).Children[0]);
			}
		}
	}
}
