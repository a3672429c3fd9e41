/*
 * Maps a native plane, defined by a point and two directions, to three composites and writes all
 * three back. Each composite wraps a point-definition composite, and one point mapper serves every
 * branch. GetObject runs in two passes. First it passes each node's object pointer, through
 * Module1.eoj, into Module1.eng for the matching part of expr. Then it fills each part from its
 * node, re-reading the part through Module1.ejp.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
	public class HN_Plane3DDefinitionPoint2Direction_Mapper
	{
		public HN_Plane3DDefinitionPoint2Direction_Mapper()
		{
		}

		public unsafe HMerge.Base.INode[] GetComposite(H_Plane3DDefinitionPoint2Direction* expr, string key)
		{
			HMerge.Base.INode[] children = new HMerge.Base.INode[3];
			HN_Point3DDefinition_Mapper mapper = new HN_Point3DDefinition_Mapper();
			HMerge.Base.INode[] children2, children3, children4;
			children2 = new HMerge.Base.INode[1];
			// Each branch is a composite with exactly one child, the point composite. GetObject
			// relies on this by reading Children[0] of the node it finds.
			children2[0] = mapper.GetComposite(Module1.ejp(Module1.glr(expr)), key + "HN_Plane3DDefinitionPoint2Direction_Mapper" + "point");
			children[0] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionPoint2Direction_Mapper" + "point", "Point", children2);
			children3 = new HMerge.Base.INode[1];
			children3[0] = mapper.GetComposite(Module1.ejp(Module1.gls(expr)), key + "HN_Plane3DDefinitionPoint2Direction_Mapper" + "dir1");
			children[1] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionPoint2Direction_Mapper" + "dir1", "Direction 1", children3);
			children4 = new HMerge.Base.INode[1];
			children4[0] = mapper.GetComposite(Module1.ejp(Module1.glt(expr)), key + "HN_Plane3DDefinitionPoint2Direction_Mapper" + "dir2");
			children[2] = new HMerge.Base.CompositeNode(key + "HN_Plane3DDefinitionPoint2Direction_Mapper" + "dir2", "Direction 2", children4);
			return children;
		}

		public unsafe void GetObject(H_Plane3DDefinitionPoint2Direction* expr, ICompositeNode node)
		{
			HN_Point3DDefinition_Mapper mapper = new HN_Point3DDefinition_Mapper();
			unsafe
			{
				IntPtr pointer = ((ICompositeNode)node.FindNode("point")).Children[0].ObjectPointer;
				// All three parts are set before any is filled, so the fills below work on the
				// objects expr holds after every Module1.eng call.
				Module1.eng(Module1.glr(expr), Module1.eoj((H_Point3DDefinition*)(void*)pointer));
				IntPtr pointer2 = ((ICompositeNode)node.FindNode("dir1")).Children[0].ObjectPointer;
				Module1.eng(Module1.gls(expr), Module1.eoj((H_Point3DDefinition*)(void*)pointer2));
				IntPtr pointer3 = ((ICompositeNode)node.FindNode("dir2")).Children[0].ObjectPointer;
				Module1.eng(Module1.glt(expr), Module1.eoj((H_Point3DDefinition*)(void*)pointer3));
				mapper.GetObject(Module1.ejp(Module1.glr(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("point")).Children[0]);
				mapper.GetObject(Module1.ejp(Module1.gls(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("dir1")).Children[0]);
				mapper.GetObject(Module1.ejp(Module1.glt(expr)), (ICompositeNode)((ICompositeNode)node.FindNode("dir2")).Children[0]);
			}
		}
	}
}
