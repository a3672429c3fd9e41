/*
 * Holds only an empty constructor, so no mapping for piece article text entries happens here.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypePieceArticleText
	//************************************************

	public class HN_EdgeTypePieceArticleText_Mapper
	{
		public HN_EdgeTypePieceArticleText_Mapper()
		{
		}
	}
}
