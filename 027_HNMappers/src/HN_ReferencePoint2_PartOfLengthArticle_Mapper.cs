/*
 * An empty mapper class with only a default constructor.
 */
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_ReferencePoint2_PartOfLengthArticle_Mapper
	{
		public HN_ReferencePoint2_PartOfLengthArticle_Mapper()
		{
		}
	}
}
