/*
 * Builds the node view of a construction case: a commentary leaf and a composite that lists its
 * construction cases.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionCase_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionCase</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionCase* expr, string key)
        {
            INode[] ex = new INode[2];
            string mapKey = key + nameof(HN_ConstructionCase_Mapper);
            ex[0] = new LeafNode(mapKey + "Commentary", "Comments", new string(expr->Commentary()->Key()));
            HN_ConstrCaseList_Mapper constrCaseMapper = new HN_ConstrCaseList_Mapper();
            // With key K, the list composite's key becomes K +
            // "HN_ConstructionCase_MapperCommandsHN_ConstrCaseList_Mapper".
            ex[1] = constrCaseMapper.GetComposite(expr->ConstrCases(), mapKey + "Commands");
            return ex;
        }
    }
}
