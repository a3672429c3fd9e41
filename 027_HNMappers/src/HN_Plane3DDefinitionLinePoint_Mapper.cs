/*
 * Maps a native line-and-point plane definition to two composites, a line and a point, and writes
 * both back. The line branch wraps the line referred to by the pointer slot from Module1.glw. The
 * point branch wraps the definition reached through Module1.glx and then Module1.ejp. GetObject
 * passes each node's object pointer, through Module1.eps or Module1.eoj, to Module1.gmj or
 * Module1.eng. Only after both calls does it re-read the line slot and the point, so the
 * sub-mappers fill what expr holds at that time.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionLinePoint_Mapper
	{
		public HN_Plane3DDefinitionLinePoint_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DDefinitionLinePoint* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[2];
			HMerge.Base.INode[] children2;
			H_Line3DDefinition** pointer;
			HN_Point3DDefinition_Mapper mapper2;
			HN_Line3DDefinition_Mapper mapper = new HN_Line3DDefinition_Mapper();
			mapper2 = new HN_Point3DDefinition_Mapper();
			children2 = new HMerge.Base.INode[1];
			pointer = Module1.glw(expr);
			// *(long*) reads the slot as a 64-bit value, which the line mapper receives as a raw
			// address.
			children2[0] = mapper.GetComposite(*(long*)pointer, key + "HN_Plane3DDefinitionLinePoint_Mapper" + "line");
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionLinePoint_Mapper" + "line", "Line", children2);
			HMerge.Base.INode[] children4 = new HMerge.Base.INode[1];
			var point = Module1.ejp(Module1.glx(expr));
			children4[0] = mapper2.GetComposite(point, key + "HN_Plane3DDefinitionLinePoint_Mapper" + "point");
			children[1] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionLinePoint_Mapper" + "point", "Point", children4);
			return children;
		}

		public unsafe void GetObject(H_Plane3DDefinitionLinePoint* expr, ICompositeNode node)
		{
			HN_Line3DDefinition_Mapper mapper = new HN_Line3DDefinition_Mapper();
			HN_Point3DDefinition_Mapper mapper2 = new HN_Point3DDefinition_Mapper();
			H_Line3DDefinition** pointer2;
			unsafe
			{
				IntPtr pointer = ((ICompositeNode)node.FindNode("line")).Children[0].ObjectPointer;
				Module1.gmj(expr, Module1.eps((H_Line3DDefinition*)(void*)pointer));
				IntPtr pointer3 = ((ICompositeNode)node.FindNode("point")).Children[0].ObjectPointer;
				Module1.eng(Module1.glx(expr), Module1.eoj((H_Point3DDefinition*)(void*)pointer3));
				pointer2 = Module1.glw(expr);
				mapper.GetObject(*(long*)pointer2, (ICompositeNode)((ICompositeNode)node.FindNode("line")).Children[0]);
				mapper2.GetObject(Module1.ejp(Module1.glx(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("point")).Children[0]);
			}
		}

	}
}
