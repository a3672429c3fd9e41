/*
 * Builds the node view of one construction case: its condition as an integer expression composite,
 * its commentary as a text leaf and its commands as a list composite.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstrCase_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstrCase</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstrCase* expr, string key)
        {
            INode[] ex = new INode[3];
            string mapKey = key + nameof(HN_ConstrCase_Mapper);
            HN_Int32Expression_Mapper condMapper = new HN_Int32Expression_Mapper();
            string condition = "Condition";
            // "Condition" serves as both the display name and the key suffix, so key K gives K +
            // "HN_ConstrCase_MapperCondition".
            ex[0] = new CompositeNode(mapKey + condition, condition, condMapper.GetComposite(expr->Condition(), mapKey + condition));
            ex[1] = new LeafNode(mapKey + "Commentary", "Comments", new string(expr->Commentary()->Key()));
            HN_ConstructionCommandList_Mapper cmdListMapper = new HN_ConstructionCommandList_Mapper();
            ex[2] = cmdListMapper.GetComposite(expr->Commands(), mapKey + "Commands");
            return ex;
        }
    }
}
