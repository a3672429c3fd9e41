/*
 * Represents an infill stop command as one fixed leaf whose label and text are both "Stop
 * command1". No entity field is read, and GetObject leaves the entity unchanged.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeStop1
	//************************************************

	public class HN_InfillTypeStop1_Mapper
	{
		public HN_InfillTypeStop1_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeStop1* expr, string key)
		{
			INode[] l =  new INode[1];
			string s;

			s = "Stop command1";

			l[0] =  new LeafNode(key + "HN_InfillTypeStop1_Mapper", s , s);

			return l;
		}
		unsafe public void GetObject(H_InfillTypeStop1* expr, HMerge.Base.ICompositeNode node)
		{
		}
	}
}
