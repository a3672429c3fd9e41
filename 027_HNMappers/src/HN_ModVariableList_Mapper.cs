using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a list of modified variables, one composite per variable.
	/// </summary>
	public class HN_ModVariableList_Mapper
	{
		public HN_ModVariableList_Mapper()
		{
		}

		public unsafe INode[] GetComposite(H_ModVariableList* expr, string key)
		{
		    return Module1.ListToNodes((H_List*)expr, typeof(H_ModVariable), key + "HN_ModVariableList_Mapper", "Variable");
		}

		/// <summary>
		/// The list takes a copy of each merged variable.
		/// </summary>
		public unsafe void GetObject(H_ModVariableList* expr, ICompositeNode node)
		{
		    Module1.ListToObject((H_List*)expr, typeof(H_ModVariable), node);
		}
	}
}
