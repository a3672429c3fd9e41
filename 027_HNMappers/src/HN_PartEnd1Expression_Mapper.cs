// HN_PartEnd1Expression_Mapper.cs
using System;
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps an H_PartEnd1Expression to one Plane composite and passes an edited plane back into the
	/// record.
	/// </summary>
	public class HN_PartEnd1Expression_Mapper
	{
		public HN_PartEnd1Expression_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_PartEnd1Expression* expr, string key)
		{
			INode[] nodes;
			INode[] planeChildren;
			H_NodeTypePlane3Expression** planeField;
			HN_NodeTypePlane3Expression_Mapper hn_NodeTypePlane3Expression_Mapper;

			hn_NodeTypePlane3Expression_Mapper = new HN_NodeTypePlane3Expression_Mapper();
			nodes = new INode[1];
			planeField = H.ghn(expr);
			planeChildren = new INode[1];
			// The plane the record points to is passed on as a long address; the child and the
			// composite both use the suffix "plane".
			planeChildren[0] = hn_NodeTypePlane3Expression_Mapper.GetComposite((long)(*planeField), key + typeof(HN_PartEnd1Expression_Mapper).Name + "plane");

			nodes[0] = new CompositeNode(key + typeof(HN_PartEnd1Expression_Mapper).Name + "plane", "Plane", planeChildren);
			return nodes;
		}
		public unsafe void GetObject(H_PartEnd1Expression* expr, ICompositeNode node)
		{
			HN_NodeTypePlane3Expression_Mapper hn_NodeTypePlane3Expression_Mapper;
			H_NodeTypePlane3Expression** planeField;
			IntPtr planePointer;
			hn_NodeTypePlane3Expression_Mapper = new HN_NodeTypePlane3Expression_Mapper();
			// The first child's object pointer goes through H.foh and is handed to H.giv before
			// H.ghn is read again, so the child mapper works on the plane the record now refers
			// to.
			planePointer = ((ICompositeNode)node.FindNode("plane")).Children[0].ObjectPointer;
			H.giv(expr, H.foh((H_NodeTypePlane3Expression*)planePointer.ToPointer()));

			planeField = H.ghn(expr);

			hn_NodeTypePlane3Expression_Mapper.GetObject((long)(*planeField), (ICompositeNode)((ICompositeNode)node.FindNode("plane")).Children[0]);
		}
	}
}
