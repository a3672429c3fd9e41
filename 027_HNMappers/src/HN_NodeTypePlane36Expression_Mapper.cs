/*
 * Declares a mapper with only a parameterless constructor and no mapping methods.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane36Expression_Mapper
	{


		public HN_NodeTypePlane36Expression_Mapper()
		{
		}
	}
}
