using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a list of reference points, one composite per reference point.
	/// </summary>
	public class HN_ReferencePoint2List_Mapper
	{
		public HN_ReferencePoint2List_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_ReferencePoint2List* expr, string key)
		{
		    return Module1.ListToNodes((H_List*)expr, typeof(H_ReferencePoint2), key + "HN_ReferencePoint2List_Mapper", "Reference point");
		}

		/// <summary>
		/// The list takes a copy of each merged reference point.
		/// </summary>
		public unsafe void GetObject(H_ReferencePoint2List* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_ReferencePoint2), node);
		}
	}
}
