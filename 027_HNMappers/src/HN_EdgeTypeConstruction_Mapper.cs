/*
 * Returns no child nodes for an edge-type construction, and GetObject leaves the native entity
 * untouched.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeConstruction
	//************************************************

	public class HN_EdgeTypeConstruction_Mapper
	{
		public HN_EdgeTypeConstruction_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdgeTypeConstruction* expr, string key)
		{
			// The result is a zero-length array, not null, so callers can iterate it without a
			// null check.
			INode[] l =  new INode[0];


			return l;
		}

		unsafe public void GetObject(H_EdgeTypeConstruction* expr, HMerge.Base.ICompositeNode node)
		{
		}

	}
}
