/*
 * Factory that hands out HN_GraphicsData instances with no drawing or control yet.
 */
namespace HN_Mappers;

public class HN_GraphicsDataCreator : HMerge.Base.IGraphicsDataCreator
{
	public virtual HMerge.Base.IGraphicsData NewGraphicsData()
	{
		return new HN_GraphicsData();
	}
}
