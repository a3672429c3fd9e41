using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a list of planes, one composite per plane.
	/// </summary>
	public class HN_Plane2List_Mapper
	{
		public HN_Plane2List_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_Plane2List* expr, string key)
		{
		    return Module1.ListToNodes((H_List*)expr, typeof(H_Plane2), key + "HN_Plane2List_Mapper", "Plane");
		}

		/// <summary>
		/// The list takes a copy of each merged plane.
		/// </summary>
		public unsafe void GetObject(H_Plane2List* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_Plane2), node);
		}
	}
}
