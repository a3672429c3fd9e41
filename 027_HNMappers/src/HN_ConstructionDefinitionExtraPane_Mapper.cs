using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps extra pane definitions. Every member of this class sits in another part of it.
    /// </summary>
    public class HN_ConstructionDefinitionExtraPane_Mapper
    {
    }
}
