/*
 * Maps a native node-based plane definition to two composites, a node number and a plane, and
 * writes both back. The node-number child's own key is the caller's key plus
 * "IH_NodeIdExpression", without this mapper's name, though its composite key includes the name;
 * GetObject looks it up by that suffix. GetObject first passes the plane node's object pointer,
 * through Module1.foh, to Module1.gmr. It then fills the node id and re-reads the plane slot last,
 * so the plane mapper fills the plane expr holds after that call.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionNode_Mapper
	{
		public HN_Plane3DDefinitionNode_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DDefinitionNode* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[2];
			HMerge.Base.INode[] children2;
			H_NodeTypePlane3Expression** pointer;
			HN_NodeTypePlane3Expression_Mapper mapper2;
			HN_NodeIdExpression_Mapper mapper = new HN_NodeIdExpression_Mapper();
			mapper2 = new HN_NodeTypePlane3Expression_Mapper();
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionNode_Mapper" + "IH_NodeIdExpression", "Node number", mapper.GetComposite(Module1.gmd(expr), key + "IH_NodeIdExpression"));
			children2 = new HMerge.Base.INode[1];
			pointer = Module1.gmc(expr);
			children2[0] = mapper2.GetComposite(*(long*)pointer, key + "HN_Plane3DDefinitionNode_Mapper" + "plane");
			children[1] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionNode_Mapper" + "plane", "Plane", children2);
			return children;
		}

		public unsafe void GetObject(H_Plane3DDefinitionNode* expr, ICompositeNode node)
		{
			HN_NodeIdExpression_Mapper mapper2 = new HN_NodeIdExpression_Mapper();
			HN_NodeTypePlane3Expression_Mapper mapper = new HN_NodeTypePlane3Expression_Mapper();
			H_NodeTypePlane3Expression** pointer2;
			unsafe
			{
				IntPtr pointer = ((ICompositeNode)node.FindNode("plane")).Children[0].ObjectPointer;
				Module1.gmr(expr, Module1.foh((H_NodeTypePlane3Expression*)(void*)pointer));
				mapper2.GetObject(Module1.gmd(expr), (ICompositeNode)node.FindNode("IH_NodeIdExpression"));
				pointer2 = Module1.gmc(expr);
				mapper.GetObject(*(long*)pointer2, (ICompositeNode)((ICompositeNode)node.FindNode("plane")).Children[0]);
			}
		}

	}
}
