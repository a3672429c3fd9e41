/*
 * An empty mapper class with only a default constructor.
 */
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_Polygon2D_Mapper
	{
		public HN_Polygon2D_Mapper()
		{
		}
	}
}
