/*
 * Represents a stop command as one fixed leaf whose label and text are both "Stop command1". It
 * reads no fields from the entity, and GetObject writes nothing back.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeStop1
	//************************************************

	public class HN_EdgeTypeStop1_Mapper
	{
		public HN_EdgeTypeStop1_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdgeTypeStop1* expr, string key)
		{
			INode[] l =  new INode[1];
			string s;

			s = "Stop command1";

			l[0] =  new LeafNode(key + "HN_EdgeTypeStop1_Mapper", s , s);

			return l;

		}
		unsafe public void GetObject(H_EdgeTypeStop1* expr, HMerge.Base.ICompositeNode node)
		{
		}

	}
}
