/*
 * Represents an infill stop command as one fixed leaf whose label and text are both "Stop
 * command". No entity field is read, and GetObject leaves the entity unchanged.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_InfillTypeStop
	//************************************************

	public class HN_InfillTypeStop_Mapper
	{
		public HN_InfillTypeStop_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_InfillTypeStop* expr, string key)
		{
			INode[] l =  new INode[1];
			string s;

			s = "Stop command";

			l[0] =  new LeafNode(key + "HN_InfillTypeStop_Mapper", s , s);

			return l;

		}
		unsafe public void GetObject(H_InfillTypeStop* expr, HMerge.Base.ICompositeNode node)
		{
		}
	}
}
