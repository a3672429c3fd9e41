/*
 * A mapper whose GetObject for an infill field definition has an empty body.
 */
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InfillTypeDefinitionField_Mapper
	{
		public HN_InfillTypeDefinitionField_Mapper()
		{
		}

		public unsafe void GetObject(H_InfillTypeDefinitionField* expr, ICompositeNode node)
		{
		}
	}
}
