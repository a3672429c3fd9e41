/*
 * Maps a native distance-based plane definition to two composites, a plane and a double
 * expression, and writes them back. The plane branch wraps the definition reached through
 * Module1.gly and then Module1.ejq. GetObject hands the plane node's object pointer, through
 * Module1.end, to Module1.epu, and then fills the double expression. Only after that does it
 * re-read the plane via Module1.ejq, so the plane mapper fills what expr holds after those calls.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionDistance_Mapper
	{
		public HN_Plane3DDefinitionDistance_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DDefinitionDistance* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[2];
			HMerge.Base.INode[] children2;
			HN_DblExpression_Mapper mapper2;
			HN_Plane3DDefinition_Mapper mapper = new HN_Plane3DDefinition_Mapper();
			mapper2 = new HN_DblExpression_Mapper();
			children2 = new HMerge.Base.INode[1];
			children2[0] = mapper.GetComposite(Module1.ejq(Module1.gly(expr)), key + "HN_Plane3DDefinitionDistance_Mapper" + "plane");
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionDistance_Mapper" + "plane", "Plane", children2);
			children[1] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionDistance_Mapper" + "dbl", "Expression", mapper2.GetComposite(Module1.glz(expr), key + "HN_Plane3DDefinitionDistance_Mapper" + "dbl"));
			return children;
		}

		public unsafe void GetObject(H_Plane3DDefinitionDistance* expr, ICompositeNode node)
		{
			HN_Plane3DDefinition_Mapper mapper2 = new HN_Plane3DDefinition_Mapper();
			HN_DblExpression_Mapper mapper = new HN_DblExpression_Mapper();
			IntPtr pointer;
			// Children[0] of the "plane" branch is the single plane composite that GetComposite
			// placed in children2.
			pointer = ((ICompositeNode)node.FindNode("plane")).Children[0].ObjectPointer;
			Module1.epu(Module1.gly(expr), Module1.end((H_Plane3DDefinition*)pointer.ToPointer()));
			mapper.GetObject((ICompositeNode)node.FindNode("dbl"), Module1.glz(expr));
			mapper2.GetObject(Module1.ejq(Module1.gly(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("plane")).Children[0]);
		}

	}
}
