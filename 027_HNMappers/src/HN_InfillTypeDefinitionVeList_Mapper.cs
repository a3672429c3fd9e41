using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	/// <summary>
	/// Holds no mapping logic; only the constructor exists.
	/// </summary>
	public class HN_InfillTypeDefinitionVeList_Mapper
	{
		public HN_InfillTypeDefinitionVeList_Mapper()
		{
		}
	}
}
