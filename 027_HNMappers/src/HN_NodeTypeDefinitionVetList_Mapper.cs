using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeDefinitionVetList class mapper
    /// </summary>
    public class HN_NodeTypeDefinitionVetList_Mapper
    {
    }
}
