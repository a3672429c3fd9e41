using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps surface finish filters. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_SurfaceFinishFilter_Mapper
    {
    }
}
