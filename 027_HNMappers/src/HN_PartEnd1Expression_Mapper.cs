// HN_PartEnd1Expression_Mapper.cs
using System;
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a part end to one composite node holding its plane expression.
	/// </summary>
	public class HN_PartEnd1Expression_Mapper
	{
		public HN_PartEnd1Expression_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_PartEnd1Expression* expr, string key)
		{
			INode[] array;
			INode[] array2;
			H_NodeTypePlane3Expression** array3;
			HN_NodeTypePlane3Expression_Mapper hn_NodeTypePlane3Expression_Mapper;

			hn_NodeTypePlane3Expression_Mapper = new HN_NodeTypePlane3Expression_Mapper();
			array = new INode[1];
			array3 = H.ghn(expr);
			array2 = new INode[1];
			array2[0] = hn_NodeTypePlane3Expression_Mapper.GetComposite((long)(*array3), key + typeof(HN_PartEnd1Expression_Mapper).Name + "plane");

			array[0] = new CompositeNode(key + typeof(HN_PartEnd1Expression_Mapper).Name + "plane", "Plane", array2);
			return array;
		}
		/// <summary>
		/// Replaces the plane with the node's plane object, then writes the edited fields into it.
		/// </summary>
		public unsafe void GetObject(H_PartEnd1Expression* expr, ICompositeNode node)
		{
			HN_NodeTypePlane3Expression_Mapper hn_NodeTypePlane3Expression_Mapper;
			H_NodeTypePlane3Expression** ptr;
			IntPtr intPtr;
			hn_NodeTypePlane3Expression_Mapper = new HN_NodeTypePlane3Expression_Mapper();
			intPtr = ((ICompositeNode)node.FindNode("plane")).Children[0].ObjectPointer;
			// The plane from the child node is passed through an accessor and then stored in this
			// record.
			H.giv(expr, H.foh((H_NodeTypePlane3Expression*)intPtr.ToPointer()));

			// The field is re-read after the store, so the write goes to the newly stored plane.
			ptr = H.ghn(expr);

			hn_NodeTypePlane3Expression_Mapper.GetObject((long)(*ptr), (ICompositeNode)((ICompositeNode)node.FindNode("plane")).Children[0]);
		}
	}
}
