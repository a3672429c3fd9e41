using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Converts between frame records and nodes. Every member of this class sits in another part of
    /// it.
    /// </summary>
    public class HN_Frame_Mapper
    {
    }
}
