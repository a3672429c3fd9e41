using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps Choice8 values. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_Choice8_Mapper
    {
    }
}
