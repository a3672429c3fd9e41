using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeCommand class mapper
    /// </summary>
    public class HN_NodeTypeCommand_Mapper
    {
    }
}
