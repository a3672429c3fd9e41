using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_Variable
	//************************************************

	public class HN_Variable_Mapper
	{
		/// <summary>
		/// Has no members beyond the constructor.
		/// </summary>
		public HN_Variable_Mapper()
		{
		}


		public unsafe INode[] GetComposite(H_Variable* expr, string key)
		{
		    INode[] index = new INode[1];
		    // The id is kept as the class id and shown as decimal text.
		    index[0] = new LeafNode(key + "HN_Variable_Mapper" + ".id", "Id", expr->m_ID, expr->m_ID.ToString());
		    return index;
		}

		public unsafe void GetObject(ICompositeNode node, H_Variable* expr)
		{
		    expr->m_ID = (ushort)node.FindNode(".id").ContainedObjectClassId;
		}
	}
}
