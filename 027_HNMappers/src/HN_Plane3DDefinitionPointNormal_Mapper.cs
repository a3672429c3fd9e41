/*
 * Maps a native point-and-normal plane definition to two composites, "Punkt" and "Normale", and
 * writes both back. Each composite wraps a point-definition composite, and both use the same point
 * mapper. GetObject first passes each node's object pointer, through Module1.eoj, into Module1.eng
 * for the matching part. It then fills both parts from the nodes, re-reading them through
 * Module1.ejp so the mapper works on what expr holds after those calls.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionPointNormal_Mapper
	{
		public HN_Plane3DDefinitionPointNormal_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DDefinitionPointNormal* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[2];
			HMerge.Base.INode[] children2, children3;
			HN_Point3DDefinition_Mapper mapper = new HN_Point3DDefinition_Mapper();
			children2 = new HMerge.Base.INode[1];
			children2[0] = mapper.GetComposite(Module1.ejp(Module1.glu(expr)), key + "HN_Plane3DDefinitionPointNormal_Mapper" + "punkt");
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionPointNormal_Mapper" + "punkt", "Punkt", children2);
			children3 = new HMerge.Base.INode[1];
			children3[0] = mapper.GetComposite(Module1.ejp(Module1.glv(expr)), key + "HN_Plane3DDefinitionPointNormal_Mapper" + "normale");
			children[1] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionPointNormal_Mapper" + "normale", "Normale", children3);
			return children;
		}

		public unsafe void GetObject(H_Plane3DDefinitionPointNormal* expr, ICompositeNode node)
		{
			HN_Point3DDefinition_Mapper mapper = new HN_Point3DDefinition_Mapper();
			unsafe
			{
				// GetObject finds the branches by the same suffixes GetComposite appends, "punkt"
				// and "normale", so the two sides must change together.
				IntPtr pointer = ((ICompositeNode)node.FindNode("punkt")).Children[0].ObjectPointer;
				Module1.eng(Module1.glu(expr), Module1.eoj((H_Point3DDefinition*)(void*)pointer));
				IntPtr pointer2 = ((ICompositeNode)node.FindNode("normale")).Children[0].ObjectPointer;
				Module1.eng(Module1.glv(expr), Module1.eoj((H_Point3DDefinition*)(void*)pointer2));
				mapper.GetObject(Module1.ejp(Module1.glu(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("punkt")).Children[0]);
				mapper.GetObject(Module1.ejp(Module1.glv(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("normale")).Children[0]);
			}
		}

	}
}
